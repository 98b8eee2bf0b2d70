using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using Ixtador.Framework.Shapes.Definitions;
using Ixtador.Framework.Shapes.Manipulator;
using Ixtador.Framework.Text;
using Ixtador.Framework.Util;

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
    /// The shear factor along x: the tangent of ShearX.
    /// </summary>
    public float ObliqueAngle { get { return (float)Math.Tan(ShearX); } set { ShearX = (float)Math.Atan(value); } }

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

    /// <summary>
    /// Where the text's origin is placed: the offset of TransformationMatrix.
    /// </summary>
    public IxtadorPoint Position
    {
      get { return new IxtadorPoint(TransformationMatrix.OffsetX, TransformationMatrix.OffsetY); }
      set
      {
        float[] elements = TransformationMatrix.Elements;
        TransformationMatrix = new Matrix(elements[0], elements[1], elements[2], elements[3], value.X, value.Y);
      }
    }

    /// <summary>
    /// The angle of the text in degrees.
    /// </summary>
    public float TextAngle { get { return _textAngle; } set { _textAngle = value; } }

    /// <summary>
    /// The x scale in percent.
    /// </summary>
    public float ScaleX { get { return _scaleX; } set { _scaleX = value; } }

    /// <summary>
    /// The y scale in percent.
    /// </summary>
    public float ScaleY { get { return _scaleY; } set { _scaleY = value; } }

    /// <summary>
    /// The shear angle along x in radians.
    /// </summary>
    public float ShearX { get; set; }

    /// <summary>
    /// The height of the first character in the RTF of Text; setting it gives every character this height.
    /// </summary>
    public float FontSize
    {
      get
      {
        float? height = null;
        RtfParser parser = new RtfParser();
        parser.TextStateChange += delegate (object sender, TextStateChangeEventArgs e)
        {
          if (height == null && e.TextStateProperty == TextStateProperty.TextHeight)
          {
            height = (float)e.Value;
          }
        };
        parser.Parse(Text);
        return height ?? 0f;
      }
      set
      {
        TextUtil.SetTextHeight(this, value);
      }
    }

    public IxtadorFontWeight FontWeight { get; set; }

    public float StrokeWidth { get; set; }

    public float CharacterSpacing { get; set; }

    public float LineSpacing { get { return _lineSpacing; } set { _lineSpacing = value; } }

    /// <summary>
    /// The text engine's outline data for Text, in engine units.
    /// </summary>
    public int[] Path
    {
      get
      {
        IntPtr handle = TtfNative.CreateText();
        int[] path = TextUtil.GetTextData(handle, Text, TextBoxWidth, TextBoxHeight, HorizontalAlignment, VerticalAlignment, WordWrapping, LineSpace, MarkingOrder, LineSpaceStyle, new float[2]);
        TtfNative.DeleteText(handle);
        return path;
      }
    }

    /// <summary>
    /// The lower left corner of the drawn outline in the text's own frame; null when nothing is drawn.
    /// </summary>
    public IxtadorPoint LowerLeft { get { return GetOutlineCorner(false); } }

    /// <summary>
    /// The upper right corner of the drawn outline in the text's own frame; null when nothing is drawn.
    /// </summary>
    public IxtadorPoint UpperRight { get { return GetOutlineCorner(true); } }

    public override IxtadorShapeType ShapeType { get { return IxtadorShapeType.Text; } }

    public override IShapeManipulator Manipulator { get { return new TextManipulator(); } }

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
      ShearX = text.ShearX;
      FontWeight = text.FontWeight;
      StrokeWidth = text.StrokeWidth;
      CharacterSpacing = text.CharacterSpacing;
      ShiftX = text.ShiftX;
      ShiftY = text.ShiftY;
      TransformationMatrix = text.TransformationMatrix.Clone();
    }

    /// <summary>
    /// A corner of the box round the points Path draws, in user units; null when it draws none.
    /// </summary>
    private IxtadorPoint GetOutlineCorner(bool upperRight)
    {
      Matrix matrix = new Matrix(1f / Constant.Zoom, 0f, 0f, 1f / Constant.Zoom, 0f, 0f);
      PointF[] dots;
      List<PointF> points = TextUtil.ConvertTextDataToPoints(Path, matrix, out dots).Concat(dots).ToList();
      matrix.Dispose();
      if (points.Count == 0)
      {
        return null;
      }
      if (upperRight)
      {
        return new IxtadorPoint(points.Max(p => p.X), points.Max(p => p.Y));
      }
      return new IxtadorPoint(points.Min(p => p.X), points.Min(p => p.Y));
    }
  }
}
