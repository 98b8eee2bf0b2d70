namespace Ixtador.Framework
{
  /// <summary>
  /// Constants shared by the framework.
  /// </summary>
  internal static class Constants
  {
    /// <summary>
    /// The largest difference per axis at which two points count as the same point.
    /// </summary>
    public const float PointEquivalenceTolerance = 1e-4f;
  }
}
