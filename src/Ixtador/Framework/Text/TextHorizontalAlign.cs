namespace Ixtador.Framework.Text
{
  /// <summary>
  /// Horizontal alignment of the lines in the text box
  /// </summary>
  public enum TextHorizontalAlign
  {
    Left,
    Center,
    Right
  }
}
