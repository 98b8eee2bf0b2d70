namespace Ixtador.Framework.Shapes
{
  /// <summary>
  /// Creates empty shapes of a given kind.
  /// </summary>
  public static class IxtadorShapeEngine
  {
    public static IxtadorShape CreateShape(IxtadorShapeType type)
    {
      return IxtadorShapeFactory.Create(type);
    }
  }
}
