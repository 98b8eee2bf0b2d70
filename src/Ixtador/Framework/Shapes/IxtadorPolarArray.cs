using Ixtador.Framework.Shapes.Manipulator;

namespace Ixtador.Framework.Shapes
{
  /// <summary>
  /// Copies of a source shape placed round Origin.
  /// </summary>
  public class IxtadorPolarArray : IxtadorShape
  {
    /// <summary>
    /// The point the copies are placed round.
    /// </summary>
    public IxtadorPoint Origin { get; private set; } = new IxtadorPoint();

    /// <summary>
    /// Where the first copy goes.
    /// </summary>
    public IxtadorPoint FirstElementCenter { get; private set; } = new IxtadorPoint();

    /// <summary>
    /// The reference centre of the source shape, kept in step by the manipulator; Update places the copies by
    /// FirstElementCenter alone.
    /// </summary>
    public IxtadorPoint ElementCenter { get; private set; } = new IxtadorPoint();

    /// <summary>
    /// The shape that is copied, drawn about (0,0): its point (0,0) lands on each copy's place.
    /// </summary>
    public IxtadorShape Source { get; set; }

    public int Count { get; set; }

    /// <summary>
    /// The angle from one copy to the next about Origin, in degrees.
    /// </summary>
    public float StepAngle { get; set; }

    /// <summary>
    /// The copies made by the last Update.
    /// </summary>
    public ShapeCollection ShapeCollection { get; } = new ShapeCollection();

    public override IxtadorShapeType ShapeType { get { return IxtadorShapeType.PolarArray; } }

    public override IShapeManipulator Manipulator { get { return new PolarArrayManipulator(); } }

    /// <summary>
    /// Rebuilds the copies: copy i goes to FirstElementCenter turned by i times StepAngle about Origin.
    /// </summary>
    public void Update()
    {
      ShapeCollection.Clear();
      for (int i = 0; i < Count; i++)
      {
        IxtadorPoint place = new IxtadorPoint(FirstElementCenter);
        place.Rotate(i * StepAngle, Origin);
        IxtadorShape copy = Source.Manipulator.Clone(Source);
        copy.Move(place.X, place.Y);
        ShapeCollection.Add(copy);
      }
    }

    public override void CloneFrom(IxtadorShape source)
    {
      IxtadorPolarArray array = (IxtadorPolarArray)source;
      Origin = new IxtadorPoint(array.Origin);
      FirstElementCenter = new IxtadorPoint(array.FirstElementCenter);
      ElementCenter = new IxtadorPoint(array.ElementCenter);
      Source = array.Source.Manipulator.Clone(array.Source);
      Count = array.Count;
      StepAngle = array.StepAngle;
      Update();
    }
  }
}
