using Ixtador.Framework.Hatching;

namespace A
{
  /// <summary>
  /// Segment of an existing outline with an ordered bounding box, used for the proximity scan in
  /// OB.
  /// </summary>
  internal class RB
  {
    private HatchPoint startPoint;
    private HatchPoint endPoint;
    private double xMin;
    private double xMax;
    private double yMin;
    private double yMax;

    public RB(HatchPoint start, HatchPoint end)
    {
      KHD.A(this, start);
      JHD.A(this, end);
      if (JDD.A(start) > JDD.A(end))
      {
        IHD.A(this, JDD.A(end));
        HHD.A(this, JDD.A(start));
      }
      else
      {
        IHD.A(this, JDD.A(start));
        HHD.A(this, JDD.A(end));
      }
      if (IDD.A(start) > IDD.A(end))
      {
        GHD.A(this, IDD.A(end));
        FHD.A(this, IDD.A(start));
      }
      else
      {
        GHD.A(this, IDD.A(start));
        FHD.A(this, IDD.A(end));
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
    /// Sorts by XMin, which lets the X sweep in OB stop at the first segment beyond the right edge.
    /// </summary>
    public static int A(RB first, RB second)
    {
      double a = EGD.A(first);
      return MN.A(ref a, EGD.A(second));
    }

    /// <summary>
    /// Sorts by YMin for the Y sweep.
    /// </summary>
    public static int B(RB first, RB second)
    {
      double a = FGD.A(first);
      return MN.A(ref a, FGD.A(second));
    }
  }
}
