namespace Ixtador.Framework.Algorithms {
	/// <summary>
	/// A point of a <see cref="Node"/>. A class, so nodes can share one instance and writes through it stick.
	/// </summary>
	public class NodePoint {
		public NodePoint(double x, double y) {
			X = x;
			Y = y;
		}

		public double X { get; set; }

		public double Y { get; set; }

		/// <summary>
		/// A new point at (0,0) on every read, since callers write into it.
		/// </summary>
		public static NodePoint Empty {
			get {
				return new NodePoint(0, 0);
			}
		}
	}
}
