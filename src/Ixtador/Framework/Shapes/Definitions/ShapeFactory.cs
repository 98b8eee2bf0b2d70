namespace Ixtador.Framework.Shapes.Definitions
{
  /// <summary>
  /// Shape creation and copying used by the text manipulator; forwards to IxtadorShapeFactory and CloneFrom.
  /// </summary>
  public static class ShapeFactory
  {
    public static IxtadorShape Create(IxtadorShapeType type)
    {
      return IxtadorShapeFactory.Create(type);
    }

    /// <summary>
    /// Makes target a deep copy of source.
    /// </summary>
    public static void Clone(IxtadorShape target, IxtadorShape source)
    {
      target.CloneFrom(source);
    }
  }
}
