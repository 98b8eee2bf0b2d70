namespace Ixtador.Framework.Text
{
  /// <summary>
  /// Script mode of the characters
  /// </summary>
  public enum TextScript
  {
    NoScript,
    Subscript,
    Superscript
  }
}
