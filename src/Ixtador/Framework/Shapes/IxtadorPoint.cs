using System;
using System.Drawing.Drawing2D;

namespace Ixtador.Framework.Shapes
{
  /// <summary>
  /// A point of the plane with float coordinates. Instance angles are in degrees, static ones in radians.
  /// </summary>
  public class IxtadorPoint
  {
    /// <summary>
    /// A half turn in radians.
    /// </summary>
    public const float RadAngleinPlane = (float)Math.PI;

    /// <summary>
    /// Creates the point (0,0).
    /// </summary>
    public IxtadorPoint()
    {
    }

    /// <summary>
    /// Creates the point (x,y).
    /// </summary>
    public IxtadorPoint(double x, double y)
    {
      X = (float)x;
      Y = (float)y;
    }

    /// <summary>
    /// Creates a copy of a point.
    /// </summary>
    public IxtadorPoint(IxtadorPoint other)
      : this(other.X, other.Y)
    {
    }

    /// <summary>
    /// The x coordinate.
    /// </summary>
    public float X { get; set; }

    /// <summary>
    /// The y coordinate.
    /// </summary>
    public float Y { get; set; }

    /// <summary>
    /// The x coordinate.
    /// </summary>
    public float x { get { return X; } set { X = value; } }

    /// <summary>
    /// The y coordinate.
    /// </summary>
    public float y { get { return Y; } set { Y = value; } }

    public static IxtadorPoint Make(float x, float y)
    {
      return new IxtadorPoint(x, y);
    }

    public static IxtadorPoint CreateByCoordinates(float x, float y)
    {
      return new IxtadorPoint(x, y);
    }

    public static IxtadorPoint CreateNew(IxtadorPoint p)
    {
      return new IxtadorPoint(p);
    }

    public static void AddVector(IxtadorPoint p, float dx, float dy)
    {
      p.Move(dx, dy);
    }

    /// <summary>
    /// Turns p counterclockwise about (0,0) by an angle in radians.
    /// </summary>
    public static void Rotate(IxtadorPoint p, float angle)
    {
      p.Rotate((float)(angle * 180.0 / Math.PI));
    }

    /// <summary>
    /// Turns p counterclockwise about centre by an angle in radians.
    /// </summary>
    public static void Rotate(IxtadorPoint p, float angle, IxtadorPoint centre)
    {
      p.Rotate((float)(angle * 180.0 / Math.PI), centre);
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
    /// The direction from one point to another in radians, counterclockwise from the x-axis.
    /// </summary>
    public static float AngleBetween(IxtadorPoint from, IxtadorPoint to)
    {
      return (float)Math.Atan2(to.Y - from.Y, to.X - from.X);
    }

    public static float Distance(IxtadorPoint a, IxtadorPoint b)
    {
      double dx = b.X - a.X;
      double dy = b.Y - a.Y;
      return (float)Math.Sqrt(dx * dx + dy * dy);
    }

    /// <summary>
    /// The perpendicular distance from p to the line through linePoint with the direction lineAngle (radians).
    /// </summary>
    public static float Distance(IxtadorPoint linePoint, float lineAngle, IxtadorPoint p)
    {
      return (float)Math.Abs(-Math.Sin(lineAngle) * (p.X - linePoint.X) + Math.Cos(lineAngle) * (p.Y - linePoint.Y));
    }

    public static float DistanceBetweenPoints(IxtadorPoint a, IxtadorPoint b)
    {
      return Distance(a, b);
    }

    /// <summary>
    /// The distance from p to the segment ab.
    /// </summary>
    public static float PointToSegmentDistance(IxtadorPoint p, IxtadorPoint a, IxtadorPoint b)
    {
      double t = AcquireThePositionPropotion(p, a, b);
      t = Math.Max(0.0, Math.Min(1.0, double.IsNaN(t) ? 0.0 : t));
      return Distance(p, new IxtadorPoint(a.X + t * (b.X - a.X), a.Y + t * (b.Y - a.Y)));
    }

    public static IxtadorPoint MidPoint(IxtadorPoint a, IxtadorPoint b)
    {
      return new IxtadorPoint((a.X + b.X) / 2.0, (a.Y + b.Y) / 2.0);
    }

    /// <summary>
    /// The parameter of p along start to end: 0 at start, 1 at end.
    /// </summary>
    public static double AcquireThePositionPropotion(IxtadorPoint p, IxtadorPoint start, IxtadorPoint end)
    {
      double dx = end.X - start.X;
      double dy = end.Y - start.Y;
      return ((p.X - start.X) * dx + (p.Y - start.Y) * dy) / (dx * dx + dy * dy);
    }

    public void Move(float dx, float dy)
    {
      X += dx;
      Y += dy;
    }

    /// <summary>
    /// Turns the point counterclockwise about (0,0) by an angle in degrees.
    /// </summary>
    public void Rotate(float angle)
    {
      Rotate(angle, new IxtadorPoint());
    }

    /// <summary>
    /// Turns the point counterclockwise about centre by an angle in degrees.
    /// </summary>
    public void Rotate(float angle, IxtadorPoint centre)
    {
      double radian = angle * Math.PI / 180.0;
      double cos = Math.Cos(radian);
      double sin = Math.Sin(radian);
      double dx = X - centre.X;
      double dy = Y - centre.Y;
      X = (float)(centre.X + dx * cos - dy * sin);
      Y = (float)(centre.Y + dx * sin + dy * cos);
    }

    public void Scale(float factor)
    {
      Scale(factor, factor);
    }

    public void Scale(float scaleX, float scaleY)
    {
      Scale(scaleX, scaleY, new IxtadorPoint());
    }

    public void Scale(float scaleX, float scaleY, IxtadorPoint refPoint)
    {
      X = refPoint.X + (X - refPoint.X) * scaleX;
      Y = refPoint.Y + (Y - refPoint.Y) * scaleY;
    }

    public float DistanceFrom(IxtadorPoint other)
    {
      return Distance(this, other);
    }

    /// <summary>
    /// Applies a matrix to the point.
    /// </summary>
    public void Transform(Matrix matrix)
    {
      float[] m = matrix.Elements;
      float oldX = X;
      X = oldX * m[0] + Y * m[2] + m[4];
      Y = oldX * m[1] + Y * m[3] + m[5];
    }

    public override bool Equals(object obj)
    {
      IxtadorPoint other = obj as IxtadorPoint;
      return !ReferenceEquals(other, null) && X == other.X && Y == other.Y;
    }

    public override int GetHashCode()
    {
      return X.GetHashCode() ^ (Y.GetHashCode() * 397);
    }

    public static bool operator ==(IxtadorPoint a, IxtadorPoint b)
    {
      return ReferenceEquals(a, null) ? ReferenceEquals(b, null) : a.Equals(b);
    }

    public static bool operator !=(IxtadorPoint a, IxtadorPoint b)
    {
      return !(a == b);
    }
  }
}
