namespace Ixtador.Framework.Text
{
  /// <summary>
  /// Text state a parser event changes; the comment names the type of the event's value
  /// </summary>
  internal enum TextStateProperty
  {
    /// <summary>System.Drawing.FontStyle</summary>
    FontStyle,
    /// <summary>string</summary>
    FontFace,
    /// <summary>float</summary>
    TextHeight,
    /// <summary>float</summary>
    IndentPosition,
    /// <summary>no value</summary>
    IndentPositionsClear,
    /// <summary>TextVerticalAlign</summary>
    VerticalAlignment,
    /// <summary>TextHorizontalAlign</summary>
    HorizontalAlignment,
    /// <summary>bool</summary>
    WordWrapping,
    /// <summary>bool</summary>
    AutoKerning,
    /// <summary>bool</summary>
    BackwardCharacter,
    /// <summary>float</summary>
    CharacterObliqueAngle,
    /// <summary>float</summary>
    CharacterRotation,
    /// <summary>float</summary>
    CharacterScaleX,
    /// <summary>float</summary>
    CharacterScaleY,
    /// <summary>float</summary>
    HorizontalCharGap,
    /// <summary>TextScript</summary>
    ScriptMode,
    /// <summary>float</summary>
    SubscriptOffsetScale,
    /// <summary>float</summary>
    SubscriptScale,
    /// <summary>float</summary>
    SuperscriptOffsetScale,
    /// <summary>float</summary>
    SuperscriptScale,
    /// <summary>bool</summary>
    UpsideDownCharacter,
    /// <summary>no value</summary>
    HatchPatternClear,
    /// <summary>List of HatchPattern</summary>
    HatchPatterns,
    /// <summary>MarkingOrder</summary>
    MarkingOrder
  }
}
