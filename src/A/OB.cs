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
    private static void A(List<OffsetLoop> loops, List<HatchPolyline> results, double distance)
    {
      int loopCount = loops.Count;
      OffsetLoop loop;
      HatchPolyline mjb;
      List<HatchPoint> vertexesStartPoints;
      double minArea = distance * distance;
      for (int index1 = GD.A(24324); index1 < loopCount; index1 += GD.A(24344))
      {
        loop = loops[index1];
        if (loop.LoopState == default(LoopState))
        {
          mjb = new HatchPolyline();
          mjb.Closed = GD.A(24328) != 0;
          vertexesStartPoints = mjb.Points;
          List<OffsetEdge> offsetEdges = loop.OffsetEdges;
          int count = offsetEdges.Count;
          for (int index2 = GD.A(24332); index2 < count; index2 += GD.A(24336))
            vertexesStartPoints.Add(offsetEdges[index2].StartPoint.Copy());
          if (Math.Abs(mjb.SignedArea()) > minArea)
          {
            mjb.Simple = GD.A(24340) != 0;
            results.Add(mjb);
          }
        }
      }
    }

    /// <summary>
    /// Rejects offset edges that come within the scaled distance of any segment of the existing
    /// outlines.
    /// </summary>
    private static void A(List<OffsetEdge> edges, List<HatchPolyline> bulges, double distance)
    {
      distance = Math.Abs(distance) * GD.gik(24348);
      double squaredDistance = distance * distance;
      List<OutlineSegment> rectPolyBulgeEdges = new List<OutlineSegment>();
      OB.A(bulges, rectPolyBulgeEdges);
      List<OutlineSegment> sortedByY = new List<OutlineSegment>(rectPolyBulgeEdges);
      int edgeCount = edges.Count;
      int segmentCount = rectPolyBulgeEdges.Count;
      // Returns early when either list is empty: with no segments no edge can come too close,
      // and the first element reads below need segments to be present.
      if (edgeCount == 0 || segmentCount == 0)
        return;
      rectPolyBulgeEdges.Sort(new Comparison<OutlineSegment>(OutlineSegment.CompareByXMin));
      sortedByY.Sort(new Comparison<OutlineSegment>(OutlineSegment.CompareByYMin));
      OffsetEdge lb;
      OutlineSegment lrb;
      double firstX = rectPolyBulgeEdges[GD.A(24356)].XMin;
      double firstY = sortedByY[GD.A(24360)].YMin;
      for (int offIndex = GD.A(24364); offIndex < edgeCount; offIndex += GD.A(24392))
      {
        lb = edges[offIndex];
        if (lb.Loop.LoopState == default(LoopState))
        {
          double low = lb.MinY - distance;
          double high = lb.MaxY + distance;
          double left = lb.MinX - distance;
          double right = lb.MaxX + distance;
          // Picks whichever sorted list gives the shorter scan, by X or by Y, based on how far the
          // padded box lies from the first segment.
          if (left - firstX < low - firstY)
          {
            for (int index = GD.A(24368); index < segmentCount; index += GD.A(24376))
            {
              lrb = rectPolyBulgeEdges[index];
              if (lrb.XMax > left)
              {
                // Segments are sorted by lower X, so once one starts beyond the right edge no
                // later segment can overlap.
                if (!(right > lrb.XMin))
                  break;
                if (lrb.YMin < high)
                {
                  if (lrb.YMax > low)
                  {
                    if (OB.A(lb.StartPoint.X, lb.StartPoint.Y, lb.EndPoint.X, lb.EndPoint.Y, lrb.StartPoint.X, lrb.StartPoint.Y, lrb.EndPoint.X, lrb.EndPoint.Y, distance, squaredDistance))
                    {
                      // One close segment is enough to reject the whole loop, so the scan stops
                      // there.
                      lb.Loop.LoopState = (LoopState)GD.A(24372);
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
              lrb = sortedByY[index];
              if (lrb.YMax > low)
              {
                if (!(high > lrb.YMin))
                  break;
                if (!(lrb.XMin >= right) && !(lrb.XMax <= left))
                {
                  if (OB.A(lb.StartPoint.X, lb.StartPoint.Y, lb.EndPoint.X, lb.EndPoint.Y, lrb.StartPoint.X, lrb.StartPoint.Y, lrb.EndPoint.X, lrb.EndPoint.Y, distance, squaredDistance))
                  {
                    lb.Loop.LoopState = (LoopState)GD.A(24384);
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
    private static void A(List<HatchPolyline> bulges, List<OutlineSegment> segments)
    {
      HatchPolyline mjb;
      List<HatchPoint> vertexesStartPoints1;
      HatchPoint hatchPoint1;
      HatchPoint hatchPoint2 = null;
      for (int count = bulges.Count, index1 = GD.A(24396); index1 < count; index1 += GD.A(24420))
      {
        mjb = bulges[index1];
        vertexesStartPoints1 = mjb.Points;
        int pointCount = vertexesStartPoints1.Count;
        if (pointCount > GD.A(24400))
        {
          hatchPoint1 = vertexesStartPoints1[GD.A(24404)];
          for (int index2 = GD.A(24408); index2 < pointCount; index2 += GD.A(24412))
          {
            hatchPoint2 = vertexesStartPoints1[index2];
            segments.Add(new OutlineSegment(hatchPoint1, hatchPoint2));
            hatchPoint1 = hatchPoint2;
          }
          if (mjb.Closed)
            segments.Add(new OutlineSegment(hatchPoint2, vertexesStartPoints1[GD.A(24416)]));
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
    private static void A(List<OffsetEdge> edges, List<OffsetLoop> loops)
    {
      int count = edges.Count;
      for (int index = GD.A(24464); index < count; index += GD.A(24468))
      {
        OffsetEdge lb = edges[index];
        if (lb.Loop == null)
        {
          OffsetLoop sp = new OffsetLoop();
          List<OffsetEdge> offsetEdges = sp.OffsetEdges;
          OffsetEdge nextEdge = lb;
          do
          {
            if (nextEdge == null)
              break;
            offsetEdges.Add(nextEdge);
            nextEdge.Loop = sp;
            nextEdge = nextEdge.NextEdge;
          }
          while (lb != nextEdge);
          loops.Add(sp);
        }
      }
    }

    /// <summary>
    /// Splits into edges, builds loops, rejects loops near existing outlines, then keeps the large
    /// enough closed ones; the loops must be built before the proximity pass marks them.
    /// </summary>
    public static List<HatchPolyline> A(List<HatchPolyline> results, List<HatchPolyline> source, List<HatchPolyline> existingBulges, double distance)
    {
      List<OffsetEdge> edgesList = new List<OffsetEdge>();
      List<OffsetLoop> loopsList = new List<OffsetLoop>();
      SB.A(source, edgesList);
      OB.A(edgesList, loopsList);
      OB.A(edgesList, existingBulges, distance);
      OB.A(loopsList, results, distance);
      return results;
    }
  }
}
