namespace Ixtador.Framework.UndoRedo
{
  /// <summary>
  /// Shows the undo and redo history of a document to the caller
  /// </summary>
  public interface IUndoRedoHistoryViewer
  {
    /// <summary>
    /// Shows the undo history, newest first
    /// </summary>
    void UpdateUndoHistory(string[] history);

    /// <summary>
    /// Shows the redo history, newest first
    /// </summary>
    void UpdateRedoHistory(string[] history);
  }
}
