using System.Collections.Generic;
using Ixtador.Framework.UndoRedo;
using Xunit;

namespace Ixtador.Framework.Tests
{
  public class UndoRedoTests
  {
    private class Value
    {
      public int Total;
    }

    private class AddAction : IUndoRedoAction
    {
      private readonly Value value;
      private readonly int amount;

      public AddAction(Value value, int amount)
      {
        this.value = value;
        this.amount = amount;
      }

      public string Name
      {
        get { return "add " + amount; }
      }

      public void Undo()
      {
        value.Total -= amount;
      }

      public void Redo()
      {
        value.Total += amount;
      }
    }

    private class Button : IUndoRedoButtonWrapper
    {
      public bool? Enabled;

      public void Enable()
      {
        Enabled = true;
      }

      public void Disable()
      {
        Enabled = false;
      }
    }

    private class Viewer : IUndoRedoHistoryViewer
    {
      public string[] Undo;
      public string[] Redo;
      public int Updates;

      public void UpdateUndoHistory(string[] history)
      {
        Undo = history;
        Updates++;
      }

      public void UpdateRedoHistory(string[] history)
      {
        Redo = history;
      }
    }

    private class Document
    {
      public Value Value = new Value();
      public UndoRedoStack Stack = new UndoRedoStack();
      public Button UndoButton = new Button();
      public Button RedoButton = new Button();
      public Viewer Viewer = new Viewer();
      public int Id;

      public Document(UndoRedoManager manager)
      {
        Id = manager.RegisterUndoRedoStack(Stack);
        manager.RegisterUndoButtons(Id, UndoButton);
        manager.RegisterRedoButtons(Id, RedoButton);
        manager.RegisterUndoHistoryViewers(Id, Viewer);
        manager.RegisterRedoHistoryViewers(Id, Viewer);
      }

      public void Add(params int[] amounts)
      {
        foreach (int amount in amounts)
        {
          Value.Total += amount;
          Stack.IssueActionToken(new AddAction(Value, amount));
        }
      }
    }

    // Stack ids are process-wide, so the first document is registered before any test runs.
    private static readonly UndoRedoManager firstManager;
    private static readonly Document firstDocument;

    static UndoRedoTests()
    {
      firstManager = new UndoRedoManager();
      firstDocument = new Document(firstManager);
    }

    [Fact]
    public void RecordedActionsEnableUndoAndListNewestFirst()
    {
      Document doc = firstDocument;
      Assert.Equal(0, doc.Id);
      doc.Add(1, 2, 3);
      Assert.Equal(6, doc.Value.Total);
      Assert.True(doc.UndoButton.Enabled);
      Assert.False(doc.RedoButton.Enabled);
      Assert.Equal(new[] { "add 3", "add 2", "add 1" }, doc.Viewer.Undo);
      Assert.Empty(doc.Viewer.Redo);
      // The first document is current without SetCurrentUndoRedoStack.
      firstManager.Undo();
      Assert.Equal(3, doc.Value.Total);
    }

    [Fact]
    public void UndoAndRedoMoveTheValueClampAndRefresh()
    {
      UndoRedoManager manager = new UndoRedoManager();
      Document doc = new Document(manager);
      manager.SetCurrentUndoRedoStack(doc.Id);
      doc.Add(1, 2, 3);
      int updates = doc.Viewer.Updates;

      manager.Undo();
      Assert.Equal(3, doc.Value.Total);
      Assert.True(doc.UndoButton.Enabled);
      Assert.True(doc.RedoButton.Enabled);
      Assert.Equal(new[] { "add 3" }, doc.Viewer.Redo);

      manager.Redo();
      Assert.Equal(6, doc.Value.Total);
      Assert.False(doc.RedoButton.Enabled);

      manager.UndoMultiple(2);
      Assert.Equal(1, doc.Value.Total);
      Assert.Equal(new[] { "add 1" }, doc.Viewer.Undo);
      Assert.Equal(new[] { "add 2", "add 3" }, doc.Viewer.Redo);

      manager.RedoMultiple(5);
      Assert.Equal(6, doc.Value.Total);
      Assert.Empty(doc.Viewer.Redo);
      Assert.False(doc.RedoButton.Enabled);
      Assert.Equal(updates + 4, doc.Viewer.Updates);

      manager.UndoMultiple(99);
      Assert.Equal(0, doc.Value.Total);
      Assert.False(doc.UndoButton.Enabled);
      manager.Undo();
      Assert.Equal(0, doc.Value.Total);
      Assert.Equal(new[] { "add 1", "add 2", "add 3" }, doc.Viewer.Redo);

      // A new action after undoing drops the redo history.
      doc.Add(4);
      Assert.False(doc.RedoButton.Enabled);
      Assert.Equal(new[] { "add 4" }, doc.Viewer.Undo);
    }

    [Fact]
    public void EachDocumentFollowsItsOwnStack()
    {
      UndoRedoManager manager = new UndoRedoManager();
      Document a = new Document(manager);
      Document b = new Document(manager);
      a.Add(1);
      b.Add(10, 20);
      manager.SetCurrentUndoRedoStack(a.Id);

      manager.Undo();
      Assert.Equal(0, a.Value.Total);
      Assert.Equal(30, b.Value.Total);
      Assert.False(a.UndoButton.Enabled);
      Assert.True(b.UndoButton.Enabled);
      Assert.False(b.RedoButton.Enabled);

      manager.SetCurrentUndoRedoStack(b.Id);
      manager.Undo();
      Assert.Equal(10, b.Value.Total);
      Assert.Equal(0, a.Value.Total);
      Assert.True(b.RedoButton.Enabled);
      Assert.False(a.UndoButton.Enabled);

      manager.UnregisterUndoRedoStack(b.Id);
      manager.Undo();
      Assert.Equal(10, b.Value.Total);
      // An unregistered stack no longer refreshes its document's buttons.
      b.Add(5);
      Assert.True(b.RedoButton.Enabled);
    }
  }
}
