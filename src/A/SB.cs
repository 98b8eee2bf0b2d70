/*
 * Splits self-crossing polylines into simple loops and arranges polylines by containment.
 * SplitSelfCrossing cuts one polyline wherever its own segments cross or overlap, inserts the cut
 * points, stores each piece with a reversed twin and traces the pieces into loops by angle.
 * SplitAtCrossings pools many polylines into linked directed edges, cuts each crossing pair and
 * swaps their successors, then walks the rings that result. Nest sorts polylines by absolute area,
 * places each under the deepest containing one, and reverses point order by depth and orientation.
 */
using System;
using Ixtador.Framework.Hatching;
using System.Collections.Generic;
namespace A
{
    internal class PolygonSplitter
    {
        public PolygonSplitter() { }

        /// <summary>
        /// Descends through the first child at each level that contains inner, and adds inner where
        /// no child does; returns false if outer itself does not contain it. Requiring a strictly
        /// larger area first means equal-area polygons never nest in each other, and the Contains
        /// test is skipped. The flag is negated at each level, so the reversal rule alternates with
        /// depth.
        /// </summary>
        private static bool TryNest(ContainmentNode outer, ContainmentNode inner, bool reverseIfClockwise)
        {
            if (outer.OuterPolyArea > inner.OuterPolyArea)
            {
                if (PolygonSplitter.Contains(outer.OuterPolyline, inner.OuterPolyline))
                {
                    var children = outer.InnerPolyNodeList;
                    for (var i = 0; i < children.Count; i += 1)
                    {
                        if (PolygonSplitter.TryNest(children[i], inner, reverseIfClockwise == false))
                            return true;
                    }
                    children.Add(inner);
                    // Reverses when the orientation flag equals reverseIfClockwise. Nest passes
                    // false for children of top-level nodes, so a child there with its flag unset
                    // is reversed; one level deeper true is passed, the same rule Nest uses for
                    // top-level nodes.
                    if (!(inner.ClockwisePolygon ^ reverseIfClockwise)) inner.OuterPolyline.Points.Reverse();
                    return true;
                }
                return false;
            }
            return false;
        }

        /// <summary>
        /// Uses a winding number counted in quadrant steps around each inner point. Points on
        /// outer's boundary are skipped, and the first point off the boundary decides: a winding of
        /// ±4 returns true at once, and any other value returns false. If inner has no points, or
        /// all of them lie on the boundary, the result is true.
        /// </summary>
        private static bool Contains(HatchPolyline outer, HatchPolyline inner)
        {
            //ie is inner inside outer?
            var result = true;
            var outerPoints = outer.Points;
            for (int count = inner.Points.Count, index = 0; index < count; ++index)
            {
                HatchPoint point = inner.Points[index];
                double x = point.X;
                double y = point.Y;
                int outerCount = outerPoints.Count;
                // Starting from the last vertex makes the first edge the closing one, so the ring
                // is walked closed.
                HatchPoint previous = outerPoints[outerCount - 1];
                int previousQuadrant = PolygonSplitter.Quadrant(previous, x, y);
                int winding = 0;
                bool onEdge = false;
                for (int j = 0; j < outerCount; ++j)
                {
                    HatchPoint current = outerPoints[j];
                    // Vertical edges are tested apart because the slope below would divide by
                    // zero; a zero or negative product of the y differences means y lies between
                    // the edge's ends.
                    if (current.X == previous.X)
                    {
                        if (x == current.X && (current.Y - y) * (previous.Y - y) <= 0)
                        {
                            onEdge = true;
                            break;
                        }
                    }
                    else if ((current.Y - y) * (previous.Y - y) <= 0)
                    {
                        if ((current.X - x) * (previous.X - x) <= 0)
                        {
                            // Height of the edge's line at the point's x, by linear interpolation;
                            // exact equality puts the point on the edge.
                            double edgeY = (previous.Y - current.Y) / (previous.X - current.X) * (x - previous.X) + previous.Y;
                            if (y == edgeY)
                            {
                                onEdge = true;
                                break;
                            }
                        }
                    }
                    int quadrant = PolygonSplitter.Quadrant(current, x, y);
                    // A quarter-turn gives ±1; after AdjustQuadrantStep corrects wraps and
                    // diagonal jumps, one full turn around the point sums to ±4, and an outside
                    // point sums to 0.
                    int delta = quadrant - previousQuadrant;
                    PolygonSplitter.AdjustQuadrantStep(ref delta, previous, current, x, y);
                    winding += delta;
                    previousQuadrant = quadrant;
                    previous = current;
                }
                // This break ends the point loop with result still true; a boundary point goes on
                // to the next inner point whatever its partial winding.
                if (winding == 4 || winding == -4)
                {
                    if (onEdge)
                        continue;
                    break;
                }
                if (!onEdge)
                {
                    result = false;
                    break;
                }
            }
            return result;
        }

        /// <summary>
        /// Numbers quadrants counterclockwise around (x, y): 0 right-above, 1 left-above, 2
        /// left-below, 3 right-below. X equal to x counts as left and Y equal to y as below, so
        /// each point gets exactly one quadrant.
        /// </summary>
        private static int Quadrant(HatchPoint point, double x, double y)
        {
            if (point.X > x)
            {
                if (point.Y > y) return 0;
                else return 3;
            }
            else
            {
                if (point.Y > y) return 1;
                else return 2;
            }
        }

        /// <summary>
        /// X where the line through both points meets height y. Example: (0,0) and (4,4) at y 2
        /// give 4 - 2*(-4)/(-4) = 2. It is only called for diagonal quadrant jumps, where one Y is
        /// above y and the other is not, so the divisor is nonzero.
        /// </summary>
        private static double CrossingX(HatchPoint first, HatchPoint second, double y)
        {
            return second.X - (second.Y - y) * (first.X - second.X) / (first.Y - second.Y);
        }

        /// <summary>
        /// A step of ±3 wraps between quadrants 3 and 0 and is really a quarter-turn the other way:
        /// 0 to 3 gives 3, corrected to -1. A step of ±2 jumps to the opposite quadrant, and its
        /// sign depends on the side the edge passes: from 0 to 2 with the crossing at or right of x
        /// the edge goes through quadrant 3, clockwise, so 2 becomes -2.
        /// </summary>
        private static void AdjustQuadrantStep(ref int delta, HatchPoint previous, HatchPoint current, double x, double y)
        {
            switch (delta)
            {
                case -2:
                case 2:
                    if (PolygonSplitter.CrossingX(previous, current, y) >= x)
                        delta = -delta;
                    break;
                case 3:
                    delta = -1;
                    break;
                case -3:
                    delta = 1;
                    break;
            }
            return;
        }

        /// <summary>
        /// Follows NextEdge from each edge not yet marked, adding a copy of every reached edge's
        /// end point, until the walk returns to its first edge, meets a null link or reaches a
        /// marked edge. The single marker object only serves as a non-null Loop value, so each edge
        /// joins at most one polygon, and each polygon begins at the end point of the first
        /// unmarked edge in list order.
        /// </summary>
        private static void CollectPolygons(List<OffsetEdge> edges, List<HatchPolyline> polygons)
        {
            int count = edges.Count;
            OffsetEdge first, edge;
            HatchPolyline polygon;
            List<HatchPoint> points;
            OffsetLoop marker = new OffsetLoop();
            for (int i = 0; i < count; ++i)
            {
                first = edges[i];
                if (first.Loop == null)
                {
                    polygon = new HatchPolyline();
                    points = polygon.Points;
                    edge = first;
                    do
                    {
                        if (edge == null || edge.Loop != null)
                            break;
                        points.Add(edge.EndPoint.Copy());
                        edge.Loop = marker;
                        edge = edge.NextEdge;
                    }
                    while (first != edge);
                    polygons.Add(polygon);
                }
            }
        }

        /// <summary>
        /// Turns each polyline into a ring of directed edges, one per consecutive point pair plus a
        /// closing edge from the last point to the first, which links back to the ring's first
        /// edge. Edges are tagged by the sign of their x change; vertical edges are VerticalUp when
        /// y grows and XDecreasing otherwise, zero-length ones included.
        /// </summary>
        private static void BuildEdges(IList<HatchPolyline> polygons, IList<OffsetEdge> edges)
        {
            OffsetEdge edge = default(OffsetEdge);
            OffsetEdge firstEdge = null;
            for (int count = polygons.Count, index = 0; index < count; ++index)
            {
                var points = polygons[index].Points;
                OffsetEdge previousEdge = null;
                int last = points.Count - 1;
                for (int i = 0; i < last; ++i)
                {
                    HatchPoint start = points[i], end = points[i + 1];
                    if (end.X > start.X)
                    {
                        // Extends a run of x-increasing edges. When the run ends, i points at the
                        // pair not yet handled, and the --i below cancels the for loop's ++i so
                        // that pair comes next; a run reaching the last pair leaves i at last,
                        // ending the for.
                        while (end.X > start.X)
                        {
                            edge = new OffsetEdge(start.X, start.Y, end.X, end.Y, EdgeDirection.XIncreasing);
                            if (previousEdge != null)
                                previousEdge.NextEdge = edge;
                            else
                                firstEdge = edge;
                            previousEdge = edge;
                            edges.Add(edge);
                            if (++i >= last)
                                break;
                            start = end;
                            end = points[(i + 1)];
                        }
                        --i;
                    }
                    else if (end.X < start.X)
                    {
                        while (end.X < start.X)
                        {
                            edge = new OffsetEdge(start.X, start.Y, end.X, end.Y, EdgeDirection.XDecreasing);
                            edges.Add(edge);
                            if (previousEdge != null)
                                previousEdge.NextEdge = edge;
                            else
                                firstEdge = edge;
                            previousEdge = edge;
                            if (++i >= last)
                                break;
                            start = end;
                            end = points[(i + 1)];
                        }
                        --i;
                    }
                    else
                    {
                        if (end.Y > start.Y)
                            edge = new OffsetEdge(start.X, start.Y, end.X, end.Y, EdgeDirection.VerticalUp);
                        else
                            edge = new OffsetEdge(start.X, start.Y, end.X, end.Y, EdgeDirection.XDecreasing);
                        edges.Add(edge);
                        if (previousEdge != null)
                            previousEdge.NextEdge = edge;
                        else
                            firstEdge = edge;
                        previousEdge = edge;
                    }
                }
                HatchPoint closingStart = points[last];
                HatchPoint closingEnd = points[0];
                if (closingStart.X < closingEnd.X)
                {
                    edge = new OffsetEdge(closingStart.X, closingStart.Y, closingEnd.X, closingEnd.Y, EdgeDirection.XIncreasing);
                    edges.Add(edge);
                    if (previousEdge != null)
                        previousEdge.NextEdge = edge;
                    previousEdge = edge;
                }
                else if (closingStart.X > closingEnd.X)
                {
                    edge = new OffsetEdge(closingStart.X, closingStart.Y, closingEnd.X, closingEnd.Y, EdgeDirection.XDecreasing);
                    edges.Add(edge);
                    if (previousEdge != null)
                        previousEdge.NextEdge = edge;
                    previousEdge = edge;
                }
                else
                {
                    if (closingEnd.Y > closingStart.Y)
                        edge = new OffsetEdge(closingStart.X, closingStart.Y, closingEnd.X, closingEnd.Y, EdgeDirection.VerticalUp);
                    else
                        edge = new OffsetEdge(closingStart.X, closingStart.Y, closingEnd.X, closingEnd.Y, EdgeDirection.XDecreasing);
                    edges.Add(edge);
                    if (previousEdge != null)
                        previousEdge.NextEdge = edge;
                    previousEdge = edge;
                }
                edge.NextEdge = firstEdge;
            }
        }

        /// <summary>
        /// Finds crossing pairs with a sweep over edges sorted by MinX, then cuts both edges of
        /// each pair and swaps their continuations, so a ring that crossed itself there falls apart
        /// into separate rings. Returns whether any crossing was found.
        /// </summary>
        private static bool CutAtCrossings(List<OffsetEdge> edges)
        {
            edges.Sort(OffsetEdge.CompareByMinX);
            int count = edges.Count;
            double x, y;
            List<EdgeCrossing> intersections = new List<EdgeCrossing>();
            bool found = false;
            for (int i = 0; i < count; ++i)
            {
                OffsetEdge first = edges[i];
                double startX = first.StartPoint.X, startY = first.StartPoint.Y;
                double endX = first.EndPoint.X, endY = first.EndPoint.Y;
                double minY = first.MinY, maxY = first.MaxY, maxX = first.MaxX;
                for (int j = (i + 1); j < count; ++j)
                {
                    OffsetEdge second = edges[j];
                    double otherMinX = second.MinX;
                    // With edges in ascending MinX order, once one starts at or beyond this edge's
                    // maxX all later ones do too, so the scan stops; pairs that only touch in x
                    // are never classified.
                    if (!(maxX > otherMinX)) break;
                    double otherMinY = second.MinY;
                    double otherMaxY = second.MaxY;
                    if (otherMinY >= maxY || otherMaxY <= minY)
                        continue;
                    if (SegmentClassifier.Classify(startX, startY, endX, endY, second.StartPoint.X, second.StartPoint.Y, second.EndPoint.X, second.EndPoint.Y, out x, out y) == SegmentRelation.Crossing)
                    {
                        //AddIntersection
                        EdgeCrossing intersection = new EdgeCrossing(x, y, first, second);
                        intersections.Add(intersection);
                        found = true;
                    }
                }
            }

            int intersectionCount = intersections.Count;
            if (intersectionCount > 0) intersections.Sort(EdgeCrossing.CompareByPosition);
            if (intersectionCount != 0)
            {
                for (int i = 0; i < intersectionCount; ++i)
                {
                    EdgeCrossing intersection = intersections[i];
                    OffsetEdge first = intersection.First;
                    OffsetEdge second = intersection.Second;
                    x = intersection.X; y = intersection.Y;
                    // Each edge is cut at the crossing: the tail runs from the crossing to the old
                    // end with the same direction, and the original is shortened to end there.
                    OffsetEdge firstTail = new OffsetEdge(x, y, first.EndPoint.X, first.EndPoint.Y, first.EdgeDirection);
                    first.EndPoint.X = x;
                    first.EndPoint.Y = y;
                    OffsetEdge secondTail = new OffsetEdge(x, y, second.EndPoint.X, second.EndPoint.Y, second.EdgeDirection);
                    second.EndPoint.X = x;
                    second.EndPoint.Y = y;
                    // Swapping successors makes first continue along second's tail and second
                    // along first's; in a figure-eight this turns the single ring into two, one
                    // per lobe.
                    secondTail.NextEdge = second.NextEdge;
                    firstTail.NextEdge = first.NextEdge;
                    first.NextEdge = secondTail;
                    second.NextEdge = firstTail;
                    first.UpdateBounds();
                    second.UpdateBounds();
                    edges.Add(firstTail);
                    edges.Add(secondTail);
                    // Later crossings naming first or second may now lie on a new tail and are
                    // redirected to it. Only XIncreasing edges, and VerticalUp ones as Second, are
                    // redirected; an XIncreasing Second moves only when the crossing's x falls
                    // outside the shortened head's x range. Only the first matching test applies
                    // to each crossing.
                    for (int j = i + 1; j < intersectionCount; ++j)
                    {
                        intersection = intersections[j];
                        if (intersection.First == first && first.EdgeDirection == EdgeDirection.XIncreasing)
                        {
                            intersection.First = firstTail;
                            continue;
                        }
                        if (intersection.First == second && second.EdgeDirection == EdgeDirection.XIncreasing)
                        {
                            intersection.First = secondTail;
                            continue;
                        }
                        if (intersection.Second == first && first.EdgeDirection == EdgeDirection.XIncreasing)
                        {
                            intersection.Second = firstTail;
                            continue;
                        }
                        if (intersection.Second == second && (second.EdgeDirection == EdgeDirection.XIncreasing || second.EdgeDirection == EdgeDirection.VerticalUp))
                        {
                            if (second.EdgeDirection == EdgeDirection.VerticalUp)
                                intersection.Second = secondTail;
                            else if (second.StartPoint.X < second.EndPoint.X)
                            {
                                if (second.StartPoint.X >= intersection.X
                                  || intersection.X >= second.EndPoint.X)
                                    intersection.Second = secondTail;
                            }
                        }
                    }
                }
            }
            return found;
        }

        /// <summary>
        /// True when some existing part has the same point count and exactly equal coordinates in
        /// the same order. Because parts are stored alongside their reversed twins, a candidate
        /// retracing an earlier part backwards also matches. An empty existing list gives false.
        /// </summary>
        private static bool IsDuplicate(SplitPart candidate, List<SplitPart> existing)
        {
            SplitPart other;
            int count = existing.Count;
            int pointCount = candidate.Points.Count;
            bool duplicate = false;

            for (int i = 0; i < count; i++)
            {
                other = existing[i];
                if (other.Points.Count == pointCount)
                {
                    duplicate = true;
                    for (int j = 0; j < pointCount; j++)
                    {
                        if (!(candidate.Points[j].X == other.Points[j].X && candidate.Points[j].Y == other.Points[j].Y))
                        {
                            duplicate = false;
                            break;
                        }
                    }
                    if (duplicate)
                        break;
                }
            }

            return duplicate;
        }

        /// <summary>
        /// Traces closed loops through the pieces. At each piece's end it gathers the pieces
        /// starting there, found as those whose twin ends there, sorts them by Angle and takes the
        /// one just before current's own twin, wrapping around. Example: sorted matches [A, twin,
        /// B] give 1 - 1 = 0, so A; with the twin first of three, (-1 + 3) % 3 = 2 picks the last.
        /// </summary>
        private static void TraceLoops(List<SplitPart> parts, List<HatchPolyline> polygons, bool largestOnly)
        {
            SplitPart start, next, current, candidate;
            List<SplitPart> matches = new List<SplitPart>();
            List<HatchPolyline> results = new List<HatchPolyline>();
            int count, index;
            for (count = parts.Count, index = 0; index < count; ++index)
            {
                current = parts[index];
                start = current;
                if (!current.Visited)
                {
                    do
                    {
                        for (int j = 0; j < count; ++j)
                        {
                            candidate = parts[j];
                            if (current.Points[(current.Points.Count - 1)].X == candidate.Twin.Points[(candidate.Twin.Points.Count - 1)].X && current.Points[(current.Points.Count - 1)].Y == candidate.Twin.Points[(candidate.Twin.Points.Count - 1)].Y)
                                matches.Add(candidate);
                        }
                        matches.Sort(SplitPart.CompareByAngle);
                        // current.Twin is always among the matches, since its twin is current, so
                        // IndexOf never returns -1 and the list is never empty.
                        int position = matches.IndexOf(current.Twin) - 1;
                        position = (position + matches.Count) % matches.Count;
                        next = matches[position];
                        current.Next = next;
                        current.Visited = true;
                        matches.Clear();
                        current = next;
                    } while (start != current);
                    PolygonSplitter.JoinLoop(results, start);
                }
            }

            // The loop with the largest absolute area goes first; with largestOnly it is the only
            // one kept.
            PolygonSplitter.MoveLargestFirst(results);
            if (largestOnly)
            {
                polygons.Add(results[0]);
                return;
            }
            for (int i = 0; i < results.Count; ++i)
            {
                polygons.Add(results[i]);
            }
        }

        /// <summary>
        /// Builds one segment per consecutive pair, tagged with its start index, plus a closing
        /// segment only when the polyline is Closed. Fewer than two points give no segments.
        /// Sorting prepares the sweep in SplitSelfCrossing.
        /// </summary>
        private static void CollectSegments(HatchPolyline polygon, List<PolygonSegment> segments)
        {
            List<HatchPoint> points = polygon.Points;
            int last = points.Count - 1;
            if (points.Count <= 1)
                return;
            HatchPoint start = points[0], end;
            for (int i = 0; i < last; ++i)
            {
                end = points[(i + 1)];
                segments.Add(new PolygonSegment(start, end, i));
                start = end;
            }
            if (polygon.Closed && last != 0)
            {
                start = points[last];
                end = points[0];
                segments.Add(new PolygonSegment(start, end, last));
            }
            segments.Sort(PolygonSegment.CompareByMinX);
        }

        /// <summary>
        /// Swaps the polygon with the largest absolute signed area into index 0; on ties the later
        /// index wins, because an equal area still replaces the best. The list must not be empty,
        /// since index 0 is read.
        /// </summary>
        private static void MoveLargestFirst(List<HatchPolyline> polygons)
        {
            double largestArea = 0;
            double area;
            int count = polygons.Count, largestIndex = 0;
            HatchPolyline polygon;
            for (int i = 0; i < count; ++i)
            {
                polygon = polygons[i];
                area = Math.Abs(polygon.SignedArea());
                if (area < largestArea)
                    continue;
                largestArea = area;
                largestIndex = i;
            }
            polygon = polygons[largestIndex];
            polygons[largestIndex] = polygons[0];
            polygons[0] = polygon;
        }

        /// <summary>
        /// Concatenates the pieces of one traced loop, following Next until it returns to start.
        /// Each piece's last point is dropped because it repeats the next piece's first, so joins
        /// have no duplicate vertices and the first point is not repeated at the end.
        /// </summary>
        private static void JoinLoop(List<HatchPolyline> polygons, SplitPart start)
        {
            HatchPolyline polygon = new HatchPolyline();
            List<HatchPoint> points = polygon.Points;
            List<HatchPoint> partPoints;
            SplitPart part = start;
            do
            {
                partPoints = part.Points;
                for (int i = 0, j = (partPoints.Count - 1); i < j; ++i)
                {
                    points.Add(partPoints[i].Copy());
                }
                part = part.Next;
            }
            while (start != part);
            polygons.Add(polygon);
        }

        /// <summary>
        /// An empty polygon leaves min at 1E+300 and max at -1E+300, since no point replaces the
        /// starting values.
        /// </summary>
        private static void GetBounds(HatchPolyline polygon, HatchPoint min, HatchPoint max)
        {
            double maxX = -1E+300, maxY = -1E+300, minX = 1E+300, minY = 1E+300;
            for (int i = 0; i < polygon.Points.Count; ++i)
            {
                HatchPoint point = polygon.Points[i];
                if (point.X > maxX) maxX = point.X;
                if (point.Y > maxY) maxY = point.Y;
                if (point.X < minX) minX = point.X;
                if (point.Y < minY) minY = point.Y;
            }
            min.X = minX;
            min.Y = minY;
            max.X = maxX;
            max.Y = maxY;
        }

        /// <summary>
        /// Cut points are inserted into the input polygon's own point list, so the caller's polygon
        /// gains vertices. With fewer than two splits a copy is added unchanged. Returns true only
        /// when some pair was classified Crossing; other relations add splits but do not set it.
        /// </summary>
        public static bool SplitSelfCrossing(HatchPolyline polygon, List<HatchPolyline> results, bool largestOnly, double precision)
        {
            bool intersected = false;
            List<HatchPoint> points = polygon.Points;
            PolygonSegment first, second;
            SegmentRelation relation;
            List<PolygonSegment> segments = new List<PolygonSegment>();
            List<SplitPoint> splits = new List<SplitPoint>();
            PolygonSplitter.CollectSegments(polygon, segments);
            for (int i = 0; i < segments.Count; ++i)
            {
                first = segments[i];
                HatchPoint firstStart = first.StartPoint, firstEnd = first.EndPoint;
                double firstStartX = firstStart.X, firstEndX = firstEnd.X;
                double firstStartY = firstStart.Y, firstEndY = firstEnd.Y;
                double firstMinX = Math.Min(firstStartX, firstEndX);
                double firstMaxX = Math.Max(firstStartX, firstEndX);
                for (int j = (i + 1); j < segments.Count; ++j)
                {
                    second = segments[j];
                    HatchPoint secondStart = second.StartPoint, secondEnd = second.EndPoint;
                    double secondStartX = secondStart.X, secondEndX = secondEnd.X;
                    double secondMinX = Math.Min(secondStartX, secondEndX);
                    // Segments are in MinX order, so once one starts right of first's max x no
                    // later one can reach first; a start exactly at that max x is still tested.
                    if (secondMinX < firstMinX || secondMinX > firstMaxX) break;
                    double secondStartY = secondStart.Y;
                    var secondEndY = secondEnd.Y;
                    relation = SegmentClassifier.Classify(firstStartX, firstStartY, firstEndX, firstEndY, secondStartX, secondStartY, secondEndX, secondEndY, out var x, out var y);
                    if (relation == SegmentRelation.Crossing)
                    {
                        // A split records the point and its insertion index, StartIndex + 1, just
                        // after the segment's start; a crossing splits both segments.
                        splits.Add(new SplitPoint(x, y, (first.StartIndex + 1), first));
                        splits.Add(new SplitPoint(x, y, (second.StartIndex + 1), second));
                        if (!intersected) intersected = true;
                    }
                    else if (relation == SegmentRelation.Collinear)
                    {
                        // Projecting all four end points onto first's direction turns the overlap
                        // test into one dimension; an end strictly inside the other span (negative
                        // product) splits both segments there. Example: (0,0)-(4,0) and
                        // (2,0)-(6,0) give positions 0, 4, 2, 6; (4-2)*(4-6) = -4 splits at (4,0),
                        // and (2-0)*(2-4) = -4 at (2,0).
                        double angle = Math.Atan2(firstEndY - firstStartY, firstEndX - firstStartX);
                        double cos = Math.Cos(angle);
                        double sin = Math.Sin(angle);
                        double firstStartPosition = firstStartX * cos + firstStartY * sin;
                        double firstEndPosition = firstEndX * cos + firstEndY * sin;
                        double secondStartPosition = secondStartX * cos + secondStartY * sin;
                        double secondEndPosition = secondEndX * cos + secondEndY * sin;
                        if ((firstStartPosition - secondStartPosition) * (firstStartPosition - secondEndPosition) < 0)
                        {
                            splits.Add(new SplitPoint(firstStartX, firstStartY, (second.StartIndex + 1), second));
                            splits.Add(new SplitPoint(firstStartX, firstStartY, (first.StartIndex + 1), first));
                        }
                        if ((firstEndPosition - secondStartPosition) * (firstEndPosition - secondEndPosition) < 0)
                        {
                            splits.Add(new SplitPoint(firstEndX, firstEndY, (second.StartIndex + 1), second));
                            splits.Add(new SplitPoint(firstEndX, firstEndY, (first.StartIndex + 1), first));
                        }
                        if ((secondStartPosition - firstStartPosition) * (secondStartPosition - firstEndPosition) < 0)
                        {
                            splits.Add(new SplitPoint(secondStartX, secondStartY, (first.StartIndex + 1), first));
                            splits.Add(new SplitPoint(secondStartX, secondStartY, (second.StartIndex + 1), second));
                        }
                        if ((secondEndPosition - firstStartPosition) * (secondEndPosition - firstEndPosition) < 0)
                        {
                            splits.Add(new SplitPoint(secondEndX, secondEndY, (first.StartIndex + 1), first));
                            splits.Add(new SplitPoint(secondEndX, secondEndY, (second.StartIndex + 1), second));
                        }
                    }
                    else if (relation == SegmentRelation.SecondStartInside)
                        splits.Add(new SplitPoint(x, y, (first.StartIndex + 1), first));
                    else if (relation == SegmentRelation.SecondEndInside)
                        splits.Add(new SplitPoint(x, y, (first.StartIndex + 1), first));
                    else if (relation == SegmentRelation.SharedEnd)
                    {
                        // A SharedEnd becomes a split at an existing vertex, with no coordinates,
                        // only when the start indices differ by other than 2 and neither is 0.
                        if (Math.Abs((second.StartIndex - first.StartIndex)) != 2)
                        {
                            if (second.StartIndex != 0)
                            {
                                if (first.StartIndex != 0)
                                {
                                    splits.Add(new SplitPoint((first.StartIndex + 1), first));
                                    splits.Add(new SplitPoint((second.StartIndex + 1), second));
                                }
                            }
                        }
                    }
                }
            }

            int splitCount = splits.Count;
            if (splitCount > 1)
            {
                // The index arithmetic below needs splits in increasing point order, because each
                // insertion shifts later indices by one; inserted carries that shift.
                splits.Sort(SplitPoint.CompareAlongEdges);
                List<SplitPart> parts = new List<SplitPart>();
                int inserted = 0;
                int partStart = 0;
                int nextStart;
                for (int i = 0; i < splitCount; ++i)
                {
                    SplitPoint split = splits[i];
                    int partEnd;
                    if (split.IsExists)
                    {
                        // Nothing is inserted here; the piece ends at points[partEnd - 1], where
                        // the next piece starts.
                        partEnd = split.Index + inserted;
                        nextStart = partEnd - 1;
                    }
                    else
                    {
                        // Example: a split with Index 3 on P0..P5 and nothing inserted yet puts X
                        // at index 3, inserted becomes 1, partEnd 4, and the piece is P0, P1, P2,
                        // X; the next starts at X.
                        points.Insert(split.Index + inserted, new HatchPoint(split.X, split.Y));
                        ++inserted;
                        partEnd = split.Index + inserted;
                        nextStart = partEnd - 1;
                    }

                    // A piece needs at least two points; otherwise nothing is built and partStart
                    // stays where it was.
                    if (partEnd - partStart >= 2)
                    {
                        SplitPart part = new SplitPart();
                        part.AddPoints(points, partStart, (partEnd - partStart));
                        var forwardAngle = part.StartAngle();
                        var backwardAngle = part.ReversedStartAngle();

                        // A kept piece is stored with a reversed twin holding the backward start
                        // angle, so TraceLoops can walk both directions. A duplicate is dropped,
                        // but partStart still advances past it.
                        if (!PolygonSplitter.IsDuplicate(part, parts))
                        {
                            SplitPart reversed = new SplitPart();
                            reversed.Points.AddRange(part.Points);
                            reversed.Points.Reverse();
                            part.Twin = reversed;
                            reversed.Twin = part;
                            part.Angle = forwardAngle;
                            reversed.Angle = backwardAngle;
                            parts.Add(part);
                            parts.Add(reversed);
                        }
                        partStart = nextStart;
                    }
                }

                // The last piece runs from the final split to the end of the list and wraps to
                // points[0], closing the ring.
                SplitPart closing = new SplitPart();
                var pointCount = points.Count;
                for (int i = partStart; i < pointCount; ++i)
                {
                    closing.Points.Add(points[i]);
                }
                closing.Points.Add(points[0]);
                var closingForwardAngle = closing.StartAngle();
                var closingBackwardAngle = closing.ReversedStartAngle();

                if (!PolygonSplitter.IsDuplicate(closing, parts))
                {
                    SplitPart reversed = new SplitPart();
                    reversed.Points.AddRange(closing.Points);
                    reversed.Points.Reverse();
                    closing.Twin = reversed;
                    reversed.Twin = closing;
                    closing.Angle = closingForwardAngle;
                    reversed.Angle = closingBackwardAngle;
                    parts.Add(closing);
                    parts.Add(reversed);
                }

                PolygonSplitter.TraceLoops(parts, results, largestOnly);
            }
            else
                results.Add(polygon.Copy());
            // Every polygon in results whose signed area has the opposite sign to the input's is
            // reversed, so all share its orientation; a zero area on either side reverses nothing.
            var area = polygon.SignedArea();
            var resultCount = results.Count;
            for (int i = 0; i < resultCount; ++i)
            {
                polygon = results[i];
                if (area * polygon.SignedArea() < 0)
                    polygon.Points.Reverse();
            }
            return intersected;
        }

        /// <summary>
        /// Pools all polylines, cuts every crossing between any two edges, and adds each resulting
        /// ring as a new polyline to results.
        /// </summary>
        public static void SplitAtCrossings(IList<HatchPolyline> polygons, List<HatchPolyline> results)
        {
            List<OffsetEdge> edges = new List<OffsetEdge>();
            PolygonSplitter.BuildCutEdges(polygons, edges);
            PolygonSplitter.CollectPolygons(edges, results);
        }

        /// <summary>
        /// Afterwards edges is sorted by MinX with the new tails appended; returns whether any
        /// crossing was found.
        /// </summary>
        public static bool BuildCutEdges(IList<HatchPolyline> polygons, List<OffsetEdge> edges)
        {
            PolygonSplitter.BuildEdges(polygons, edges);
            return PolygonSplitter.CutAtCrossings(edges);
        }

        /// <summary>
        /// Builds a containment tree under a root with no polyline, taking polygons from largest to
        /// smallest absolute area so containers are placed before what they hold. Each goes under
        /// the first top-level node containing it, or becomes top-level. The tree is local, so its
        /// lasting effect is the reversal of point lists in the input polygons.
        /// </summary>
        public static void Nest(List<HatchPolyline> polygons)
        {
            int count = polygons.Count;
            if (count == 0)
                return;
            HatchPolyline polygon;
            double area;
            int i;
            List<ContainmentNode> nodes = new List<ContainmentNode>();
            ContainmentNode root = new ContainmentNode(null, 3E-08, false);

            for (i = 0; i < count; ++i)
            {
                polygon = polygons[i];
                area = polygon.SignedArea();
                nodes.Add(new ContainmentNode(polygon, Math.Abs(area), area > 0));
            }
            var nodeCount = nodes.Count;
            nodes.Sort(ContainmentNode.CompareByAreaDescending);
            root.OuterPolyline = null;
            for (int j = 0; j < nodeCount; ++j)
            {
                ContainmentNode node = nodes[j];
                bool nested = false;
                var topLevel = root.InnerPolyNodeList;
                for (int k = 0; k < topLevel.Count; ++k)
                {
                    if (PolygonSplitter.TryNest(topLevel[k], node, false))
                    {
                        nested = true;
                        break;
                    }
                }

                if (!nested)
                {
                    root.InnerPolyNodeList.Add(node);
                    // Top-level polygons are reversed when their positive-area flag is set, the
                    // same rule TryNest applies two levels down.
                    if (node.ClockwisePolygon)
                    {
                        node.OuterPolyline.Points.Reverse();
                    }
                }
            }
        }

        /// <summary>
        /// Diagonal of the box around all polygons: extents (0,0) to (3,4) give 5. An empty list
        /// keeps the sentinels, and (-2E+300) squared overflows, so the result is positive
        /// infinity.
        /// </summary>
        public static double BoundingDiagonal(IList<HatchPolyline> polygons)
        {
            double maxX = -1E+300, maxY = -1E+300, minX = 1E+300, minY = 1E+300;
            HatchPoint min = new HatchPoint(), max = new HatchPoint();
            for (int i = 0; i < polygons.Count; ++i)
            {
                PolygonSplitter.GetBounds(polygons[i], min, max);
                if (max.X > maxX) maxX = max.X;
                if (max.Y > maxY) maxY = max.Y;
                if (min.X < minX) minX = min.X;
                if (min.Y < minY) minY = min.Y;
            }
            return Math.Sqrt((maxX - minX) * (maxX - minX) + (maxY - minY) * (maxY - minY));
        }

        /// <summary>
        /// Adds the same instances, not copies, in their original order.
        /// </summary>
        public static void CollectSimple(List<HatchPolyline> polygons, List<HatchPolyline> results)
        {
            int count = polygons.Count;
            for (int i = 0; i < count; ++i)
            {
                var polygon = polygons[i];
                if (polygon.Simple)
                    results.Add(polygon);
            }
        }
    }
}
