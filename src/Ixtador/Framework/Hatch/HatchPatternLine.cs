using System.Drawing;

namespace Ixtador.Framework.Hatch
{
  /// <summary>
  /// Hatch pattern of parallel lines
  /// </summary>
  public class HatchPatternLine : HatchPattern
  {
    /// <summary>
    /// The constructor.
    /// </summary>
    public HatchPatternLine()
    {
      PatternThickness = new PatternThickness();
    }

    /// <summary>
    /// Gets the style
    /// </summary>
    public override HatchingStyle Style
    {
      get { return HatchingStyle.Lines; }
    }

    /// <summary>
    /// Gets or sets the number of lines
    /// </summary>
    public int NumberOfLine { get; set; }

    /// <summary>
    /// Gets or sets the line space
    /// </summary>
    public float LineSpace { get; set; }

    /// <summary>
    /// Gets or sets the angle
    /// </summary>
    public float Angle { get; set; }

    /// <summary>
    /// Gets or sets the pattern color
    /// </summary>
    public Color PatternColor { get; set; }

    /// <summary>
    /// Gets or sets whether the lines are vertical
    /// </summary>
    public bool IsVertical { get; set; }

    /// <summary>
    /// Gets or sets the x offset
    /// </summary>
    public float OffsetInX { get; set; }

    /// <summary>
    /// Gets or sets the y offset
    /// </summary>
    public float OffsetInY { get; set; }

    /// <summary>
    /// Gets or sets the pattern thickness
    /// </summary>
    public PatternThickness PatternThickness { get; set; }

    /// <summary>
    /// Gets or sets whether the blank parts are filled
    /// </summary>
    public bool IsBlankPartFill { get; set; }

    /// <summary>
    /// Gets or sets the first line thickness value
    /// </summary>
    public float LineThickness1 { get; set; }

    /// <summary>
    /// Gets or sets the third line thickness value
    /// </summary>
    public float LineThickness3 { get; set; }

    /// <summary>
    /// Gets or sets the fourth line thickness value
    /// </summary>
    public float LineThickness4 { get; set; }

    /// <summary>
    /// Gets or sets the fifth line thickness flag
    /// </summary>
    public bool LineThickness5 { get; set; }
  }
}
