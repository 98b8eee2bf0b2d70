using System;
using System.Drawing.Drawing2D;
using Ixtador.Framework.Text;

namespace Ixtador.Framework.Shapes
{
  /// <summary>
  /// A text given as RTF, placed by its scale, shear, rotation, shift and transformation matrix.
  /// </summary>
  public class IxtadorText : IxtadorShape
  {
    /// <summary>
    /// The x scale in percent.
    /// </summary>
    private float _scaleX = 100f;

    /// <summary>
    /// The y scale in percent.
    /// </summary>
    private float _scaleY = 100f;

    /// <summary>
    /// The angle of the text in degrees.
    /// </summary>
    private float _textAngle;

    /// <summary>
    /// The space between the lines.
    /// </summary>
    private float _lineSpacing;

    /// <summary>
    /// The RTF source of the text.
    /// </summary>
    public string Text { get; set; } = string.Empty;

    public MarkingOrder MarkingOrder { get; set; }

    public float TextBoxHeight { get; set; }

    public float TextBoxWidth { get; set; }

    public TextHorizontalAlign HorizontalAlignment { get; set; }

    public TextVerticalAlign VerticalAlignment { get; set; }

    public bool WordWrapping { get; set; }

    public float LineSpace { get { return _lineSpacing; } set { _lineSpacing = value; } }

    public TextLineSpaceStyle LineSpaceStyle { get; set; }

    /// <summary>
    /// The x scale as a factor.
    /// </summary>
    public float ScaleXFactor { get { return _scaleX / 100f; } set { _scaleX = value * 100f; } }

    /// <summary>
    /// The y scale as a factor.
    /// </summary>
    public float ScaleYFactor { get { return _scaleY / 100f; } set { _scaleY = value * 100f; } }

    /// <summary>
    /// The shear factor along x.
    /// </summary>
    public float ObliqueAngle { get; set; }

    /// <summary>
    /// The angle of the text in radians.
    /// </summary>
    public float Rotation
    {
      get { return (float)(_textAngle * Math.PI / 180.0); }
      set { _textAngle = (float)(value * 180.0 / Math.PI); }
    }

    /// <summary>
    /// The x offset applied before rotation and scale.
    /// </summary>
    public float ShiftX { get; set; }

    /// <summary>
    /// The y offset applied before rotation and scale.
    /// </summary>
    public float ShiftY { get; set; }

    /// <summary>
    /// The placement applied after scale, shear, rotation and shift.
    /// </summary>
    public Matrix TransformationMatrix { get; private set; } = new Matrix();

    public override IxtadorShapeType ShapeType { get { return IxtadorShapeType.Text; } }

    public override void CloneFrom(IxtadorShape source)
    {
      IxtadorText text = (IxtadorText)source;
      _scaleX = text._scaleX;
      _scaleY = text._scaleY;
      _textAngle = text._textAngle;
      _lineSpacing = text._lineSpacing;
      Text = text.Text;
      MarkingOrder = text.MarkingOrder;
      TextBoxHeight = text.TextBoxHeight;
      TextBoxWidth = text.TextBoxWidth;
      HorizontalAlignment = text.HorizontalAlignment;
      VerticalAlignment = text.VerticalAlignment;
      WordWrapping = text.WordWrapping;
      LineSpaceStyle = text.LineSpaceStyle;
      ObliqueAngle = text.ObliqueAngle;
      ShiftX = text.ShiftX;
      ShiftY = text.ShiftY;
      TransformationMatrix = text.TransformationMatrix.Clone();
    }
  }
}
