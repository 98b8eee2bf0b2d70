using System;
using System.IO;

namespace Ixtador.Framework
{
  /// <summary>
  /// Constants of the text engine
  /// </summary>
  public static class Constant
  {
    /// <summary>
    /// Engine units per user unit: the text engine works in user units times Zoom
    /// </summary>
    public const float Zoom = 100f;

    /// <summary>
    /// The folder of the OVF font files, beside the application
    /// </summary>
    public static readonly string OvfFontDirectory = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Fonts");
  }
}
