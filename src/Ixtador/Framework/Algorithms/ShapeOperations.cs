using Ixtador.Framework.Shapes;

namespace Ixtador.Framework.Algorithms {
	/// <summary>
	/// Represents an object that aggregates a series of operations that can be applied to a <see cref="IxtadorShape"/> instance.
	/// </summary>
	public class EmptyShapeOperator : ShapeOperations {
		/// <summary>
		/// Initializes a new instance of the <see cref="EmptyShapeOperator"/>  class.
		/// </summary>
		public EmptyShapeOperator() {
		}

		/// <summary>
		/// Reverses the topology and flips the direct of custom shapes such as TriangularSignShape.
		/// </summary>
		/// <param name="shape">The shape to reverse.</param>
		/// <returns>A ReverseCustomShapeDetails.</returns>
		public override ReverseCustomShapeDetails ReverseCustomShape(IxtadorShape shape) {
			// Shapes with no custom handling get a result built from false and null details.
			return new ReverseCustomShapeDetails(false, null);
		}
	}

	/// <summary>
	/// Represents a lookup repository, wrapper, proxy object (you choose) for accessing IxtadorShape
	/// properties.
	/// </summary>
	public class EmptyShapeResource : ShapeResources {
		/// <summary>
		/// Initializes a new instance of the <see cref="EmptyShapeResource"/> class.
		/// </summary>
		public EmptyShapeResource() {
		}

		/// <summary>
		/// Gets the value of the Name attribute from the <see cref="IxtadorShape"/> instance.
		/// </summary>
		/// <param name="shape">Specifies the <see cref="IxtadorShape"/> instance to obtain
		/// the Name attribute from.</param>
		/// <returns>The name of the shape.</returns>
		public override string GetCustomShapeName(IxtadorShape shape) {
			// Returns an empty string rather than null for shapes with no custom name.
			return string.Empty;
		}
	}
}
