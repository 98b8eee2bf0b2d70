using System;
using System.Collections.Generic;
using Ixtador.Framework.Hatching;

namespace A
{
  /// <summary>
  /// Part of a split polyline between two splits, linked to its reversed copy and to the next part
  /// of the loop being traced.
  /// </summary>
  internal class SplitPart
  {
    public List<HatchPoint> Points { get; } = new List<HatchPoint>();

    public SplitPart Twin { get; set; }

    public SplitPart Next { get; set; }

    public bool Visited { get; set; }

    /// <summary>
    /// Sort key: the direction angle in which the part leaves its first point.
    /// </summary>
    public double Angle { get; set; }

    public void AddPoints(List<HatchPoint> points, int start, int count) => this.Points.AddRange(points.GetRange(start, count));

    /// <summary>
    /// Direction angle of the part leaving its first point.
    /// </summary>
    public double StartAngle() => Math.Atan2(this.Points[1].Y - this.Points[0].Y, this.Points[1].X - this.Points[0].X);

    /// <summary>
    /// Direction angle of the reversed part leaving its last point.
    /// </summary>
    public double ReversedStartAngle()
    {
      HatchPoint last = this.Points[this.Points.Count - 1], previous = this.Points[this.Points.Count - 2];
      return Math.Atan2(previous.Y - last.Y, previous.X - last.X);
    }

    public static int CompareByAngle(SplitPart first, SplitPart second) => first.Angle.CompareTo(second.Angle);
  }
}
