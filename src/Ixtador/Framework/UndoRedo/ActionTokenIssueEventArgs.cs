using System;

namespace Ixtador.Framework.UndoRedo
{
  /// <summary>
  /// Data of the event an UndoRedoStack raises when an action is recorded
  /// </summary>
  public class ActionTokenIssueEventArgs : EventArgs
  {
  }
}
