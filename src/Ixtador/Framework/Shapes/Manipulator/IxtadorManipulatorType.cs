namespace Ixtador.Framework.Shapes.Manipulator
{
  /// <summary>
  /// The kinds of manipulator.
  /// </summary>
  public enum IxtadorManipulatorType
  {
    Image,
    PolarArray,
    RectangularArray,
    TextManipulator
  }
}
