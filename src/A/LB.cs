using Ixtador.Framework.Hatching;

namespace A
{
  /// <summary>
  /// Edge of an offset outline, linked to the next edge of its loop, with a cached bounding box
  /// used for sorting and proximity tests.
  /// </summary>
  internal class LB
  {
    private HatchPoint startPoint;
    private HatchPoint endPoint;
    private NB loop;
    private LB nextEdge;
    private FB edgeDirection;
    private double minX;
    private double maxX;
    private double minY;
    private double maxY;

    public LB()
      : base()
    {
    }

    public LB(double startX, double startY, double endX, double endY, FB direction)
      : base()
    {
      GFD.A(this, direction);
      FFD.A(this, new HatchPoint(startX, startY));
      EFD.A(this, new HatchPoint(endX, endY));
      // For one direction value the X bounds are stored from the end point first, so MinX and MaxX
      // depend on the direction passed here rather than on comparing the coordinates.
      if ((int)direction == GD.A(24096))
      {
        DFD.A(this, endX);
        CFD.A(this, startX);
      }
      else
      {
        DFD.A(this, startX);
        CFD.A(this, endX);
      }
      // Y bounds are ordered by comparing the values, so MinY is never above MaxY whatever the
      // direction is.
      if (startY > endY)
      {
        BFD.A(this, endY);
        AFD.A(this, startY);
      }
      else
      {
        BFD.A(this, startY);
        AFD.A(this, endY);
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

    public NB Loop
    {
      get => this.loop;
      set => this.loop = value;
    }

    public LB NextEdge
    {
      get => this.nextEdge;
      set => this.nextEdge = value;
    }

    public FB EdgeDirection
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
    /// Recomputes the cached bounds from the current points; call it after moving StartPoint or
    /// EndPoint, or the sort and proximity filters work with stale boxes.
    /// </summary>
    public void A()
    {
      if ((int)KDD.B(this) == GD.A(24092))
      {
        DFD.A(this, JDD.A(HFD.A(this)));
        CFD.A(this, JDD.A(IFD.A(this)));
      }
      else
      {
        DFD.A(this, JDD.A(IFD.A(this)));
        CFD.A(this, JDD.A(HFD.A(this)));
      }
      if (IDD.A(IFD.A(this)) > IDD.A(HFD.A(this)))
      {
        BFD.A(this, IDD.A(HFD.A(this)));
        AFD.A(this, IDD.A(IFD.A(this)));
      }
      else
      {
        BFD.A(this, IDD.A(IFD.A(this)));
        AFD.A(this, IDD.A(HFD.A(this)));
      }
    }

    /// <summary>
    /// Orders edges by lower X, then upper X, then lower Y, then upper Y, so the sweep in NB can
    /// stop its inner scan once edges no longer overlap in X.
    /// </summary>
    public static int A(LB first, LB second)
    {
      double firstStartX = JDD.A(IFD.B(first));
      double firstEndX = JDD.A(HFD.B(first));
      double secondStartX = JDD.A(IFD.B(second));
      double secondEndX = JDD.A(HFD.B(second));
      double firstLowX = CED.A(firstStartX, firstEndX);
      double secondLowX = CED.A(secondStartX, secondEndX);
      int result = MN.A(ref firstLowX, secondLowX);
      if (result == 0)
      {
        double firstHighX = DED.A(firstStartX, firstEndX);
        double secondHighX = DED.A(secondStartX, secondEndX);
        result = MN.A(ref firstHighX, secondHighX);
        if (result == 0)
        {
          double firstStartY = IDD.A(IFD.B(first));
          double firstEndY = IDD.A(HFD.B(first));
          double secondStartY = IDD.A(IFD.B(second));
          double secondEndY = IDD.A(HFD.B(second));
          double firstLowY = CED.A(firstStartY, firstEndY);
          double secondLowY = CED.A(secondStartY, secondEndY);
          result = MN.A(ref firstLowY, secondLowY);
          if (result == 0)
          {
            double firstHighY = DED.A(firstStartY, firstEndY);
            double secondHighY = DED.A(secondStartY, secondEndY);
            result = MN.A(ref firstHighY, secondHighY);
          }
        }
      }
      return result;
    }

    public static int B(LB first, LB second)
    {
      double a = JFD.A(first);
      return MN.A(ref a, JFD.A(second));
    }

    public static int C(LB first, LB second)
    {
      double a = KFD.A(first);
      return MN.A(ref a, KFD.A(second));
    }

    /// <summary>
    /// Copies the points, direction, loop and next edge, so sorting the copies leaves the loop's
    /// own edge order untouched.
    /// </summary>
    internal LB gjl()
    {
      LB copy = new LB();
      FFD.B(copy, IFD.A(this).A());
      EFD.B(copy, HFD.A(this).A());
      GFD.B(copy, KDD.B(this));
      NFD.A(copy, OFD.A(this));
      LFD.A(copy, MFD.A(this));
      return copy;
    }

    public override string ToString()
    {
      double value = JFD.B(this);
      return BH.A(ref value);
    }
  }
}
