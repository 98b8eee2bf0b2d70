namespace A
{
  /// <summary>
  /// Point on a polygon edge together with the index of that edge.
  /// </summary>
  internal class QB
  {
    private int index;
    private PB polyEdge;
    private double x;
    private double y;
    private bool isExists;

    public QB(double xValue, double yValue, int edgeIndex, PB edge)
    {
      AHD.A(this, xValue);
      ZGD.A(this, yValue);
      YGD.A(this, edgeIndex);
      XGD.A(this, edge);
      WGD.A(this, GD.A(24480) != 0);
    }

    public QB(int edgeIndex, PB edge)
    {
      AHD.A(this, GD.gik(24484));
      ZGD.A(this, GD.gik(24492));
      YGD.A(this, edgeIndex);
      XGD.A(this, edge);
      WGD.A(this, GD.A(24500) != 0);
    }

    public int Index
    {
      get => this.index;
      set => this.index = value;
    }

    public PB PolyEdge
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
    /// by the value read through CHD, and descending edges reverse the order.
    /// </summary>
    public static int A(QB first, QB second)
    {
      double tolerance = GD.gik(24472);
      int firstIndex = EHD.A(first);
      int result = LN.A(ref firstIndex, EHD.A(second));
      if (result == 0)
      {
        PB edge = DHD.A(first);
        double value;
        // Edges whose X values match within the tolerance count as vertical, so position along
        // them is taken from the other coordinate.
        if (HV.A(JDD.A(SGD.B(edge)), JDD.A(RGD.B(edge)), tolerance))
        {
          if (IDD.A(SGD.B(edge)) > IDD.A(RGD.B(edge)))
          {
            value = CHD.A(first);
            result = -MN.A(ref value, CHD.A(second));
          }
          else
          {
            value = CHD.A(first);
            result = MN.A(ref value, CHD.A(second));
          }
        }
        else if (JDD.A(SGD.B(edge)) > JDD.A(RGD.B(edge)))
        {
          value = BHD.A(first);
          result = -MN.A(ref value, BHD.A(second));
        }
        else
        {
          value = BHD.A(first);
          result = MN.A(ref value, BHD.A(second));
        }
      }
      return result;
    }
  }
}
