using System;
using System.Collections.Generic;
using Ixtador.Framework.Hatch;
using Ixtador.Framework.Hatching;

namespace A
{
  /// <summary>
  /// Polyline of hatch points.
  /// </summary>
  internal class HatchPolyline
  {
    public List<HatchPoint> Points { get; } = new List<HatchPoint>();

    public bool Closed { get; set; }

    /// <summary>
    /// Set on loops known not to cross themselves, which need no split.
    /// </summary>
    public bool Simple { get; set; }

    /// <summary>
    /// Signed area of the points taken as a ring; positive when they run clockwise (Y up).
    /// </summary>
    public double SignedArea()
    {
      double sum = 0;
      for (int count = this.Points.Count, i = 0; i < count; ++i)
      {
        HatchPoint current = this.Points[i], next = this.Points[(i + 1) % count];
        sum += (next.X - current.X) * (next.Y + current.Y);
      }
      return sum / 2;
    }

    /// <summary>
    /// Copies the polyline with new point objects.
    /// </summary>
    public HatchPolyline Copy()
    {
      HatchPolyline copy = new HatchPolyline();
      copy.Closed = this.Closed;
      copy.Simple = this.Simple;
      foreach (HatchPoint point in this.Points)
        copy.Points.Add(point.Copy());
      return copy;
    }

    /// <summary>
    /// Removes repeated consecutive points and a last point that repeats the first, before the
    /// polyline is split.
    /// </summary>
    public void RemoveRepeatedPoints(double offset)
    {
      for (int i = this.Points.Count - 1; i > 0; --i)
      {
        if (this.Points[i].X == this.Points[i - 1].X && this.Points[i].Y == this.Points[i - 1].Y)
          this.Points.RemoveAt(i);
      }
      int last = this.Points.Count - 1;
      if (last > 0 && this.Points[last].X == this.Points[0].X && this.Points[last].Y == this.Points[0].Y)
        this.Points.RemoveAt(last);
    }

    /// <summary>
    /// Writes into target the ring of this polyline with every edge moved by the size of offset,
    /// outward when growing, else inward. Corners the edges move away from are joined by style;
    /// the others by the crossing of the moved edges. The result may cross itself.
    /// </summary>
    public void OffsetInto(HatchPolyline target, double offset, bool growing, HatchCornerStyle style)
    {
      // Positive moves an edge to its left; for a clockwise ring the left is outward.
      double side = (this.SignedArea() > 0) == growing ? Math.Abs(offset) : -Math.Abs(offset);
      for (int count = this.Points.Count, i = 0; i < count; ++i)
      {
        HatchPoint previous = this.Points[(i + count - 1) % count], current = this.Points[i], next = this.Points[(i + 1) % count];
        double inX = current.X - previous.X, inY = current.Y - previous.Y, inLength = Math.Sqrt(inX * inX + inY * inY);
        double outX = next.X - current.X, outY = next.Y - current.Y, outLength = Math.Sqrt(outX * outX + outY * outY);
        double endX = current.X - inY / inLength * side, endY = current.Y + inX / inLength * side;
        double startX = current.X - outY / outLength * side, startY = current.Y + outX / outLength * side;
        double turn = inX * outY - inY * outX;
        if (turn == 0)
          target.Points.Add(new HatchPoint(endX, endY));
        else if (style == HatchCornerStyle.Bevel && turn * side < 0)
        {
          target.Points.Add(new HatchPoint(endX, endY));
          target.Points.Add(new HatchPoint(startX, startY));
        }
        else
        {
          double along = ((startX - endX) * outY - (startY - endY) * outX) / turn;
          target.Points.Add(new HatchPoint(endX + inX * along, endY + inY * along));
        }
      }
      target.Closed = true;
    }
  }
}
