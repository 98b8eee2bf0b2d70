namespace Ixtador.Framework.Shapes
{
  /// <summary>
  /// Shape kinds under their short names.
  /// </summary>
  public static class ShapeType
  {
    public const IxtadorShapeType Line = IxtadorShapeType.Line;
  }
}
