namespace Ixtador.Framework.Shapes.Manipulator
{
  /// <summary>
  /// Moves, turns, scales, hit-tests and bounds the shapes of one kind.
  /// </summary>
  public interface IShapeManipulator
  {
    IxtadorManipulatorType ManipulatorType { get; }

    IxtadorShape Clone(IxtadorShape shape);

    void Move(IxtadorShape shape, float dx, float dy);

    /// <summary>
    /// Turns the shape about (0,0); the image manipulator takes radians, the others degrees.
    /// </summary>
    void Rotate(IxtadorShape shape, float angle);

    /// <summary>
    /// Turns the shape about refPoint; the image manipulator takes radians, the others degrees.
    /// </summary>
    void Rotate(IxtadorShape shape, float angle, IxtadorPoint refPoint);

    void Scale(IxtadorShape shape, float scaleFactor);

    void Scale(IxtadorShape shape, float scaleX, float scaleY);

    void Scale(IxtadorShape shape, float scaleX, float scaleY, IxtadorPoint refPoint);

    IxtadorShape Transform(IxtadorShape shape, float a, float b, float c, float d, float xShift, float yShift);

    bool IsPointOnTheShape(IxtadorShape shape, IxtadorPoint point);

    PointLocation WhereThePointIs(IxtadorShape shape, IxtadorPoint point);

    bool CrossesRectangle(IxtadorShape shape, IxtadorRectangle rect);

    bool InsideRectangle(IxtadorShape shape, IxtadorRectangle rect);

    bool CrossesOrInsideRectangle(IxtadorShape shape, IxtadorRectangle rect);

    float ShortestDistanceFromPoint(IxtadorShape shape, IxtadorPoint point);

    IxtadorPoint ClosestPointTo(IxtadorShape shape, IxtadorPoint point);

    bool BoundaryMinimumX(IxtadorShape shape, ref float minimumX);

    bool BoundaryMinimumY(IxtadorShape shape, ref float minimumY);

    bool BoundaryMaximumX(IxtadorShape shape, ref float maximumX);

    bool BoundaryMaximumY(IxtadorShape shape, ref float maximumY);

    bool BoundaryLowerLeftCorner(IxtadorShape shape, IxtadorPoint lowerLeftCorner);

    bool BoundaryUpperRightCorner(IxtadorShape shape, IxtadorPoint upperRightCorner);

    bool Boundary(IxtadorShape shape, IxtadorRectangle shapeBoundary);

    bool BoundaryWidth(IxtadorShape shape, ref float width);

    bool BoundaryHeight(IxtadorShape shape, ref float height);
  }
}
