namespace Ixtador.Framework.Shapes.Definitions
{
  /// <summary>
  /// The weight of a text's strokes.
  /// </summary>
  public enum IxtadorFontWeight
  {
    Normal,
    Bold
  }
}
