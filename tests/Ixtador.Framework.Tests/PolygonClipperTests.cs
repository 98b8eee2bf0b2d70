using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Ixtador.Framework.Algorithms;
using Ixtador.Framework.Shapes;
using Xunit;

namespace Ixtador.Framework.Tests
{
  public class PolygonClipperTests
  {
    private static IxtadorPolyline Ring(params double[] xy)
    {
      IxtadorPolyline polyline = (IxtadorPolyline)IxtadorShape.Make(IxtadorShapeType.Polyline);
      for (int i = 0; i < xy.Length; i += 2)
      {
        polyline.Points.Add(new IxtadorPoint(xy[i], xy[i + 1]));
      }
      polyline.Closed = true;
      return polyline;
    }

    private static IxtadorPolyline Box(double x0, double y0, double x1, double y1)
    {
      return Ring(x0, y0, x1, y0, x1, y1, x0, y1);
    }

    private static IxtadorPolyline A { get { return Box(0, 0, 2, 2); } }

    private static IxtadorPolyline B { get { return Box(1, 1, 3, 3); } }

    private static double Area(IxtadorPolyline p)
    {
      double sum = 0;
      for (int i = 0; i < p.Points.Count; i++)
      {
        IxtadorPoint a = p.Points[i];
        IxtadorPoint b = p.Points[(i + 1) % p.Points.Count];
        sum += (double)a.X * b.Y - (double)b.X * a.Y;
      }
      return Math.Abs(sum / 2);
    }

    private static void AssertRing(IxtadorPolyline actual, IxtadorPolyline expected)
    {
      Assert.True(actual.Closed);
      Func<IxtadorPolyline, string> key = p => string.Join(" ", p.Points.Select(q => Math.Round(q.X, 3) + "," + Math.Round(q.Y, 3)).OrderBy(s => s));
      Assert.Equal(key(expected), key(actual));
      Assert.Equal(Area(expected), Area(actual), 3);
    }

    private static IxtadorPolyline Single(IList<IxtadorPolyline> result)
    {
      Assert.Single(result);
      return result[0];
    }

    [Fact]
    public void UnionOfTwoSquaresIsTheOctagon()
    {
      AssertRing(Single(PolygonClipper.PolygonClip(new[] { A, B }, ClipOperation.Union)),
        Ring(0, 0, 2, 0, 2, 1, 3, 1, 3, 3, 1, 3, 1, 2, 0, 2));
    }

    [Fact]
    public void SubtractionsGiveTheTwoLPieces()
    {
      AssertRing(Single(PolygonClipper.PolygonClip(new[] { A }, new[] { B }, ClipOperation.ASubtractB)),
        Ring(0, 0, 2, 0, 2, 1, 1, 1, 1, 2, 0, 2));
      AssertRing(Single(PolygonClipper.PolygonClip(new[] { A }, new[] { B }, ClipOperation.BSubtractA)),
        Ring(2, 1, 3, 1, 3, 3, 1, 3, 1, 2, 2, 2));
    }

    [Fact]
    public void XorGivesTheOverlap()
    {
      AssertRing(Single(PolygonClipper.PolygonClip(new[] { A, B }, ClipOperation.Xor)), Box(1, 1, 2, 2));
    }

    [Fact]
    public void ResultDoesNotDependOnStartVertexOrWinding()
    {
      IxtadorPolyline a = Ring(2, 2, 0, 2, 0, 0, 2, 0);
      IxtadorPolyline b = Ring(3, 3, 3, 1, 1, 1, 1, 3);
      AssertRing(Single(PolygonClipper.PolygonClip(new[] { a, b }, ClipOperation.Union)),
        Ring(0, 0, 2, 0, 2, 1, 3, 1, 3, 3, 1, 3, 1, 2, 0, 2));
      AssertRing(Single(PolygonClipper.PolygonClip(new[] { b }, new[] { a }, ClipOperation.ASubtractB)),
        Ring(2, 1, 3, 1, 3, 3, 1, 3, 1, 2, 2, 2));
    }

    private static Polygon Square(double x0, double y0, double x1, double y1)
    {
      Polygon polygon = new Polygon(null);
      NodePoint centre = new NodePoint(0, 0);
      polygon.AddNode(new NodePoint(x0, y0), centre, 0);
      polygon.AddNode(new NodePoint(x1, y0), centre, 0);
      polygon.AddNode(new NodePoint(x1, y1), centre, 0);
      polygon.AddNode(new NodePoint(x0, y1), centre, 0);
      return polygon;
    }

    private static IxtadorPolyline ToRing(Polygon polygon)
    {
      IxtadorPolyline ring = Ring();
      Node node = polygon.FirstNode;
      do
      {
        ring.Points.Add(new IxtadorPoint(node.P1.X, node.P1.Y));
        node = node.Next;
      } while (node != polygon.FirstNode);
      return ring;
    }

    [Fact]
    public void PolygonClipIntersectionAndNoCrossingFallbacks()
    {
      Polygon result = Square(0, 0, 2, 2).Clip(Square(1, 1, 3, 3), ClipOperation.Intersection);
      Assert.Null(result.FirstNode.NextPolygon);
      AssertRing(ToRing(result), Box(1, 1, 2, 2));

      Assert.Null(Square(0, 0, 2, 2).Clip(Square(5, 5, 6, 6), ClipOperation.Intersection));
      AssertRing(ToRing(Square(0, 0, 2, 2).Clip(Square(5, 5, 6, 6), ClipOperation.Union)), A);
    }

    [Fact]
    public void UnionOfThreeSquaresIsOneRing()
    {
      IxtadorPolyline c = Box(1.5, -0.5, 2.5, 1.5);
      AssertRing(Single(PolygonClipper.PolygonClip(new[] { A, B, c }, ClipOperation.Union)),
        Ring(0, 0, 1.5, 0, 1.5, -0.5, 2.5, -0.5, 2.5, 1, 3, 1, 3, 3, 1, 3, 1, 2, 0, 2));
    }

    [Fact]
    public void ClipOfASplitResultKeepsEveryRing()
    {
      IxtadorPolyline u = Ring(0, 0, 3, 0, 3, 3, 2, 3, 2, 1, 1, 1, 1, 3, 0, 3);
      IxtadorPolyline bar = Box(-1, 1.5, 4, 2.5);
      IxtadorPolyline comb = Ring(-0.5, 1, 0.3, 1, 0.3, 2.7, 0.6, 2.7, 0.6, 1, 3.5, 1, 3.5, 3, -0.5, 3);
      IList<IxtadorPolyline> result = PolygonClipper.PolygonClip(new[] { u, bar, comb }, ClipOperation.Xor);
      Assert.Equal(3, result.Count);
      Assert.Equal(1.7, result.Sum(Area), 3);
    }

    private static IList<IxtadorPolyline> WithTimeout(Func<IList<IxtadorPolyline>> clip)
    {
      Task<IList<IxtadorPolyline>> task = Task.Run(clip);
      Assert.True(task.Wait(TimeSpan.FromSeconds(5)), "the clip did not finish");
      return task.Result;
    }

    [Fact]
    public void TouchingInputsFinishWithTheRightRegion()
    {
      IxtadorPolyline c = Box(2, 0, 4, 2);
      AssertRing(Single(WithTimeout(() => PolygonClipper.PolygonClip(new[] { A }, new[] { c }, ClipOperation.ASubtractB))), A);
      AssertRing(Single(WithTimeout(() => PolygonClipper.PolygonClip(new[] { A }, new[] { c }, ClipOperation.BSubtractA))), c);
      Assert.Empty(WithTimeout(() => PolygonClipper.PolygonClip(new[] { A, c }, ClipOperation.Xor)));

      IxtadorPolyline d = Box(3, 0, 5, 2);
      AssertRing(Single(WithTimeout(() => PolygonClipper.PolygonClip(new[] { A }, new[] { d }, ClipOperation.ASubtractB))), A);
      AssertRing(Single(WithTimeout(() => PolygonClipper.PolygonClip(new[] { d }, new[] { A }, ClipOperation.ASubtractB))), d);
    }

    [Fact]
    public void UnionDoesNotDependOnWhichRingIsFirst()
    {
      AssertRing(Single(PolygonClipper.PolygonClip(new[] { Ring(3, 5, 2, 2, 1, 5), Box(0, 0, 4, 4) }, ClipOperation.Union)),
        Ring(0, 0, 4, 0, 4, 4, 8 / 3.0, 4, 3, 5, 1, 5, 4 / 3.0, 4, 0, 4));
    }

    [Fact]
    public void EmptyListsGiveTheOtherSideOrNothing()
    {
      List<IxtadorPolyline> none = new List<IxtadorPolyline>();
      Assert.Empty(PolygonClipper.PolygonClip(none, ClipOperation.Union));
      AssertRing(Single(PolygonClipper.PolygonClip(new[] { A }, none, ClipOperation.ASubtractB)), A);
      AssertRing(Single(PolygonClipper.PolygonClip(none, new[] { B }, ClipOperation.BSubtractA)), B);
      Assert.Empty(PolygonClipper.PolygonClip(none, new[] { B }, ClipOperation.ASubtractB));
    }

    [Fact]
    public void RingsThatDoNotCrossKeepTheirGeometry()
    {
      IxtadorPolyline outer = Box(0, 0, 4, 4);
      IxtadorPolyline inner = Box(1, 1, 2, 2);
      Assert.Equal(2, PolygonClipper.PolygonClip(new[] { Box(0, 0, 1, 1), Box(3, 0, 4, 1) }, ClipOperation.Union).Count);
      Assert.Equal(8, PolygonClipper.PolygonClip(new[] { A, Box(2, 0, 4, 2) }, ClipOperation.Union).Sum(Area), 2);
      AssertRing(Single(PolygonClipper.PolygonClip(new[] { inner, outer }, ClipOperation.Union)), outer);
      AssertRing(Single(PolygonClipper.PolygonClip(new[] { outer, inner }, ClipOperation.Xor)), inner);
      Assert.Empty(PolygonClipper.PolygonClip(new[] { outer }, new[] { inner }, ClipOperation.BSubtractA));
      IList<IxtadorPolyline> holed = PolygonClipper.PolygonClip(new[] { outer }, new[] { inner }, ClipOperation.ASubtractB);
      Assert.Equal(2, holed.Count);
      AssertRing(holed[0], outer);
      AssertRing(holed[1], inner);
      IxtadorPolyline far = Box(10, 10, 11, 11);
      AssertRing(Single(PolygonClipper.PolygonClip(new[] { inner, far }, new[] { outer }, ClipOperation.ASubtractB)), far);
    }

    [Fact]
    public void UnionOfThreeSquaresOnTheGridIsOneRing()
    {
      AssertRing(Single(PolygonClipper.PolygonClip(new[] { A, B, Box(2, 2, 4, 4) }, ClipOperation.Union)),
        Ring(0, 0, 2, 0, 2, 1, 3, 1, 3, 2, 4, 2, 4, 4, 2, 4, 2, 3, 1, 3, 1, 2, 0, 2));
    }

    [Fact]
    public void ListsOfSeveralRingsTakePartByEveryRing()
    {
      IxtadorPolyline plate = Box(0, 0, 4, 4);
      IxtadorPolyline left = Box(-1, 1, 1, 2);
      IxtadorPolyline right = Box(3, 1, 5, 2);
      IxtadorPolyline notched = Ring(0, 0, 4, 0, 4, 1, 3, 1, 3, 2, 4, 2, 4, 4, 0, 4, 0, 2, 1, 2, 1, 1, 0, 1);
      AssertRing(Single(PolygonClipper.PolygonClip(new[] { plate }, new[] { left, right }, ClipOperation.ASubtractB)), notched);
      AssertRing(Single(PolygonClipper.PolygonClip(new[] { left, right }, new[] { plate }, ClipOperation.BSubtractA)), notched);
      IList<IxtadorPolyline> parts = PolygonClipper.PolygonClip(new[] { left, right }, new[] { plate }, ClipOperation.ASubtractB);
      Assert.Equal(2, parts.Count);
      AssertRing(parts[0], Box(-1, 1, 0, 2));
      AssertRing(parts[1], Box(4, 1, 5, 2));
      AssertRing(Single(PolygonClipper.PolygonClip(new[] { left, right, plate }, ClipOperation.Union)),
        Ring(-1, 1, 0, 1, 0, 0, 4, 0, 4, 1, 5, 1, 5, 2, 4, 2, 4, 4, 0, 4, 0, 2, -1, 2));
    }
  }
}
