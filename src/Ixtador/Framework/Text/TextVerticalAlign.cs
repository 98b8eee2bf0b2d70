namespace Ixtador.Framework.Text
{
  /// <summary>
  /// Vertical alignment of the lines in the text box
  /// </summary>
  public enum TextVerticalAlign
  {
    Top,
    Middle,
    Bottom
  }
}
