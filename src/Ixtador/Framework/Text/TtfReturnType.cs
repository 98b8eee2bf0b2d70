namespace Ixtador.Framework.Text
{
  /// <summary>
  /// Kind of outline data the text engine returns for a character
  /// </summary>
  public enum TtfReturnType
  {
    Contour,
    Inside,
    Outline,
    Outside,
    OnElement
  }
}
