using System;

namespace Ixtador.Framework.Util
{
  /// <summary>
  /// Extension methods on float
  /// </summary>
  public static class FloatExtensions
  {
    /// <summary>
    /// Rounds to the nearest int, clamped to the int range; NaN gives 0
    /// </summary>
    /// <param name="value">The value to convert</param>
    /// <returns>The int value</returns>
    public static int ToSafeInt(this float value)
    {
      if (float.IsNaN(value))
      {
        return 0;
      }
      return (int)Math.Max(int.MinValue, Math.Min(int.MaxValue, Math.Round((double)value)));
    }
  }
}
