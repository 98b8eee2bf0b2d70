using System.Collections.Generic;
using System.Linq;
using Ixtador.Framework.Shapes;

namespace Ixtador.Framework.Util
{
  /// <summary>
  /// Geometry helpers for texts
  /// </summary>
  public static class GeometryUtil
  {
    /// <summary>
    /// Writes the bounds of the rendered text into rect.
    /// </summary>
    /// <param name="text">The text</param>
    /// <param name="rect">Gets the lower left and upper right corners</param>
    /// <returns>false when the text renders nothing; rect is then left as it was</returns>
    public static bool GetTextBoundingRect(IxtadorText text, IxtadorRectangle rect)
    {
      List<IxtadorPoint> points = new List<IxtadorPoint>();
      foreach (IxtadorShape shape in TextUtil.GetAllTextData(text).GetRenderedShapeList())
      {
        IxtadorPolyline polyline = shape as IxtadorPolyline;
        IxtadorDot dot = shape as IxtadorDot;
        if (polyline != null)
        {
          points.AddRange(polyline.Points);
        }
        else if (dot != null)
        {
          points.Add(new IxtadorPoint(dot.X, dot.Y));
        }
      }
      if (points.Count == 0)
      {
        return false;
      }
      rect.LowerLeftPoint.X = points.Min(p => p.X);
      rect.LowerLeftPoint.Y = points.Min(p => p.Y);
      rect.UpperRightPoint.X = points.Max(p => p.X);
      rect.UpperRightPoint.Y = points.Max(p => p.Y);
      return true;
    }
  }
}
