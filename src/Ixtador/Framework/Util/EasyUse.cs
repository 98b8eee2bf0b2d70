using Ixtador.Framework.Shapes;

namespace Ixtador.Framework.Util
{
  /// <summary>
  /// Shortcuts for applying transforms to shapes
  /// </summary>
  public static class EasyUse
  {
    /// <summary>
    /// Returns a new shape mapped by x' = x*scaleX + y*shearX + translateX, y' = x*shearY + y*scaleY + translateY.
    /// An arc comes back as a polyline sampled along it, so that shear and unequal scales keep its form. Null for the
    /// other kinds of shape.
    /// </summary>
    public static IxtadorShape GetMatrixModifiedCurveFromEllipseEx(IxtadorShape shape, float scaleX, float shearX, float shearY, float scaleY, float translateX, float translateY)
    {
      IxtadorPolyline source;
      switch (shape.ShapeType)
      {
        case IxtadorShapeType.Dot:
          {
            IxtadorDot dot = (IxtadorDot)shape;
            IxtadorDot modifiedDot = new IxtadorDot();
            modifiedDot.X = dot.X * scaleX + dot.Y * shearX + translateX;
            modifiedDot.Y = dot.X * shearY + dot.Y * scaleY + translateY;
            return modifiedDot;
          }
        case IxtadorShapeType.Polyline:
          source = (IxtadorPolyline)shape;
          break;
        case IxtadorShapeType.EllipticalArc:
          {
            IxtadorEllipticalArc arc = (IxtadorEllipticalArc)shape;
            float approximation = arc.ApproximateCoefficient == 0 ? 1f : (float)arc.ApproximateCoefficient;
            source = (IxtadorPolyline)arc.Explode(ExplodeOption.WithParametric, true, approximation).Shapes[0];
            break;
          }
        default:
          return null;
      }
      IxtadorPolyline polyline = new IxtadorPolyline();
      foreach (IxtadorPoint point in source.Points)
      {
        polyline.Points.Add(new IxtadorPoint(point.X * scaleX + point.Y * shearX + translateX, point.X * shearY + point.Y * scaleY + translateY));
      }
      polyline.Closed = source.Closed;
      return polyline;
    }
  }
}
