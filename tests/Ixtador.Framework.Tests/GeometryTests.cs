using System;
using System.Collections.Generic;
using System.Linq;
using Ixtador.Framework.Algorithm;
using Ixtador.Framework.Algorithms;
using Ixtador.Framework.DataStructures;
using Ixtador.Framework.Shapes;
using Xunit;

namespace Ixtador.Framework.Tests
{
  public class GeometryTests
  {
    private static IxtadorLine Line(float x1, float y1, float x2, float y2)
    {
      return new IxtadorLine { StartPoint = new IxtadorPoint(x1, y1), EndPoint = new IxtadorPoint(x2, y2) };
    }

    private static IxtadorPolyline Polyline(params float[] xy)
    {
      IxtadorPolyline polyline = new IxtadorPolyline();
      for (int i = 0; i < xy.Length; i += 2)
      {
        polyline.Points.Add(new IxtadorPoint(xy[i], xy[i + 1]));
      }
      return polyline;
    }

    [Fact]
    public void ClosedShapeExtractorSeparatesClosedFromOpenGroups()
    {
      IxtadorLayer layer = new IxtadorLayer();
      layer.Shapes.Add(Line(0, 0, 1, 0));
      layer.Shapes.Add(Line(1, 0, 1, 1));
      layer.Shapes.Add(Line(1, 1, 0, 1));
      layer.Shapes.Add(Line(0, 1, 0, 0));
      IxtadorPolyline open = Polyline(5, 5, 6, 5, 6, 7);
      layer.Shapes.Add(open);

      IList<IxtadorLayer> result = ClosedShapeExtractor.ExtractClosedShapes(new List<IxtadorLayer> { layer }, 0.01f);

      Assert.Equal(new[] { "Closed Shape 1", "None closed shape" }, result.Select(l => l.Name));
      Assert.Equal(4, result[0].Shapes.Count);
      Assert.Same(open, Assert.Single(result[1].Shapes));
      Assert.Empty(ClosedShapeExtractor.ExtractClosedShapes(null, 0.01f));
    }

    [Fact]
    public void ClosedPolylineAloneCountsAsClosed()
    {
      IxtadorLayer layer = new IxtadorLayer();
      IxtadorPolyline square = Polyline(0, 0, 1, 0, 1, 1, 0, 1);
      square.Closed = true;
      layer.Shapes.Add(square);

      IList<IxtadorLayer> result = ClosedShapeExtractor.ExtractClosedShapes(new List<IxtadorLayer> { layer }, 0.01f);

      Assert.Equal("Closed Shape 1", Assert.Single(result).Name);
    }

    [Fact]
    public void ClosedGroupEndsWhereItComesBackToItsStart()
    {
      IxtadorLayer layer = new IxtadorLayer();
      IxtadorPolyline square = Polyline(0, 0, 1, 0, 1, 1, 0, 1);
      square.Closed = true;
      layer.Shapes.Add(square);
      IxtadorLine line = Line(0, 0, 5, 5);
      layer.Shapes.Add(line);

      IList<IxtadorLayer> result = ClosedShapeExtractor.ExtractClosedShapes(new List<IxtadorLayer> { layer }, 0.01f);

      Assert.Equal(new[] { "Closed Shape 1", "None closed shape" }, result.Select(l => l.Name));
      Assert.Same(square, Assert.Single(result[0].Shapes));
      Assert.Same(line, Assert.Single(result[1].Shapes));
    }

    [Fact]
    public void SimplifyPolylineDropsSmallDeviationsOnly()
    {
      IxtadorPolyline zigZag = Polyline(0, 0, 1, 0.01f, 2, -0.01f, 3, 0.01f, 4, 0);
      PolylineSimplifier.SimplifyPolyline(zigZag, 0.1f);
      Assert.Equal(new[] { new IxtadorPoint(0, 0), new IxtadorPoint(4, 0) }, zigZag.Points);

      List<IxtadorPoint> peak = Polyline(0, 0, 1, 1.51f, 2, 3, 3, 1.49f, 4, 0).Points.ToList();
      PolylineSimplifier.SimplifyPolyline(peak, 0.1f);
      Assert.Contains(new IxtadorPoint(2, 3), peak);
      Assert.Equal(3, peak.Count);

      IxtadorPolyline two = Polyline(0, 0, 1, 5);
      PolylineSimplifier.SimplifyPolyline(two, 100f);
      Assert.Equal(2, two.Points.Count);
    }

    [Fact]
    public void SimplifyPolylineKeepsOnlyEndsOfStraightLineAtOrdinaryCoordinates()
    {
      IxtadorPolyline straight = new IxtadorPolyline();
      for (int i = 0; i <= 10; i++)
      {
        straight.Points.Add(new IxtadorPoint((float)(200.5 + 0.1 * i), (float)(210.3 + 0.05 * i)));
      }
      PolylineSimplifier.SimplifyPolyline(straight, 0.01f);
      Assert.Equal(2, straight.Points.Count);
    }

    [Fact]
    public void LineEquationIntersections()
    {
      LineEquation diagonal = new LineEquation(new IxtadorPoint(0, 0), new IxtadorPoint(2, 2));
      Assert.Equal(new IxtadorPoint(1, 1), LineEquation.Intersection(Line(0, 0, 2, 2), Line(0, 2, 2, 0)));
      Assert.Equal(new IxtadorPoint(1, 1), diagonal.Intersection(new IxtadorPoint(0, 2), new IxtadorPoint(2, 0)));
      Assert.Null(diagonal.Intersection(new IxtadorPoint(3, -1), new IxtadorPoint(4, -2)));
      Assert.Null(LineEquation.Intersection(Line(0, 0, 1, 0), Line(0, 1, 1, 1)));
      Assert.Null(LineEquation.Intersection(Line(0, 0, 0, 1), Line(1, 0, 1, 1)));
    }

    [Fact]
    public void ParallelLinesHaveNoIntersection()
    {
      Assert.Null(LineEquation.Intersection(Line(0, 0, 1, 1), Line(0, 1, 1, 2)));
      Assert.Null(LineEquation.Intersection(Line(0, 0, 2, 1), Line(0, 1, 2, 2)));
      Assert.Null(LineEquation.Intersection(Line(0, 0, 1, 2), Line(0, 0, 1, 2)));
      Assert.Null(new LineEquation(2, 2, -4).Intersection(new LineEquation(1, 1, -5)));
    }

    [Fact]
    public void LineEquationDerivedLines()
    {
      LineEquation[] bisectors = LineEquation.CreateBisector(Line(0, 0, 1, 0), Line(0, 0, 0, 1));
      Assert.Equal(0, bisectors[0].SubstitutePoint(3, 3), 6);
      Assert.Equal(0, bisectors[1].SubstitutePoint(3, -3), 6);

      Assert.Equal(0, LineEquation.FindPerpendicularBisectorLineEquation(Line(0, 0, 2, 0)).SubstitutePoint(1, 5), 6);
      Assert.Equal(0, LineEquation.FindPerpendicularLineEquation(Line(0, 0, 2, 0), new IxtadorPoint(3, 4)).SubstitutePoint(3, -7), 6);
      LineEquation parallel = LineEquation.FindParallelLineEquation(Line(0, 0, 2, 0), 1);
      Assert.Equal(0, parallel.SubstitutePoint(5, -1), 6);
      Assert.Equal(-1, LineEquation.SubstitutePoint(Line(0, 0, 1, 1), new IxtadorPoint(0, 1)), 6);

      LineEquation rotated = new LineEquation(0, 2, 2, 0).GetRotatedEquation(90);
      Assert.Equal(0, rotated.SubstitutePoint(-2, 0), 4);
      Assert.Equal(0, rotated.SubstitutePoint(0, 2), 4);
      Assert.Equal("P = 1, Q = -2, R = 0", new LineEquation(0, 0, 2, 1).ToString());
    }

    [Fact]
    public void RotatedEquationOfAxisParallelAndOriginLines()
    {
      LineEquation horizontal = new LineEquation(new IxtadorPoint(0, 1), new IxtadorPoint(3, 1)).GetRotatedEquation(90);
      Assert.Equal(new[] { 1.0, 0, 1 }, new[] { horizontal.A, horizontal.B, horizontal.C }.Select(v => Math.Round(v, 5)));
      LineEquation vertical = new LineEquation(2, 0, 2, 5).GetRotatedEquation(90);
      Assert.Equal(0, vertical.A, 5);
      Assert.Equal(-2, vertical.C / vertical.B, 5);

      LineEquation sloped = new LineEquation(0, 0, 2, 1).GetRotatedEquation(30);
      double angle = Math.Atan(0.5) + Math.PI / 6;
      Assert.Equal(0, sloped.SubstitutePoint(0, 0), 5);
      Assert.Equal(0, sloped.SubstitutePoint(Math.Cos(angle), Math.Sin(angle)), 5);
      Assert.NotEqual(0, sloped.A);
    }

    [Fact]
    public void RotatedEquationOfSteepLinesAwayFromOrigin()
    {
      foreach (float[] c in new[] { new[] { 100, 0, 100.5f, 50, 30 }, new[] { 200, 100, 200.2f, 150, 170 } })
      {
        IxtadorPoint start = new IxtadorPoint(c[0], c[1]);
        IxtadorPoint end = new IxtadorPoint(c[2], c[3]);
        LineEquation rotated = new LineEquation(start, end).GetRotatedEquation(c[4]);
        start.Rotate(c[4]);
        end.Rotate(c[4]);
        double length = Math.Sqrt(rotated.A * rotated.A + rotated.B * rotated.B);
        Assert.InRange(rotated.SubstitutePoint(start) / length, -1e-3, 1e-3);
        Assert.InRange(rotated.SubstitutePoint(end) / length, -1e-3, 1e-3);
      }
    }

    private class Element : ITwoDTreeElement
    {
      public Element(float x, float y)
      {
        X = x;
        Y = y;
      }

      public float X { get; }

      public float Y { get; }
    }

    [Fact]
    public void TwoDTreeQueries()
    {
      TwoDTree tree = new TwoDTree();
      Element[] elements = { new Element(5, 5), new Element(2, 8), new Element(8, 1), new Element(4, 4), new Element(6, 6), new Element(5, 7) };
      foreach (Element element in elements)
      {
        tree.AddElement(element);
      }

      Assert.Equal(new[] { elements[0], elements[3], elements[4] }.OrderBy(e => e.X), tree.NearestSet(5, 5, 1.5f).OrderBy(e => e.X));
      Assert.Equal(new ITwoDTreeElement[] { elements[0] }, tree.NearestSet(5, 5, 1.0f));
      Assert.Same(elements[4], tree.Nearest(6.2f, 6.1f, 2));
      Assert.Null(tree.Nearest(20, 20, 1));

      List<ITwoDTreeElement> visited = new List<ITwoDTreeElement>();
      tree.InOrderTraversal((e, arg) => { visited.Add(e); return visited.Count == (int)arg; }, 3);
      Assert.Equal(3, visited.Count);

      List<ITwoDTreeElement> all = new List<ITwoDTreeElement>();
      foreach (ITwoDTreeElement e in tree)
      {
        all.Add(e);
      }
      Assert.Equal(elements.OrderBy(e => e.X).ThenBy(e => e.Y), all.Cast<Element>().OrderBy(e => e.X).ThenBy(e => e.Y));
    }

    [Fact]
    public void EmptyShapeOperatorAndResource()
    {
      ReverseCustomShapeDetails details = new EmptyShapeOperator().ReverseCustomShape(Line(0, 0, 1, 1));
      Assert.False(details.IsReversed);
      Assert.Null(details.ReversedShape);
      Assert.Equal(string.Empty, new EmptyShapeResource().GetCustomShapeName(Line(0, 0, 1, 1)));
    }
  }
}
