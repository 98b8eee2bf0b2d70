using System.Globalization;

namespace Ixtador.Framework.Utility
{
  /// <summary>
  /// Number formatting shared by the library.
  /// </summary>
  public static class NumberUtility
  {
    /// <summary>
    /// The format numbers are written in, whatever the machine's culture.
    /// </summary>
    public static readonly NumberFormatInfo DefaultNumberFormat = CultureInfo.InvariantCulture.NumberFormat;
  }
}
