/*
 * Describes one polygon side by its two end points and the index of its start vertex. The smaller
 * X of the two ends is cached at construction so that CompareByMinX can order segments cheaply.
 */
using System;
using Ixtador.Framework.Hatching;

namespace A
{
  internal class PolygonSegment
  {
    private int startIndex;
    private HatchPoint startPoint;
    private HatchPoint endPoint;
    private double minX;

    public PolygonSegment(HatchPoint start, HatchPoint end, int index)
    {
      this.StartPoint = start;
      this.EndPoint = end;
      this.StartIndex = index;
      // minX is set only here, so changing StartPoint or EndPoint later leaves both it and
      // CompareByMinX unchanged.
      this.minX = Math.Min(this.StartPoint.X, this.EndPoint.X);
    }

    public int StartIndex
    {
      get => this.startIndex;
      set => this.startIndex = value;
    }

    public HatchPoint StartPoint
    {
      get => this.startPoint;
      set => this.startPoint = value;
    }

    public HatchPoint EndPoint
    {
      get => this.endPoint;
      set => this.endPoint = value;
    }

    public static int CompareByMinX(PolygonSegment first, PolygonSegment second) => first.minX.CompareTo(second.minX);
  }
}
