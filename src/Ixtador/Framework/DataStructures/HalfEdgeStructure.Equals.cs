using Ixtador.Framework.Shapes;

namespace Ixtador.Framework.DataStructures
{
  public partial class HalfEdgeStructure
  {
    /// <summary>
    /// Returns a value indicating whether two lines are the same segment, in either direction, comparing with the specified error.
    /// </summary>
    /// <param name="line1">The first line.</param>
    /// <param name="line2">The second line.</param>
    /// <param name="tolerance">The maximum error allowed.</param>
    private static bool Equals(IxtadorLine line1, IxtadorLine line2, float tolerance)
    {
      if (Equals(line1.Head, line2.Head, tolerance) && Equals(line1.Tail, line2.Tail, tolerance))
        return true;
      return Equals(line1.Head, line2.Tail, tolerance) && Equals(line1.Tail, line2.Head, tolerance);
    }

    private static bool Equals(IxtadorPoint p1, IxtadorPoint p2, float tolerance)
    {
      return MiscellaneousHelper.Equals(p1.X, p2.X, tolerance) && MiscellaneousHelper.Equals(p1.Y, p2.Y, tolerance);
    }
  }
}
