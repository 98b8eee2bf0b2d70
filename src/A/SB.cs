using Ixtador.Framework.Hatching;
using System.Collections.Generic;
namespace A
{
    internal class SB
    {
        public SB() { }

        /// <summary>
        /// Places inner under outer in the containment tree, descending into a child that also
        /// contains it. Only a larger area can contain a smaller one. The winding flag alternates
        /// at each level, so holes and outer shapes alternate in point order.
        /// </summary>
        private static bool A(TB outer, TB inner, bool reverseIfClockwise)
        {
            if (RHD.A(outer) > RHD.A(inner))
            {
                if (SB.A(LHD.A(outer), LHD.A(inner)))
                {
                    var children = QHD.A(outer);
                    for (var i = 0; i < OHD.A(children); i += 1)
                    {
                        if (SB.A(PHD.A(children, i), inner, reverseIfClockwise == false))
                            return true;
                    }
                    NHD.A(children, inner);
                    // Reverses inner's points when its clockwise flag matches the level's flag,
                    // which gives nested shapes the opposite winding to their parent.
                    if (!(MHD.A(inner) ^ reverseIfClockwise)) PFD.A(YDD.A(LHD.A(inner)));
                    return true;
                }
                return false;
            }
            return false;
        }

        /// <summary>
        /// Tests whether every vertex of inner lies inside outer or on its boundary, using a
        /// quadrant winding count around each vertex. Returns true for an inner with no vertices.
        /// </summary>
        private static bool A(JB outer, JB inner)
        {
            //ie is inner inside outer?
            var result = true;
            var outerPoints = YDD.A(outer);
            for (int count = XDD.A(YDD.A(inner)), index = 0; index < count; ++index)
            {
                HatchPoint point = VDD.A(YDD.A(inner), index);
                double x = JDD.A(point);
                double y = IDD.A(point);
                int outerCount = XDD.A(outerPoints);
                HatchPoint previous = VDD.A(outerPoints, outerCount - 1);
                int previousQuadrant = SB.A(previous, x, y);
                int winding = 0;
                bool onEdge = false;
                for (int j = 0; j < outerCount; ++j)
                {
                    HatchPoint current = VDD.A(outerPoints, j);
                    // A vertical edge has no slope, so the on-edge test compares x directly and
                    // checks that y lies between the endpoints' y values.
                    if (JDD.A(current) == JDD.A(previous))
                    {
                        if (x == JDD.A(current) && (IDD.A(current) - y) * (IDD.A(previous) - y) <= 0)
                        {
                            onEdge = true;
                            break;
                        }
                    }
                    else if ((IDD.A(current) - y) * (IDD.A(previous) - y) <= 0)
                    {
                        if ((JDD.A(current) - x) * (JDD.A(previous) - x) <= 0)
                        {
                            // For a sloped edge, this is the edge's y at the test vertex's x.
                            // Exact equality with y means the vertex is on the edge.
                            double edgeY = (IDD.A(previous) - IDD.A(current)) / (JDD.A(previous) - JDD.A(current)) * (x - JDD.A(previous)) + IDD.A(previous);
                            if (y == edgeY)
                            {
                                onEdge = true;
                                break;
                            }
                        }
                    }
                    int quadrant = SB.A(current, x, y);
                    int delta = quadrant - previousQuadrant;
                    SB.A(ref delta, previous, current, x, y);
                    winding += delta;
                    previousQuadrant = quadrant;
                    previous = current;
                }
                // A full turn gives a winding of plus or minus 4 quadrant steps. A vertex counts
                // as inside when the winding is nonzero and it does not lie on the boundary, and
                // the remaining vertices are then not tested.
                if (winding == 4 || winding == -4)
                {
                    if (onEdge)
                        continue;
                    break;
                }
                // A vertex with zero winding makes the result false unless it lies on an edge of
                // outer.
                if (!onEdge)
                {
                    result = false;
                    break;
                }
            }
            return result;
        }

        /// <summary>
        /// Returns the quadrant of point relative to (x, y): 0 is upper right, 1 upper left, 2
        /// lower left and 3 lower right. Points level with or left of the origin fall into the left
        /// or lower quadrants.
        /// </summary>
        private static int A(Ixtador.Framework.Hatching.HatchPoint point, double x, double y)
        {
            if (JDD.A(point) > x)
            {
                if (IDD.A(point) > y) return 0;
                else return 3;
            }
            else
            {
                if (IDD.A(point) > y) return 1;
                else return 2;
            }
        }

        /// <summary>
        /// Returns the x where the line through first and second crosses the horizontal line at y.
        /// The caller only uses it when the two points lie in opposite quadrants, so their y values
        /// differ.
        /// </summary>
        private static double B(Ixtador.Framework.Hatching.HatchPoint first, Ixtador.Framework.Hatching.HatchPoint second, double y)
        {
            return JDD.A(second) - (IDD.A(second) - y) * (JDD.A(first) - JDD.A(second)) / (IDD.A(first) - IDD.A(second));
        }

        /// <summary>
        /// Maps a raw quadrant difference to a signed quarter turn. A jump of 3 wraps around and
        /// counts as one step the other way. A jump of 2 is across the origin, and its sign depends
        /// on which side of x the edge crosses the horizontal through y. For example, going from
        /// quadrant 0 to 3 is a difference of 3, which becomes -1.
        /// </summary>
        private static void A(ref int delta, Ixtador.Framework.Hatching.HatchPoint previous, Ixtador.Framework.Hatching.HatchPoint current, double x, double y)
        {
            switch (delta)
            {
                case -2:
                case 2:
                    if (SB.B(previous, current, y) >= x)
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
        /// Walks the linked edges from each edge that has no marker yet and collects each edge's
        /// end point into a new polygon. Each edge is marked as it is visited, so every cycle is
        /// emitted once. The walk stops at a missing link or at an edge that is already marked.
        /// </summary>
        private static void A(System.Collections.Generic.List<LB> edges, System.Collections.Generic.List<JB> polygons)
        {
            int count = TFD.A(edges);
            LB first, edge;
            JB polygon;
            System.Collections.Generic.List<Ixtador.Framework.Hatching.HatchPoint> points;
            NB marker = new NB();
            for (int i = 0; i < count; ++i)
            {
                first = SFD.A(edges, i);
                if (OFD.B(first) == null)
                {
                    polygon = new JB();
                    points = YDD.A(polygon);
                    edge = first;
                    do
                    {
                        if (edge == null || OFD.B(edge) != null)
                            break;
                        AED.A(points, HFD.B(edge).A());
                        NFD.A(edge, marker);
                        edge = MFD.B(edge);
                    }
                    while (first != edge);
                    FED.A(polygons, polygon);
                }
            }
        }

        /// <summary>
        /// Builds one linked edge per segment of each polygon, plus a closing edge from the last
        /// point back to the first. The last edge links back to the first, so every polygon becomes
        /// a ring. The edge kind follows the x direction, and vertical edges are split by their y
        /// direction.
        /// </summary>
        private static void A(System.Collections.Generic.IList<JB> polygons, System.Collections.Generic.IList<LB> edges)
        {
            LB edge = default(LB);
            LB firstEdge = null;
            for (int count = OED.A(polygons), index = 0; index < count; ++index)
            {
                var points = YDD.A(THD.A(polygons, index));
                LB previousEdge = null;
                int last = XDD.A(points) - 1;
                for (int i = 0; i < last; ++i)
                {
                    Ixtador.Framework.Hatching.HatchPoint start = VDD.A(points, i), end = VDD.A(points, (i + 1));
                    if (JDD.A(end) > JDD.A(start))
                    {
                        while (JDD.A(end) > JDD.A(start))
                        {
                            edge = new LB(JDD.A(start), IDD.A(start), JDD.A(end), IDD.A(end), FB.A);
                            if (previousEdge != null)
                                LFD.A(previousEdge, edge);
                            else
                                firstEdge = edge;
                            previousEdge = edge;
                            SHD.A(edges, edge);
                            if (++i >= last)
                                break;
                            start = end;
                            end = VDD.A(points, (i + 1));
                        }
                        // The inner run advanced i past the last edge it consumed. Stepping back
                        // one lets the outer loop's ++i land on the next unhandled segment.
                        --i;
                    }
                    else if (JDD.A(end) < JDD.A(start))
                    {
                        while (JDD.A(end) < JDD.A(start))
                        {
                            edge = new LB(JDD.A(start), IDD.A(start), JDD.A(end), IDD.A(end), FB.B);
                            SHD.A(edges, edge);
                            if (previousEdge != null)
                                LFD.A(previousEdge, edge);
                            else
                                firstEdge = edge;
                            previousEdge = edge;
                            if (++i >= last)
                                break;
                            start = end;
                            end = VDD.A(points, (i + 1));
                        }
                        --i;
                    }
                    else
                    {
                        if (IDD.A(end) > IDD.A(start))
                            edge = new LB(JDD.A(start), IDD.A(start), JDD.A(end), IDD.A(end), FB.C);
                        else
                            edge = new LB(JDD.A(start), IDD.A(start), JDD.A(end), IDD.A(end), FB.B);
                        SHD.A(edges, edge);
                        if (previousEdge != null)
                            LFD.A(previousEdge, edge);
                        else
                            firstEdge = edge;
                        previousEdge = edge;
                    }
                }
                Ixtador.Framework.Hatching.HatchPoint closingStart = VDD.A(points, last);
                Ixtador.Framework.Hatching.HatchPoint closingEnd = VDD.A(points, 0);
                if (JDD.A(closingStart) < JDD.A(closingEnd))
                {
                    edge = new LB(JDD.A(closingStart), IDD.A(closingStart), JDD.A(closingEnd), IDD.A(closingEnd), FB.A);
                    SHD.A(edges, edge);
                    if (previousEdge != null)
                        LFD.A(previousEdge, edge);
                    previousEdge = edge;
                }
                else if (JDD.A(closingStart) > JDD.A(closingEnd))
                {
                    edge = new LB(JDD.A(closingStart), IDD.A(closingStart), JDD.A(closingEnd), IDD.A(closingEnd), FB.B);
                    SHD.A(edges, edge);
                    if (previousEdge != null)
                        LFD.A(previousEdge, edge);
                    previousEdge = edge;
                }
                else
                {
                    if (IDD.A(closingEnd) > IDD.A(closingStart))
                        edge = new LB(JDD.A(closingStart), IDD.A(closingStart), JDD.A(closingEnd), IDD.A(closingEnd), FB.C);
                    else
                        edge = new LB(JDD.A(closingStart), IDD.A(closingStart), JDD.A(closingEnd), IDD.A(closingEnd), FB.B);
                    SHD.A(edges, edge);
                    if (previousEdge != null)
                        LFD.A(previousEdge, edge);
                    previousEdge = edge;
                }
                // Closes the ring. firstEdge is not reset per polygon, so it relies on every
                // polygon having at least two points.
                LFD.A(edge, firstEdge);
            }
        }

        /// <summary>
        /// Sorts edges by their minimum x and finds the crossings between pairs. Each crossing then
        /// cuts both edges at that point and cross-links their tails, so that later walks switch
        /// outlines at crossings.
        /// </summary>
        private static bool A(System.Collections.Generic.List<LB> edges)
        {
            UFD.A(edges, LB.B);
            int count = TFD.A(edges);
            double x, y;
            System.Collections.Generic.List<EB> intersections = ZHD.A();
            bool found = false;
            for (int i = 0; i < count; ++i)
            {
                LB first = SFD.A(edges, i);
                double startX = JDD.A(IFD.B(first)), startY = IDD.A(IFD.B(first));
                double endX = JDD.A(HFD.B(first)), endY = IDD.A(HFD.B(first));
                double minY = KFD.A(first), maxY = JGD.A(first), maxX = IGD.A(first);
                for (int j = (i + 1); j < count; ++j)
                {
                    LB second = SFD.A(edges, j);
                    double otherMinX = JFD.A(second);
                    // Edges are sorted by minimum x, so once a later edge starts at or beyond this
                    // edge's maximum x, no later edge can overlap it.
                    if (!(maxX > otherMinX)) break;
                    double otherMinY = KFD.A(second);
                    double otherMaxY = JGD.A(second);
                    if (otherMinY >= maxY || otherMaxY <= minY)
                        continue;
                    if (GB.A(startX, startY, endX, endY, JDD.A(IFD.B(second)), IDD.A(IFD.B(second)), JDD.A(HFD.B(second)), IDD.A(HFD.B(second)), out x, out y) == CB.A)
                    {
                        //AddIntersection
                        EB intersection = new EB(x, y, first, second);
                        YHD.A(intersections, intersection);
                        found = true;
                    }
                }
            }

            int intersectionCount = XHD.A(intersections);
            if (intersectionCount > 0) WHD.A(intersections, EB.B);
            if (intersectionCount != 0)
            {
                for (int i = 0; i < intersectionCount; ++i)
                {
                    EB intersection = VHD.A(intersections, i);
                    LB first = LDD.A(intersection);
                    LB second = UHD.A(intersection);
                    x = JDD.A(intersection); y = IDD.A(intersection);
                    // The tail takes the remainder of the edge beyond the crossing. The original
                    // edge's end point is moved onto the crossing.
                    LB firstTail = new LB(x, y, JDD.A(HFD.B(first)), IDD.A(HFD.B(first)), KDD.A(first));
                    NDD.A(HFD.B(first), x);
                    MDD.A(HFD.B(first), y);
                    LB secondTail = new LB(x, y, JDD.A(HFD.B(second)), IDD.A(HFD.B(second)), KDD.A(second));
                    NDD.A(HFD.B(second), x);
                    MDD.A(HFD.B(second), y);
                    // The tails are linked to the original successors before the originals are
                    // relinked to each other's tail, so the old successors are read before they
                    // are overwritten.
                    LFD.A(secondTail, MFD.B(second));
                    LFD.A(firstTail, MFD.B(first));
                    LFD.A(first, secondTail);
                    LFD.A(second, firstTail);
                    first.A();
                    second.A();
                    VFD.A(edges, firstTail);
                    VFD.A(edges, secondTail);
                    // Later crossings that still reference an edge just cut are moved to its tail,
                    // so each cut applies to the piece that actually contains the point.
                    for (int j = i + 1; j < intersectionCount; ++j)
                    {
                        intersection = VHD.A(intersections, j);
                        if (LDD.A(intersection) == first && KDD.A(first) == 0)
                        {
                            HDD.B(intersection, firstTail);
                            continue;
                        }
                        if (LDD.A(intersection) == second && KDD.A(second) == 0)
                        {
                            HDD.B(intersection, secondTail);
                            continue;
                        }
                        if (UHD.A(intersection) == first && KDD.A(first) == 0)
                        {
                            GDD.B(intersection, firstTail);
                            continue;
                        }
                        if (UHD.A(intersection) == second && (KDD.A(second) == 0 || KDD.A(second) == FB.C))
                        {
                            if (KDD.A(second) == FB.C)
                                GDD.B(intersection, secondTail);
                            else if (JDD.A(IFD.B(second)) < JDD.A(HFD.B(second)))
                            {
                                if (JDD.A(IFD.B(second)) >= JDD.A(intersection)
                                  || JDD.A(intersection) >= JDD.A(HFD.B(second)))
                                    GDD.B(intersection, secondTail);
                            }
                        }
                    }
                }
            }
            return found;
        }

        /// <summary>
        /// Reports whether existing already holds a part with the same points in the same order.
        /// </summary>
        private static bool A(UB candidate, System.Collections.Generic.List<UB> existing)
        {
            UB other;
            int count = DID.A(existing);
            int pointCount = XDD.A(BID.A(candidate));
            bool duplicate = false;

            for (int i = 0; i < count; i++)
            {
                other = CID.A(existing, i);
                if (XDD.A(BID.A(other)) == pointCount)
                {
                    duplicate = true;
                    for (int j = 0; j < pointCount; j++)
                    {
                        if (!AID.A(VDD.A(BID.A(candidate), j), VDD.A(BID.A(other), j)))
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
        /// Chains parts into closed loops. At the end point of each unvisited part, the candidates
        /// that share the reverse end are sorted, and the one just before the current part's
        /// reverse is taken, with wraparound. The walk turns the same way at every junction. For
        /// example, with 3 matches and the reverse at index 0, the position is (-1 + 3) % 3 = 2.
        /// </summary>
        private static void A(System.Collections.Generic.List<UB> parts, System.Collections.Generic.List<JB> polygons, bool largestOnly)
        {
            UB start, next, current, candidate;
            System.Collections.Generic.List<UB> matches = MID.A();
            System.Collections.Generic.List<JB> results = HED.A();
            int count, index;
            for (count = DID.A(parts), index = 0; index < count; ++index)
            {
                current = CID.A(parts, index);
                start = current;
                if (!LID.A(current))
                {
                    do
                    {
                        for (int j = 0; j < count; ++j)
                        {
                            candidate = CID.A(parts, j);
                            if (AID.A(VDD.A(BID.A(current), (XDD.A(BID.A(current)) - 1)), VDD.A(BID.A(IID.A(candidate)), (XDD.A(BID.A(IID.A(candidate))) - 1))))
                                KID.A(matches, candidate);
                        }
                        JID.A(matches, UB.A);
                        int position = HID.A(matches, IID.A(current)) - 1;
                        position = (position + DID.A(matches)) % DID.A(matches);
                        next = CID.A(matches, position);
                        GID.A(current, next);
                        FID.A(current, true);
                        EID.A(matches);
                        current = next;
                    } while (start != current);
                    SB.A(results, start);
                }
            }

            // Moves the loop with the largest absolute area to index 0 so that largestOnly can
            // take the first entry. This expects at least one loop.
            SB.A(results);
            if (largestOnly)
            {
                FED.A(polygons, MED.A(results, 0));
                return;
            }
            for (int i = 0; i < JED.A(results); ++i)
            {
                FED.A(polygons, MED.A(results, i));
            }
        }

        /// <summary>
        /// Lists the polygon's segments with their start index, adding the closing segment only
        /// when the polygon's flag allows, then sorts them.
        /// </summary>
        private static void A(JB polygon, System.Collections.Generic.List<PB> segments)
        {
            System.Collections.Generic.List<Ixtador.Framework.Hatching.HatchPoint> points = YDD.A(polygon);
            int last = XDD.A(points) - 1;
            if (XDD.A(points) <= 1)
                return;
            Ixtador.Framework.Hatching.HatchPoint start = VDD.A(points, 0), end;
            for (int i = 0; i < last; ++i)
            {
                end = VDD.A(points, (i + 1));
                OID.A(segments, new PB(start, end, i));
                start = end;
            }
            if (WDD.A(polygon) && last != 0)
            {
                start = VDD.A(points, last);
                end = VDD.A(points, 0);
                OID.A(segments, new PB(start, end, last));
            }
            NID.A(segments, PB.A);
        }

        /// <summary>
        /// Swaps the largest-area polygon into index 0. Ties go to the later polygon because the
        /// comparison uses &lt;.
        /// </summary>
        private static void A(System.Collections.Generic.List<JB> polygons)
        {
            double largestArea = 0;
            double area;
            int count = JED.A(polygons), largestIndex = 0;
            JB polygon;
            for (int i = 0; i < count; ++i)
            {
                polygon = MED.A(polygons, i);
                area = QP.A(polygon.gjk());
                if (area < largestArea)
                    continue;
                largestArea = area;
                largestIndex = i;
            }
            polygon = MED.A(polygons, largestIndex);
            PID.A(polygons, largestIndex, MED.A(polygons, 0));
            PID.A(polygons, 0, polygon);
        }

        /// <summary>
        /// Joins the points of each part in the loop, skipping each part's last point because it
        /// repeats the next part's first point.
        /// </summary>
        private static void A(System.Collections.Generic.List<JB> polygons, UB start)
        {
            JB polygon = new JB();
            System.Collections.Generic.List<Ixtador.Framework.Hatching.HatchPoint> points = YDD.A(polygon);
            System.Collections.Generic.List<Ixtador.Framework.Hatching.HatchPoint> partPoints;
            UB part = start;
            do
            {
                partPoints = BID.A(part);
                for (int i = 0, j = (XDD.A(partPoints) - 1); i < j; ++i)
                {
                    var point = VDD.A(partPoints, i).A();
                    AED.A(points, point);
                }
                part = QID.A(part);
            }
            while (start != part);
            FED.A(polygons, polygon);
        }

        /// <summary>
        /// Writes the polygon's bounding box into min and max. An empty polygon leaves the ±1E+300
        /// sentinels.
        /// </summary>
        private static void A(JB polygon, Ixtador.Framework.Hatching.HatchPoint min, Ixtador.Framework.Hatching.HatchPoint max)
        {
            double maxX = -1E+300, maxY = -1E+300, minX = 1E+300, minY = 1E+300;
            for (int i = 0; i < XDD.A(YDD.A(polygon)); ++i)
            {
                Ixtador.Framework.Hatching.HatchPoint point = VDD.A(YDD.A(polygon), i);
                if (JDD.A(point) > maxX) maxX = JDD.A(point);
                if (IDD.A(point) > maxY) maxY = IDD.A(point);
                if (JDD.A(point) < minX) minX = JDD.A(point);
                if (IDD.A(point) < minY) minY = IDD.A(point);
            }
            NDD.A(min, minX);
            MDD.A(min, minY);
            NDD.A(max, maxX);
            MDD.A(max, maxY);
        }

        /// <summary>
        /// Splits a self-crossing polygon at its crossings and overlaps into parts, each paired
        /// with its reverse, and then walks those parts into simple loops. The results are given
        /// the winding sign of the input. Returns whether any proper crossing was found.
        /// </summary>
        public static bool A(JB polygon, System.Collections.Generic.List<JB> results, bool largestOnly, double precision)
        {
            bool intersected = false;
            System.Collections.Generic.List<Ixtador.Framework.Hatching.HatchPoint> points = YDD.A(polygon);
            PB first, second;
            CB relation;
            System.Collections.Generic.List<PB> segments = EJD.A();
            System.Collections.Generic.List<QB> splits = DJD.A();
            SB.A(polygon, segments);
            for (int i = 0; i < CJD.A(segments); ++i)
            {
                first = BJD.A(segments, i);
                Ixtador.Framework.Hatching.HatchPoint firstStart = SGD.B(first), firstEnd = RGD.B(first);
                double firstStartX = JDD.A(firstStart), firstEndX = JDD.A(firstEnd);
                double firstStartY = IDD.A(firstStart), firstEndY = IDD.A(firstEnd);
                double firstMinX = CED.A(firstStartX, firstEndX);
                double firstMaxX = DED.A(firstStartX, firstEndX);
                for (int j = (i + 1); j < CJD.A(segments); ++j)
                {
                    second = BJD.A(segments, j);
                    Ixtador.Framework.Hatching.HatchPoint secondStart = SGD.B(second), secondEnd = RGD.B(second);
                    double secondStartX = JDD.A(secondStart), secondEndX = JDD.A(secondEnd);
                    double secondMinX = CED.A(secondStartX, secondEndX);
                    // This relies on the sort to stop the scan early once second starts outside
                    // first's x span.
                    if (secondMinX < firstMinX || secondMinX > firstMaxX) break;
                    double secondStartY = IDD.A(secondStart);
                    var secondEndY = IDD.A(secondEnd);
                    relation = GB.A(firstStartX, firstStartY, firstEndX, firstEndY, secondStartX, secondStartY, secondEndX, secondEndY, out var x, out var y);
                    if (relation == CB.A)
                    {
                        ZID.A(splits, new QB(x, y, (AJD.A(first) + 1), first));
                        ZID.A(splits, new QB(x, y, (AJD.A(second) + 1), second));
                        if (!intersected) intersected = true;
                    }
                    else if (relation == CB.B)
                    {
                        // For collinear segments, each endpoint is projected onto the shared
                        // direction. An endpoint strictly inside the other segment, shown by a
                        // negative product, splits both segments there.
                        double angle = DP.A(firstEndY - firstStartY, firstEndX - firstStartX);
                        double cos = BK.A(angle);
                        double sin = ZJ.A(angle);
                        double firstStartPosition = firstStartX * cos + firstStartY * sin;
                        double firstEndPosition = firstEndX * cos + firstEndY * sin;
                        double secondStartPosition = secondStartX * cos + secondStartY * sin;
                        double secondEndPosition = secondEndX * cos + secondEndY * sin;
                        if ((firstStartPosition - secondStartPosition) * (firstStartPosition - secondEndPosition) < 0)
                        {
                            ZID.A(splits, new QB(firstStartX, firstStartY, (AJD.A(second) + 1), second));
                            ZID.A(splits, new QB(firstStartX, firstStartY, (AJD.A(first) + 1), first));
                        }
                        if ((firstEndPosition - secondStartPosition) * (firstEndPosition - secondEndPosition) < 0)
                        {
                            ZID.A(splits, new QB(firstEndX, firstEndY, (AJD.A(second) + 1), second));
                            ZID.A(splits, new QB(firstEndX, firstEndY, (AJD.A(first) + 1), first));
                        }
                        if ((secondStartPosition - firstStartPosition) * (secondStartPosition - firstEndPosition) < 0)
                        {
                            ZID.A(splits, new QB(secondStartX, secondStartY, (AJD.A(first) + 1), first));
                            ZID.A(splits, new QB(secondStartX, secondStartY, (AJD.A(second) + 1), second));
                        }
                        if ((secondEndPosition - firstStartPosition) * (secondEndPosition - firstEndPosition) < 0)
                        {
                            ZID.A(splits, new QB(secondEndX, secondEndY, (AJD.A(first) + 1), first));
                            ZID.A(splits, new QB(secondEndX, secondEndY, (AJD.A(second) + 1), second));
                        }
                    }
                    else if (relation == CB.C)
                        ZID.A(splits, new QB(x, y, (AJD.A(first) + 1), first));
                    else if (relation == CB.E)
                        ZID.A(splits, new QB(x, y, (AJD.A(first) + 1), first));
                    else if (relation == CB.D)
                    {
                        // A touch between segments that are not two apart is recorded by index
                        // only, and never for segment 0.
                        if (LTB.A((AJD.A(second) - AJD.A(first))) != 2)
                        {
                            if (AJD.A(second) != 0)
                            {
                                if (AJD.A(first) != 0)
                                {
                                    ZID.A(splits, new QB((AJD.A(first) + 1), first));
                                    ZID.A(splits, new QB((AJD.A(second) + 1), second));
                                }
                            }
                        }
                    }
                }
            }

            int splitCount = YID.A(splits);
            if (splitCount > 1)
            {
                XID.A(splits, QB.A);
                System.Collections.Generic.List<UB> parts = MID.A();
                int inserted = 0;
                int partStart = 0;
                int nextStart;
                for (int i = 0; i < splitCount; ++i)
                {
                    QB split = WID.A(splits, i);
                    int partEnd;
                    // When the split already lies on a vertex, no point is inserted and the next
                    // part starts at that vertex.
                    if (VID.A(split))
                    {
                        partEnd = EHD.A(split) + inserted;
                        nextStart = partEnd - 1;
                    }
                    else
                    {
                        // Inserts the crossing point. Every later split index is shifted by
                        // inserted, which keeps the indices valid after the list grows.
                        UID.A(points, EHD.A(split) + inserted, BED.A(BHD.A(split), CHD.A(split)));
                        ++inserted;
                        partEnd = EHD.A(split) + inserted;
                        nextStart = partEnd - 1;
                    }

                    if (partEnd - partStart >= 2)
                    {
                        UB part = new UB();
                        part.A(points, partStart, (partEnd - partStart));
                        var forwardValue = part.gjm();
                        var backwardValue = part.B();

                        if (!SB.A(part, parts))
                        {
                            UB reversed = new UB();
                            TID.A(BID.A(reversed), BID.A(part));
                            PFD.A(BID.A(reversed));
                            SID.A(part, reversed);
                            SID.A(reversed, part);
                            RID.A(part, forwardValue);
                            RID.A(reversed, backwardValue);
                            KID.A(parts, part);
                            KID.A(parts, reversed);
                        }
                        partStart = nextStart;
                    }
                }

                // The last part runs from the last split back to point 0, which closes the ring.
                UB closing = new UB();
                var pointCount = XDD.A(points);
                for (int i = partStart; i < pointCount; ++i)
                {
                    AED.A(BID.A(closing), VDD.A(points, i));
                }
                AED.A(BID.A(closing), VDD.A(points, 0));
                var closingForwardValue = closing.gjm();
                var closingBackwardValue = closing.B();

                if (!SB.A(closing, parts))
                {
                    UB reversed = new UB();
                    TID.A(BID.A(reversed), BID.A(closing));
                    PFD.A(BID.A(reversed));
                    SID.A(closing, reversed);
                    SID.A(reversed, closing);
                    RID.A(closing, closingForwardValue);
                    RID.A(reversed, closingBackwardValue);
                    KID.A(parts, closing);
                    KID.A(parts, reversed);
                }

                SB.A(parts, results, largestOnly);
            }
            else
                FED.A(results, polygon.A());
            // Results whose signed area has the opposite sign to the input are reversed, so they
            // keep the input's orientation.
            var area = polygon.gjk();
            var resultCount = JED.A(results);
            for (int i = 0; i < resultCount; ++i)
            {
                polygon = MED.A(results, i);
                if (area * polygon.gjk() < 0)
                    PFD.A(YDD.A(polygon));
            }
            return intersected;
        }

        public static void A(System.Collections.Generic.IList<JB> polygons, System.Collections.Generic.List<JB> results)
        {
            System.Collections.Generic.List<LB> edges = XFD.A();
            bool intersected = SB.A(polygons, edges);
            SB.A(edges, results);
        }

        public static bool A(System.Collections.Generic.IList<JB> polygons, System.Collections.Generic.List<LB> edges)
        {
            System.Collections.Generic.IList<LB> edgeList = edges;
            SB.A(polygons, edgeList);
            return SB.A(edges);
        }

        /// <summary>
        /// Nests polygons by containment under a root node. Nodes are sorted by area first, so
        /// containers are placed before their contents. Top-level clockwise shapes are reversed.
        /// </summary>
        public static void B(System.Collections.Generic.List<JB> polygons)
        {
            int count = JED.A(polygons);
            if (count == 0)
                return;
            JB polygon;
            double area;
            int i;
            System.Collections.Generic.List<TB> nodes = HJD.A();
            TB root = new TB(null, 3E-08, false);

            for (i = 0; i < count; ++i)
            {
                polygon = MED.A(polygons, i);
                area = polygon.gjk();
                NHD.A(nodes, new TB(polygon, QP.A(area), area > 0));
            }
            var nodeCount = OHD.A(nodes);
            GJD.A(nodes, TB.A);
            FJD.A(root, null);
            for (int j = 0; j < nodeCount; ++j)
            {
                TB node = PHD.A(nodes, j);
                bool nested = false;
                var topLevel = QHD.A(root);
                for (int k = 0; k < OHD.A(topLevel); ++k)
                {
                    if (SB.A(PHD.A(topLevel, k), node, false))
                    {
                        nested = true;
                        break;
                    }
                }

                if (!nested)
                {
                    NHD.A(QHD.A(root), node);
                    if (MHD.A(node))
                    {
                        PFD.A(YDD.A(LHD.A(node)));
                    }
                }
            }
        }

        /// <summary>
        /// Returns the diagonal length of the bounding box around all the polygons. For example, a
        /// box from (0,0) to (3,4) gives 5.
        /// </summary>
        public static double A(System.Collections.Generic.IList<JB> polygons)
        {
            double maxX = -1E+300, maxY = -1E+300, minX = 1E+300, minY = 1E+300;
            Ixtador.Framework.Hatching.HatchPoint min = QED.A(), max = QED.A();
            for (int i = 0; i < OED.A(polygons); ++i)
            {
                SB.A(THD.A(polygons, i), min, max);
                if (JDD.A(max) > maxX) maxX = JDD.A(max);
                if (IDD.A(max) > maxY) maxY = IDD.A(max);
                if (JDD.A(min) < minX) minX = JDD.A(min);
                if (IDD.A(min) < minY) minY = IDD.A(min);
            }
            return RP.A((maxX - minX) * (maxX - minX) + (maxY - minY) * (maxY - minY));
        }

        public static void A(System.Collections.Generic.List<JB> polygons, System.Collections.Generic.List<JB> results)
        {
            int count = JED.A(polygons);
            for (int i = 0; i < count; ++i)
            {
                var polygon = MED.A(polygons, i);
                if (XED.B(polygon))
                    FED.A(results, polygon);
            }
        }
    }
}
