using System;

namespace Ixtador.Framework.Text
{
  /// <summary>
  /// Directions a text is flipped in
  /// </summary>
  [Flags]
  public enum FlipStyleFlags
  {
    None = 0,
    Horizontal = 1,
    Vertical = 2
  }
}
