using System.Collections.Generic;

namespace Ixtador.Framework.Shapes
{
  /// <summary>
  /// Extension methods on shapes.
  /// </summary>
  public static class ShapeExtensions
  {
    /// <summary>
    /// Breaks the shapes into lines: a line as it is, a polyline as one new line per straight edge (with the closing
    /// edge when it is closed). Other shapes are passed on as they are; the option, flag and approximation change
    /// nothing for lines and polylines.
    /// </summary>
    public static IEnumerable<IxtadorShape> ExplodeShapes(this IEnumerable<IxtadorShape> shapes, ExplodeOption option, bool flag, float approximation)
    {
      foreach (IxtadorShape shape in shapes)
      {
        IxtadorPolyline polyline = shape as IxtadorPolyline;
        if (polyline == null)
        {
          yield return shape;
          continue;
        }
        IList<IxtadorPoint> points = polyline.Points;
        for (int i = 1; i < points.Count; i++)
        {
          yield return MakeLine(points[i - 1], points[i]);
        }
        if (polyline.Closed && points.Count > 1)
        {
          yield return MakeLine(points[points.Count - 1], points[0]);
        }
      }
    }

    private static IxtadorLine MakeLine(IxtadorPoint start, IxtadorPoint end)
    {
      IxtadorLine line = new IxtadorLine();
      line.StartPoint = new IxtadorPoint(start);
      line.EndPoint = new IxtadorPoint(end);
      return line;
    }
  }
}
