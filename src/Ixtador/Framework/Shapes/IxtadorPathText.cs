namespace Ixtador.Framework.Shapes
{
  /// <summary>
  /// A text run laid along a path.
  /// </summary>
  public class IxtadorPathText : IxtadorShape
  {
    public IxtadorText Text { get; private set; } = new IxtadorText();

    public override IxtadorShapeType ShapeType { get { return IxtadorShapeType.PathText; } }

    public override void CloneFrom(IxtadorShape source)
    {
      Text = new IxtadorText();
      Text.CloneFrom(((IxtadorPathText)source).Text);
    }
  }
}
