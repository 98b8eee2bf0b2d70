namespace Ixtador.Framework.Shapes
{
  /// <summary>
  /// A single point to mark.
  /// </summary>
  public class IxtadorDot : IxtadorShape
  {
    public float X { get; set; }

    public float Y { get; set; }

    public override IxtadorShapeType ShapeType { get { return IxtadorShapeType.Dot; } }

    public override void CloneFrom(IxtadorShape source)
    {
      IxtadorDot dot = (IxtadorDot)source;
      X = dot.X;
      Y = dot.Y;
    }
  }
}
