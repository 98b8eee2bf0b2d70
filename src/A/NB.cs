using System;
using System.Collections.Generic;

namespace A
{
  /// <summary>
  /// Closed loop of offset edges; LoopState marks whether the loop has been rejected.
  /// </summary>
  internal class NB
  {
    private List<OffsetEdge> offsetEdges;
    private LoopState loopState;

    public NB()
    {
      this.OffsetEdges = new List<OffsetEdge>();
      this.LoopState = (LoopState)GD.A(24248);
    }

    public List<OffsetEdge> OffsetEdges
    {
      get => this.offsetEdges;
      set => this.offsetEdges = value;
    }

    public LoopState LoopState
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
      OffsetEdge lb1;
      OffsetEdge lb2;
      List<OffsetEdge> edgesList = new List<OffsetEdge>();
      int ownCount = this.OffsetEdges.Count;
      for (int index = GD.A(24196); index < ownCount; index += GD.A(24200))
      {
        lb1 = this.OffsetEdges[index];
        edgesList.Add(lb1.Copy());
      }
      edgesList.Sort(new Comparison<OffsetEdge>(OffsetEdge.CompareByExtent));
      int count = edgesList.Count;
      for (int index1 = GD.A(24204); index1 < count & flag2; index1 += GD.A(24244))
      {
        lb1 = edgesList[index1];
        double startX1 = lb1.StartPoint.X;
        double endX1 = lb1.EndPoint.X;
        double lowX1 = Math.Min(startX1, endX1);
        double highX1 = Math.Max(startX1, endX1);
        flag1 = GD.A(24208) != 0;
        for (int index2 = index1 + GD.A(24212); index2 < count & flag1; index2 += GD.A(24240))
        {
          lb2 = edgesList[index2];
          double startX2 = lb2.StartPoint.X;
          double endX2 = lb2.EndPoint.X;
          double lowX2 = Math.Min(startX2, endX2);
          // The product is at or below the threshold exactly when lowX2 lies between lowX1 and
          // highX1, so the two X ranges overlap.
          if ((lowX2 - lowX1) * (lowX2 - highX1) <= GD.gik(24216))
          {
            // When SegmentClassifier reports a crossing, the loop is marked as crossing itself and both loops
            // end.
            if ((int)SegmentClassifier.Classify(lb1.StartPoint.X, lb1.StartPoint.Y, lb1.EndPoint.X, lb1.EndPoint.Y, lb2.StartPoint.X, lb2.StartPoint.Y, lb2.EndPoint.X, lb2.EndPoint.Y, out double _, out double _) != GD.A(24224))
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
