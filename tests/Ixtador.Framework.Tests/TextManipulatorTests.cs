using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using Ixtador.Framework.Shapes;
using Ixtador.Framework.Shapes.Definitions;
using Ixtador.Framework.Shapes.Manipulator;
using Ixtador.Framework.Text;
using Ixtador.Framework.Util;
using Xunit;

namespace Ixtador.Framework.Tests
{
  public class TextManipulatorTests
  {
    private readonly TextManipulator _manipulator = new TextManipulator();

    // "Hi" in DejaVu Sans, size 10, at Position (10, 5), TextAngle 0, scales 100 %.
    private static IxtadorText NewText(string characters = "Hi")
    {
      IxtadorText text = (IxtadorText)ShapeFactory.Create(IxtadorShapeType.Text);
      text.Text = new RtfGenerator().GenerateRtf(characters.Select(c => new CharacterSetting { Character = c, FontName = "DejaVu Sans" }));
      text.Position = new IxtadorPoint(10, 5);
      text.StrokeWidth = 0.5f;
      text.CharacterSpacing = 1f;
      text.LineSpacing = 3f;
      return text;
    }

    private static void AssertPoint(float x, float y, IxtadorPoint point, int precision = 3)
    {
      Assert.Equal(x, point.X, precision);
      Assert.Equal(y, point.Y, precision);
    }

    private static IxtadorRectangle Box(float x1, float x2, float y1, float y2)
    {
      return IxtadorRectangle.CreateNew(x1, x2, y1, y2);
    }

    [Fact]
    public void CloneMoveAndRotate()
    {
      IxtadorText text = NewText();
      text.TextAngle = 15f;
      text.FontWeight = IxtadorFontWeight.Bold;
      IxtadorText copy = (IxtadorText)_manipulator.Clone(text);
      Assert.NotSame(text, copy);
      Assert.Equal(text.Text, copy.Text);
      Assert.Equal(new object[] { 15f, 100f, 100f, 10f, IxtadorFontWeight.Bold, 0.5f, 1f, 3f },
        new object[] { copy.TextAngle, copy.ScaleX, copy.ScaleY, copy.FontSize, copy.FontWeight, copy.StrokeWidth, copy.CharacterSpacing, copy.LineSpacing });
      AssertPoint(10, 5, copy.Position);

      _manipulator.Move(copy, 1, 2);
      AssertPoint(11, 7, copy.Position);
      AssertPoint(10, 5, text.Position);

      _manipulator.Rotate(text, 90f);
      AssertPoint(-5, 10, text.Position);
      Assert.Equal(105f, text.TextAngle, 3);
      _manipulator.Rotate(text, 90f, new IxtadorPoint(0, 10));
      AssertPoint(0, 5, text.Position);
      Assert.Equal(195f, text.TextAngle, 3);
    }

    [Fact]
    public void ScaleAndTransform()
    {
      IxtadorText text = NewText();
      text.TextAngle = 30f;
      _manipulator.Scale(text, 2f);
      Assert.Equal(new[] { 20f, 1f, 2f, 6f }, new[] { text.FontSize, text.StrokeWidth, text.CharacterSpacing, text.LineSpacing });
      AssertPoint(20, 10, text.Position);
      Assert.Equal(30f, text.TextAngle, 3);
      Assert.Equal(0f, text.ShearX, 4);

      // Only the normal weight scales the stroke.
      text.FontWeight = IxtadorFontWeight.Bold;
      _manipulator.Scale(text, 0.5f);
      Assert.Equal(10f, text.FontSize, 4);
      Assert.Equal(1f, text.StrokeWidth);

      // X drives: the font doubles and ScaleY halves, so the glyphs are twice as wide as before against their height.
      IxtadorText stretched = NewText();
      _manipulator.Scale(stretched, 2f, 1f);
      Assert.Equal(20f, stretched.FontSize, 4);
      Assert.Equal(0f, stretched.TextAngle, 3);
      Assert.Equal(2f, stretched.ScaleX / stretched.ScaleY, 3);
      AssertPoint(20, 5, stretched.Position);

      // Rows of the matrix: x' = a x + b y, y' = c x + d y.
      IxtadorText turned = NewText();
      float cos = (float)Math.Cos(Math.PI / 6), sin = (float)Math.Sin(Math.PI / 6);
      _manipulator.Transform(turned, cos, -sin, sin, cos, 0f, 0f);
      Assert.Equal(30f, turned.TextAngle, 3);
      Assert.Equal(10f, turned.FontSize, 3);
      AssertPoint(10 * cos - 5 * sin, 10 * sin + 5 * cos, turned.Position);
      IxtadorText grown = NewText();
      _manipulator.Transform(grown, 3f, 0f, 0f, 3f, 1f, 0f);
      Assert.Equal(30f, grown.FontSize, 3);
      Assert.Equal(0f, grown.TextAngle, 3);
      AssertPoint(33, 15, grown.Position);
    }

    [Fact]
    public void TransformByAQuarterTurnKeepsTheFontSize()
    {
      IxtadorText text = NewText("AB");
      text.Position = new IxtadorPoint(10, 0);
      _manipulator.Transform(text, 0f, -1f, 1f, 0f, 0f, 0f);
      Assert.Equal(90f, text.TextAngle, 3);
      Assert.Equal(10f, text.FontSize, 3);
      AssertPoint(0, 10, text.Position);
    }

    [Fact]
    public void ScaleToASizeWhoseHexStartsWithALetterReadsItBack()
    {
      // 12.34 is written as A4704541 right after its control word.
      IxtadorText text = NewText("AB");
      text.Position = new IxtadorPoint(10, 0);
      IxtadorPoint ll = text.LowerLeft, ur = text.UpperRight;
      _manipulator.Scale(text, 1.234f);
      Assert.Equal(12.34f, text.FontSize, 3);
      Assert.Equal(1.234f, (text.UpperRight.X - text.LowerLeft.X) / (ur.X - ll.X), 2);
      Assert.Equal(1.234f, (text.UpperRight.Y - text.LowerLeft.Y) / (ur.Y - ll.Y), 2);
      _manipulator.Scale(text, 1 / 1.234f);
      Assert.Equal(10f, text.FontSize, 3);
    }

    [Fact]
    public void TransformTakesTheAngleFromTheFirstColumn()
    {
      // x stretched by 2, then turned by 30 degrees: the frame's axes are the matrix's columns.
      IxtadorText text = NewText("AB");
      text.Position = new IxtadorPoint(10, 0);
      _manipulator.Transform(text, 1.732f, -0.5f, 1f, 0.866f, 0f, 0f);
      AssertPoint(17.32f, 10, text.Position, 2);
      Assert.Equal(30f, text.TextAngle, 2);
      Assert.Equal(new[] { 1.732f, 1f, -0.5f, 0.866f }, FrameAxes(text), new FloatComparer());
    }

    [Fact]
    public void NonUniformScaleOfATurnedTextStretchesItsHeight()
    {
      IxtadorText text = NewText("AB");
      text.Position = new IxtadorPoint(10, 0);
      text.TextAngle = 90f;
      _manipulator.Scale(text, 2f, 1f);
      AssertPoint(20, 0, text.Position);
      Assert.Equal(90f, text.TextAngle, 3);

      Assert.Equal(new[] { 0f, 1f, -2f, 0f }, FrameAxes(text), new FloatComparer());
    }

    // The frame's local x and y axes, E(p) = FontSize / 10 * Rot(TextAngle) * Shear(tan ShearX) * Scale(ScaleX / 100,
    // ScaleY / 100) * p, as x1, y1, x2, y2.
    private static float[] FrameAxes(IxtadorText text)
    {
      Matrix frame = new Matrix();
      frame.Scale(text.ScaleX / 100f, text.ScaleY / 100f, MatrixOrder.Append);
      frame.Shear((float)Math.Tan(text.ShearX), 0f, MatrixOrder.Append);
      frame.Rotate(text.TextAngle, MatrixOrder.Append);
      frame.Scale(text.FontSize / 10f, text.FontSize / 10f, MatrixOrder.Append);
      PointF[] axes = { new PointF(1, 0), new PointF(0, 1) };
      frame.TransformVectors(axes);
      return new[] { axes[0].X, axes[0].Y, axes[1].X, axes[1].Y };
    }

    [Theory]
    [InlineData(1f, -2f)]
    [InlineData(4f, -1f)]
    [InlineData(-2f, 1f)]
    public void ScaleWithOneAxisMirroredMirrorsTheOutline(float scaleX, float scaleY)
    {
      IxtadorText text = NewText();
      IxtadorRectangle before = new IxtadorRectangle();
      _manipulator.Boundary(text, before);
      _manipulator.Scale(text, scaleX, scaleY);

      IxtadorRectangle after = new IxtadorRectangle();
      Assert.True(_manipulator.Boundary(text, after));
      float[] xs = { before.LowerLeftPoint.X * scaleX, before.UpperRightPoint.X * scaleX };
      float[] ys = { before.LowerLeftPoint.Y * scaleY, before.UpperRightPoint.Y * scaleY };
      AssertPoint(xs.Min(), ys.Min(), after.LowerLeftPoint, 1);
      AssertPoint(xs.Max(), ys.Max(), after.UpperRightPoint, 1);
    }

    [Fact]
    public void HitTestsAnswerFromTheDrawnOutline()
    {
      IxtadorText text = NewText();
      IxtadorRectangle box = new IxtadorRectangle();
      _manipulator.Boundary(text, box);
      IxtadorPoint ll = box.LowerLeftPoint, ur = box.UpperRightPoint;
      float midX = (ll.X + ur.X) / 2, midY = (ll.Y + ur.Y) / 2;

      IxtadorRectangle round = Box(ll.X - 1, ur.X + 1, ll.Y - 1, ur.Y + 1);
      Assert.False(_manipulator.CrossesRectangle(text, round));
      Assert.True(_manipulator.InsideRectangle(text, round));
      Assert.True(_manipulator.CrossesOrInsideRectangle(text, round));

      IxtadorRectangle leftHalf = Box(ll.X - 1, midX, ll.Y - 1, ur.Y + 1);
      Assert.True(_manipulator.CrossesRectangle(text, leftHalf));
      Assert.False(_manipulator.InsideRectangle(text, leftHalf));
      Assert.True(_manipulator.CrossesOrInsideRectangle(text, leftHalf));

      IxtadorRectangle away = Box(ur.X + 1, ur.X + 5, ll.Y, ur.Y);
      Assert.False(_manipulator.CrossesRectangle(text, away));
      Assert.False(_manipulator.InsideRectangle(text, away));
      Assert.False(_manipulator.CrossesOrInsideRectangle(text, away));

      // The stem of the 'i' is the right edge of the outline.
      Assert.InRange(_manipulator.ShortestDistanceFromPoint(text, new IxtadorPoint(ur.X + 10, midY)), 9.99f, 10.01f);

      // Turned about its anchor, the text leaves the box and lies above the anchor.
      IxtadorPoint l = text.LowerLeft, u = text.UpperRight;
      _manipulator.Rotate(text, 90f, text.Position);
      Assert.False(_manipulator.CrossesOrInsideRectangle(text, round));
      Assert.True(_manipulator.InsideRectangle(text, Box(9 - u.Y, 11 - l.Y, 4 + l.X, 6 + u.X)));
    }

    [Fact]
    public void BoundaryQueriesPlaceTheOutlineBox()
    {
      IxtadorText text = NewText();
      IxtadorPoint ll = text.LowerLeft, ur = text.UpperRight;
      Assert.True(ll.X >= 0 && ll.X < ur.X && ll.Y < ur.Y && ur.Y <= 0);

      float minX = 0, minY = 0, maxX = 0, maxY = 0, width = 0, height = 0;
      IxtadorPoint lower = new IxtadorPoint(), upper = new IxtadorPoint();
      IxtadorRectangle box = new IxtadorRectangle();
      Assert.True(_manipulator.BoundaryMinimumX(text, ref minX) && _manipulator.BoundaryMinimumY(text, ref minY)
        && _manipulator.BoundaryMaximumX(text, ref maxX) && _manipulator.BoundaryMaximumY(text, ref maxY)
        && _manipulator.BoundaryWidth(text, ref width) && _manipulator.BoundaryHeight(text, ref height)
        && _manipulator.BoundaryLowerLeftCorner(text, lower) && _manipulator.BoundaryUpperRightCorner(text, upper)
        && _manipulator.Boundary(text, box));
      Assert.Equal(new[] { 10 + ll.X, 5 + ll.Y, 10 + ur.X, 5 + ur.Y, ur.X - ll.X, ur.Y - ll.Y },
        new[] { minX, minY, maxX, maxY, width, height }, new FloatComparer());
      AssertPoint(minX, minY, lower);
      AssertPoint(maxX, maxY, upper);
      AssertPoint(minX, minY, box.SouthWestCorner);
      AssertPoint(maxX, maxY, box.NorthEastCorner);

      // Turned by 90 degrees about its anchor, the box turns with it. The renderer turns the outline the same way
      // and leaves the final offset, Position, to TransformationMatrix.
      _manipulator.Rotate(text, 90f, text.Position);
      Assert.True(_manipulator.Boundary(text, box));
      AssertPoint(10 - ur.Y, 5 + ll.X, box.LowerLeftPoint);
      AssertPoint(10 - ll.Y, 5 + ur.X, box.UpperRightPoint);
      IxtadorRectangle rendered = new IxtadorRectangle();
      Assert.True(GeometryUtil.GetTextBoundingRect(text, rendered));
      Assert.Equal(new[] { 1f, 0f, 0f, 1f, 10f, 5f }, text.TransformationMatrix.Elements);
      AssertPoint(box.LowerLeftPoint.X - 10, box.LowerLeftPoint.Y - 5, rendered.LowerLeftPoint, 2);
      AssertPoint(box.UpperRightPoint.X - 10, box.UpperRightPoint.Y - 5, rendered.UpperRightPoint, 2);

      IxtadorText empty = NewText(string.Empty);
      Assert.Null(empty.LowerLeft);
      float kept = 7f;
      Assert.False(_manipulator.BoundaryMinimumX(empty, ref kept) || _manipulator.BoundaryHeight(empty, ref kept)
        || _manipulator.BoundaryLowerLeftCorner(empty, lower) || _manipulator.Boundary(empty, box));
      Assert.Equal(7f, kept);
      AssertPoint(minX, minY, lower);
      AssertPoint(10 - ur.Y, 5 + ll.X, box.LowerLeftPoint);
    }

    private class FloatComparer : System.Collections.Generic.IEqualityComparer<float>
    {
      public bool Equals(float a, float b)
      {
        return Math.Abs(a - b) < 1e-3f;
      }

      public int GetHashCode(float value)
      {
        return 0;
      }
    }
  }
}
