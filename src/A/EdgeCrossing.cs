using Ixtador.Framework.Hatching;

namespace A
{
  /// <summary>
  /// Crossing point of two OffsetEdge edges.
  /// </summary>
  internal class EdgeCrossing : HatchPoint
  {
    public EdgeCrossing(double x, double y, OffsetEdge first, OffsetEdge second)
      : base(x, y)
    {
      this.First = first;
      this.Second = second;
    }

    public OffsetEdge First { get; set; }

    public OffsetEdge Second { get; set; }

    /// <summary>
    /// Orders crossings by X, then by Y.
    /// </summary>
    public static int CompareByPosition(EdgeCrossing first, EdgeCrossing second)
    {
      int result = first.X.CompareTo(second.X);
      return result != 0 ? result : first.Y.CompareTo(second.Y);
    }
  }
}
