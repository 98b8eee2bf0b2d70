using System;
using System.Collections.Generic;
using System.Linq;

namespace Ixtador.Framework.UndoRedo
{
  /// <summary>
  /// The undo and redo history of one document
  /// </summary>
  public class UndoRedoStack
  {
    private static int nextId = 0;

    private int id;
    private UndoRedoManager manager;
    private Stack<IUndoRedoAction> undoActions = new Stack<IUndoRedoAction>();
    private Stack<IUndoRedoAction> redoActions = new Stack<IUndoRedoAction>();

    /// <summary>
    /// Raised, with this stack as sender, when an action is recorded
    /// </summary>
    public event EventHandler<ActionTokenIssueEventArgs> ActionTokenIssued;

    /// <summary>
    /// Returns a new id for a stack; the first is 0
    /// </summary>
    public static int GetNextId()
    {
      return nextId++;
    }

    /// <summary>
    /// Sets the id the manager registered this stack under
    /// </summary>
    public void SetId(int id)
    {
      this.id = id;
    }

    /// <summary>
    /// Sets the manager this stack is registered with
    /// </summary>
    public void SetManager(UndoRedoManager manager)
    {
      this.manager = manager;
    }

    /// <summary>
    /// Gets whether there is an action to undo
    /// </summary>
    public bool CanUndo
    {
      get { return undoActions.Count > 0; }
    }

    /// <summary>
    /// Gets whether there is an action to redo
    /// </summary>
    public bool CanRedo
    {
      get { return redoActions.Count > 0; }
    }

    /// <summary>
    /// Records an action that is already done and clears the redo history
    /// </summary>
    public void IssueActionToken(IUndoRedoAction action)
    {
      undoActions.Push(action);
      redoActions.Clear();
      if (ActionTokenIssued != null)
      {
        ActionTokenIssued(this, new ActionTokenIssueEventArgs());
      }
    }

    /// <summary>
    /// Undoes the newest action; does nothing when there is none
    /// </summary>
    public void Undo()
    {
      if (undoActions.Count > 0)
      {
        IUndoRedoAction action = undoActions.Pop();
        action.Undo();
        redoActions.Push(action);
      }
    }

    /// <summary>
    /// Redoes the newest undone action; does nothing when there is none
    /// </summary>
    public void Redo()
    {
      if (redoActions.Count > 0)
      {
        IUndoRedoAction action = redoActions.Pop();
        action.Redo();
        undoActions.Push(action);
      }
    }

    /// <summary>
    /// Undoes up to the given number of actions
    /// </summary>
    public void UndoMultiple(int numberOfLevels)
    {
      for (int i = 0; i < numberOfLevels && undoActions.Count > 0; i++)
      {
        Undo();
      }
    }

    /// <summary>
    /// Redoes up to the given number of actions
    /// </summary>
    public void RedoMultiple(int numberOfLevels)
    {
      for (int i = 0; i < numberOfLevels && redoActions.Count > 0; i++)
      {
        Redo();
      }
    }

    /// <summary>
    /// Returns the names of the actions to undo, newest first
    /// </summary>
    public string[] GetUndoHistory()
    {
      return undoActions.Select(a => a.Name).ToArray();
    }

    /// <summary>
    /// Returns the names of the actions to redo, newest first
    /// </summary>
    public string[] GetRedoHistory()
    {
      return redoActions.Select(a => a.Name).ToArray();
    }
  }
}
