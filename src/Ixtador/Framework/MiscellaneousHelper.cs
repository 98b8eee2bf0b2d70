using System;

namespace Ixtador.Framework
{
  /// <summary>
  /// Small helpers shared by the framework.
  /// </summary>
  internal static class MiscellaneousHelper
  {
    /// <summary>
    /// Returns a value indicating whether two numbers differ by no more than the tolerance.
    /// </summary>
    public static bool Equals(float a, float b, float tolerance)
    {
      return Math.Abs(a - b) <= tolerance;
    }
  }
}
