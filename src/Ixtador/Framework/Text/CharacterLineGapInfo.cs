using System.Runtime.InteropServices;

namespace Ixtador.Framework.Text
{
  /// <summary>
  /// The top and bottom of a text line, in engine units
  /// </summary>
  [StructLayout(LayoutKind.Sequential)]
  public struct CharacterLineGapInfo
  {
    /// <summary>
    /// The top of the line
    /// </summary>
    public float Top;

    /// <summary>
    /// The bottom of the line
    /// </summary>
    public float Bottom;
  }
}
