using System;
using System.Collections.Generic;
using Ixtador.Framework.Hatching;

namespace A
{
  internal class OB
  {
    public OB()
      : base()
    {
    }

    /// <summary>
    /// Turns each loop still in the default state into a closed polyline made from its edge start
    /// points; loops whose area is at or below distance squared are dropped. For example, distance
    /// 2 needs area above 4.
    /// </summary>
    private static void A(List<NB> loops, List<JB> results, double distance)
    {
      int loopCount = AGD.A(loops);
      NB loop;
      JB mjb;
      List<HatchPoint> vertexesStartPoints;
      double minArea = distance * distance;
      for (int index1 = GD.A(24324); index1 < loopCount; index1 += GD.A(24344))
      {
        loop = ZFD.A(loops, index1);
        if (YFD.A(loop) == default(KB))
        {
          mjb = new JB();
          ZDD.A(mjb, GD.A(24328) != 0);
          vertexesStartPoints = YDD.A(mjb);
          List<LB> offsetEdges = WFD.B(loop);
          int count = TFD.A(offsetEdges);
          for (int index2 = GD.A(24332); index2 < count; index2 += GD.A(24336))
            AED.A(vertexesStartPoints, IFD.B(SFD.A(offsetEdges, index2)).A());
          if (QP.A(mjb.gjk()) > minArea)
          {
            YED.A(mjb, GD.A(24340) != 0);
            FED.A(results, mjb);
          }
        }
      }
    }

    /// <summary>
    /// Rejects offset edges that come within the scaled distance of any segment of the existing
    /// outlines.
    /// </summary>
    private static void A(List<LB> edges, List<JB> bulges, double distance)
    {
      distance = QP.A(distance) * GD.gik(24348);
      double squaredDistance = distance * distance;
      List<RB> rectPolyBulgeEdges = NGD.A();
      OB.A(bulges, rectPolyBulgeEdges);
      List<RB> sortedByY = MGD.A(rectPolyBulgeEdges);
      int edgeCount = TFD.A(edges);
      int segmentCount = LGD.A(rectPolyBulgeEdges);
      // Returns early when either list is empty: with no segments no edge can come too close,
      // and the first element reads below need segments to be present.
      if (edgeCount == 0 || segmentCount == 0)
        return;
      KGD.A(rectPolyBulgeEdges, new Comparison<RB>(RB.A));
      KGD.A(sortedByY, new Comparison<RB>(RB.B));
      LB lb;
      RB lrb;
      double firstX = EGD.A(HGD.A(rectPolyBulgeEdges, GD.A(24356)));
      double firstY = FGD.A(HGD.A(sortedByY, GD.A(24360)));
      for (int offIndex = GD.A(24364); offIndex < edgeCount; offIndex += GD.A(24392))
      {
        lb = SFD.A(edges, offIndex);
        if (YFD.A(OFD.B(lb)) == default(KB))
        {
          double low = KFD.A(lb) - distance;
          double high = JGD.A(lb) + distance;
          double left = JFD.A(lb) - distance;
          double right = IGD.A(lb) + distance;
          // Picks whichever sorted list gives the shorter scan, by X or by Y, based on how far the
          // padded box lies from the first segment.
          if (left - firstX < low - firstY)
          {
            for (int index = GD.A(24368); index < segmentCount; index += GD.A(24376))
            {
              lrb = HGD.A(rectPolyBulgeEdges, index);
              if (DGD.A(lrb) > left)
              {
                // Segments are sorted by lower X, so once one starts beyond the right edge no
                // later segment can overlap.
                if (!(right > EGD.A(lrb)))
                  break;
                if (FGD.A(lrb) < high)
                {
                  if (GGD.A(lrb) > low)
                  {
                    if (OB.A(JDD.A(IFD.B(lb)), IDD.A(IFD.B(lb)), JDD.A(HFD.B(lb)), IDD.A(HFD.B(lb)), JDD.A(CGD.A(lrb)), IDD.A(CGD.A(lrb)), JDD.A(BGD.A(lrb)), IDD.A(BGD.A(lrb)), distance, squaredDistance))
                    {
                      // One close segment is enough to reject the whole loop, so the scan stops
                      // there.
                      QFD.B(OFD.B(lb), (KB)GD.A(24372));
                      break;
                    }
                  }
                }
              }
            }
          }
          else
          {
            for (int index = GD.A(24380); index < segmentCount; index += GD.A(24388))
            {
              lrb = HGD.A(sortedByY, index);
              if (GGD.A(lrb) > low)
              {
                if (!(high > FGD.A(lrb)))
                  break;
                if (!(EGD.A(lrb) >= right) && !(DGD.A(lrb) <= left))
                {
                  if (OB.A(JDD.A(IFD.B(lb)), IDD.A(IFD.B(lb)), JDD.A(HFD.B(lb)), IDD.A(HFD.B(lb)), JDD.A(CGD.A(lrb)), IDD.A(CGD.A(lrb)), JDD.A(BGD.A(lrb)), IDD.A(BGD.A(lrb)), distance, squaredDistance))
                  {
                    QFD.B(OFD.B(lb), (KB)GD.A(24384));
                    break;
                  }
                }
              }
            }
          }
        }
      }
    }

    /// <summary>
    /// Splits each polyline into consecutive segments, and adds a closing segment from the last
    /// vertex back to the first when the polyline is closed.
    /// </summary>
    private static void A(List<JB> bulges, List<RB> segments)
    {
      JB mjb;
      List<HatchPoint> vertexesStartPoints1;
      HatchPoint hatchPoint1;
      HatchPoint hatchPoint2 = null;
      for (int count = JED.A(bulges), index1 = GD.A(24396); index1 < count; index1 += GD.A(24420))
      {
        mjb = MED.A(bulges, index1);
        vertexesStartPoints1 = YDD.A(mjb);
        int pointCount = XDD.A(vertexesStartPoints1);
        if (pointCount > GD.A(24400))
        {
          hatchPoint1 = VDD.A(vertexesStartPoints1, GD.A(24404));
          for (int index2 = GD.A(24408); index2 < pointCount; index2 += GD.A(24412))
          {
            hatchPoint2 = VDD.A(vertexesStartPoints1, index2);
            OGD.A(segments, new RB(hatchPoint1, hatchPoint2));
            hatchPoint1 = hatchPoint2;
          }
          if (WDD.A(mjb))
            OGD.A(segments, new RB(hatchPoint2, VDD.A(vertexesStartPoints1, GD.A(24416))));
        }
      }
    }

    /// <summary>
    /// Segments are close if either start point lies within distance of the other segment, or if
    /// the two segments intersect properly.
    /// </summary>
    private static bool A(
      double firstStartX,
      double firstStartY,
      double firstEndX,
      double firstEndY,
      double secondStartX,
      double secondStartY,
      double secondEndX,
      double secondEndY,
      double distance,
      double squaredDistance)
    {
      bool flag = OB.B(firstStartX, firstStartY, firstEndX, firstEndY, secondStartX, secondStartY, distance, squaredDistance);
      if (!flag)
        flag = OB.B(secondStartX, secondStartY, secondEndX, secondEndY, firstStartX, firstStartY, distance, squaredDistance);
      if (!flag)
        flag = OB.C(firstStartX, firstStartY, firstEndX, firstEndY, secondStartX, secondStartY, secondEndX, secondEndY);
      return flag;
    }

    private static bool B(double startX, double startY, double endX, double endY, double pointX, double pointY, double distance, double squaredDistance)
    {
      double num1 = endX - startX;
      double num2 = endY - startY;
      double num3 = pointX - startX;
      double num4 = pointY - startY;
      double num5 = (num1 * num3) + (num2 * num4);
      // The projection falls before the start, so the start point is the nearest point; it falls
      // past the end when the squared length is at or below the dot product.
      if (num5 <= GD.gik(24424))
        return ((startX - pointX) * (startX - pointX)) + ((startY - pointY) * (startY - pointY)) < squaredDistance;
      double num6 = (num1 * num1) + (num2 * num2);
      if (num6 <= num5)
        return ((endX - pointX) * (endX - pointX)) + ((endY - pointY) * (endY - pointY)) < squaredDistance;
      double num7 = num5 / num6;
      return (((num7 * num1) + startX - pointX) * ((num7 * num1) + startX - pointX)) + (((num7 * num2) + startY - pointY) * ((num7 * num2) + startY - pointY)) < squaredDistance;
    }

    /// <summary>
    /// Proper intersection test; parallel segments, including collinear overlaps, count as not
    /// crossing.
    /// </summary>
    private static bool C(double firstStartX, double firstStartY, double firstEndX, double firstEndY, double secondStartX, double secondStartY, double secondEndX, double secondEndY)
    {
      double num1 = secondEndX - secondStartX;
      double num2 = secondEndY - secondStartY;
      double num3 = firstEndX - firstStartX;
      double num4 = firstEndY - firstStartY;
      double num5 = firstStartY - secondStartY;
      double num6 = firstStartX - secondStartX;
      double num7 = (num2 * num3) - (num1 * num4);
      double num8 = (num1 * num5) - (num2 * num6);
      double num9 = (num3 * num5) - (num4 * num6);
      if (num7 != GD.gik(24432))
      {
        if (num8 > GD.gik(24440))
        {
          if (num9 > GD.gik(24448) && num8 < num7)
            return num9 < num7;
        }
        return GD.A(24456) != 0;
      }
      return GD.A(24460) != 0;
    }

    /// <summary>
    /// Follows NextEdge from each edge that has no loop yet and collects a loop; a chain that
    /// breaks on a null link still becomes a loop with the edges reached.
    /// </summary>
    private static void A(List<LB> edges, List<NB> loops)
    {
      int count = TFD.A(edges);
      for (int index = GD.A(24464); index < count; index += GD.A(24468))
      {
        LB lb = SFD.A(edges, index);
        if (OFD.B(lb) == null)
        {
          NB sp = new NB();
          List<LB> offsetEdges = WFD.B(sp);
          LB nextEdge = lb;
          do
          {
            if (nextEdge == null)
              break;
            VFD.A(offsetEdges, nextEdge);
            NFD.A(nextEdge, sp);
            nextEdge = MFD.B(nextEdge);
          }
          while (lb != nextEdge);
          PGD.A(loops, sp);
        }
      }
    }

    /// <summary>
    /// Splits into edges, builds loops, rejects loops near existing outlines, then keeps the large
    /// enough closed ones; the loops must be built before the proximity pass marks them.
    /// </summary>
    public static List<JB> A(List<JB> results, List<JB> source, List<JB> existingBulges, double distance)
    {
      List<LB> edgesList = XFD.A();
      List<NB> loopsList = QGD.A();
      SB.A(source, edgesList);
      OB.A(edgesList, loopsList);
      OB.A(edgesList, existingBulges, distance);
      OB.A(loopsList, results, distance);
      return results;
    }
  }
}
