using System;

namespace Ixtador.Framework.Text
{
  /// <summary>
  /// Data of an appended variable
  /// </summary>
  internal class VariableAppendEventArgs : EventArgs
  {
    /// <summary>
    /// The constructor.
    /// </summary>
    /// <param name="text">The text of the variable</param>
    public VariableAppendEventArgs(string text)
    {
      Text = text;
    }

    /// <summary>
    /// Gets the text of the variable
    /// </summary>
    public string Text { get; }
  }
}
