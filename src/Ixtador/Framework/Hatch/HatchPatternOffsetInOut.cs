namespace Ixtador.Framework.Hatch
{
  /// <summary>
  /// Hatch pattern of offset lines inside and outside
  /// </summary>
  public class HatchPatternOffsetInOut : HatchPattern
  {
    /// <summary>
    /// Gets the style
    /// </summary>
    public override HatchingStyle Style
    {
      get { return HatchingStyle.OffsetsInAndOut; }
    }

    /// <summary>
    /// Gets or sets the number of lines
    /// </summary>
    public int Numberoflines { get; set; }

    /// <summary>
    /// Gets or sets the line length
    /// </summary>
    public float Linelength { get; set; }

    /// <summary>
    /// Gets or sets the x offset
    /// </summary>
    public float Offsetx { get; set; }

    /// <summary>
    /// Gets or sets the y offset
    /// </summary>
    public float Offsety { get; set; }

    /// <summary>
    /// Gets or sets the number of parts
    /// </summary>
    public int PartCount { get; set; }
  }
}
