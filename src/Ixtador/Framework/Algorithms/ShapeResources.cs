using Ixtador.Framework.Shapes;

namespace Ixtador.Framework.Algorithms {
	/// <summary>
	/// A lookup repository for <see cref="IxtadorShape"/> properties.
	/// </summary>
	public abstract class ShapeResources {
		/// <summary>
		/// Gets the name of a custom shape.
		/// </summary>
		public abstract string GetCustomShapeName(IxtadorShape shape);
	}
}
