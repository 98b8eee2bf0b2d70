using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using Ixtador.Framework.DataStructures;
using Ixtador.Framework.Shapes;
using Xunit;

namespace Ixtador.Framework.Tests
{
  public class HalfEdgeStructureTests
  {
    private static IxtadorLine Line(float x1, float y1, float x2, float y2)
    {
      return new IxtadorLine { StartPoint = new IxtadorPoint(x1, y1), EndPoint = new IxtadorPoint(x2, y2) };
    }

    /// <summary>
    /// Two unit cells side by side: vertex i * 2 + j is (i, j).
    /// </summary>
    private static HalfEdgeStructure Grid()
    {
      HalfEdgeStructure mesh = new HalfEdgeStructure();
      mesh.GridInitialize(new float[] { 0, 1, 2 }, new float[] { 0, 1 });
      return mesh;
    }

    private static void AssertTwoCells(HalfEdgeStructure mesh)
    {
      Assert.Equal(6, mesh.VertexList.Count);
      Assert.Equal(14, mesh.EdgeList.Count);
      Assert.Equal(3, mesh.FaceList.Count);
      Assert.Equal(6, HalfEdgeStructure.GetPolygonVertexCount(mesh.FaceList[0]));
      Assert.Equal(4, HalfEdgeStructure.GetPolygonVertexCount(mesh.FaceList[1]));
      Assert.Equal(4, HalfEdgeStructure.GetPolygonVertexCount(mesh.FaceList[2]));
    }

    private static string Outline(HalfEdgeStructure mesh)
    {
      return string.Join("|", mesh.GetMeshPolygons().Select(p => string.Join(";", p.Points.Select(q => q.X + "," + q.Y))));
    }

    [Fact]
    public void LinesPartitionTheSquareIntoTwoTrianglesAndIgnoreDuplicates()
    {
      List<IxtadorShape> shapes = new List<IxtadorShape>
      {
        Line(0, 0, 2, 0), Line(2, 0, 2, 2), Line(2, 2, 0, 2), Line(0, 2, 0, 0), Line(0, 0, 2, 2),
        Line(0, 0, 2, 0), Line(2, 2.00005f, 0, 0)
      };
      HalfEdgeStructure mesh = new HalfEdgeStructure(shapes);

      Assert.Equal(3, mesh.FaceList.Count);
      Assert.Equal(10, mesh.EdgeList.Count);
      Assert.Equal(4, mesh.VertexList.Count);
      Assert.Equal(4, HalfEdgeStructure.GetPolygonVertexCount(mesh.FaceList[0]));
      IList<IxtadorPolyline> triangles = mesh.GetPolygons(false);
      Assert.Equal(2, triangles.Count);
      Assert.All(triangles, t => { Assert.Equal(3, t.Points.Count); Assert.True(t.IsClosed); });
      Assert.Equal(3, mesh.GetPolygons(true).Count);
    }

    [Fact]
    public void ClosedPolylineGivesOneLinePerEdge()
    {
      IxtadorPolyline square = new IxtadorPolyline { Closed = true };
      square.Points.Add(new IxtadorPoint(0, 0));
      square.Points.Add(new IxtadorPoint(2, 0));
      square.Points.Add(new IxtadorPoint(2, 2));
      square.Points.Add(new IxtadorPoint(0, 2));
      HalfEdgeStructure mesh = new HalfEdgeStructure(new IxtadorShape[] { square, new IxtadorPolyline() });

      Assert.Equal(8, mesh.EdgeList.Count);
      Assert.Equal(2, mesh.FaceList.Count);
      Assert.Equal(4, mesh.GetPolygons(false)[0].Points.Count);
    }

    [Fact]
    public void GridInitializeBuildsCellsFromPositionsCornersCountsAndSpacing()
    {
      HalfEdgeStructure mesh = Grid();
      AssertTwoCells(mesh);
      IList<IxtadorPolyline> polygons = mesh.GetMeshPolygons();
      Assert.Equal(new[] { 12, 8, 8 }, polygons.Select(p => p.Points.Count));

      HalfEdge middle = mesh.EdgeList.First(e => e.SourceVertex == mesh.VertexList[2] && e.Twin.SourceVertex == mesh.VertexList[3]);
      Assert.False(mesh.IsEdgeOnOuterFace(middle));
      Assert.False(mesh.IsEdgeOnOuterFace(middle.Twin));
      HalfEdge bottom = mesh.EdgeList.First(e => e.SourceVertex == mesh.VertexList[0] && e.Twin.SourceVertex == mesh.VertexList[2]);
      Assert.True(mesh.IsEdgeOnOuterFace(bottom) ^ mesh.IsEdgeOnOuterFace(bottom.Twin));

      string outline = Outline(mesh);
      HalfEdgeStructure other = new HalfEdgeStructure();
      other.GridInitialize(IxtadorRectangle.CreateNew(0, 2, 0, 1), 1, 2);
      AssertTwoCells(other);
      Assert.Equal(outline, Outline(other));
      other.GridInitialize(new IxtadorPoint(0, 0), new IxtadorPoint(2, 1), 1, 2);
      Assert.Equal(outline, Outline(other));
      other.GridInitialize(new IxtadorPoint(0, 0), new IxtadorPoint(2, 1), 1f, 1f);
      Assert.Equal(outline, Outline(other));
    }

    [Fact]
    public void CloneCopiesMoveShiftsAndClearAllEmpties()
    {
      HalfEdgeStructure mesh = Grid();
      HalfEdgeStructure copy = mesh.Clone();
      AssertTwoCells(copy);
      Assert.Equal(Outline(mesh), Outline(copy));
      Assert.DoesNotContain(copy.VertexList[0], mesh.VertexList);

      copy.Move(10, -1);
      Assert.Equal(2, mesh.VertexList[5].X);
      Assert.Equal(12, copy.VertexList[5].X);
      Assert.Equal(0, copy.VertexList[5].Y);

      mesh.ClearAll();
      Assert.Empty(mesh.FaceList);
      Assert.Empty(mesh.VertexList);
      Assert.Empty(mesh.EdgeList);
      Assert.Equal(6, copy.VertexList.Count);
    }

    [Fact]
    public void SerializeRoundTripsAndDeserializeRejectsBadStreams()
    {
      HalfEdgeStructure mesh = Grid();
      MemoryStream stream = new MemoryStream();
      mesh.Serialize(new BinaryWriter(stream), 1f);
      stream.Position = 0;
      HalfEdgeStructure read = new HalfEdgeStructure();
      read.Deserialize(new BinaryReader(stream), 1f);

      AssertTwoCells(read);
      Assert.Equal(Outline(mesh), Outline(read));
      for (int i = 0; i < mesh.EdgeList.Count; i++)
      {
        HalfEdge a = mesh.EdgeList[i];
        HalfEdge b = read.EdgeList[i];
        Assert.Equal(mesh.VertexList.IndexOf(a.SourceVertex), read.VertexList.IndexOf(b.SourceVertex));
        Assert.Equal(mesh.FaceList.IndexOf(a.IncidentFace), read.FaceList.IndexOf(b.IncidentFace));
        Assert.Equal(mesh.EdgeList.IndexOf(a.Twin), read.EdgeList.IndexOf(b.Twin));
        Assert.Equal(mesh.EdgeList.IndexOf(a.Next), read.EdgeList.IndexOf(b.Next));
        Assert.Equal(mesh.EdgeList.IndexOf(a.Prev), read.EdgeList.IndexOf(b.Prev));
      }

      // One face on edge 5 of none.
      Assert.Throws<InvalidDataException>(() => Read(w => { w.Write(true); w.Write(1); w.Write(5); w.Write(false); w.Write(false); }));
      // Edge 0's Next is itself, but its Prev is edge 1.
      Assert.Throws<InvalidDataException>(() => Read(w =>
      {
        w.Write(true); w.Write(1); w.Write(0);
        w.Write(true); w.Write(1); w.Write(0f); w.Write(0f); w.Write(0);
        w.Write(true); w.Write(2);
        foreach (int n in new[] { 0, 0, 1, 1, 0, 0, 0, 0, 0, 1 })
        {
          w.Write(n);
        }
      }));
    }

    [Fact]
    public void BinaryFormatterRoundTripKeepsTheCells()
    {
      MemoryStream stream = new MemoryStream();
      new BinaryFormatter().Serialize(stream, Grid());
      stream.Position = 0;
      HalfEdgeStructure read = (HalfEdgeStructure)new BinaryFormatter().Deserialize(stream);

      AssertTwoCells(read);
      Assert.Equal(Outline(Grid()), Outline(read));
      Assert.True(read.FaceList[1].IsPointInFace(0.5f, 0.5f) ^ read.FaceList[2].IsPointInFace(0.5f, 0.5f));
    }

    private static void Read(System.Action<BinaryWriter> write)
    {
      MemoryStream stream = new MemoryStream();
      write(new BinaryWriter(stream));
      stream.Position = 0;
      new HalfEdgeStructure().Deserialize(new BinaryReader(stream), 1f);
    }

    [Fact]
    public void FaceAndVertexQueriesOnAGrid()
    {
      HalfEdgeStructure mesh = Grid();
      IList<HEVertex> v = mesh.VertexList;
      HEFace left = mesh.FaceList.First(f => f.IsVertexOnFace(v[0]) && f != mesh.FaceList[0]);
      HEFace right = mesh.FaceList.First(f => f.IsVertexOnFace(v[4]) && f != mesh.FaceList[0]);

      Assert.True(left.IsEdgeOnFace(left.Edge));
      Assert.False(left.IsEdgeOnFace(left.Edge.Twin));
      Assert.True(left.IsVertexOnFace(v[3]));
      Assert.False(left.IsVertexOnFace(v[5]));

      Assert.True(left.IsPointInFace(0.5f, 0.5f));
      Assert.False(left.IsPointInFace(1.5f, 0.5f));
      Assert.True(right.IsPointInFace(1.5f, 0.5f));
      Assert.False(right.IsPointInFace(0.5f, 1.5f));
      Assert.True(mesh.FaceList[0].IsPointInFace(0.5f, 0.5f));

      Assert.True(v[2].IsVerticesOnSameEdge(v[0]));
      Assert.True(v[2].IsVerticesOnSameEdge(v[4]));
      Assert.True(v[2].IsVerticesOnSameEdge(v[3]));
      Assert.False(v[2].IsVerticesOnSameEdge(v[1]));
    }

    [Fact]
    public void PointInFaceHoldsForSlantedEdgesOnBothSidesOfAnOutline()
    {
      HalfEdgeStructure mesh = new HalfEdgeStructure(new IxtadorShape[] { Line(0, 0, 4, 1), Line(4, 1, 1, 3), Line(1, 3, 0, 0) });
      Assert.Equal(2, mesh.FaceList.Count);
      Assert.All(mesh.FaceList, f => Assert.True(f.IsPointInFace(5f / 3, 4f / 3)));
      Assert.All(mesh.FaceList, f => Assert.False(f.IsPointInFace(3, 3)));
    }

    [Fact]
    public void PointInFaceHoldsAtAVertexHeightOnASlantedEdge()
    {
      HalfEdgeStructure mesh = new HalfEdgeStructure(new IxtadorShape[] { Line(0, 0, 3, 1.7f), Line(3, 1.7f, 0.3f, 2.8f), Line(0.3f, 2.8f, 0, 0) });
      Assert.All(mesh.FaceList, f => Assert.True(f.IsPointInFace(1, 1.7f) && f.IsPointInFace(2.5f, 1.7f)));
      Assert.All(mesh.FaceList, f => Assert.False(f.IsPointInFace(-1, 1.7f)));
    }

    [Fact]
    public void ACounterclockwiseRingTakesItsOuterFaceAsTheGridDoes()
    {
      HalfEdgeStructure mesh = new HalfEdgeStructure(new IxtadorShape[] { Line(0, 0, 1, 0), Line(1, 0, 1, 1), Line(1, 1, 0, 1), Line(0, 1, 0, 0) });
      HalfEdgeStructure grid = new HalfEdgeStructure();
      grid.GridInitialize(new float[] { 0, 1 }, new float[] { 0, 1 });

      HalfEdge bottom = mesh.EdgeList.First(e => e.SourceVertex.X == 0 && e.SourceVertex.Y == 0 && e.Twin.SourceVertex.X == 1);
      Assert.False(mesh.IsEdgeOnOuterFace(bottom));
      Assert.True(mesh.IsEdgeOnOuterFace(bottom.Twin));
      Assert.Equal(Outline(grid), Outline(mesh));
    }
  }
}
