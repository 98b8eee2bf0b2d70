/*
 * Turns cut offset edges into closed polylines, dropping loops that come too close to existing
 * outlines or that enclose too little area. Filter runs the steps in a fixed order.
 * PolygonSplitter.BuildCutEdges fills the edge list, and BuildLoops groups the edges into loops by
 * following NextEdge and sets each edge's Loop. RejectLoopsNearOutlines then changes the state of
 * any loop with an edge near an outline segment, and CollectKeptLoops emits the loops still in the
 * default state. The order matters because the proximity scan reads edge.Loop, which stays null
 * until BuildLoops has run.
 */
using System;
using System.Collections.Generic;
using Ixtador.Framework.Hatching;

namespace A
{
  internal class OffsetLoopFilter
  {
    public OffsetLoopFilter()
      : base()
    {
    }

    private static void CollectKeptLoops(List<OffsetLoop> loops, List<HatchPolyline> results, double distance)
    {
      int loopCount = loops.Count;
      OffsetLoop loop;
      HatchPolyline polyline;
      List<HatchPoint> points;
      // The area threshold is the square of the distance; with distance 0.5 a loop must enclose
      // more than 0.25, so a loop of area 0.2 is dropped.
      double minArea = distance * distance;
      for (int loopIndex = GD.A(24324); loopIndex < loopCount; loopIndex += GD.A(24344))
      {
        loop = loops[loopIndex];
        if (loop.LoopState == default(LoopState))
        {
          polyline = new HatchPolyline();
          polyline.Closed = GD.A(24328) != 0;
          points = polyline.Points;
          List<OffsetEdge> offsetEdges = loop.OffsetEdges;
          int count = offsetEdges.Count;
          for (int edgeIndex = GD.A(24332); edgeIndex < count; edgeIndex += GD.A(24336))
            points.Add(offsetEdges[edgeIndex].StartPoint.Copy());
          if (Math.Abs(polyline.SignedArea()) > minArea)
          {
            polyline.Simple = GD.A(24340) != 0;
            results.Add(polyline);
          }
        }
      }
    }

    private static void RejectLoopsNearOutlines(List<OffsetEdge> edges, List<HatchPolyline> bulges, double distance)
    {
      // The search radius is the absolute distance times a scale factor; squaredDistance lets the
      // point tests compare without square roots.
      distance = Math.Abs(distance) * GD.gik(24348);
      double squaredDistance = distance * distance;
      List<OutlineSegment> sortedByX = new List<OutlineSegment>();
      OffsetLoopFilter.CollectSegments(bulges, sortedByX);
      // A second list over the same segment objects, so each axis can have its own sort order.
      List<OutlineSegment> sortedByY = new List<OutlineSegment>(sortedByX);
      int edgeCount = edges.Count;
      int segmentCount = sortedByX.Count;
      // Returns early when either list is empty: with no segments no edge can come too close,
      // and the first element reads below need segments to be present.
      if (edgeCount == 0 || segmentCount == 0)
        return;
      sortedByX.Sort(new Comparison<OutlineSegment>(OutlineSegment.CompareByXMin));
      sortedByY.Sort(new Comparison<OutlineSegment>(OutlineSegment.CompareByYMin));
      OffsetEdge edge;
      OutlineSegment segment;
      double firstX = sortedByX[GD.A(24356)].XMin;
      double firstY = sortedByY[GD.A(24360)].YMin;
      for (int edgeIndex = GD.A(24364); edgeIndex < edgeCount; edgeIndex += GD.A(24392))
      {
        edge = edges[edgeIndex];
        // Edges of loops already marked are skipped, so once one edge rejects a loop, that loop's
        // remaining edges are not tested.
        if (edge.Loop.LoopState == default(LoopState))
        {
          double low = edge.MinY - distance;
          double high = edge.MaxY + distance;
          double left = edge.MinX - distance;
          double right = edge.MaxX + distance;
          // Picks the axis on which the widened box starts closer to the first sorted segment, so
          // fewer leading segments must be passed over; firstX 0, left 2, firstY 0 and low 10 give
          // 2 < 10 and the X-sorted sweep.
          if (left - firstX < low - firstY)
          {
            for (int index = GD.A(24368); index < segmentCount; index += GD.A(24376))
            {
              segment = sortedByX[index];
              if (segment.XMax > left)
              {
                // Segments are sorted by XMin, so once one starts at or beyond the box's right
                // side every later one does too, and the scan stops.
                if (!(right > segment.XMin))
                  break;
                if (segment.YMin < high)
                {
                  if (segment.YMax > low)
                  {
                    if (OffsetLoopFilter.SegmentsClose(edge.StartPoint.X, edge.StartPoint.Y, edge.EndPoint.X, edge.EndPoint.Y, segment.StartPoint.X, segment.StartPoint.Y, segment.EndPoint.X, segment.EndPoint.Y, distance, squaredDistance))
                    {
                      // Marks the whole loop through this edge and stops scanning segments for the
                      // edge.
                      edge.Loop.LoopState = (LoopState)GD.A(24372);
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
              segment = sortedByY[index];
              if (segment.YMax > low)
              {
                // Same early stop as the X sweep, relying on the YMin order.
                if (!(high > segment.YMin))
                  break;
                if (!(segment.XMin >= right) && !(segment.XMax <= left))
                {
                  if (OffsetLoopFilter.SegmentsClose(edge.StartPoint.X, edge.StartPoint.Y, edge.EndPoint.X, edge.EndPoint.Y, segment.StartPoint.X, segment.StartPoint.Y, segment.EndPoint.X, segment.EndPoint.Y, distance, squaredDistance))
                  {
                    edge.Loop.LoopState = (LoopState)GD.A(24384);
                    break;
                  }
                }
              }
            }
          }
        }
      }
    }

    private static void CollectSegments(List<HatchPolyline> bulges, List<OutlineSegment> segments)
    {
      HatchPolyline polyline;
      List<HatchPoint> points;
      HatchPoint previous;
      HatchPoint current = null;
      for (int count = bulges.Count, polylineIndex = GD.A(24396); polylineIndex < count; polylineIndex += GD.A(24420))
      {
        polyline = bulges[polylineIndex];
        points = polyline.Points;
        int pointCount = points.Count;
        // Polylines with too few points add no segments; otherwise consecutive points are paired.
        if (pointCount > GD.A(24400))
        {
          previous = points[GD.A(24404)];
          for (int pointIndex = GD.A(24408); pointIndex < pointCount; pointIndex += GD.A(24412))
          {
            current = points[pointIndex];
            segments.Add(new OutlineSegment(previous, current));
            previous = current;
          }
          // For a closed outline a closing segment is added; current still holds the last point
          // from the loop above.
          if (polyline.Closed)
            segments.Add(new OutlineSegment(current, points[GD.A(24416)]));
        }
      }
    }

    private static bool SegmentsClose(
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
      // Two point-to-segment checks use the start points, each measured against the other segment;
      // a crossing between the segments is caught by SegmentsCross.
      bool close = OffsetLoopFilter.PointNearSegment(firstStartX, firstStartY, firstEndX, firstEndY, secondStartX, secondStartY, distance, squaredDistance);
      if (!close)
        close = OffsetLoopFilter.PointNearSegment(secondStartX, secondStartY, secondEndX, secondEndY, firstStartX, firstStartY, distance, squaredDistance);
      if (!close)
        close = OffsetLoopFilter.SegmentsCross(firstStartX, firstStartY, firstEndX, firstEndY, secondStartX, secondStartY, secondEndX, secondEndY);
      return close;
    }

    private static bool PointNearSegment(double startX, double startY, double endX, double endY, double pointX, double pointY, double distance, double squaredDistance)
    {
      // Projects the point onto the segment, with dot being the projection scaled by the squared
      // length; segment (0,0)-(4,0) and point (1,2) give dot 4, squaredLength 16, fraction 0.25,
      // nearest point (1,0) and squared distance 4, which counts as close for distance 3 because 4
      // < 9.
      double deltaX = endX - startX;
      double deltaY = endY - startY;
      double toPointX = pointX - startX;
      double toPointY = pointY - startY;
      double dot = (deltaX * toPointX) + (deltaY * toPointY);
      if (dot <= GD.gik(24424))
        return ((startX - pointX) * (startX - pointX)) + ((startY - pointY) * (startY - pointY)) < squaredDistance;
      double squaredLength = (deltaX * deltaX) + (deltaY * deltaY);
      // A projection at or past the end point measures to the end point instead.
      if (squaredLength <= dot)
        return ((endX - pointX) * (endX - pointX)) + ((endY - pointY) * (endY - pointY)) < squaredDistance;
      // A zero-length segment makes dot and squaredLength both zero, so one of the returns above
      // is always taken and this division is not reached.
      double fraction = dot / squaredLength;
      return (((fraction * deltaX) + startX - pointX) * ((fraction * deltaX) + startX - pointX)) + (((fraction * deltaY) + startY - pointY) * ((fraction * deltaY) + startY - pointY)) < squaredDistance;
    }

    private static bool SegmentsCross(double firstStartX, double firstStartY, double firstEndX, double firstEndY, double secondStartX, double secondStartY, double secondEndX, double secondEndY)
    {
      // Solves start1 + t·d1 = start2 + u·d2: numeratorFirst / denominator is t along the first
      // segment and numeratorSecond / denominator is u along the second, and the numerators are
      // compared with the denominator directly to avoid dividing.
      double secondDeltaX = secondEndX - secondStartX;
      double secondDeltaY = secondEndY - secondStartY;
      double firstDeltaX = firstEndX - firstStartX;
      double firstDeltaY = firstEndY - firstStartY;
      double startDeltaY = firstStartY - secondStartY;
      double startDeltaX = firstStartX - secondStartX;
      double denominator = (secondDeltaY * firstDeltaX) - (secondDeltaX * firstDeltaY);
      double numeratorFirst = (secondDeltaX * startDeltaY) - (secondDeltaY * startDeltaX);
      double numeratorSecond = (firstDeltaX * startDeltaY) - (firstDeltaY * startDeltaX);
      if (denominator != GD.gik(24432))
      {
        if (numeratorFirst > GD.gik(24440))
        {
          if (numeratorSecond > GD.gik(24448) && numeratorFirst < denominator)
            return numeratorSecond < denominator;
        }
        return GD.A(24456) != 0;
      }
      return GD.A(24460) != 0;
    }

    private static void BuildLoops(List<OffsetEdge> edges, List<OffsetLoop> loops)
    {
      int count = edges.Count;
      for (int index = GD.A(24464); index < count; index += GD.A(24468))
      {
        OffsetEdge start = edges[index];
        // Edges already placed by an earlier walk are skipped, so each edge joins one loop.
        if (start.Loop == null)
        {
          OffsetLoop loop = new OffsetLoop();
          List<OffsetEdge> offsetEdges = loop.OffsetEdges;
          OffsetEdge nextEdge = start;
          do
          {
            // A chain that ends at null instead of returning to start still becomes a loop of the
            // edges walked so far.
            if (nextEdge == null)
              break;
            offsetEdges.Add(nextEdge);
            nextEdge.Loop = loop;
            nextEdge = nextEdge.NextEdge;
          }
          while (start != nextEdge);
          loops.Add(loop);
        }
      }
    }

    public static List<HatchPolyline> Filter(List<HatchPolyline> results, List<HatchPolyline> source, List<HatchPolyline> existingBulges, double distance)
    {
      List<OffsetEdge> edgesList = new List<OffsetEdge>();
      List<OffsetLoop> loopsList = new List<OffsetLoop>();
      // The given results list is extended and returned, not replaced.
      PolygonSplitter.BuildCutEdges(source, edgesList);
      OffsetLoopFilter.BuildLoops(edgesList, loopsList);
      OffsetLoopFilter.RejectLoopsNearOutlines(edgesList, existingBulges, distance);
      OffsetLoopFilter.CollectKeptLoops(loopsList, results, distance);
      return results;
    }
  }
}
