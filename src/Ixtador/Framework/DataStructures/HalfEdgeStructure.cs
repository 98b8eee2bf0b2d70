using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Ixtador.Framework.Algorithms;
using Ixtador.Framework.Serialize;
using Ixtador.Framework.Shapes;

namespace Ixtador.Framework.DataStructures
{
    /// <summary>
    /// Data strcutre for partitioning of the plane intersected by a set of lines.
    /// </summary>
    [Serializable]
    public partial class HalfEdgeStructure : IBinarySerializable
    {
        /// <summary>
        /// Initialize a new instance of HalfEdgeStructure.
        /// </summary>
        public HalfEdgeStructure()
        {
            faces = new List<HEFace>();
            vertices = new List<HEVertex>();
            edges = new List<HalfEdge>();
        }
        /// <summary>
        /// Initialize a new instance of HalfEdgeStructure.
        /// </summary>
        /// <param name="shapeList">The shapes to be mapped to the half-edge structude. <see cref="IxtadorShape"/></param>
        public HalfEdgeStructure(IEnumerable<IxtadorShape> shapeList)
        {
            faces = new List<HEFace>();
            vertices = new List<HEVertex>();
            edges = new List<HalfEdge>();

            var eps = Constants.PointEquivalenceTolerance;
            var lines = GetAllLines(shapeList);
            IxtadorLine line, earlierLine;
            HEVertex vertex, headV = null, tailV = null;
            HalfEdge fromTail, fromHead;
            var isDuplicate = false;
            var headExists = false;
            var tailExists = false;
            for (int i = 0; i < lines.Count; i++)
            {
                line = lines[i];
                // A zero-length line would create a twin pair with the same source on both sides,
                // so it is dropped.
                if (line.Tail.Equals(line.Head))
                    continue;
                for (int j = 0; j < i; j++)
                {
                    earlierLine = lines[j];
                    // A line is skipped when it matches any earlier line within the tolerance, so
                    // overlapping duplicates create only one twin pair. The comparison is
                    // quadratic in the number of lines.
                    if (Equals(line, earlierLine, eps))
                    {
                        isDuplicate = true;
                        break;
                    }
                }
                if (!isDuplicate)
                {
                    fromTail = new HalfEdge();
                    fromHead = new HalfEdge();

                    for (int k = 0; k < vertices.Count; k++)
                    {
                        vertex = vertices[k];
                        // Endpoints within the tolerance of an existing vertex reuse that vertex,
                        // which is how shared corners join the edges of different lines. If
                        // several vertices match, the last one wins.
                        if (Equals(line.Head.X, line.Head.Y, vertex, eps))
                        {
                            headV = vertex;
                            headExists = true;
                        }
                        if (Equals(line.Tail.X, line.Tail.Y, vertex, eps))
                        {
                            tailV = vertex;
                            tailExists = true;
                        }
                    }
                    if (!headExists)
                    {
                        headV = new HEVertex();
                        headV.X = line.Head.X;
                        headV.Y = line.Head.Y;
                        // LeaveEdge is set only when the vertex is new. A reused vertex keeps the
                        // edge it was first given.
                        headV.LeaveEdge = fromHead;
                        vertices.Add(headV);
                    }
                    if (!tailExists)
                    {
                        tailV = new HEVertex();
                        tailV.X = line.Tail.X;
                        tailV.Y = line.Tail.Y;
                        tailV.LeaveEdge = fromTail;
                        vertices.Add(tailV);
                    }
                    fromTail.SourceVertex = tailV;
                    fromHead.SourceVertex = headV;
                    fromTail.Twin = fromHead;
                    fromHead.Twin = fromTail;
                    edges.Add(fromTail);
                    edges.Add(fromHead);
                    // These flags must be reset for every line, or a later line would reuse the
                    // previous line's vertices.
                    headExists = false;
                    tailExists = false;
                }
                isDuplicate = false;
            }
            // Only vertices, twins and sources are set so far. Restructure fills in Next, Prev and
            // the faces.
            Restructure();
        }

        private List<HEFace> faces;
        private List<HEVertex> vertices;
        private List<HalfEdge> edges;

        /// <summary>
        /// Gets all the faces contained in this structure. <see cref="HEFace"/>
        /// </summary>
        public IList<HEFace> FaceList
        {
            get { return faces ; }
        }
        /// <summary>
        /// Gets all the edges contained in this structure. <see cref="HalfEdge"/>
        /// </summary>
        public IList<HalfEdge> EdgeList
        {
            get { return edges; }
        }
        /// <summary>
        /// Gets all the vertices contained in this structure. <see cref="HEVertex"/>
        /// </summary>
        public IList<HEVertex> VertexList
        {
            get { return vertices; }
        }

        /// <summary>
        /// Returns a new HalfEdgeStructure by deep-copying the current instance.
        /// </summary>
        /// <returns></returns>
        public HalfEdgeStructure Clone()
        {
            // Copies are matched by list position. Every referenced face, vertex and edge must
            // therefore be present in this mesh's lists, because an IndexOf of -1 makes the
            // indexer throw.
            var mesh = new HalfEdgeStructure();
            var newFaces = mesh.FaceList;
            var newVertices = mesh.VertexList;
            var newEdges = mesh.EdgeList;
            for (int i = 0; i < faces.Count; i++)
            {
                var face = new HEFace();
                newFaces.Add(face);
            }
            for (int i = 0; i < vertices.Count; i++)
            {
                var vertex = new HEVertex();
                vertex.X = vertices[i].X;
                vertex.Y = vertices[i].Y;
                newVertices.Add(vertex);
            }
            HalfEdge edge;
            for (int i = 0; i < edges.Count; i++)
            {
                edge = new HalfEdge();
                newEdges.Add(edge);
            }
            for (int i = 0; i < faces.Count; i++)
            {
                newFaces[i].OuterComponent = newEdges[edges.IndexOf(faces[i].OuterComponent)];
            }
            for (int i = 0; i < vertices.Count; i++)
            {
                newVertices[i].LeaveEdge = newEdges[edges.IndexOf(vertices[i].LeaveEdge)];
            }
            for (int i = 0; i < edges.Count; i++)
            {
                newEdges[i].SourceVertex = newVertices[vertices.IndexOf(edges[i].SourceVertex)];
                newEdges[i].IncidentFace = newFaces[faces.IndexOf(edges[i].IncidentFace)];
                newEdges[i].Prev = newEdges[edges.IndexOf(edges[i].Prev)];
                newEdges[i].Next = newEdges[edges.IndexOf(edges[i].Next)];
                newEdges[i].Twin = newEdges[edges.IndexOf(edges[i].Twin)];
            }
            return mesh;
        }

        /// <summary>
        /// Move the partitioned half edge structure.
        /// </summary>
        /// <param name="dx">The offset along X direction.</param>
        /// <param name="dy">The offset along Y direction.</param>
        public void Move(float dx, float dy)
        {
            // Only vertex coordinates change. Edges and faces hold no coordinates, so the topology
            // stays valid.
            for (int i = 0; i < vertices.Count; i++)
            {
                vertices[i].X += dx;
                vertices[i].Y += dy;
            }
        }

        /// <summary>
        /// Returns a value indicating whether the given edge is on the outer face.
        /// </summary>
        /// <param name="ed"></param>
        /// <returns></returns>
        public bool IsEdgeOnOuterFace(HalfEdge ed)
        {
            // This relies on Restructure having placed the outer face at index 0. It throws when
            // there are no faces.
            return faces[0].Contains(ed);
        }

        /// <summary>
        /// update the faces in this HalfEdgeStructure.
        /// </summary>
        public void Restructure()
        {
            var visited = new bool[edges.Count];
            var newFaces = new List<HEFace>();
            // Edges are sorted before faces are traced, so faces are numbered in the order of
            // their lowest-sorted unvisited edge. The visited array is indexed by position after
            // this sort, which is why every lookup goes through IndexOf.
            edges.Sort(CompareEdgesByExtent);
            HEFace face;
            List<HalfEdge> incomingEdges = new List<HalfEdge>();
            HalfEdge cur, start, nextEdge;
            for (int i = 0; i < edges.Count; i++)
            {
                start = edges[i];
                cur = edges[i];
                // Each half-edge belongs to exactly one face cycle, so an edge already flagged by
                // an earlier trace is skipped. Cost is quadratic, because IndexOf and the inner
                // scan are both linear.
                if (!visited[edges.IndexOf(cur)])
                {
                    face = new HEFace();
                    newFaces.Add(face);
                    face.OuterComponent = cur;
                    do
                    {
                        foreach (var e in edges)
                        {
                            // Collects every half-edge whose twin starts at cur's source, that is,
                            // every edge that ends at that vertex. cur.Twin is always one of them.
                            if (cur.SourceVertex == e.Twin.SourceVertex)
                            {
                                incomingEdges.Add(e);
                            }
                        }
                        incomingEdges.Sort(CompareTwoEdgesByAngle);
                        // The candidates are treated as a cyclic order by angle. When cur.Twin is
                        // the last one, the choice wraps to the first.
                        if (incomingEdges.IndexOf(cur.Twin) == incomingEdges.Count - 1)
                        {
                            nextEdge = incomingEdges[0];
                        }
                        else
                        {
                            nextEdge = incomingEdges[incomingEdges.IndexOf(cur.Twin) + 1];
                        }
                        cur.Next = nextEdge;
                        nextEdge.Prev = cur;
                        cur.IncidentFace = face;
                        visited[edges.IndexOf(cur)] = true;
                        incomingEdges.Clear();
                        cur = nextEdge;
                    }
                    while (start != cur);
                }
            }
            // All faces built earlier are discarded here. Any HEFace reference held by a caller is
            // stale after Restructure.
            faces = newFaces;
            var found = false;
            // The outer face is moved to index 0, which IsEdgeOnOuterFace and GetPolygons rely on.
            // The first test looks for a face whose polygon contains another face's start vertex
            // without having that vertex on its own boundary.
            foreach (var f in faces)
            {
                foreach (var other in faces)
                {
                    if (f.Contains(other.OuterComponent.SourceVertex.X, other.OuterComponent.SourceVertex.Y))
                    {
                        if (!f.Contains(other.OuterComponent.SourceVertex))
                        {
                            faces[faces.IndexOf(f)] = faces[0];
                            faces[0] = f;
                            found = true;
                            break;
                        }
                    }
                }
                if (found)
                    break;
            }
            if (!found)
            {
                // Second test, for when no such vertex exists. It uses the midpoint of an edge
                // that lies inside the face but is not part of its boundary in either direction.
                foreach (var f in faces)
                {
                    foreach (var e in edges)
                    {
                        if (f.Contains((e.SourceVertex.X + e.Twin.SourceVertex.X) / 2, (e.SourceVertex.Y + e.Twin.SourceVertex.Y) / 2))
                        {
                            if (!f.Contains(e))
                            {
                                if (!f.Contains(e.Twin))
                                {
                                    faces[faces.IndexOf(f)] = faces[0];
                                    faces[0] = f;
                                    found = true;
                                    break;
                                }
                            }
                        }
                    }
                    if (found)
                        break;
                }
            }
            if (!found)
            {
                // Last resort: the face with the most boundary edges becomes the outer face. On a
                // tie, a face whose half-edges run clockwise, as those of a grid's outer face do,
                // wins; past that the earlier face wins, because the comparison is strict.
                int outerIndex = 0;
                int bestCount = 0;
                foreach (var f in faces)
                {
                    int count = 0;
                    double area = 0;
                    var edge = f.OuterComponent;
                    do
                    {
                        ++count;
                        area += (double)edge.SourceVertex.X * edge.Twin.SourceVertex.Y - (double)edge.Twin.SourceVertex.X * edge.SourceVertex.Y;
                        edge = edge.Next;
                    }
                    while (edge != f.OuterComponent);
                    count = count * 2 + (area < 0 ? 1 : 0);
                    if (count > bestCount)
                    {
                        outerIndex = faces.IndexOf(f);
                        bestCount = count;
                    }
                }
                // Faces are swapped only when there are at least two, so a single face stays where
                // it is.
                if (faces.Count > 1)
                {
                    var f = faces[outerIndex];
                    faces[outerIndex] = faces[0];
                    faces[0] = f;
                }
            }
        }

        /// <summary>
        /// clears all the faces and edges.
        /// </summary>
        public void ClearAll()
        {
            edges.Clear();
            vertices.Clear();
            faces.Clear();
        }

        /// <summary>
        /// Initialize the HalfEdgeStructure with given grid coordinates in the X and Y dimensions. 
        /// All of the grid vertices are initially valid.
        /// </summary>
        /// <param name="gridXPositions">The grid coordinates in the X dimension.</param>
        /// <param name="gridYPositions">The grid coordinates in the Y dimension.</param>
        public void GridInitialize(float[] gridXPositions, float[] gridYPositions)
        {
            // nx and ny count intervals, not positions. For example, 3 X positions and 2 Y
            // positions give 6 vertices.
            int nx = gridXPositions.Length - 1;
            int ny = gridYPositions.Length - 1;
            ClearAll();
            float x, y;
            HEVertex v;
            HEVertex[][] grid = new HEVertex[nx + 1][];
            for (int i = 0; i <= nx ; i++)
            {
                grid[i] = new HEVertex[ny + 1];
                x = gridXPositions[i];
                for (int j = 0; j <= ny ; j++)
                {
                    v = new HEVertex();
                    y = gridYPositions[j];
                    v.X = x;
                    v.Y = y;
                    grid[i][j] = v;
                    vertices.Add(v);
                }
            }
            // From here on, nx and ny count positions. In the 3-by-2 example, 4 horizontal twin
            // pairs and 3 vertical pairs are added, which makes 14 half-edges.
            nx += 1;
            ny += 1;
            HEVertex v1, v2;
            HalfEdge ed1, ed2;
            HEFace face = new HEFace();
            // This placeholder face is replaced when Restructure rebuilds the face list.
            faces.Add(face);
            var verticalEdges = new List<HalfEdge>();
            for (int i = 0; i < nx; i++)
            {
                for (int j = 0; j < ny; j++)
                {
                    if (i < nx - 1)
                    {
                        v1 = grid[i][j];
                        v2 = grid[i + 1][j];
                        ed1 = new HalfEdge();
                        ed2 = new HalfEdge();
                        ed1.SourceVertex = v1;
                        // LeaveEdge is overwritten by every edge touching the vertex, so the last
                        // edge created at that vertex is the one kept.
                        v1.LeaveEdge = ed1;
                        ed2.SourceVertex = v2;
                        v2.LeaveEdge = ed2;
                        ed1.Twin = ed2;
                        ed2.Twin = ed1;
                        edges.Add(ed1);
                        edges.Add(ed2);
                    }
                    if (j < ny - 1)
                    {
                        v1 = grid[i][j];
                        v2 = grid[i][j + 1];
                        ed1 = new HalfEdge();
                        ed2 = new HalfEdge();
                        ed1.SourceVertex = v1;
                        v1.LeaveEdge = ed1;
                        ed2.SourceVertex = v2;
                        v2.LeaveEdge = ed2;
                        ed1.Twin = ed2;
                        ed2.Twin = ed1;
                        verticalEdges.Add(ed1);
                        verticalEdges.Add(ed2);
                    }
                }
            }
            // Vertical edges are appended after all horizontal ones. Restructure sorts the list
            // anyway.
            edges.InsertRange(edges.Count, verticalEdges);
            Restructure();
        }

        /// <summary>
        /// Initialize the HalfEdgeStructure with the given boundary, number of rows and columns.
        /// All of the grid vertices are initially valid.
        /// </summary>
        /// <param name="boundary">The boundary of the mesh to be initialized.</param>
        /// <param name="rows">The number of rows of the mesh.</param>
        /// <param name="columns">The number of columns of the mesh.</param>
        public void GridInitialize(IxtadorRectangle boundary, int rows, int columns)
        {
            GridInitialize(boundary.LowerLeftCorner, boundary.UpperRightCorner, rows, columns);
        }

        /// <summary>
        /// Initialize the HalfEdgeStructure with the lower left corner coordinates and upper right corner coordinates, 
        /// <paramref name="rows"/> and <paramref name="columns"/>.
        /// </summary>
        /// <param name="lowerLeftCorner">The lower left corner coordinates of the mesh to be initialized.</param>
        /// <param name="upperRightCorner">The upper right corner coordinates of the mesh to be initialized.</param>
        /// <param name="rows">The number of rows of the mesh to be initialized.</param>
        /// <param name="columns">The number of columns of the mesh to be initialized.</param>
        public void GridInitialize(IxtadorPoint lowerLeftCorner, IxtadorPoint upperRightCorner, int rows, int columns)
        {
            // The spacing is the corner span divided by the count. For example, a width of 10 with
            // 4 columns gives 2.5.
            float xSpacing = (upperRightCorner.X - lowerLeftCorner.X) / columns;
            float ySpacing = (upperRightCorner.Y - lowerLeftCorner.Y) / rows;
            GridInitialize(lowerLeftCorner, upperRightCorner, xSpacing, ySpacing);
        }

        /// <summary>
        /// Initialize the HalfEdgeStructure with the lower left corner coordinates and upper right corner coordinates,
        /// <paramref name="xSpacing"/> and <paramref name="ySpacing"/>.
        /// </summary>
        /// <param name="lowerLeftCorner">The lower left corner coordinates of the mesh to be initialized.</param>
        /// <param name="upperRightCorner">The upper right corner coordinates of the mesh to be initialized.</param>
        /// <param name="xSpacing">The spacing along X direction.</param>
        /// <param name="ySpacing">The spacing along Y direction.</param>
        public void GridInitialize(IxtadorPoint lowerLeftCorner, IxtadorPoint upperRightCorner, float xSpacing, float ySpacing)
        {
            // The number of intervals is rounded. Coordinates are then stepped from the lower-left
            // corner by the given spacing, so the last line may not land on the upper-right
            // corner. For example, a width of 10 with spacing 3 gives 3 intervals, and the last X
            // is 9.
            int nx = (int)Math.Round((upperRightCorner.X - lowerLeftCorner.X) / xSpacing) ;
            int ny = (int)Math.Round((upperRightCorner.Y - lowerLeftCorner.Y) / ySpacing) ;
            ClearAll();
            float x, y;
            HEVertex v;
            HEVertex[][] grid = new HEVertex[nx + 1][];
            for (int i = 0; i <= nx; i++)
            {
                grid[i] = new HEVertex[ny + 1];
                // Each coordinate is computed as the corner plus spacing times the index, not as a
                // running sum, so rounding error does not build up along the row.
                x = lowerLeftCorner.X + xSpacing * i ;
                for (int j = 0; j <= ny; j++)
                {
                    v = new HEVertex();
                    y = lowerLeftCorner.Y + ySpacing * j;
                    v.X = x;
                    v.Y = y;
                    grid[i][j] = v;
                    vertices.Add(v);
                }
            }
            nx += 1;
            ny += 1;
            HEVertex v1, v2;
            HalfEdge ed1, ed2;
            HEFace face = new HEFace();
            faces.Add(face);
            var verticalEdges = new List<HalfEdge>();
            for (int i = 0; i < nx; i++)
            {
                for (int j = 0; j < ny; j++)
                {
                    if (i < nx - 1)
                    {
                        v1 = grid[i][j];
                        v2 = grid[i + 1][j];
                        ed1 = new HalfEdge();
                        ed2 = new HalfEdge();
                        ed1.SourceVertex = v1;
                        v1.LeaveEdge = ed1;
                        ed2.SourceVertex = v2;
                        v2.LeaveEdge = ed2;
                        ed1.Twin = ed2;
                        ed2.Twin = ed1;
                        edges.Add(ed1);
                        edges.Add(ed2);
                    }
                    if (j < ny - 1)
                    {
                        v1 = grid[i][j];
                        v2 = grid[i][j + 1];
                        ed1 = new HalfEdge();
                        ed2 = new HalfEdge();
                        ed1.SourceVertex = v1;
                        v1.LeaveEdge = ed1;
                        ed2.SourceVertex = v2;
                        v2.LeaveEdge = ed2;
                        ed1.Twin = ed2;
                        ed2.Twin = ed1;
                        verticalEdges.Add(ed1);
                        verticalEdges.Add(ed2);
                    }
                }
            }
            edges.InsertRange(edges.Count, verticalEdges);
            Restructure();
        }

        /// <summary>
        /// Get all faces in the format of polygons.
        /// </summary>
        public IList<IxtadorPolyline> GetMeshPolygons()
        {
            // Each boundary edge adds both of its endpoints, so every vertex appears twice in a
            // row. For example, a square face gives 8 points.
            var polygons = new List<IxtadorPolyline>();
            HEFace face;
            IxtadorPolyline polygon;
            IxtadorPoint start, end;
            for (int i = 0; i < faces.Count; i++)
            {
                polygon = new IxtadorPolyline();
                face = faces[i];
                var edge = face.OuterComponent;
                do
                {
                    start = new IxtadorPoint();
                    end = new IxtadorPoint();
                    start.X = edge.SourceVertex.X;
                    start.Y = edge.SourceVertex.Y;
                    end.X = edge.Twin.SourceVertex.X;
                    end.Y = edge.Twin.SourceVertex.Y;
                    polygon.Points.Add(start);
                    polygon.Points.Add(end);
                    edge = edge.Next;
                }
                while (edge != face.OuterComponent);
                polygons.Add(polygon);
            }
            return polygons;
        }

        /// <summary>
        /// Get all cutting polygons in the format of polygons.
        /// </summary>
        /// <param name="isIntersecting">Wether a polygon is self intersecting.</param>
        public IList<IxtadorPolyline> GetPolygons(bool isIntersecting)
        {
            var polygons = new List<IxtadorPolyline>();
            HEFace face;
            IxtadorPolyline polygon;
            IxtadorPoint point;
            // When isIntersecting is false, face 0 (the outer face chosen by Restructure) is left
            // out.
            var firstIndex = !isIntersecting ? 1 : 0;
            for (int i = firstIndex; i < faces.Count; i++)
            {
                polygon = new IxtadorPolyline();
                // Each point added is an edge's source vertex, so a triangle gives 3 points.
                // Closure comes from IsClosed, not from a repeated point.
                polygon.IsClosed = true;
                face = faces[i];
                var edge = face.OuterComponent;
                do
                {
                    point = new IxtadorPoint();
                    point.X = edge.SourceVertex.X;
                    point.Y = edge.SourceVertex.Y;
                    polygon.Points.Add(point);
                    edge = edge.Next;
                }
                while (edge != face.OuterComponent);
                polygons.Add(polygon);
            }
            return polygons;
        }

        /// <summary>
        /// Get the count of vertices belonging to a face.
        /// </summary>
        /// <param name="fc">A given face.</param>
        public static int GetPolygonVertexCount(HEFace fc)
        {
            var count = 0;
            var edge = fc.OuterComponent;
            // The loop runs at least once, so a face whose OuterComponent links to itself counts
            // as 1. A null OuterComponent or an open Next chain is not handled.
            do
            {
                ++count;
                edge = edge.Next;
            }
            while (edge != fc.OuterComponent);
            return count;
        }

        /// <summary>
        /// Returns a value indicating whether two points are equal, comparing with the specified error.
        /// </summary>
        /// <param name="x">Coordinate in the x dimension of the first point.</param>
        /// <param name="y">Coordinate in the y dimension of the first point.</param>
        /// <param name="vertex">The second point.</param>
        /// <param name="tolerance">The maximum error allowed.</param>
        private static bool Equals(float x, float y, HEVertex vertex, float tolerance)
        {
            // Each axis is checked on its own, so the match region is a square of half-width
            // tolerance, not a circle.
            if (MiscellaneousHelper.Equals(x, vertex.X, tolerance))
                return MiscellaneousHelper.Equals(y, vertex.Y, tolerance);
            return false;
        }

        /// <summary>
        /// Compares two half edges by the extents of their end points along the X and Y directions.
        /// </summary>
        /// <param name="ed1">The first half edge.</param>
        /// <param name="ed2">The second half edge.</param>
        private static int CompareEdgesByExtent(HalfEdge ed1, HalfEdge ed2)
        {
            // Edges are ordered by max X, then max Y, then min X, then min Y. A twin pair always
            // compares equal, and List.Sort is not stable, so the order within a pair is not
            // fixed.
            double x1 = Math.Max(ed1.SourceVertex.X, ed1.Twin.SourceVertex.X);
            double x2 = Math.Max(ed2.SourceVertex.X, ed2.Twin.SourceVertex.X);
            var order = x1.CompareTo(x2);
            if (order == 0)
            {
                double y1 = Math.Max(ed1.SourceVertex.Y, ed1.Twin.SourceVertex.Y);
                double y2 = Math.Max(ed2.SourceVertex.Y, ed2.Twin.SourceVertex.Y);
                order = y1.CompareTo(y2);
                if (order == 0)
                {
                    x1 = Math.Min(ed1.SourceVertex.X, ed1.Twin.SourceVertex.X);
                    x2 = Math.Min(ed2.SourceVertex.X, ed2.Twin.SourceVertex.X);
                    order = x1.CompareTo(x2);
                    if (order == 0)
                    {
                        y1 = Math.Min(ed1.SourceVertex.Y, ed1.Twin.SourceVertex.Y);
                        y2 = Math.Min(ed2.SourceVertex.Y, ed2.Twin.SourceVertex.Y);
                        order = y1.CompareTo(y2);
                    }
                }
            }
            return order;
        }

        /// <summary>
        /// Compares two half edges by their rotation angles.
        /// </summary>
        /// <param name="ed1">The first half edge.</param>
        /// <param name="ed2">The second half edge.</param>
        public int CompareTwoEdgesByAngle(HalfEdge ed1, HalfEdge ed2)
        {
            // The order depends only on GetRotateAngle. Restructure uses this order to choose the
            // next edge around a vertex.
            return ed1.GetRotateAngle().CompareTo(ed2.GetRotateAngle());
        }

        private static List<IxtadorLine> GetAllLines(IEnumerable<IxtadorShape> shapes)
        {
            var lines = new List<IxtadorLine>();
            // Only plain line shapes are kept. Any other shape type from the explode step is
            // ignored.
            using (var e = shapes.ExplodeShapes(ExplodeOption.DoNotExplodePolyline, false, 0.0f).GetEnumerator())
            {
                while (e.MoveNext())
                {
                    var shape = e.Current;
                    switch (shape.ShapeType)
                    {
                        case ShapeType.Line:
                            lines.Add(shape as IxtadorLine);
                            break;
                        default:
                            break;
                    }
                }
            }
            return lines;
        }

        /// <summary>
        /// Layout per section: a presence flag, then a count, then the entries. Faces store their
        /// edge index. Vertices store X, Y and an edge index. Edges store source, face, twin, prev
        /// and next indices. A reference missing from its list is written as -1.
        /// </summary>
        public void Serialize(BinaryWriter writer, float serializeVersion)
        {
            // faces
            if (faces == null)
                writer.Write(false);
            else
            {
                writer.Write(true);
                writer.Write(faces.Count);
                for (int i = 0; i < faces.Count; ++i)
                    writer.Write(edges.IndexOf(faces[i].OuterComponent));
            }
            // vertices
            if (vertices == null)
                writer.Write(false);
            else
            {
                writer.Write(true);
                writer.Write(vertices.Count);
                for (int i = 0; i < vertices.Count; ++i)
                {
                    writer.Write(vertices[i].X);
                    writer.Write(vertices[i].Y);
                    writer.Write(edges.IndexOf(vertices[i].LeaveEdge));
                }
            }

            // edges

            if (edges == null)
                writer.Write(false);
            else
            {
                writer.Write(true);
                writer.Write(edges.Count);
                // The flag is false only when a list is null. An empty list writes true and a
                // count of 0.
                if (edges.Count > 0)
                {
                    for (int i = 0; i < edges.Count; i++)
                    {
                        writer.Write(vertices.IndexOf(edges[i].SourceVertex));
                        writer.Write(faces.IndexOf(edges[i].IncidentFace));
                        writer.Write(edges.IndexOf(edges[i].Twin));
                        writer.Write(edges.IndexOf(edges[i].Prev));
                        writer.Write(edges.IndexOf(edges[i].Next));
                    }
                }
            }
        }

        /// <summary>
        /// Reading must follow the exact order used by Serialize. All objects are created first and
        /// linked afterwards, because entries refer to items that may come later in the stream.
        /// </summary>
        public void Deserialize(BinaryReader reader, float deserializeVersion)
        {
            var faceEdgeIdxs = new List<int>();
            var vertexEdgeIdxs = new List<int>();
            var srcVIdxs = new List<int>();
            var faceIdxs = new List<int>();
            var twinIdxs = new List<int>();
            var prevIdxs = new List<int>();
            var nextIdxs = new List<int>();
            // Any existing content is replaced. If reading throws partway, the instance is left
            // partly filled.
            faces = new List<HEFace>();
            vertices = new List<HEVertex>();
            edges = new List<HalfEdge>();
            var nVertices = 0;
            var nFaces = 0;
            var nEdges = 0;
            // faces
            if (reader.ReadBoolean())
            {
                nFaces = reader.ReadInt32();
                for (int i = 0; i < nFaces; i++)
                {
                    var face = new HEFace();
                    this.FaceList.Add(face);
                    faceEdgeIdxs.Add(reader.ReadInt32());
                }
            }
            // vertices
            if (reader.ReadBoolean())
            {
                nVertices = reader.ReadInt32();
                for (int i = 0; i < nVertices; ++i)
                {
                    var vertex = new HEVertex();
                    vertex.X = reader.ReadSingle();
                    vertex.Y = reader.ReadSingle();
                    this.VertexList.Add(vertex);
                    vertexEdgeIdxs.Add(reader.ReadInt32());
                }
            }

            // edges
            if (reader.ReadBoolean())
            {
                nEdges = reader.ReadInt32();
                for (int i = 0; i < nEdges; i++)
                {
                    var edge = new HalfEdge();
                    edges.Add(edge);
                    srcVIdxs.Add(reader.ReadInt32());
                    faceIdxs.Add(reader.ReadInt32());
                    twinIdxs.Add(reader.ReadInt32());
                    prevIdxs.Add(reader.ReadInt32());
                    nextIdxs.Add(reader.ReadInt32());
                }
            }
            // Index -1, or any out-of-range index, makes GetLinked throw InvalidDataException.
            // Null links therefore cannot be read back.
            for (int i = 0; i < nFaces; ++i)
                this.FaceList[i].OuterComponent = GetLinked(edges, faceEdgeIdxs[i]);
            for (int i = 0; i < nVertices; ++i)
                this.VertexList[i].LeaveEdge = GetLinked(edges, vertexEdgeIdxs[i]);

            for (int i = 0; i < nEdges; ++i)
            {
                edges[i].SourceVertex = GetLinked(vertices, srcVIdxs[i]);
                edges[i].IncidentFace = GetLinked(faces, faceIdxs[i]);
                edges[i].Twin = GetLinked(edges, twinIdxs[i]);
                edges[i].Prev = GetLinked(edges, prevIdxs[i]);
                edges[i].Next = GetLinked(edges, nextIdxs[i]);
            }
            // This check covers only Next and Prev agreement. Twin symmetry and face membership
            // are not checked.
            for (int i = 0; i < nEdges; ++i)
            {
                if (edges[i].Next.Prev != edges[i])
                    throw new InvalidDataException("Half-edge links are inconsistent.");
            }
        }

        private static T GetLinked<T>(List<T> list, int index)
        {
            if (index < 0 || index >= list.Count)
                throw new InvalidDataException("Half-edge structure index is out of range.");
            return list[index];
        }
    }
}
