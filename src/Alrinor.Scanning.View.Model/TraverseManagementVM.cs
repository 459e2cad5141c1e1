/*
 * Provides panel commands over the traverses of a selected project, with list, selection and store
 * state coming from the base class. New and Edit push an EditTraverseVM; when that panel reports a
 * save, the list is reloaded and the saved traverse selected. Delete asks for confirmation,
 * removes the traverse from the store and the list, then moves the selection to a neighbour.
 * Closing an open traverse calculates its results, marks it closed, stores it and shows a
 * TraverseResultsVM. Each command rechecks its OnCan guard and silently returns when it fails.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using System.Windows;
using System.Runtime.CompilerServices;
using Alrinor.Scanning.Data;
using Alrinor.Scanning.View.Infrastructure;

namespace Alrinor.Scanning.View.Model
{
  public class TraverseManagementVM : TraverseManagementBaseVM
  {
    
    [MethodImpl(MethodImplOptions.NoInlining)]
    public TraverseManagementVM(IViewContext context, ProjectInfo projectInfo)
      : base(context, projectInfo)
    {
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void OnCont()
    {
      PanelStack.Pop();
    }

    
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void OnNew()
    {
      // Passes null where OnEdit passes SelectedTraverse, with the selected project's id.
      EditTraverseVM editTraverseVM = new EditTraverseVM(Context, null, SelectedProject.Id, null);
      // The callback calls OnTraverseSaved, which does nothing unless the editor reports
      // TraverseSaved.
      PanelStack.Push(editTraverseVM, () => OnTraverseSaved(editTraverseVM));
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public bool OnCanEdit()
    {
      return SelectedTraverse != null;
    }

    
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void OnEdit()
    {
      if (!OnCanEdit())
        return;
      EditTraverseVM viewModel = new EditTraverseVM(Context, SelectedTraverse, SelectedProject.Id, null);
      PanelStack.Push(viewModel, () => OnTraverseSaved(viewModel));
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public bool OnCanDelete()
    {
      return SelectedTraverse != null;
    }

    
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void OnDelete()
    {
      if (!OnCanDelete())
        return;
      MessageBoxYesNo("Confirmation", "Do you really want to delete the traverse {0}?", () =>
      {
        ScanStore.DeleteTraverse(SelectedTraverse.ProjectId, SelectedTraverse.Id);
        // The index is taken before removal, so afterwards it points at the following item. With 3
        // items, deleting index 2 leaves Count 2 and the index is clamped to 1, the previous item.
        // Deleting the only item gives -1, which clears CurrentTraverse and reloads the list.
        int index = Traverses.IndexOf(SelectedTraverse);
        Traverses.RemoveAt(index);
        if (Traverses.Count <= index)
          index = Traverses.Count - 1;
        if (index == -1)
        {
          CurrentTraverse = null;
          UpdateTraverseList();
        }
        else
        {
          SelectedTraverse = Traverses[index];
          // CurrentTraverse is looked up by id in CurrentProject.Traverses, so it is null if the
          // project has no match.
          CurrentTraverse = CurrentProject.Traverses.FirstOrDefault((traverse => traverse.Id == SelectedTraverse.Id));
        }
      }, null, new object[1]{ SelectedTraverse.Name });
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public bool OnCanCloseTraverse()
    {
      // Only an open traverse whose own CanClose agrees can be closed; with no selection the
      // result is false.
      if (SelectedTraverse != null && SelectedTraverse.State == TraverseState.Open)
        return SelectedTraverse.CanClose();
      return false;
    }

    
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void OnCloseTraverse()
    {
      if (!OnCanCloseTraverse())
        return;
      // Order: make it current and record its id, calculate results while it is still open, close
      // it, persist the closed state, then show the results.
      CurrentTraverse = SelectedTraverse;
      Configuration.CurrentTraverseId = CurrentTraverse.Id;
      FrontendTraverseCalculator instance = FrontendTraverseCalculator.GetInstance(Environment.ScanStore, CurrentTraverse);
      instance.CalculateTraverseResults();
      CurrentTraverse.Close();
      ScanStore.Update(CurrentTraverse);
      TraverseResultsVM viewModel = new TraverseResultsVM(Context, CurrentTraverse.Id);
      PanelStack.Push(viewModel, () => OnTraverseResultsPopped(viewModel));
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void OnTraverseSaved(EditTraverseVM vm)
    {
      if (!vm.TraverseSaved)
        return;
      UpdateTraverseList();
      // First throws if the reloaded list has no traverse with the saved id.
      SelectedTraverse = Traverses.First((traverse => traverse.Id == vm.Traverse.Id));
    }
  }
}
