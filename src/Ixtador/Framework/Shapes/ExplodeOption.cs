namespace Ixtador.Framework.Shapes
{
  /// <summary>
  /// How shapes are broken into simpler shapes.
  /// </summary>
  public enum ExplodeOption
  {
    /// <summary>
    /// Curves are sampled into polylines.
    /// </summary>
    WithParametric,

    /// <summary>
    /// Nothing is left as a polyline: polylines become one line per straight edge.
    /// </summary>
    DoNotExplodePolyline
  }
}
