using Ixtador.Framework.Hatching;

namespace A
{
  /// <summary>
  /// Segment of an existing outline with an ordered bounding box, used for the proximity scan in
  /// OffsetLoopFilter.
  /// </summary>
  internal class OutlineSegment
  {
    private HatchPoint startPoint;
    private HatchPoint endPoint;
    private double xMin;
    private double xMax;
    private double yMin;
    private double yMax;

    public OutlineSegment(HatchPoint start, HatchPoint end)
    {
      this.StartPoint = start;
      this.EndPoint = end;
      if (start.X > end.X)
      {
        this.XMin = end.X;
        this.XMax = start.X;
      }
      else
      {
        this.XMin = start.X;
        this.XMax = end.X;
      }
      if (start.Y > end.Y)
      {
        this.YMin = end.Y;
        this.YMax = start.Y;
      }
      else
      {
        this.YMin = start.Y;
        this.YMax = end.Y;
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

    public double XMin
    {
      get => this.xMin;
      set => this.xMin = value;
    }

    public double XMax
    {
      get => this.xMax;
      set => this.xMax = value;
    }

    public double YMin
    {
      get => this.yMin;
      set => this.yMin = value;
    }

    public double YMax
    {
      get => this.yMax;
      set => this.yMax = value;
    }

    /// <summary>
    /// Sorts by XMin, which lets the X sweep in OffsetLoopFilter stop at the first segment beyond the right edge.
    /// </summary>
    public static int CompareByXMin(OutlineSegment first, OutlineSegment second)
    {
      return first.XMin.CompareTo(second.XMin);
    }

    /// <summary>
    /// Sorts by YMin for the Y sweep.
    /// </summary>
    public static int CompareByYMin(OutlineSegment first, OutlineSegment second)
    {
      return first.YMin.CompareTo(second.YMin);
    }
  }
}
