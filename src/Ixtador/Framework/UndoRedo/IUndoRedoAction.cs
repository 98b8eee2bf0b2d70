namespace Ixtador.Framework.UndoRedo
{
  /// <summary>
  /// A done action, recorded on an UndoRedoStack, that can undo and redo itself
  /// </summary>
  public interface IUndoRedoAction
  {
    /// <summary>
    /// Gets the name shown in the history viewers
    /// </summary>
    string Name { get; }

    /// <summary>
    /// Reverts the action
    /// </summary>
    void Undo();

    /// <summary>
    /// Performs the action again
    /// </summary>
    void Redo();
  }
}
