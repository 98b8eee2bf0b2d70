/*
 * Records a point on a polygon segment together with that segment's index and an IsExists flag;
 * the second constructor takes its coordinates and flag from fixed values. CompareAlongEdges sorts
 * these points so that points on the same edge follow the direction of travel from the edge's
 * start to its end.
 */
using System;

namespace A
{
  internal class SplitPoint
  {
    private int index;
    /// <summary>
    /// Read by CompareAlongEdges to pick the sorting axis and direction.
    /// </summary>
    private PolygonSegment polyEdge;
    private double x;
    private double y;
    private bool isExists;

    public SplitPoint(double xValue, double yValue, int edgeIndex, PolygonSegment edge)
    {
      this.X = xValue;
      this.Y = yValue;
      this.Index = edgeIndex;
      this.PolyEdge = edge;
      this.IsExists = GD.A(24480) != 0;
    }

    public SplitPoint(int edgeIndex, PolygonSegment edge)
    {
      this.X = GD.gik(24484);
      this.Y = GD.gik(24492);
      this.Index = edgeIndex;
      this.PolyEdge = edge;
      this.IsExists = GD.A(24500) != 0;
    }

    public int Index
    {
      get => this.index;
      set => this.index = value;
    }

    public PolygonSegment PolyEdge
    {
      get => this.polyEdge;
      set => this.polyEdge = value;
    }

    public double X
    {
      get => this.x;
      set => this.x = value;
    }

    public double Y
    {
      get => this.y;
      set => this.y = value;
    }

    public bool IsExists
    {
      get => this.isExists;
      set => this.isExists = value;
    }

    /// <summary>
    /// Orders points by edge index and then along the edge's direction. Near-vertical edges compare
    /// by Y, and descending edges reverse the order.
    /// </summary>
    public static int CompareAlongEdges(SplitPoint first, SplitPoint second)
    {
      double tolerance = GD.gik(24472);
      int firstIndex = first.Index;
      int result = firstIndex.CompareTo(second.Index);
      if (result == 0)
      {
        // Only first's edge is read; when the indices match, both points are taken to lie on that
        // edge.
        PolygonSegment edge = first.PolyEdge;
        double value;
        // An edge from (5,0) to (1,0) is not near-vertical and runs toward smaller X, so points at
        // X 4 and 2 give -(4.CompareTo(2)) = -1, and the point at 4, nearer the start, sorts
        // first.
        if (Math.Abs(edge.StartPoint.X - edge.EndPoint.X) <= tolerance)
        {
          if (edge.StartPoint.Y > edge.EndPoint.Y)
          {
            value = first.Y;
            result = -value.CompareTo(second.Y);
          }
          else
          {
            value = first.Y;
            result = value.CompareTo(second.Y);
          }
        }
        else if (edge.StartPoint.X > edge.EndPoint.X)
        {
          value = first.X;
          result = -value.CompareTo(second.X);
        }
        else
        {
          value = first.X;
          result = value.CompareTo(second.X);
        }
      }
      return result;
    }
  }
}
