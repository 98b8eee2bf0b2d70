using Ixtador.Framework.Shapes.Manipulator;

namespace Ixtador.Framework.Shapes
{
  /// <summary>
  /// A picture placed at StartPoint, Height long along the direction YAngle and Width across it.
  /// </summary>
  public class IxtadorImage : IxtadorShape
  {
    public IxtadorPoint StartPoint { get; set; } = new IxtadorPoint();

    /// <summary>
    /// The signed extent along YAngle.
    /// </summary>
    public float Height { get; set; }

    /// <summary>
    /// The signed extent across YAngle.
    /// </summary>
    public float Width { get; set; }

    /// <summary>
    /// Writes the stored value Height reads.
    /// </summary>
    public float ActualHeight { get { return Height; } set { Height = value; } }

    /// <summary>
    /// Writes the stored value Width reads.
    /// </summary>
    public float ActualWidth { get { return Width; } set { Width = value; } }

    public double OriginalAspectRatio { get; set; }

    /// <summary>
    /// The direction of the Height axis in radians.
    /// </summary>
    public float YAngle { get; set; }

    /// <summary>
    /// The direction of the start-to-end vector relative to YAngle in radians, as the manipulator derives it.
    /// </summary>
    public float XAngle { get; set; }

    public override IxtadorShapeType ShapeType { get { return IxtadorShapeType.Image; } }

    public override IShapeManipulator Manipulator { get { return new ImageManipulator(); } }

    public override void CloneFrom(IxtadorShape source)
    {
      IxtadorImage image = (IxtadorImage)source;
      StartPoint = new IxtadorPoint(image.StartPoint);
      Height = image.Height;
      Width = image.Width;
      OriginalAspectRatio = image.OriginalAspectRatio;
      YAngle = image.YAngle;
      XAngle = image.XAngle;
    }
  }
}
