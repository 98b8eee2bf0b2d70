namespace Ixtador.Framework.Hatch
{
  /// <summary>
  /// Base of the hatch patterns. Patterns compare by reference.
  /// </summary>
  public abstract class HatchPattern
  {
    /// <summary>
    /// Gets the style, which names the concrete pattern type
    /// </summary>
    public abstract HatchingStyle Style { get; }

    /// <summary>
    /// Gets or sets the line thickness
    /// </summary>
    public float LineThickness { get; set; }
  }
}
