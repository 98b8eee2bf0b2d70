namespace Ixtador.Framework.Hatch
{
  /// <summary>
  /// Style of a hatch pattern. The numbers are written to the RTF hatch table.
  /// </summary>
  public enum HatchingStyle
  {
    Lines = 0,
    Offsets = 1,
    OffsetsInAndOut = 2,
    Helix = 3
  }
}
