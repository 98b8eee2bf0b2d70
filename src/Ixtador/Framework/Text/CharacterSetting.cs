using Ixtador.Framework.Hatch;
using System.Collections.Generic;
using System.Drawing;

namespace Ixtador.Framework.Text
{
  /// <summary>
  /// Formatting of one character, or of one line feed, of a text
  /// </summary>
  public class CharacterSetting
  {
    /// <summary>
    /// The constructor.
    /// </summary>
    public CharacterSetting()
    {
      FontName = "Arial";
      FontSize = 10f;
      HorizontalExtension = 1f;
      VerticalExtension = 1f;
      HatchingOrder = new List<HatchPattern>();
      ScaleX = 1f;
      ScaleY = 1f;
      Filling = new HatchFilling();
      CharacterScaleX = 1f;
      CharacterScaleY = 1f;
      SubscriptOffsetScale = 0.25f;
      SubscriptScale = 0.5f;
      SuperscriptOffsetScale = 0.5f;
      SuperscriptScale = 0.5f;
    }

    /// <summary>
    /// Gets or sets the font name
    /// </summary>
    public string FontName { get; set; }

    /// <summary>
    /// Gets or sets the font style
    /// </summary>
    public FontStyle FontStyle { get; set; }

    /// <summary>
    /// Gets or sets the font size
    /// </summary>
    public float FontSize { get; set; }

    /// <summary>
    /// Gets or sets the horizontal extension
    /// </summary>
    public float HorizontalExtension { get; set; }

    /// <summary>
    /// Gets or sets the vertical extension
    /// </summary>
    public float VerticalExtension { get; set; }

    /// <summary>
    /// Gets or sets the line space
    /// </summary>
    public float LineSpace { get; set; }

    /// <summary>
    /// Gets or sets the character space
    /// </summary>
    public float CharacterSpace { get; set; }

    /// <summary>
    /// Gets or sets the rotation angle
    /// </summary>
    public float RotationAngle { get; set; }

    /// <summary>
    /// Gets or sets whether the character is filled
    /// </summary>
    public bool FillOn { get; set; }

    /// <summary>
    /// Gets or sets whether the back is filled
    /// </summary>
    public bool Backfill { get; set; }

    /// <summary>
    /// Gets or sets whether the character is defined as a character
    /// </summary>
    public bool DefineAsChar { get; set; }

    /// <summary>
    /// Gets or sets the marking order
    /// </summary>
    public MarkingOrder MarkingOrder { get; set; }

    /// <summary>
    /// Gets or sets the hatch patterns in hatching order
    /// </summary>
    public List<HatchPattern> HatchingOrder { get; set; }

    /// <summary>
    /// Gets or sets the wobble scale
    /// </summary>
    public float WobbleScale { get; set; }

    /// <summary>
    /// Gets or sets the marking interval
    /// </summary>
    public float MarkingInterval { get; set; }

    /// <summary>
    /// Gets or sets the x scale
    /// </summary>
    public float ScaleX { get; set; }

    /// <summary>
    /// Gets or sets the y scale
    /// </summary>
    public float ScaleY { get; set; }

    /// <summary>
    /// Gets or sets the horizontal alignment
    /// </summary>
    public HorizontalAlignmentType HorizontalAlignment { get; set; }

    /// <summary>
    /// Gets or sets the filling
    /// </summary>
    public HatchFilling Filling { get; set; }

    /// <summary>
    /// Gets or sets whether this entry is a line feed
    /// </summary>
    public bool HasLineFeed { get; set; }

    /// <summary>
    /// Gets or sets the text written after a line feed
    /// </summary>
    public string LineFeedText { get; set; }

    /// <summary>
    /// Gets or sets the code point of the character
    /// </summary>
    public int Character { get; set; }

    /// <summary>
    /// Gets or sets the character x scale
    /// </summary>
    public float CharacterScaleX { get; set; }

    /// <summary>
    /// Gets or sets the character y scale
    /// </summary>
    public float CharacterScaleY { get; set; }

    /// <summary>
    /// Gets or sets the subscript offset scale
    /// </summary>
    public float SubscriptOffsetScale { get; set; }

    /// <summary>
    /// Gets or sets the subscript scale
    /// </summary>
    public float SubscriptScale { get; set; }

    /// <summary>
    /// Gets or sets the superscript offset scale
    /// </summary>
    public float SuperscriptOffsetScale { get; set; }

    /// <summary>
    /// Gets or sets the superscript scale
    /// </summary>
    public float SuperscriptScale { get; set; }

    /// <summary>
    /// Creates a shallow copy. The hatching order list and the filling are shared.
    /// </summary>
    /// <returns>The copy</returns>
    public CharacterSetting Clone()
    {
      return (CharacterSetting)MemberwiseClone();
    }
  }
}
