using System;

namespace Ixtador.Framework.Text
{
  /// <summary>
  /// Data of a text state change
  /// </summary>
  internal class TextStateChangeEventArgs : EventArgs
  {
    /// <summary>
    /// The constructor.
    /// </summary>
    /// <param name="textStateProperty">The changed property</param>
    /// <param name="value">The new value, boxed as the property's type</param>
    public TextStateChangeEventArgs(TextStateProperty textStateProperty, object value)
    {
      TextStateProperty = textStateProperty;
      Value = value;
    }

    /// <summary>
    /// Gets the changed property
    /// </summary>
    public TextStateProperty TextStateProperty { get; }

    /// <summary>
    /// Gets the new value
    /// </summary>
    public object Value { get; }
  }
}
