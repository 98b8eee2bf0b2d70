using Ixtador.Framework.Shapes;

namespace Ixtador.Framework.IxtadorMath
{
  /// <summary>
  /// Segment and point tests against a rectangle.
  /// </summary>
  public static class GeoAlgorithm
  {
    /// <summary>
    /// Whether the segment (x1,y1)-(x2,y2) crosses or touches an edge of the rectangle.
    /// </summary>
    public static bool DoLinesIntersection(float x1, float y1, float x2, float y2, IxtadorRectangle rect)
    {
      return IxtadorRectangle.SegmentIntersectRectangle(rect, new IxtadorPoint(x1, y1), new IxtadorPoint(x2, y2));
    }

    /// <summary>
    /// Whether the segment (x1,y1)-(x2,y2) lies inside the rectangle, that is both its ends do.
    /// </summary>
    public static bool IsIntersection(float x1, float y1, float x2, float y2, IxtadorRectangle rect)
    {
      return IsPointInRectangle(rect, x1, y1) && IsPointInRectangle(rect, x2, y2);
    }

    /// <summary>
    /// Whether the point lies inside or on the rectangle.
    /// </summary>
    public static bool IsPointInRectangle(IxtadorRectangle rect, float x, float y)
    {
      return IxtadorRectangle.InRectangle(rect, new IxtadorPoint(x, y));
    }
  }
}
