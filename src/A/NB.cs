using System;
using System.Collections.Generic;

namespace A
{
  /// <summary>
  /// Closed loop of offset edges; LoopState marks whether the loop has been rejected.
  /// </summary>
  internal class NB
  {
    private List<LB> offsetEdges;
    private KB loopState;

    public NB()
    {
      RFD.A(this, new List<LB>());
      QFD.A(this, (KB)GD.A(24248));
    }

    public List<LB> OffsetEdges
    {
      get => this.offsetEdges;
      set => this.offsetEdges = value;
    }

    public KB LoopState
    {
      get => this.loopState;
      set => this.loopState = value;
    }

    /// <summary>
    /// Checks edges of this loop against one another for a crossing, using X-sorted copies so the
    /// inner scan stops at the first edge that no longer overlaps.
    /// </summary>
    public bool A()
    {
      bool flag1 = GD.A(24184) != 0;
      bool flag2 = GD.A(24188) != 0;
      bool flag3 = GD.A(24192) != 0;
      LB lb1;
      LB lb2;
      List<LB> edgesList = XFD.A();
      int ownCount = TFD.A(WFD.A(this));
      for (int index = GD.A(24196); index < ownCount; index += GD.A(24200))
      {
        lb1 = SFD.A(WFD.A(this), index);
        VFD.A(edgesList, lb1.gjl());
      }
      UFD.A(edgesList, new Comparison<LB>(LB.A));
      int count = TFD.A(edgesList);
      for (int index1 = GD.A(24204); index1 < count & flag2; index1 += GD.A(24244))
      {
        lb1 = SFD.A(edgesList, index1);
        double startX1 = JDD.A(IFD.B(lb1));
        double endX1 = JDD.A(HFD.B(lb1));
        double lowX1 = CED.A(startX1, endX1);
        double highX1 = DED.A(startX1, endX1);
        flag1 = GD.A(24208) != 0;
        for (int index2 = index1 + GD.A(24212); index2 < count & flag1; index2 += GD.A(24240))
        {
          lb2 = SFD.A(edgesList, index2);
          double startX2 = JDD.A(IFD.B(lb2));
          double endX2 = JDD.A(HFD.B(lb2));
          double lowX2 = CED.A(startX2, endX2);
          // The product is at or below the threshold exactly when lowX2 lies between lowX1 and
          // highX1, so the two X ranges overlap.
          if ((lowX2 - lowX1) * (lowX2 - highX1) <= GD.gik(24216))
          {
            // When GB reports a crossing, the loop is marked as crossing itself and both loops
            // end.
            if ((int)GB.A(JDD.A(IFD.B(lb1)), IDD.A(IFD.B(lb1)), JDD.A(HFD.B(lb1)), IDD.A(HFD.B(lb1)), JDD.A(IFD.B(lb2)), IDD.A(IFD.B(lb2)), JDD.A(HFD.B(lb2)), IDD.A(HFD.B(lb2)), out double _, out double _) != GD.A(24224))
              continue;
            flag3 = GD.A(24228) != 0;
            flag2 = GD.A(24232) != 0;
            break;
          }
          flag1 = GD.A(24236) != 0;
        }
      }
      return flag3;
    }
  }
}
