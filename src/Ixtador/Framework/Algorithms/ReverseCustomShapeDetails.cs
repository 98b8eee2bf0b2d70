using Ixtador.Framework.Shapes;

namespace Ixtador.Framework.Algorithms {
	/// <summary>
	/// The result of reversing a custom shape.
	/// </summary>
	public class ReverseCustomShapeDetails {
		public ReverseCustomShapeDetails(bool isReversed, IxtadorShape reversedShape) {
			IsReversed = isReversed;
			ReversedShape = reversedShape;
		}

		public bool IsReversed { get; }

		public IxtadorShape ReversedShape { get; }
	}
}
