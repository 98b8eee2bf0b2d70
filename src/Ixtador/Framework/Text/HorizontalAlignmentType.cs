namespace Ixtador.Framework.Text
{
  /// <summary>
  /// Horizontal alignment of a character setting
  /// </summary>
  public enum HorizontalAlignmentType
  {
    Left,
    Center,
    Right,
    None
  }
}
