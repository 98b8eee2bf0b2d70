using System;

namespace Ixtador.Framework.Text
{
  /// <summary>
  /// Font style of the text engine; the values are those of System.Drawing.FontStyle
  /// </summary>
  [Flags]
  public enum TtfFontStyle
  {
    Regular = 0,
    Bold = 1,
    Italic = 2,
    Underline = 4,
    Strikeout = 8
  }
}
