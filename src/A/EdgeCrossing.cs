using Ixtador.Framework.Hatching;

namespace A
{
  /// <summary>
  /// Crossing point of two LB edges.
  /// </summary>
  internal class EdgeCrossing : HatchPoint
  {
    public EdgeCrossing(double x, double y, LB first, LB second)
      : base(x, y)
    {
      this.First = first;
      this.Second = second;
    }

    public LB First { get; set; }

    public LB Second { get; set; }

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
