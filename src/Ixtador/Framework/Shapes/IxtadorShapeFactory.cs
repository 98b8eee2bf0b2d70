using System;

namespace Ixtador.Framework.Shapes
{
  /// <summary>
  /// Creates empty shapes of a given kind.
  /// </summary>
  public static class IxtadorShapeFactory
  {
    public static IxtadorShape Create(IxtadorShapeType type)
    {
      switch (type)
      {
        case IxtadorShapeType.Dot:
          return new IxtadorDot();
        case IxtadorShapeType.EllipticalArc:
          return new IxtadorEllipticalArc();
        case IxtadorShapeType.Text:
          return new IxtadorText();
        case IxtadorShapeType.PathText:
          return new IxtadorPathText();
        case IxtadorShapeType.Line:
          return new IxtadorLine();
        case IxtadorShapeType.Polyline:
          return new IxtadorPolyline();
        case IxtadorShapeType.Image:
          return new IxtadorImage();
        case IxtadorShapeType.PolarArray:
          return new IxtadorPolarArray();
        case IxtadorShapeType.RectangularArray:
          return new IxtadorRectangularArray();
        default:
          throw new NotSupportedException(type.ToString());
      }
    }

    public static IxtadorShape CreateShape(IxtadorShapeType type)
    {
      return Create(type);
    }
  }
}
