namespace Ixtador.Framework.Algorithms {
	/// <summary>
	/// The operator <see cref="Polygon.Clip"/> applies to two polygons A (this) and B (the cleppee).
	/// </summary>
	public enum ClipOperation {
		Union,
		Intersection,
		ASubtractB,
		BSubtractA,
		Xor
	}
}
