using System.Runtime.InteropServices;

namespace Ixtador.Framework.Text
{
  /// <summary>
  /// A caret stop of the text, in engine units
  /// </summary>
  [StructLayout(LayoutKind.Sequential)]
  public struct CursorPosition
  {
    /// <summary>
    /// The x of the caret
    /// </summary>
    public float X;

    /// <summary>
    /// The bottom of the caret's line
    /// </summary>
    public float Y;

    /// <summary>
    /// The height of the caret's line
    /// </summary>
    public float Height;
  }
}
