namespace Ixtador.Framework.Shapes
{
  /// <summary>
  /// Creates points.
  /// </summary>
  public static class IxtadorPointFactory
  {
    public static IxtadorPoint Create(float x, float y)
    {
      return new IxtadorPoint(x, y);
    }
  }
}
