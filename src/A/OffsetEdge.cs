/*
 * Represents one directed straight edge of an offset loop: its two endpoints, the loop it belongs
 * to, the next edge in the ring, and a cached axis-aligned bounding box. The five-argument
 * constructor and UpdateBounds fill the box. The X range is picked by the edge's direction and the
 * Y range by comparing the endpoint Y values. OffsetLoopFilter walks NextEdge to group edges, sets
 * Loop and reads the cached box during its proximity scan. OffsetLoop sorts copies with
 * CompareByExtent, which derives ranges from the endpoints rather than the cache. The property
 * setters do not refresh the box, so UpdateBounds has to follow any endpoint change before the box
 * is read.
 */
using System;
using Ixtador.Framework.Hatching;

namespace A
{
  internal class OffsetEdge
  {
    private HatchPoint startPoint;
    private HatchPoint endPoint;
    /// <summary>
    /// Owning loop, null until BuildLoops assigns it; RejectLoopsNearOutlines changes the loop's
    /// state through this reference.
    /// </summary>
    private OffsetLoop loop;
    /// <summary>
    /// Successor in the ring; BuildLoops follows this link until it returns to the starting edge or
    /// reaches null.
    /// </summary>
    private OffsetEdge nextEdge;
    private EdgeDirection edgeDirection;
    /// <summary>
    /// Cached bounds, filled by the five-argument constructor or UpdateBounds; the parameterless
    /// constructor and Copy leave all four at zero.
    /// </summary>
    private double minX;
    private double maxX;
    private double minY;
    private double maxY;

    public OffsetEdge()
      : base()
    {
    }

    public OffsetEdge(double startX, double startY, double endX, double endY, EdgeDirection direction)
      : base()
    {
      this.EdgeDirection = direction;
      this.StartPoint = new HatchPoint(startX, startY);
      this.EndPoint = new HatchPoint(endX, endY);
      // X bounds come from the direction rather than a comparison, so they are ordered only if an
      // edge with this direction runs from larger to smaller X, for example start 5 and end 2
      // giving MinX 2 and MaxX 5.
      if ((int)direction == GD.A(24096))
      {
        this.MinX = endX;
        this.MaxX = startX;
      }
      else
      {
        this.MinX = startX;
        this.MaxX = endX;
      }
      // Y bounds come from comparing the values, so they are ordered for either direction; start Y
      // 1 and end Y 3 give MinY 1 and MaxY 3.
      if (startY > endY)
      {
        this.MinY = endY;
        this.MaxY = startY;
      }
      else
      {
        this.MinY = startY;
        this.MaxY = endY;
      }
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

    public OffsetLoop Loop
    {
      get => this.loop;
      set => this.loop = value;
    }

    public OffsetEdge NextEdge
    {
      get => this.nextEdge;
      set => this.nextEdge = value;
    }

    public EdgeDirection EdgeDirection
    {
      get => this.edgeDirection;
      set => this.edgeDirection = value;
    }

    public double MinX
    {
      get => this.minX;
      set => this.minX = value;
    }

    public double MaxX
    {
      get => this.maxX;
      set => this.maxX = value;
    }

    public double MinY
    {
      get => this.minY;
      set => this.minY = value;
    }

    public double MaxY
    {
      get => this.maxY;
      set => this.maxY = value;
    }

    /// <summary>
    /// Call after moving StartPoint or EndPoint, because those setters leave the cached bounds
    /// unchanged; the X pair is again chosen by direction and the Y pair by comparison.
    /// </summary>
    public void UpdateBounds()
    {
      if ((int)this.EdgeDirection == GD.A(24092))
      {
        this.MinX = this.EndPoint.X;
        this.MaxX = this.StartPoint.X;
      }
      else
      {
        this.MinX = this.StartPoint.X;
        this.MaxX = this.EndPoint.X;
      }
      if (this.StartPoint.Y > this.EndPoint.Y)
      {
        this.MinY = this.EndPoint.Y;
        this.MaxY = this.StartPoint.Y;
      }
      else
      {
        this.MinY = this.StartPoint.Y;
        this.MaxY = this.EndPoint.Y;
      }
    }

    /// <summary>
    /// Orders edges by lower X, then upper X, then lower Y, then upper Y, so the sweep in OffsetLoop can
    /// stop its inner scan once edges no longer overlap in X.
    /// </summary>
    public static int CompareByExtent(OffsetEdge first, OffsetEdge second)
    {
      // Ranges are rebuilt from the endpoints instead of the cached fields, so copies made by
      // Copy, which carry no bounds, still sort correctly.
      double firstStartX = first.StartPoint.X;
      double firstEndX = first.EndPoint.X;
      double secondStartX = second.StartPoint.X;
      double secondEndX = second.EndPoint.X;
      double firstLowX = Math.Min(firstStartX, firstEndX);
      double secondLowX = Math.Min(secondStartX, secondEndX);
      int result = firstLowX.CompareTo(secondLowX);
      if (result == 0)
      {
        double firstHighX = Math.Max(firstStartX, firstEndX);
        double secondHighX = Math.Max(secondStartX, secondEndX);
        result = firstHighX.CompareTo(secondHighX);
        if (result == 0)
        {
          double firstStartY = first.StartPoint.Y;
          double firstEndY = first.EndPoint.Y;
          double secondStartY = second.StartPoint.Y;
          double secondEndY = second.EndPoint.Y;
          double firstLowY = Math.Min(firstStartY, firstEndY);
          double secondLowY = Math.Min(secondStartY, secondEndY);
          result = firstLowY.CompareTo(secondLowY);
          if (result == 0)
          {
            double firstHighY = Math.Max(firstStartY, firstEndY);
            double secondHighY = Math.Max(secondStartY, secondEndY);
            result = firstHighY.CompareTo(secondHighY);
          }
        }
      }
      return result;
    }

    /// <summary>
    /// Reads the cached MinX, so the order is stale if endpoints moved without a following
    /// UpdateBounds.
    /// </summary>
    public static int CompareByMinX(OffsetEdge first, OffsetEdge second)
    {
      return first.MinX.CompareTo(second.MinX);
    }

    public static int CompareByMinY(OffsetEdge first, OffsetEdge second)
    {
      return first.MinY.CompareTo(second.MinY);
    }

    internal OffsetEdge Copy()
    {
      // The copy gets new endpoint objects but shares Loop and NextEdge, so its NextEdge still
      // leads to the original edges; the cached bounds are not carried over.
      OffsetEdge copy = new OffsetEdge();
      copy.StartPoint = this.StartPoint.Copy();
      copy.EndPoint = this.EndPoint.Copy();
      copy.EdgeDirection = this.EdgeDirection;
      copy.Loop = this.Loop;
      copy.NextEdge = this.NextEdge;
      return copy;
    }

    public override string ToString()
    {
      return this.MinX.ToString();
    }
  }
}
