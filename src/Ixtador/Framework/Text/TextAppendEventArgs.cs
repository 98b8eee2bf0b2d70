using System;

namespace Ixtador.Framework.Text
{
  /// <summary>
  /// Data of an appended text
  /// </summary>
  internal class TextAppendEventArgs : EventArgs
  {
    /// <summary>
    /// The constructor.
    /// </summary>
    /// <param name="text">The appended text</param>
    public TextAppendEventArgs(string text)
    {
      Text = text;
    }

    /// <summary>
    /// Gets the appended text
    /// </summary>
    public string Text { get; }
  }
}
