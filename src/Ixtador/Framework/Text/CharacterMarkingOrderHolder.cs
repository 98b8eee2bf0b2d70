namespace Ixtador.Framework.Text
{
  /// <summary>
  /// An appended text with the marking order current when it was appended
  /// </summary>
  public class CharacterMarkingOrderHolder
  {
    /// <summary>
    /// The constructor.
    /// </summary>
    /// <param name="text">The appended text</param>
    /// <param name="markingOrder">The marking order of the text</param>
    public CharacterMarkingOrderHolder(string text, MarkingOrder markingOrder)
    {
      Text = text;
      MarkingOrder = markingOrder;
    }

    /// <summary>
    /// Gets the appended text
    /// </summary>
    public string Text { get; }

    /// <summary>
    /// Gets the marking order of the text
    /// </summary>
    public MarkingOrder MarkingOrder { get; }
  }
}
