using System;
using System.Collections.Generic;
using System.Linq;
using Ixtador.Framework.Algorithm;
using Ixtador.Framework.Algorithms;
using Ixtador.Framework.DataStructures;
using Ixtador.Framework.Shapes;
using Ixtador.Framework.Text;
using Ixtador.Framework.Util;

namespace Example
{
  /// <summary>
  /// Calls a few jobs of the library on shapes it builds itself and prints what comes back.
  /// </summary>
  public static class Program
  {
    private static IxtadorPolyline Square(float x, float y, float size)
    {
      IxtadorPolyline square = new IxtadorPolyline { Closed = true };
      square.Points.Add(new IxtadorPoint(x, y));
      square.Points.Add(new IxtadorPoint(x + size, y));
      square.Points.Add(new IxtadorPoint(x + size, y + size));
      square.Points.Add(new IxtadorPoint(x, y + size));
      return square;
    }

    public static void Main()
    {
      IxtadorLine first = new IxtadorLine { StartPoint = new IxtadorPoint(0, 0), EndPoint = new IxtadorPoint(2, 2) };
      IxtadorLine second = new IxtadorLine { StartPoint = new IxtadorPoint(0, 2), EndPoint = new IxtadorPoint(2, 0) };
      IxtadorPoint crossing = LineEquation.Intersection(first, second);
      Console.WriteLine("Line equation: {0}; the diagonals cross at ({1}, {2})", new LineEquation(first), crossing.X, crossing.Y);

      IxtadorPolyline zigZag = new IxtadorPolyline();
      foreach (float x in new float[] { 0, 1, 2, 3, 4 })
      {
        zigZag.Points.Add(new IxtadorPoint(x, x % 2 == 0 ? 0 : 0.01f));
      }
      PolylineSimplifier.SimplifyPolyline(zigZag, 0.1f);
      Console.WriteLine("Simplified zig-zag keeps {0} points", zigZag.Points.Count);

      IList<IxtadorPolyline> union = PolygonClipper.PolygonClip(new[] { Square(0, 0, 2), Square(1, 1, 2) }, ClipOperation.Union);
      Console.WriteLine("Union of two overlapping squares: {0} ring(s), the first with {1} vertices", union.Count, union[0].Points.Count);

      string rtf = new RtfGenerator().GenerateRtf("Hi".Select(c => new CharacterSetting { Character = c, FontName = "DejaVu Sans" }));
      List<IxtadorShape> outlines = TextUtil.GetAllTextData(rtf, 0, 0, TextHorizontalAlign.Left, TextVerticalAlign.Top, false, 0,
        TextLineSpaceStyle.Auto, TtfReturnType.Outline).GetRenderedShapeList();
      Console.WriteLine("The text \"Hi\" becomes {0} outline(s)", outlines.Count);

      IxtadorLayer layer = new IxtadorLayer { Name = "Input" };
      layer.Shapes.Add(Square(0, 0, 2));
      foreach (IxtadorLayer extracted in ClosedShapeExtractor.ExtractClosedShapes(new List<IxtadorLayer> { layer }, 0.01f))
      {
        Console.WriteLine("Layer '{0}' holds {1} shape(s)", extracted.Name, extracted.Shapes.Count);
      }
    }
  }
}
