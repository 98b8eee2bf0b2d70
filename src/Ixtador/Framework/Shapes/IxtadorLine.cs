namespace Ixtador.Framework.Shapes
{
  /// <summary>
  /// A straight segment.
  /// </summary>
  public class IxtadorLine : IxtadorShape
  {
    public IxtadorPoint StartPoint { get; set; } = new IxtadorPoint();

    public IxtadorPoint EndPoint { get; set; } = new IxtadorPoint();

    public IxtadorPoint Tail { get { return StartPoint; } }

    public IxtadorPoint Head { get { return EndPoint; } }

    public override IxtadorShapeType ShapeType { get { return IxtadorShapeType.Line; } }

    public override bool TryGetStartAndEndPoints(IxtadorPoint start, IxtadorPoint end)
    {
      start.X = StartPoint.X;
      start.Y = StartPoint.Y;
      end.X = EndPoint.X;
      end.Y = EndPoint.Y;
      return true;
    }

    public override void CloneFrom(IxtadorShape source)
    {
      IxtadorLine line = (IxtadorLine)source;
      StartPoint = new IxtadorPoint(line.StartPoint);
      EndPoint = new IxtadorPoint(line.EndPoint);
    }
  }
}
