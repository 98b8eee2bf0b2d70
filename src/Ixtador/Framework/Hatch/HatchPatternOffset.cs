namespace Ixtador.Framework.Hatch
{
  /// <summary>
  /// Hatch pattern of offset lines
  /// </summary>
  public class HatchPatternOffset : HatchPattern
  {
    /// <summary>
    /// Gets the style
    /// </summary>
    public override HatchingStyle Style
    {
      get { return HatchingStyle.Offsets; }
    }

    /// <summary>
    /// Gets or sets the x offset
    /// </summary>
    public float OffsetX { get; set; }

    /// <summary>
    /// Gets or sets the y offset
    /// </summary>
    public float OffsetY { get; set; }

    /// <summary>
    /// Gets or sets the repeat length
    /// </summary>
    public float RepeatLength { get; set; }
  }
}
