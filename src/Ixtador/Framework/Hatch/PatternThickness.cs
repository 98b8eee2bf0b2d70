namespace Ixtador.Framework.Hatch
{
  /// <summary>
  /// Thickness of a line pattern
  /// </summary>
  public class PatternThickness
  {
    /// <summary>
    /// Gets or sets the number of parts
    /// </summary>
    public int PartsCount { get; set; }
  }
}
