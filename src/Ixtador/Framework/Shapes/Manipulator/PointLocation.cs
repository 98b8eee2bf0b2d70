namespace Ixtador.Framework.Shapes.Manipulator
{
  /// <summary>
  /// Where a point lies with respect to a shape.
  /// </summary>
  public enum PointLocation
  {
    None,
    Inside,
    Outside,
    Undefined
  }
}
