namespace Ixtador.Framework.Shapes
{
  /// <summary>
  /// A named group of shapes.
  /// </summary>
  public class IxtadorLayer
  {
    public string Name { get; set; }

    public ShapeCollection Shapes { get; } = new ShapeCollection();
  }
}
