using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Threading.Tasks;
using Ixtador.Framework.Hatch;
using Ixtador.Framework.Shapes;
using Ixtador.Framework.Text;
using Ixtador.Framework.Util;
using Xunit;

namespace Ixtador.Framework.Tests
{
  public class TextUtilTests
  {
    private static CharacterSetting Char(char c, FontStyle style = FontStyle.Regular)
    {
      return new CharacterSetting { Character = c, HasLineFeed = c == '\n', FontName = "DejaVu Sans", FontStyle = style };
    }

    private static string Rtf(string text)
    {
      return new RtfGenerator().GenerateRtf(text.Select(c => Char(c)));
    }

    private static List<IxtadorShape> Render(string rtf, float width = 0, TextHorizontalAlign alignment = TextHorizontalAlign.Left, bool wordWrap = false)
    {
      return TextUtil.GetAllTextData(rtf, width, 0, alignment, TextVerticalAlign.Top, wordWrap, 0, TextLineSpaceStyle.Auto, TtfReturnType.Outline).GetRenderedShapeList();
    }

    private static RectangleF Bounds(IEnumerable<IxtadorShape> shapes)
    {
      List<IxtadorPoint> points = shapes.Cast<IxtadorPolyline>().SelectMany(p => p.Points).ToList();
      float x = points.Min(p => p.X), y = points.Min(p => p.Y);
      return new RectangleF(x, y, points.Max(p => p.X) - x, points.Max(p => p.Y) - y);
    }

    private static int[] Record(int kind, int dx, int dy, params int[] rest)
    {
      int[] record = new int[13 + rest.Length];
      record[0] = kind;
      record[1] = dx;
      record[3] = dy;
      rest.CopyTo(record, 13);
      return record;
    }

    [Fact]
    public void GetAllTextDataRtfGivesClosedOutlinesLeftToRightAndLinesDownward()
    {
      List<IxtadorShape> shapes = Render(Rtf("Hi"));

      // 'H' is one contour, 'i' two; each is closed by the flag, its repeated last vertex dropped.
      Assert.Equal(3, shapes.Count);
      Assert.All(shapes.Cast<IxtadorPolyline>(), p => Assert.True(p.BorderVisible && p.Points[0] != p.Points[p.Points.Count - 1]));
      RectangleF h = Bounds(shapes.Take(1));
      RectangleF i = Bounds(shapes.Skip(1));
      Assert.True(i.Left > h.Right);
      Assert.InRange(h.Height, 7f, 7.5f);

      List<IxtadorShape> twoLines = Render(Rtf("Hi\nHi"));
      Assert.True(Bounds(twoLines.Skip(3)).Bottom < Bounds(twoLines.Take(3)).Top);
    }

    [Fact]
    public void GetAllTextDataTextPlacesTheOutlinesByScaleRotationAndShift()
    {
      string rtf = Rtf("Hi");
      IxtadorText text = new IxtadorText { Text = rtf };
      RectangleF plain = Bounds(Render(rtf));

      Assert.Equal(plain, Bounds(TextUtil.GetAllTextData(text).GetRenderedShapeList()));

      text.Rotation = (float)(Math.PI / 2);
      text.ShiftX = 1000;
      text.ScaleXFactor = 2;
      RectangleF turned = Bounds(TextUtil.GetAllTextData(text).GetRenderedShapeList());
      Assert.Equal(plain.Height * 2, turned.Width, 2);
      Assert.Equal(plain.Width, turned.Height, 2);
      Assert.Equal(-plain.Bottom * 2, turned.Left, 2);
      Assert.Equal(10 + plain.Left, turned.Top, 2);
    }

    private static int[] GetTextData(IntPtr handle, string rtf, float[] bounding)
    {
      return TextUtil.GetTextData(handle, rtf, 0, 0, TextHorizontalAlign.Left, TextVerticalAlign.Top, false, 0, MarkingOrder.None, TextLineSpaceStyle.Auto, bounding);
    }

    [Fact]
    public void GetAllTextDataForgetsTheIndentPositionsOfTheTextBefore()
    {
      RectangleF expected = Bounds(Render("\\pard\\tx1440 A\tB"));
      Render("\\tx720 A\tB");

      Assert.Equal(expected, Bounds(Render("\\tx1440 A\tB")));
    }

    [Fact]
    public void GetTextDataGivesJoinedDataBoundsCaretsAndLineGaps()
    {
      string rtf = Rtf("Hi");
      IntPtr handle = TtfNative.CreateText();
      float[] bounding = new float[2];

      int[] data = GetTextData(handle, rtf, bounding);
      using (Matrix matrix = new Matrix(0.01f, 0, 0, 0.01f, 0, 0))
      {
        RectangleF joined = Bounds(TextUtil.ConvertTextDataToShapes(data, matrix));
        RectangleF perCharacter = Bounds(Render(rtf));
        Assert.Equal(perCharacter.Left, joined.Left, 2);
        Assert.Equal(perCharacter.Right, joined.Right, 2);
        Assert.Equal(perCharacter.Bottom, joined.Bottom, 2);
      }
      Assert.Equal(1164.0625f, bounding[1], 1);
      List<CharacterMarkingOrderHolder> holders = new List<CharacterMarkingOrderHolder> { new CharacterMarkingOrderHolder("Hi", MarkingOrder.None) };
      Assert.Equal(data, TextUtil.GetCharacterwiseMultilineOutlines(handle, bounding, holders));

      float topY;
      CursorPosition[] carets = TextUtil.GetCaretPositionData(handle, out topY);
      Assert.Equal(3, carets.Length);
      Assert.Equal(0f, topY);
      Assert.True(carets[0].X < carets[1].X && carets[1].X < carets[2].X);
      Assert.Equal(bounding[0], carets[2].X, 1);
      TtfNative.DeleteText(handle);

      handle = TtfNative.CreateText();
      GetTextData(handle, Rtf("Hi\nHi"), bounding);
      CharacterLineGapInfo[] gaps = TextUtil.GetCharacterLineGaps(handle);
      Assert.Equal(2, gaps.Length);
      Assert.Equal(gaps[0].Bottom, gaps[1].Top);
      Assert.Equal(-bounding[1], gaps[1].Bottom, 1);
      TtfNative.DeleteText(handle);
    }

    [Fact]
    public void ConvertTextDataDecodesRecordsThroughTheMatrix()
    {
      int[] data = new[]
      {
        Record(0, 10, 0), Record(0, 0, 10), Record(0, -10, -10), Record(1, 20, 0), Record(0, 10, 0),
        Record(2, -10, 10, 0, 0, 0, 0), Record(3, 1, 1)
      }.SelectMany(r => r).ToArray();
      // The arc record: centre 10 left of the pen, a quarter turn, equal radii.
      data[5 * 13 + 2] = -10;
      data[5 * 13 + 8] = 9000;
      data[5 * 13 + 11] = 1000;
      Matrix matrix = new Matrix(1, 0, 0, 1, 100, 0);

      List<IxtadorShape> shapes = TextUtil.ConvertTextDataToShapes(data, matrix);
      Assert.Equal(4, shapes.Count);
      IxtadorPolyline square = (IxtadorPolyline)shapes[0];
      Assert.Equal(new[] { new IxtadorPoint(100, 0), new IxtadorPoint(110, 0), new IxtadorPoint(110, 10) }, square.Points);
      Assert.True(square.BorderVisible);
      Assert.Equal(new[] { new IxtadorPoint(120, 0), new IxtadorPoint(130, 0) }, ((IxtadorPolyline)shapes[1]).Points);
      IxtadorPolyline arc = (IxtadorPolyline)shapes[2];
      Assert.Equal(new IxtadorPoint(130, 0), arc.Points[0]);
      Assert.All(arc.Points, p => Assert.Equal(10f, (float)Math.Sqrt((p.X - 120) * (p.X - 120) + p.Y * p.Y), 3));
      Assert.Equal(120f, arc.Points.Last().X, 3);
      IxtadorDot dot = (IxtadorDot)shapes[3];
      Assert.Equal(new PointF(121, 11), new PointF(dot.X, dot.Y));

      List<IxtadorShape> fromFloats = TextUtil.ConvertTextDataToShapes(data.Select(v => (float)v).ToArray(), matrix);
      Assert.Equal(4, ((IxtadorPolyline)fromFloats[0]).Points.Count);

      PointF[] dots;
      PointF[] segments = TextUtil.ConvertTextDataToPoints(data, matrix, out dots, new IxtadorText());
      Assert.Equal(new[] { new PointF(100, 0), new PointF(110, 0) }, segments.Take(2));
      Assert.Equal(new PointF(121, 11), Assert.Single(dots));
      Assert.Equal(8 + 2 * (arc.Points.Count - 1), segments.Length);
    }

    [Fact]
    public void MirrorFlipAndTransformMatrices()
    {
      Matrix transform = new Matrix();
      Matrix inverse = new Matrix();
      TextUtil.UpdateMirrorMatrix(transform, inverse, 0, 0, 1, 1);
      Assert.Equal(new float[] { 0, 1, 1, 0, 0, 0 }, transform.Elements);
      Assert.Equal(transform.Elements, inverse.Elements);

      Matrix horizontal = new Matrix();
      TextUtil.UpdateFlipping(FlipStyleFlags.Horizontal, horizontal, 10, 5);
      Assert.Equal(new float[] { -1, 0, 0, 1, 20, 0 }, horizontal.Elements);
      Matrix vertical = new Matrix();
      TextUtil.UpdateFlipping(FlipStyleFlags.Vertical, vertical, 10, 5);
      Assert.Equal(new float[] { 1, 0, 0, -1, 0, 10 }, vertical.Elements);
      Matrix both = new Matrix();
      TextUtil.UpdateFlipping(FlipStyleFlags.Horizontal | FlipStyleFlags.Vertical, both, 10, 5);
      Assert.Equal(new float[] { -1, 0, 0, -1, 20, 10 }, both.Elements);

      IxtadorText text = new IxtadorText { ScaleXFactor = 2, ShiftX = 100 };
      text.TransformationMatrix.Translate(5, 0);
      PointF[] points = { new PointF(0, 50) };
      TextUtil.GetTransformMatrix(text).TransformPoints(points);
      Assert.Equal(new PointF(7, 0.5f), points[0]);
    }

    [Fact]
    public void IsFontExistFindsInstalledFamilies()
    {
      string name = null;
      Assert.True(TextUtil.IsFontExist("DejaVu Sans", ref name));
      Assert.Equal("DejaVu Sans", name);
      name = "kept";
      Assert.False(TextUtil.IsFontExist("No Such Font", ref name));
      Assert.Equal("kept", name);
      Assert.True(TextUtil.IsFontExistsInInstalledFonts("DejaVu Serif.ttf", ref name));
      Assert.Equal("DejaVu Serif", name);
    }

    [Fact]
    public void RtfEditsChangeTextFontAndHeight()
    {
      IxtadorText text = new IxtadorText { Text = Rtf("Hi") };
      RectangleF before = Bounds(TextUtil.GetAllTextData(text).GetRenderedShapeList());

      TextUtil.SetTextHeight(text, 20);
      RectangleF doubled = Bounds(TextUtil.GetAllTextData(text).GetRenderedShapeList());
      Assert.Equal(before.Height * 2, doubled.Height, 1);
      Assert.Equal(before.Height, Bounds(Render(TextUtil.ScaleRtfText(text.Text, 50))).Height, 1);

      TextUtil.SetText(text, "HiH");
      Assert.Equal(4, TextUtil.GetAllTextData(text).GetRenderedShapeList().Count);
      Assert.Equal(doubled.Height, Bounds(TextUtil.GetAllTextData(text).GetRenderedShapeList()).Height, 1);

      float sansWidth = Bounds(TextUtil.GetAllTextData(text).GetRenderedShapeList()).Width;
      TextUtil.SetFontFaceName(text, "DejaVu Serif");
      Assert.NotEqual(sansWidth, Bounds(TextUtil.GetAllTextData(text).GetRenderedShapeList()).Width, 1);

      IxtadorText plain = new IxtadorText { Text = "x" };
      TextUtil.SetText(plain, "Hi");
      Assert.Equal(3, TextUtil.GetAllTextData(plain).GetRenderedShapeList().Count);
    }

    [Fact]
    public void GetAllTextDataReadsStyleFontTablesHatchesAndMarkingOrderOfTheDialect()
    {
      CharacterSetting bold = Char('l', FontStyle.Bold);
      bold.HatchingOrder.Add(new HatchPatternLine { NumberOfLine = 2, LineThickness = 0.5f });
      bold.HatchingOrder.Add(new HatchPatternHelix { SphereAngle = 3 });
      CharacterSetting regular = Char('l');
      regular.MarkingOrder = MarkingOrder.ButtlockInside;
      regular.Filling = new HatchFilling { Name = "f" };
      CharacterSetting serif = Char('l');
      serif.FontName = "DejaVu Serif";
      serif.MarkingOrder = MarkingOrder.ButtlockInside;
      serif.Filling = regular.Filling;

      List<IxtadorShape> shapes = Render(new RtfGenerator().GenerateRtf(new[] { bold, regular, serif }));

      Assert.Equal(3, shapes.Count);
      Assert.True(Bounds(shapes.Take(1)).Width > 1.5f * Bounds(shapes.Skip(1).Take(1)).Width);
      Assert.NotEqual(Bounds(shapes.Skip(1).Take(1)).Width, Bounds(shapes.Skip(2)).Width, 2);
    }

    [Fact]
    public void GetAllTextDataKeepsBracesAndBackslashesOfTheText()
    {
      // C 1, { 1, d 2, } 1, \ 1.
      Assert.Equal(6, Render(Rtf("C{d}\\")).Count);
    }

    [Fact]
    public void GetAllTextDataEndsTheFontOfASupplementaryCharacterWithItsGroup()
    {
      CharacterSetting[] serif = { Char('H'), Char('H'), Char('H') };
      serif[1].Character = 0x1D400;
      foreach (CharacterSetting setting in serif)
      {
        setting.FontName = "DejaVu Serif";
      }

      List<IxtadorShape> shapes = Render(new RtfGenerator().GenerateRtf(new[] { Char('x') }.Concat(serif)));

      Assert.Equal(7.62f, Bounds(shapes.Skip(shapes.Count - 1)).Width, 2);
    }

    [Fact]
    public void GetAllTextDataAlignsEachLineByItsParagraph()
    {
      CharacterSetting[] characters = "H\nH\nH".Select(c => Char(c)).ToArray();
      characters[2].HorizontalAlignment = characters[3].HorizontalAlignment = HorizontalAlignmentType.Center;
      characters[4].HorizontalAlignment = HorizontalAlignmentType.Right;

      List<IxtadorShape> shapes = Render(new RtfGenerator().GenerateRtf(characters), 100);

      Assert.Equal(new[] { 0.98f, 6.54f, 47.22f, 52.78f, 93.46f, 99.02f },
        shapes.Select(s => Bounds(new[] { s })).SelectMany(b => new[] { b.Left, b.Right }).Select(x => (float)Math.Round(x, 2)));
    }

    [Fact]
    public void GetAllTextDataGivesTheSpaceALineWrapsAtNoWidth()
    {
      // Both lines end where they do when a line break splits them.
      List<IxtadorShape> right = Render(Rtf("HH HH"), 25, TextHorizontalAlign.Right, true);
      Assert.Equal(24.02f, Bounds(right.Take(2)).Right, 2);
      Assert.Equal(24.02f, Bounds(right.Skip(2)).Right, 2);
      Assert.Equal(Bounds(Render(Rtf("HH\nHH"), 25, TextHorizontalAlign.Center, true)).Left, Bounds(Render(Rtf("HH HH"), 25, TextHorizontalAlign.Center, true)).Left, 2);
    }

    [Fact]
    public void GetAllTextDataReadsACutRtfToItsEnd()
    {
      Task<List<IxtadorShape>> task = Task.Run(() => Render(@"{\rtf1\pard{\ms 0000"));
      Assert.True(task.Wait(TimeSpan.FromSeconds(5)), "the parser did not return");
      Assert.Empty(task.Result);
    }
  }
}
