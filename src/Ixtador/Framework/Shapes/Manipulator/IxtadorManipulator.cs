using System.Collections.Generic;

namespace Ixtador.Framework.Shapes.Manipulator
{
  /// <summary>
  /// The boundary queries over a group of shapes, each shape measured through its own manipulator.
  /// The results are left unchanged when no shape gives a value.
  /// </summary>
  public static class IxtadorManipulator
  {
    private delegate bool Query(IxtadorShape shape, ref float value);

    public static bool BoundaryMinimumX(IEnumerable<IxtadorShape> shapes, ref float minimumX)
    {
      return Fold(shapes, (IxtadorShape s, ref float v) => s.Manipulator.BoundaryMinimumX(s, ref v), true, ref minimumX);
    }

    public static bool BoundaryMinimumY(IEnumerable<IxtadorShape> shapes, ref float minimumY)
    {
      return Fold(shapes, (IxtadorShape s, ref float v) => s.Manipulator.BoundaryMinimumY(s, ref v), true, ref minimumY);
    }

    public static bool BoundaryMaximumX(IEnumerable<IxtadorShape> shapes, ref float maximumX)
    {
      return Fold(shapes, (IxtadorShape s, ref float v) => s.Manipulator.BoundaryMaximumX(s, ref v), false, ref maximumX);
    }

    public static bool BoundaryMaximumY(IEnumerable<IxtadorShape> shapes, ref float maximumY)
    {
      return Fold(shapes, (IxtadorShape s, ref float v) => s.Manipulator.BoundaryMaximumY(s, ref v), false, ref maximumY);
    }

    public static bool BoundaryLowerLeftCorner(IEnumerable<IxtadorShape> shapes, IxtadorPoint lowerLeftCorner)
    {
      float x = 0.0f;
      float y = 0.0f;
      if (!BoundaryMinimumX(shapes, ref x) || !BoundaryMinimumY(shapes, ref y))
      {
        return false;
      }
      lowerLeftCorner.X = x;
      lowerLeftCorner.Y = y;
      return true;
    }

    public static bool BoundaryUpperRightCorner(IEnumerable<IxtadorShape> shapes, IxtadorPoint upperRightCorner)
    {
      float x = 0.0f;
      float y = 0.0f;
      if (!BoundaryMaximumX(shapes, ref x) || !BoundaryMaximumY(shapes, ref y))
      {
        return false;
      }
      upperRightCorner.X = x;
      upperRightCorner.Y = y;
      return true;
    }

    public static bool Boundary(IEnumerable<IxtadorShape> shapes, IxtadorRectangle shapeBoundary)
    {
      IxtadorPoint lowerLeft = new IxtadorPoint();
      IxtadorPoint upperRight = new IxtadorPoint();
      if (!BoundaryLowerLeftCorner(shapes, lowerLeft) || !BoundaryUpperRightCorner(shapes, upperRight))
      {
        return false;
      }
      shapeBoundary.LowerLeftPoint.X = lowerLeft.X;
      shapeBoundary.LowerLeftPoint.Y = lowerLeft.Y;
      shapeBoundary.UpperRightPoint.X = upperRight.X;
      shapeBoundary.UpperRightPoint.Y = upperRight.Y;
      return true;
    }

    public static bool BoundaryWidth(IEnumerable<IxtadorShape> shapes, ref float width)
    {
      float minimumX = 0.0f;
      float maximumX = 0.0f;
      if (!BoundaryMinimumX(shapes, ref minimumX) || !BoundaryMaximumX(shapes, ref maximumX))
      {
        return false;
      }
      width = maximumX - minimumX;
      return true;
    }

    public static bool BoundaryHeight(IEnumerable<IxtadorShape> shapes, ref float height)
    {
      float minimumY = 0.0f;
      float maximumY = 0.0f;
      if (!BoundaryMinimumY(shapes, ref minimumY) || !BoundaryMaximumY(shapes, ref maximumY))
      {
        return false;
      }
      height = maximumY - minimumY;
      return true;
    }

    /// <summary>
    /// The lowest (or highest) value the shapes give; false when none gives one.
    /// </summary>
    private static bool Fold(IEnumerable<IxtadorShape> shapes, Query query, bool lowest, ref float result)
    {
      bool found = false;
      foreach (IxtadorShape shape in shapes)
      {
        float value = 0.0f;
        if (query(shape, ref value) && (!found || (lowest ? value < result : value > result)))
        {
          result = value;
          found = true;
        }
      }
      return found;
    }
  }
}
