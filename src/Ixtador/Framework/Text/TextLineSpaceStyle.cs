namespace Ixtador.Framework.Text
{
  /// <summary>
  /// How the line space is used
  /// </summary>
  public enum TextLineSpaceStyle
  {
    /// <summary>
    /// The font's line height, plus the line space as an extra gap
    /// </summary>
    Auto,

    /// <summary>
    /// The line space is the distance from line to line
    /// </summary>
    Fixed
  }
}
