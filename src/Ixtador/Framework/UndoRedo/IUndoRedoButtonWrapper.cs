namespace Ixtador.Framework.UndoRedo
{
  /// <summary>
  /// Wraps an undo or redo button of the caller
  /// </summary>
  public interface IUndoRedoButtonWrapper
  {
    /// <summary>
    /// Enables the button
    /// </summary>
    void Enable();

    /// <summary>
    /// Disables the button
    /// </summary>
    void Disable();
  }
}
