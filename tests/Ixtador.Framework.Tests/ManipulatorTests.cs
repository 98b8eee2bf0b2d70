using System;
using Ixtador.Framework.Shapes;
using Ixtador.Framework.Shapes.Manipulator;
using Xunit;

namespace Ixtador.Framework.Tests
{
  public class ManipulatorTests
  {
    private const float HalfPi = (float)(Math.PI / 2);

    // StartPoint (0,0), Height 4, Width 2, aspect ratio 1, YAngle 0: the hit tests see x 0..4, y 0..2; the
    // transforms and bounds use the end point (2,2), so the bounds run x 0..6, y 0..2.
    private static IxtadorImage NewImage(float yAngle = 0f)
    {
      IxtadorImage image = (IxtadorImage)IxtadorShapeEngine.CreateShape(IxtadorShapeType.Image);
      image.Height = 4f;
      image.Width = 2f;
      image.OriginalAspectRatio = 1.0;
      image.YAngle = yAngle;
      return image;
    }

    // Four copies of the image round (0,0), 90 degrees apart, the first at (10,0).
    private static IxtadorPolarArray NewPolar()
    {
      IxtadorPolarArray array = (IxtadorPolarArray)IxtadorShapeFactory.Create(IxtadorShapeType.PolarArray);
      array.Source = NewImage();
      array.Count = 4;
      array.StepAngle = 90f;
      array.FirstElementCenter.X = 10f;
      array.Update();
      return array;
    }

    // Two rows of three copies, columns 10 apart and rows 5 apart.
    private static IxtadorRectangularArray NewGrid()
    {
      IxtadorRectangularArray array = (IxtadorRectangularArray)IxtadorShapeFactory.Create(IxtadorShapeType.RectangularArray);
      array.Source = NewImage();
      array.Rows = 2;
      array.Columns = 3;
      array.RepeatX = 10f;
      array.RepeatY = 5f;
      array.Update();
      return array;
    }

    private static void At(IxtadorPoint p, float x, float y)
    {
      Assert.Equal(x, p.X, 4);
      Assert.Equal(y, p.Y, 4);
    }

    private static void Places(ShapeCollection copies, params float[] xy)
    {
      Assert.Equal(xy.Length / 2, copies.Count);
      for (int i = 0; i < copies.Count; i++)
      {
        At(((IxtadorImage)copies[i]).StartPoint, xy[2 * i], xy[2 * i + 1]);
      }
    }

    private static void Size(IxtadorImage image, float height, float width, float yAngle)
    {
      Assert.Equal(height, image.Height, 4);
      Assert.Equal(width, image.Width, 4);
      Assert.Equal(yAngle, image.YAngle, 4);
    }

    [Fact]
    public void ImageClonesMovesRotatesAndScales()
    {
      IxtadorImage image = NewImage();
      IShapeManipulator m = image.Manipulator;

      IxtadorImage copy = (IxtadorImage)m.Clone(image);
      Assert.NotSame(image, copy);
      Assert.NotSame(image.StartPoint, copy.StartPoint);
      Size(copy, 4f, 2f, 0f);
      Assert.Equal(1.0, copy.OriginalAspectRatio);

      m.Move(copy, 1f, 2f);
      At(copy.StartPoint, 1f, 2f);
      At(image.StartPoint, 0f, 0f);
      Size(copy, 4f, 2f, 0f);
      Assert.Equal(3 * Math.PI / 4, copy.XAngle, 4);

      m.Rotate(copy, HalfPi);
      At(copy.StartPoint, -2f, 1f);
      Size(copy, 4f, 2f, HalfPi);
      IxtadorImage turned = NewImage();
      m.Rotate(turned, HalfPi, new IxtadorPoint(1, 0));
      At(turned.StartPoint, 1f, -1f);
      Size(turned, 4f, 2f, HalfPi);

      IxtadorImage scaled = NewImage();
      m.Scale(scaled, 2f);
      Size(scaled, 8f, 4f, 0f);
      scaled = NewImage();
      m.Scale(scaled, 2f, 3f);
      Size(scaled, 8f, 6f, 0f);
      scaled = NewImage();
      m.Scale(scaled, 2f, 2f, new IxtadorPoint(1, 1));
      At(scaled.StartPoint, -1f, -1f);
      Size(scaled, 8f, 4f, 0f);

      // A mirror negates the freshly measured sizes and turns YAngle by a half turn.
      IxtadorImage mirrored = NewImage();
      m.Scale(mirrored, -1f);
      Size(mirrored, -4f, -2f, (float)(2 * Math.PI));
    }

    [Fact]
    public void ImageHitTests()
    {
      IxtadorImage image = NewImage();
      IShapeManipulator m = image.Manipulator;
      Assert.Equal(PointLocation.Inside, m.WhereThePointIs(image, new IxtadorPoint(1, 1)));
      Assert.Equal(PointLocation.Outside, m.WhereThePointIs(image, new IxtadorPoint(5, 1)));
      Assert.Equal(0f, m.ShortestDistanceFromPoint(image, new IxtadorPoint(1, 1)));
      Assert.Equal(2f, m.ShortestDistanceFromPoint(image, new IxtadorPoint(6, 1)), 4);

      // Turned a quarter turn the image covers x -2..0, y 0..4.
      IxtadorImage turned = NewImage(HalfPi);
      Assert.Equal(PointLocation.Inside, m.WhereThePointIs(turned, new IxtadorPoint(-1, 3)));
      Assert.Equal(PointLocation.Outside, m.WhereThePointIs(turned, new IxtadorPoint(1, 1)));

      // Cuts the edge x = 4 near its top, far from the diagonal (4,0)-(0,2).
      IxtadorRectangle cutting = IxtadorRectangle.CreateNew(3.8f, 5f, 1.7f, 1.9f);
      IxtadorRectangle within = IxtadorRectangle.CreateNew(1f, 2f, 0.5f, 1.5f);
      IxtadorRectangle around = IxtadorRectangle.CreateNew(-1f, 7f, -1f, 3f);
      IxtadorRectangle apart = IxtadorRectangle.CreateNew(10f, 11f, 10f, 11f);
      Assert.True(m.CrossesRectangle(image, cutting));
      Assert.False(m.CrossesRectangle(image, within));
      Assert.False(m.CrossesRectangle(image, around));
      Assert.True(m.InsideRectangle(image, around));
      Assert.False(m.InsideRectangle(image, cutting));
      Assert.True(m.CrossesOrInsideRectangle(image, cutting));
      Assert.True(m.CrossesOrInsideRectangle(image, around));
      Assert.False(m.CrossesOrInsideRectangle(image, apart));
    }

    [Fact]
    public void RotatedImageBounds()
    {
      // Corners (0,0), (0,4), (-2,2) and (-2,6).
      IxtadorImage image = NewImage(HalfPi);
      IShapeManipulator m = image.Manipulator;
      float minX = 0f, minY = 0f, maxX = 0f, maxY = 0f, width = 0f, height = 0f;
      Assert.True(m.BoundaryMinimumX(image, ref minX));
      Assert.True(m.BoundaryMinimumY(image, ref minY));
      Assert.True(m.BoundaryMaximumX(image, ref maxX));
      Assert.True(m.BoundaryMaximumY(image, ref maxY));
      Assert.Equal(-2f, minX, 4);
      Assert.Equal(0f, minY, 4);
      Assert.Equal(0f, maxX, 4);
      Assert.Equal(6f, maxY, 4);
      IxtadorPoint lowerLeft = new IxtadorPoint();
      IxtadorPoint upperRight = new IxtadorPoint();
      Assert.True(m.BoundaryLowerLeftCorner(image, lowerLeft));
      Assert.True(m.BoundaryUpperRightCorner(image, upperRight));
      At(lowerLeft, -2f, 0f);
      At(upperRight, 0f, 6f);
      IxtadorRectangle box = new IxtadorRectangle();
      Assert.True(m.Boundary(image, box));
      At(box.LowerLeftPoint, -2f, 0f);
      At(box.UpperRightPoint, 0f, 6f);
      Assert.True(m.BoundaryWidth(image, ref width));
      Assert.True(m.BoundaryHeight(image, ref height));
      Assert.Equal(2f, width, 4);
      Assert.Equal(6f, height, 4);
    }

    [Fact]
    public void ArraysPlaceTheirCopiesAndKeepThemInStep()
    {
      IxtadorPolarArray polar = NewPolar();
      Places(polar.ShapeCollection, 10, 0, 0, 10, -10, 0, 0, -10);
      polar.Manipulator.Move(polar, 1f, 2f);
      Places(polar.ShapeCollection, 11, 2, 1, 12, -9, 2, 1, -8);
      polar = NewPolar();
      polar.ElementCenter.X = 10f;
      polar.Manipulator.Rotate(polar, 90f);
      Places(polar.ShapeCollection, 0, 10, -10, 0, 0, -10, 10, 0);
      At(polar.ElementCenter, 0, 10);
      polar = NewPolar();
      polar.Manipulator.Scale(polar, 2f);
      Places(polar.ShapeCollection, 20, 0, 0, 20, -20, 0, 0, -20);
      IxtadorPolarArray polarCopy = (IxtadorPolarArray)polar.Manipulator.Clone(polar);
      Assert.NotSame(polar.Source, polarCopy.Source);
      Assert.NotSame(polar.ShapeCollection[0], polarCopy.ShapeCollection[0]);
      Places(polarCopy.ShapeCollection, 20, 0, 0, 20, -20, 0, 0, -20);

      IxtadorRectangularArray grid = NewGrid();
      Places(grid.ShapeCollection, 0, 0, 10, 0, 20, 0, 0, 5, 10, 5, 20, 5);
      grid.Manipulator.Move(grid, 1f, 2f);
      Places(grid.ShapeCollection, 1, 2, 11, 2, 21, 2, 1, 7, 11, 7, 21, 7);
      grid = NewGrid();
      grid.Manipulator.Rotate(grid, 90f);
      Places(grid.ShapeCollection, 0, 0, 0, 10, 0, 20, -5, 0, -5, 10, -5, 20);
      grid = NewGrid();
      grid.Manipulator.Scale(grid, 2f, 3f, new IxtadorPoint(1, 1));
      Places(grid.ShapeCollection, -1, -2, 19, -2, 39, -2, -1, 13, 19, 13, 39, 13);
      IxtadorRectangularArray gridCopy = (IxtadorRectangularArray)grid.Manipulator.Clone(grid);
      Assert.NotSame(grid.Origin, gridCopy.Origin);
      Assert.NotSame(grid.ShapeCollection[0], gridCopy.ShapeCollection[0]);
      Places(gridCopy.ShapeCollection, -1, -2, 19, -2, 39, -2, -1, 13, 19, 13, 39, 13);
    }

    [Fact]
    public void ArraysAnswerQueriesOverTheirCopies()
    {
      // Copies start at (10,0), (0,10), (-10,0) and (0,-10).
      IxtadorPolarArray polar = NewPolar();
      IShapeManipulator m = polar.Manipulator;
      Assert.False(m.IsPointOnTheShape(polar, new IxtadorPoint(11, 1)));
      Assert.True(m.CrossesRectangle(polar, IxtadorRectangle.CreateNew(3.8f, 5f, 11.7f, 11.9f)));
      Assert.False(m.CrossesRectangle(polar, IxtadorRectangle.CreateNew(3.8f, 5f, 1.7f, 1.9f)));
      Assert.True(m.InsideRectangle(polar, IxtadorRectangle.CreateNew(-11f, 15f, -11f, 13f)));
      Assert.False(m.InsideRectangle(polar, IxtadorRectangle.CreateNew(-11f, -5f, -1f, 3f)));
      Assert.Equal(0f, m.ShortestDistanceFromPoint(polar, new IxtadorPoint(11, 1)));
      Assert.Equal(2f, m.ShortestDistanceFromPoint(polar, new IxtadorPoint(16, 1)), 4);
      Assert.Null(m.ClosestPointTo(polar, new IxtadorPoint(16, 1)));

      float minX = 0f, minY = 0f, maxX = 0f, maxY = 0f, width = 0f, height = 0f;
      Assert.True(m.BoundaryMinimumX(polar, ref minX));
      Assert.True(m.BoundaryMinimumY(polar, ref minY));
      Assert.True(m.BoundaryMaximumX(polar, ref maxX));
      Assert.True(m.BoundaryMaximumY(polar, ref maxY));
      Assert.Equal(-10f, minX, 4);
      Assert.Equal(-10f, minY, 4);
      Assert.Equal(16f, maxX, 4);
      Assert.Equal(12f, maxY, 4);
      IxtadorPoint lowerLeft = new IxtadorPoint();
      IxtadorPoint upperRight = new IxtadorPoint();
      Assert.True(m.BoundaryLowerLeftCorner(polar, lowerLeft));
      Assert.True(m.BoundaryUpperRightCorner(polar, upperRight));
      At(lowerLeft, -10f, -10f);
      At(upperRight, 16f, 12f);
      Assert.True(m.BoundaryWidth(polar, ref width));
      Assert.True(m.BoundaryHeight(polar, ref height));
      Assert.Equal(26f, width, 4);
      Assert.Equal(22f, height, 4);

      IxtadorRectangularArray grid = NewGrid();
      IxtadorRectangle box = new IxtadorRectangle();
      Assert.True(grid.Manipulator.Boundary(grid, box));
      At(box.LowerLeftPoint, 0f, 0f);
      At(box.UpperRightPoint, 26f, 7f);
      Assert.Equal(1f, grid.Manipulator.ShortestDistanceFromPoint(grid, new IxtadorPoint(25, 1)), 4);
      Assert.Null(grid.Manipulator.ClosestPointTo(grid, new IxtadorPoint(25, 1)));
      Assert.True(grid.Manipulator.InsideRectangle(grid, IxtadorRectangle.CreateNew(-1f, 25f, -1f, 8f)));
      Assert.False(grid.Manipulator.InsideRectangle(grid, IxtadorRectangle.CreateNew(-1f, 5f, -1f, 3f)));

      // An array with no copies gives no bounds and leaves the values alone.
      polar.Count = 0;
      polar.Update();
      minX = 7f;
      Assert.False(m.BoundaryMinimumX(polar, ref minX));
      Assert.Equal(7f, minX);
      Assert.False(m.Boundary(polar, box));
      At(box.UpperRightPoint, 26f, 7f);
    }
  }
}
