namespace Ixtador.Framework.Shapes
{
  /// <summary>
  /// The kinds of shape.
  /// </summary>
  public enum IxtadorShapeType
  {
    Line,
    Polyline,
    Dot,
    EllipticalArc,
    Text,
    PathText,
    Image,
    PolarArray,
    RectangularArray
  }
}
