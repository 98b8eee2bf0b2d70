using Ixtador.Framework.Shapes.Manipulator;

namespace Ixtador.Framework.Shapes
{
  /// <summary>
  /// Copies of a source shape placed on a grid of rows and columns.
  /// </summary>
  public class IxtadorRectangularArray : IxtadorShape
  {
    /// <summary>
    /// Where the first copy goes.
    /// </summary>
    public IxtadorPoint Origin { get; private set; } = new IxtadorPoint();

    /// <summary>
    /// The heading of the rows in degrees.
    /// </summary>
    public float Angle { get; set; }

    /// <summary>
    /// The spacing of the columns.
    /// </summary>
    public float RepeatX { get; set; }

    /// <summary>
    /// The spacing of the rows.
    /// </summary>
    public float RepeatY { get; set; }

    /// <summary>
    /// The shape that is copied, drawn about (0,0): its point (0,0) lands on each copy's place.
    /// </summary>
    public IxtadorShape Source { get; set; }

    public int Rows { get; set; }

    public int Columns { get; set; }

    /// <summary>
    /// The copies made by the last Update.
    /// </summary>
    public ShapeCollection ShapeCollection { get; } = new ShapeCollection();

    public override IxtadorShapeType ShapeType { get { return IxtadorShapeType.RectangularArray; } }

    public override IShapeManipulator Manipulator { get { return new RectangularArrayManipulator(); } }

    /// <summary>
    /// Rebuilds the copies: the copy in row r and column c goes to Origin plus (c RepeatX, r RepeatY) turned by Angle.
    /// </summary>
    public void Update()
    {
      ShapeCollection.Clear();
      for (int row = 0; row < Rows; row++)
      {
        for (int column = 0; column < Columns; column++)
        {
          IxtadorPoint place = new IxtadorPoint(column * RepeatX, row * RepeatY);
          place.Rotate(Angle);
          IxtadorShape copy = Source.Manipulator.Clone(Source);
          copy.Move(Origin.X + place.X, Origin.Y + place.Y);
          ShapeCollection.Add(copy);
        }
      }
    }

    public override void CloneFrom(IxtadorShape source)
    {
      IxtadorRectangularArray array = (IxtadorRectangularArray)source;
      Origin = new IxtadorPoint(array.Origin);
      Angle = array.Angle;
      RepeatX = array.RepeatX;
      RepeatY = array.RepeatY;
      Source = array.Source.Manipulator.Clone(array.Source);
      Rows = array.Rows;
      Columns = array.Columns;
      Update();
    }
  }
}
