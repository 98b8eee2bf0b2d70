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
  }
}
