using System;
using Ixtador.Framework.Shapes;

namespace Ixtador.Framework.Primitives
{
  /// <summary>
  /// Point helpers of the text manipulator; each forwards to IxtadorPoint. Angles of points are in degrees.
  /// </summary>
  public static class Points
  {
    public static void Move(IxtadorPoint p, float dx, float dy)
    {
      p.Move(dx, dy);
    }

    public static void Rotation(IxtadorPoint p, float angle)
    {
      p.Rotate(angle);
    }

    public static void Rotation(IxtadorPoint p, float angle, IxtadorPoint centre)
    {
      p.Rotate(angle, centre);
    }

    public static void Scale(IxtadorPoint p, float factor)
    {
      p.Scale(factor);
    }

    public static void Scale(IxtadorPoint p, float scaleX, float scaleY)
    {
      p.Scale(scaleX, scaleY);
    }

    public static void Scale(IxtadorPoint p, float scaleX, float scaleY, IxtadorPoint refPoint)
    {
      p.Scale(scaleX, scaleY, refPoint);
    }

    /// <summary>
    /// The direction from one point to another in degrees, counterclockwise from the x-axis.
    /// </summary>
    public static float SlopeAngle(IxtadorPoint from, IxtadorPoint to)
    {
      return (float)(IxtadorPoint.AngleBetween(from, to) * 180.0 / Math.PI);
    }

    /// <summary>
    /// The angle in radians whose tangent is rise over run; 0 for rise 0 and a positive run.
    /// </summary>
    public static double SlopeAngle(double rise, double run)
    {
      return Math.Atan2(rise, run);
    }

    public static float DistanceToPoint(IxtadorPoint a, IxtadorPoint b)
    {
      return IxtadorPoint.Distance(a, b);
    }

    public static IxtadorPoint Clone(IxtadorPoint p)
    {
      return new IxtadorPoint(p);
    }
  }
}
