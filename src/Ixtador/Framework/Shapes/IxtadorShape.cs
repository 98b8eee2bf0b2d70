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

    public static IxtadorShape Make(IxtadorShapeType type)
    {
      return IxtadorShapeFactory.Create(type);
    }
  }
}
