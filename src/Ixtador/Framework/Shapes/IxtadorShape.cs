using Ixtador.Framework.Shapes.Manipulator;

namespace Ixtador.Framework.Shapes
{
  /// <summary>
  /// The base of every shape.
  /// </summary>
  public abstract class IxtadorShape
  {
    /// <summary>
    /// The kind of the concrete shape.
    /// </summary>
    public abstract IxtadorShapeType ShapeType { get; }

    /// <summary>
    /// The manipulator of the concrete shape; null for the kinds that have none.
    /// </summary>
    public virtual IShapeManipulator Manipulator { get { return null; } }

    /// <summary>
    /// Writes the first and last end points into the given points; false when the shape has no end points.
    /// </summary>
    public virtual bool TryGetStartAndEndPoints(IxtadorPoint start, IxtadorPoint end)
    {
      return false;
    }

    /// <summary>
    /// Makes this shape a deep copy of the source.
    /// </summary>
    public abstract void CloneFrom(IxtadorShape source);

    public void Clone(IxtadorShape source)
    {
      CloneFrom(source);
    }

    public void Move(float dx, float dy)
    {
      Manipulator.Move(this, dx, dy);
    }

    public void Scale(float scaleX, float scaleY)
    {
      Manipulator.Scale(this, scaleX, scaleY);
    }

    /// <summary>
    /// Turns the shape about (0,0), in the unit of its manipulator.
    /// </summary>
    public void Rotate(float angle)
    {
      Manipulator.Rotate(this, angle);
    }

    public float ShortestDistanceFromPoint(IxtadorPoint point)
    {
      return Manipulator.ShortestDistanceFromPoint(this, point);
    }

    public IxtadorPoint ClosestPointTo(IxtadorPoint point)
    {
      return Manipulator.ClosestPointTo(this, point);
    }

    public static IxtadorShape Make(IxtadorShapeType type)
    {
      return IxtadorShapeFactory.Create(type);
    }

    /// <summary>
    /// The arc of a text engine arc record, starting at the pen. Words 2 and 5 are the centre's offset from the pen,
    /// word 8 the sweep in hundredths of a degree (counterclockwise when positive), word 11 the y radius per x radius
    /// in thousandths. Null for an arc without radius or sweep.
    /// </summary>
    public static IxtadorEllipticalArc GetArc(float penX, float penY, float centerOffsetX, float centerOffsetY, float sweep, float radiusRatio)
    {
      if ((centerOffsetX == 0 && centerOffsetY == 0) || sweep == 0 || radiusRatio <= 0)
      {
        return null;
      }
      double ratio = radiusRatio / 1000.0;
      double x = -centerOffsetX;
      double y = -centerOffsetY / ratio;
      IxtadorEllipticalArc arc = new IxtadorEllipticalArc();
      arc.CenterX = penX + centerOffsetX;
      arc.CenterY = penY + centerOffsetY;
      arc.RadiusX = (float)System.Math.Sqrt(x * x + y * y);
      arc.RadiusY = (float)(arc.RadiusX * ratio);
      arc.StartAngle = (float)(System.Math.Atan2(y, x) * 180.0 / System.Math.PI);
      arc.SweepAngle = sweep / 100f;
      return arc;
    }
  }
}
