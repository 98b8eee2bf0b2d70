using Ixtador.Framework.Hatching;

namespace A
{
  /// <summary>
  /// Polygon edge with its lower X cached at construction, used as the sort key.
  /// </summary>
  internal class PB
  {
    private int startIndex;
    private HatchPoint startPoint;
    private HatchPoint endPoint;
    private double minX;

    public PB(HatchPoint start, HatchPoint end, int index)
    {
      VGD.A(this, start);
      UGD.A(this, end);
      TGD.A(this, index);
      // Changing StartPoint or EndPoint later does not update minX, so the sort order keeps the
      // original lower X.
      this.minX = CED.A(JDD.A(SGD.A(this)), JDD.A(RGD.A(this)));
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

    public static int A(PB first, PB second) => MN.A(ref first.minX, second.minX);
  }
}
