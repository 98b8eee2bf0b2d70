using Ixtador.Framework.Shapes;

namespace Ixtador.Framework.Algorithms {
	/// <summary>
	/// Aggregates a series of operations that can be applied to a <see cref="IxtadorShape"/> instance.
	/// </summary>
	public abstract class ShapeOperations {
		/// <summary>
		/// Reverses the topology and flips the direction of custom shapes.
		/// </summary>
		public abstract ReverseCustomShapeDetails ReverseCustomShape(IxtadorShape shape);
	}
}
