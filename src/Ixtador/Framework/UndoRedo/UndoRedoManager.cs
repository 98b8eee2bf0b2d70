/*
 * Keeps a table of undo/redo stacks keyed by integer id and, for each id, lists of undo and redo
 * button wrappers and history viewers that mirror that stack's state. Undo, Redo and their
 * multi-level forms act only on the stack whose id was last set as current, then refresh that id's
 * buttons and viewers. A stack's ActionTokenIssued event triggers the same refresh for whichever
 * id it is stored under, current or not. Registering a button or viewer does not refresh it, so
 * its state is set only by a later refresh.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace Ixtador.Framework.UndoRedo
{
	//NOTE:  - currentUndoRedoStackId must initially (at the framework startup) be set to 0 so that UndoRedoFileOperations which open documents at startup
	//will correctly work (since a new 1st UndoRedoStack will be assigned to a new document which will be at index 0.
	public class UndoRedoManager
	{
		/// <summary>
		/// Maps each id returned by RegisterUndoRedoStack to its UndoRedoStack; every refresh path
		/// looks the stack up here.
		/// </summary>
		private Hashtable undoRedoStacks;

		/// <summary>
		/// When no stack is registered under this id, Undo, Redo, UndoMultiple, RedoMultiple and
		/// RefreshViews do nothing.
		/// </summary>
		private int currentUndoRedoStackId;

		/// <summary>
		/// Maps a stack id to a List of IUndoRedoButtonWrapper; a list is created on first
		/// registration and its key is never removed, even once emptied.
		/// </summary>
		private Hashtable undoButtons;

		private Hashtable redoButtons;

		//int is the document id for each collection of IUndoRedoHistoryViewers
		private Hashtable undoHistoryViewers;

		private Hashtable redoHistoryViewers;
		public UndoRedoManager()
		{
			undoRedoStacks = new Hashtable();
			currentUndoRedoStackId = 0;
			undoButtons = new Hashtable();
			redoButtons = new Hashtable();
			undoHistoryViewers = new Hashtable();
			redoHistoryViewers = new Hashtable();
		}

		/// <summary>
		/// Finds the sender's id by comparing each stored stack by reference, stopping at the first
		/// match. A sender not in the table, such as an unregistered stack, gets no refresh.
		/// </summary>
		private void OnActionTokenIssued(object sender, ActionTokenIssueEventArgs e)
		{
			IDictionaryEnumerator dictionaryEnumerator = undoRedoStacks.GetEnumerator();
			while (dictionaryEnumerator.MoveNext())
			{
				if (dictionaryEnumerator.Value == sender)
				{
					UpdateButtons((int)dictionaryEnumerator.Key);
					UpdateHistoryViewers((int)dictionaryEnumerator.Key);
					break;
				}
			}
		}
		/// <summary>
		/// A button's state is reset on each refresh: enabled when the stack can act, disabled
		/// otherwise. The stack is fetched without a Contains check, so callers pass only ids
		/// present in undoRedoStacks, as every caller here does.
		/// </summary>
		private void UpdateButtons(int undoRedoStackId)
		{
			if (undoButtons.Contains(undoRedoStackId))
			{
				bool canUndo = ((UndoRedoStack)undoRedoStacks[undoRedoStackId]).CanUndo;
				List<IUndoRedoButtonWrapper>.Enumerator enumerator = ((List<IUndoRedoButtonWrapper>)undoButtons[undoRedoStackId]).GetEnumerator();
				// A wrapper that registers or unregisters buttons from inside Enable or Disable
				// would change the list mid-loop and make the List enumerator throw.
				try
				{
					while (enumerator.MoveNext())
					{
						IUndoRedoButtonWrapper button = enumerator.Current;
						if (canUndo)
						{
							button.Enable();
						}
						else
						{
							button.Disable();
						}
					}
				}
				finally
				{
					enumerator.Dispose();
				}
			}
			if (redoButtons.Contains(undoRedoStackId))
			{
				bool canRedo = ((UndoRedoStack)undoRedoStacks[undoRedoStackId]).CanRedo;
				List<IUndoRedoButtonWrapper>.Enumerator enumerator = ((List<IUndoRedoButtonWrapper>)redoButtons[undoRedoStackId]).GetEnumerator();
				try
				{
					while (enumerator.MoveNext())
					{
						IUndoRedoButtonWrapper button = enumerator.Current;
						if (canRedo)
						{
							button.Enable();
						}
						else
						{
							button.Disable();
						}
					}
				}
				finally
				{
					enumerator.Dispose();
				}
			}
		}
		/// <summary>
		/// Fetches each history array once and hands that same array to every viewer of the id; it
		/// has the same registered-id precondition as UpdateButtons.
		/// </summary>
		private void UpdateHistoryViewers(int undoRedoStackId)
		{
			if (undoHistoryViewers.Contains(undoRedoStackId))
			{
				string[] undoHistory = ((UndoRedoStack)undoRedoStacks[undoRedoStackId]).GetUndoHistory();
				List<IUndoRedoHistoryViewer>.Enumerator enumerator = ((List<IUndoRedoHistoryViewer>)undoHistoryViewers[undoRedoStackId]).GetEnumerator();
				try
				{
					while (enumerator.MoveNext())
					{
						enumerator.Current.UpdateUndoHistory(undoHistory);
					}
				}
				finally
				{
					enumerator.Dispose();
				}
			}
			if (redoHistoryViewers.Contains(undoRedoStackId))
			{
				string[] redoHistory = ((UndoRedoStack)undoRedoStacks[undoRedoStackId]).GetRedoHistory();
				List<IUndoRedoHistoryViewer>.Enumerator enumerator = ((List<IUndoRedoHistoryViewer>)redoHistoryViewers[undoRedoStackId]).GetEnumerator();
				try
				{
					while (enumerator.MoveNext())
					{
						enumerator.Current.UpdateRedoHistory(redoHistory);
					}
				}
				finally
				{
					enumerator.Dispose();
				}
			}
		}
		public void Redo()
		{
			if (undoRedoStacks.Contains(currentUndoRedoStackId))
			{
				((UndoRedoStack)undoRedoStacks[currentUndoRedoStackId]).Redo();
				UpdateButtons(currentUndoRedoStackId);
				UpdateHistoryViewers(currentUndoRedoStackId);
			}
		}
		/// <summary>
		/// Example: with current id 2 and two undo buttons registered under 2, an Undo that leaves
		/// CanUndo false disables both.
		/// </summary>
		public void Undo()
		{
			if (undoRedoStacks.Contains(currentUndoRedoStackId))
			{
				((UndoRedoStack)undoRedoStacks[currentUndoRedoStackId]).Undo();
				UpdateButtons(currentUndoRedoStackId);
				UpdateHistoryViewers(currentUndoRedoStackId);
			}
		}
		/// <summary>
		/// numberOfLevels is passed on unchanged; this method checks no range.
		/// </summary>
		public void UndoMultiple(int numberOfLevels)
		{
			if (undoRedoStacks.Contains(currentUndoRedoStackId))
			{
				((UndoRedoStack)undoRedoStacks[currentUndoRedoStackId]).UndoMultiple(numberOfLevels);
				UpdateButtons(currentUndoRedoStackId);
				UpdateHistoryViewers(currentUndoRedoStackId);
			}
		}
		public void RedoMultiple(int numberOfLevels)
		{
			if (undoRedoStacks.Contains(currentUndoRedoStackId))
			{
				((UndoRedoStack)undoRedoStacks[currentUndoRedoStackId]).RedoMultiple(numberOfLevels);
				UpdateButtons(currentUndoRedoStackId);
				UpdateHistoryViewers(currentUndoRedoStackId);
			}
		}
		/// <summary>
		/// Hashtable.Add throws if GetNextId yields an id that is already a key. The returned id is
		/// the key callers use for buttons, viewers and SetCurrentUndoRedoStack.
		/// </summary>
		public int RegisterUndoRedoStack(UndoRedoStack undoRedoStack)
		{
			int undoRedoStackId = UndoRedoStack.GetNextId();
			undoRedoStacks.Add(undoRedoStackId, undoRedoStack);
			undoRedoStack.ActionTokenIssued += new EventHandler<ActionTokenIssueEventArgs>(OnActionTokenIssued);
			undoRedoStack.SetId(undoRedoStackId);
			undoRedoStack.SetManager(this);
			return undoRedoStackId;
		}
		/// <summary>
		/// Removes only the stack entry; the event handler stays attached and the id's button and
		/// viewer lists remain, but every refresh path skips the id once the stack is gone. An
		/// absent id is ignored.
		/// </summary>
		public void UnregisterUndoRedoStack(int undoRedoStackId)
		{
			undoRedoStacks.Remove(undoRedoStackId);
		}
		/// <summary>
		/// Stores the id before refreshing, so Undo, Redo and RefreshViews then act on this
		/// document. Like those methods, this one refreshes only when a stack is registered under
		/// the id.
		/// </summary>
		public void SetCurrentUndoRedoStack(int currentUndoRedoStackId)
		{
			this.currentUndoRedoStackId = currentUndoRedoStackId;
			if (undoRedoStacks.Contains(currentUndoRedoStackId))
			{
				UpdateButtons(currentUndoRedoStackId);
				UpdateHistoryViewers(currentUndoRedoStackId);
			}
		}
		/// <summary>
		/// Adding the same wrapper twice stores it twice, so it is toggled twice per refresh.
		/// </summary>
		public void RegisterUndoButtons(int undoRedoStackId, IUndoRedoButtonWrapper buttonWrapper)
		{
			if (!undoButtons.ContainsKey(undoRedoStackId))
			{
				undoButtons.Add(undoRedoStackId, new List<IUndoRedoButtonWrapper>());
			}
			((List<IUndoRedoButtonWrapper>)undoButtons[undoRedoStackId]).Add(buttonWrapper);
		}
		/// <summary>
		/// List.Remove drops only the first match, so a wrapper registered twice needs two calls;
		/// unknown ids or wrappers are ignored.
		/// </summary>
		public void UnregisterUndoButtons(int undoRedoStackId, IUndoRedoButtonWrapper buttonWrapper)
		{
			if (undoButtons.ContainsKey(undoRedoStackId))
			{
				List<IUndoRedoButtonWrapper> buttons = (List<IUndoRedoButtonWrapper>)undoButtons[undoRedoStackId];
				if (buttons.Contains(buttonWrapper))
				{
					buttons.Remove(buttonWrapper);
				}
			}
		}
		public void RegisterRedoButtons(int undoRedoStackId, IUndoRedoButtonWrapper buttonWrapper)
		{
			if (!redoButtons.ContainsKey(undoRedoStackId))
			{
				redoButtons.Add(undoRedoStackId, new List<IUndoRedoButtonWrapper>());
			}
			((List<IUndoRedoButtonWrapper>)redoButtons[undoRedoStackId]).Add(buttonWrapper);
		}
		public void UnregisterRedoButtons(int undoRedoStackId, IUndoRedoButtonWrapper buttonWrapper)
		{
			if (redoButtons.ContainsKey(undoRedoStackId))
			{
				List<IUndoRedoButtonWrapper> buttons = (List<IUndoRedoButtonWrapper>)redoButtons[undoRedoStackId];
				if (buttons.Contains(buttonWrapper))
				{
					buttons.Remove(buttonWrapper);
				}
			}
		}
		/// <summary>
		/// Viewers added here receive GetUndoHistory arrays on each refresh of the id; duplicates
		/// are stored and updated twice, as with buttons.
		/// </summary>
		public void RegisterUndoHistoryViewers(int undoRedoStackId, IUndoRedoHistoryViewer historyViewer)
		{
			if (!undoHistoryViewers.ContainsKey(undoRedoStackId))
			{
				undoHistoryViewers.Add(undoRedoStackId, new List<IUndoRedoHistoryViewer>());
			}
			((List<IUndoRedoHistoryViewer>)undoHistoryViewers[undoRedoStackId]).Add(historyViewer);
		}
		public void UnregisterUndoHistoryViewers(int undoRedoStackId, IUndoRedoHistoryViewer historyViewer)
		{
			if (undoHistoryViewers.ContainsKey(undoRedoStackId))
			{
				List<IUndoRedoHistoryViewer> viewers = (List<IUndoRedoHistoryViewer>)undoHistoryViewers[undoRedoStackId];
				if (viewers.Contains(historyViewer))
				{
					viewers.Remove(historyViewer);
				}
			}
		}
		public void RegisterRedoHistoryViewers(int undoRedoStackId, IUndoRedoHistoryViewer historyViewer)
		{
			if (!redoHistoryViewers.ContainsKey(undoRedoStackId))
			{
				redoHistoryViewers.Add(undoRedoStackId, new List<IUndoRedoHistoryViewer>());
			}
			((List<IUndoRedoHistoryViewer>)redoHistoryViewers[undoRedoStackId]).Add(historyViewer);
		}
		public void UnregisterRedoHistoryViewers(int undoRedoStackId, IUndoRedoHistoryViewer historyViewer)
		{
			if (redoHistoryViewers.ContainsKey(undoRedoStackId))
			{
				List<IUndoRedoHistoryViewer> viewers = (List<IUndoRedoHistoryViewer>)redoHistoryViewers[undoRedoStackId];
				if (viewers.Contains(historyViewer))
				{
					viewers.Remove(historyViewer);
				}
			}
		}
		/// <summary>
		/// Refreshes only the current id, so buttons and viewers of other ids keep their state
		/// until their stack issues an action token or becomes current.
		/// </summary>
		public void RefreshViews()
		{
			if (undoRedoStacks.Contains(currentUndoRedoStackId))
			{
				UpdateButtons(currentUndoRedoStackId);
				UpdateHistoryViewers(currentUndoRedoStackId);
			}
		}
	}
}
