/*
 * Holds the edges of one offset loop plus a state that OffsetLoopFilter uses to decide whether to
 * keep the loop. CrossesItself reports whether two of the loop's edges cross. It sorts copies of
 * the edges by X extent, compares each edge with the later edges that pass an X range test, and
 * leaves the crossing test itself to SegmentClassifier.
 */
using System;
using System.Collections.Generic;

namespace A
{
  internal class OffsetLoop
  {
    private List<OffsetEdge> offsetEdges;
    private LoopState loopState;

    public OffsetLoop()
    {
      this.OffsetEdges = new List<OffsetEdge>();
      // CollectKeptLoops keeps only loops whose state is default(LoopState), so the starting state
      // set here decides whether an unmarked loop is emitted.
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

    public bool CrossesItself()
    {
      bool continueInner = GD.A(24184) != 0;
      bool continueOuter = GD.A(24188) != 0;
      bool crosses = GD.A(24192) != 0;
      OffsetEdge edge;
      OffsetEdge other;
      // Works on copies so that sorting does not reorder OffsetEdges, whose order CollectKeptLoops
      // turns into polyline vertices.
      List<OffsetEdge> edgesList = new List<OffsetEdge>();
      int ownCount = this.OffsetEdges.Count;
      for (int index = GD.A(24196); index < ownCount; index += GD.A(24200))
      {
        edge = this.OffsetEdges[index];
        edgesList.Add(edge.Copy());
      }
      edgesList.Sort(new Comparison<OffsetEdge>(OffsetEdge.CompareByExtent));
      int count = edgesList.Count;
      for (int edgeIndex = GD.A(24204); edgeIndex < count & continueOuter; edgeIndex += GD.A(24244))
      {
        edge = edgesList[edgeIndex];
        double startX1 = edge.StartPoint.X;
        double endX1 = edge.EndPoint.X;
        double lowX1 = Math.Min(startX1, endX1);
        double highX1 = Math.Max(startX1, endX1);
        continueInner = GD.A(24208) != 0;
        for (int otherIndex = edgeIndex + GD.A(24212); otherIndex < count & continueInner; otherIndex += GD.A(24240))
        {
          other = edgesList[otherIndex];
          double startX2 = other.StartPoint.X;
          double endX2 = other.EndPoint.X;
          double lowX2 = Math.Min(startX2, endX2);
          // Because edges are sorted by lower X, the product of the two differences tests where
          // lowX2 sits relative to lowX1 and highX1, that is, whether the later edge can overlap
          // this one in X.
          if ((lowX2 - lowX1) * (lowX2 - highX1) <= GD.gik(24216))
          {
            // When SegmentClassifier reports a crossing, the loop is marked as crossing itself and both loops
            // end.
            if ((int)SegmentClassifier.Classify(edge.StartPoint.X, edge.StartPoint.Y, edge.EndPoint.X, edge.EndPoint.Y, other.StartPoint.X, other.StartPoint.Y, other.EndPoint.X, other.EndPoint.Y, out double _, out double _) != GD.A(24224))
              continue;
            crosses = GD.A(24228) != 0;
            continueOuter = GD.A(24232) != 0;
            break;
          }
          // Reached only when the X test fails, because the continue above skips this line for
          // edges that were passed to the classifier.
          continueInner = GD.A(24236) != 0;
        }
      }
      return crosses;
    }
  }
}
