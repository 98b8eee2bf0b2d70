namespace Ixtador.Framework.Hatch
{
  /// <summary>
  /// Hatch pattern of a helix
  /// </summary>
  public class HatchPatternHelix : HatchPattern
  {
    /// <summary>
    /// Gets the style
    /// </summary>
    public override HatchingStyle Style
    {
      get { return HatchingStyle.Helix; }
    }

    /// <summary>
    /// Gets or sets the sphere angle
    /// </summary>
    public float SphereAngle { get; set; }

    /// <summary>
    /// Gets or sets the sphere radius
    /// </summary>
    public float SphereRadius { get; set; }

    /// <summary>
    /// Gets or sets the number of turns
    /// </summary>
    public float RotationNumberOfTurns { get; set; }

    /// <summary>
    /// Gets or sets the helix radius
    /// </summary>
    public float HelixRadius { get; set; }
  }
}
