namespace Ixtador.Framework.Hatching
{
  /// <summary>
  /// Mutable point of a hatch outline; the offset engine edits shared points in place.
  /// </summary>
  internal class HatchPoint
  {
    public HatchPoint()
    {
    }

    public HatchPoint(double x, double y)
    {
      this.X = x;
      this.Y = y;
    }

    public double X { get; set; }

    public double Y { get; set; }

    /// <summary>
    /// Returns a new point with the same coordinates.
    /// </summary>
    public HatchPoint Copy() => new HatchPoint(this.X, this.Y);
  }
}
