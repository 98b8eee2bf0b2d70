using System;

namespace Ixtador.Framework.Shapes
{
  /// <summary>
  /// An axis-aligned rectangle given by its lower left and upper right corners.
  /// </summary>
  public class IxtadorRectangle
  {
    private readonly IxtadorPoint _lowerLeft = new IxtadorPoint();
    private readonly IxtadorPoint _upperRight = new IxtadorPoint();

    public IxtadorPoint LowerLeftPoint { get { return _lowerLeft; } }

    public IxtadorPoint UpperRightPoint { get { return _upperRight; } }

    public IxtadorPoint LowerLeftCorner { get { return _lowerLeft; } }

    public IxtadorPoint UpperRightCorner { get { return _upperRight; } }

    public IxtadorPoint SouthWestCorner { get { return _lowerLeft; } }

    public IxtadorPoint NorthEastCorner { get { return _upperRight; } }

    /// <summary>
    /// Creates the rectangle spanning the x-range x1..x2 and the y-range y1..y2, in either order.
    /// </summary>
    public static IxtadorRectangle CreateNew(float x1, float x2, float y1, float y2)
    {
      IxtadorRectangle rectangle = new IxtadorRectangle();
      rectangle._lowerLeft.X = Math.Min(x1, x2);
      rectangle._lowerLeft.Y = Math.Min(y1, y2);
      rectangle._upperRight.X = Math.Max(x1, x2);
      rectangle._upperRight.Y = Math.Max(y1, y2);
      return rectangle;
    }

    /// <summary>
    /// Whether the point lies inside or on the rectangle.
    /// </summary>
    public static bool InRectangle(IxtadorRectangle r, IxtadorPoint p)
    {
      return p.X >= r._lowerLeft.X && p.X <= r._upperRight.X && p.Y >= r._lowerLeft.Y && p.Y <= r._upperRight.Y;
    }

    /// <summary>
    /// Whether the segment ab crosses or touches an edge of the rectangle.
    /// </summary>
    public static bool SegmentIntersectRectangle(IxtadorRectangle r, IxtadorPoint a, IxtadorPoint b)
    {
      IxtadorPoint lowerRight = new IxtadorPoint(r._upperRight.X, r._lowerLeft.Y);
      IxtadorPoint upperLeft = new IxtadorPoint(r._lowerLeft.X, r._upperRight.Y);
      return SegmentsTouch(a, b, r._lowerLeft, lowerRight) || SegmentsTouch(a, b, lowerRight, r._upperRight)
        || SegmentsTouch(a, b, r._upperRight, upperLeft) || SegmentsTouch(a, b, upperLeft, r._lowerLeft);
    }

    private static bool SegmentsTouch(IxtadorPoint a, IxtadorPoint b, IxtadorPoint c, IxtadorPoint d)
    {
      double d1 = Cross(c, d, a);
      double d2 = Cross(c, d, b);
      double d3 = Cross(a, b, c);
      double d4 = Cross(a, b, d);
      if (((d1 > 0 && d2 < 0) || (d1 < 0 && d2 > 0)) && ((d3 > 0 && d4 < 0) || (d3 < 0 && d4 > 0)))
      {
        return true;
      }
      return (d1 == 0 && OnSegment(c, d, a)) || (d2 == 0 && OnSegment(c, d, b))
        || (d3 == 0 && OnSegment(a, b, c)) || (d4 == 0 && OnSegment(a, b, d));
    }

    private static double Cross(IxtadorPoint o, IxtadorPoint a, IxtadorPoint b)
    {
      return (double)(a.X - o.X) * (b.Y - o.Y) - (double)(a.Y - o.Y) * (b.X - o.X);
    }

    private static bool OnSegment(IxtadorPoint a, IxtadorPoint b, IxtadorPoint p)
    {
      return p.X >= Math.Min(a.X, b.X) && p.X <= Math.Max(a.X, b.X) && p.Y >= Math.Min(a.Y, b.Y) && p.Y <= Math.Max(a.Y, b.Y);
    }
  }
}
