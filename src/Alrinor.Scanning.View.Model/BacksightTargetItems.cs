namespace Alrinor.Scanning.View.Model
{
  using System;
  using System.Collections;
  using System.Collections.Generic;
  using System.Collections.ObjectModel;
  using System.Linq;
  using Alrinor.Scanning.Data;

  /// <summary>Backsight Target Items</summary>
  public class BacksightTargetItems : ObservableCollection<BacksightTargetItem>
  {
    private readonly IScanStore _scanStore;

    #region IBacksightTargetItems

    /// <summary>The default constructor.</summary>
    /// <param name="scanStore">the scanStore to use</param>
    public BacksightTargetItems(IScanStore scanStore)
    {
      _scanStore = scanStore;
    }

    /// <summary>Initializes a new instance of the <see cref="BacksightTargetItems"/> class.</summary>
    /// <param name="targetList">The targetList.</param>
    /// <param name="scanStore">The scanStore.</param>
    public BacksightTargetItems(BacksightTargetItems targetList, IScanStore scanStore)
      : base(targetList)
    {
      _scanStore = scanStore;
    }

    /// <summary>Creates the backsight target items from TargetScanListItems.</summary>
    /// <param name="definedTargetScans">The defined target scans.</param>
    /// <param name="scanStore">The scan store.</param>
    public BacksightTargetItems(ObservableCollection<TargetScanListItem> definedTargetScans, IScanStore scanStore)
        : base(definedTargetScans.OfType<BacksightTargetItem>())
    {
      _scanStore = scanStore;
    }
    #endregion IBacksightTargetItems
    #region SetNewTargetScans

    /// <summary>Sets the new target scans.</summary>
    /// <param name="newVals">The new vals.</param>
    public void SetNewTargetScans(IEnumerable<BacksightTargetItem> newVals)
    {
      BacksightTargetItem[] oldTargets = this.ToArray(); 

      foreach (var item in oldTargets)
      {
        Remove(item);
      }

      foreach (var item in newVals)
      {
        if (item.ControlPoint == null)
        {
          var v = oldTargets.SingleOrDefault(e => e.PickId == item.PickId);
          item.ControlPoint = v != null ? v.ControlPoint : null;
        }

        Add(item);
      }
    }
    #endregion
    #region ScanData

    /// <summary>Are the backsight already set?</summary>
    /// <param name="e">the e</param>
    /// <returns>true or false</returns>
    internal bool ContainsScan(TargetScan e)
    {
      var pickId = e.Id;
      return this.Any(x => x.Value.Id == pickId);
    }

    /// <summary>Unscans the target scan.</summary>
    /// <param name="e">The target scan.</param>
    /// <returns>True or false.</returns>
    internal bool UnScan(TargetScan e)
    {
      var backsightTarget = this.SingleOrDefault(x => x.Value.Id == e.Id);
      if (backsightTarget != null)
      {
        if (_scanStore != null)
        {
          backsightTarget.UnScan(_scanStore);
        }

        return Remove(backsightTarget);
      }

      return false;
    }
    #endregion
    #region RemoveItem

    /// <summary>Removes the item at the specified index of the collection.</summary>
    /// <param name="index">The zero-based index of the element to remove.</param>
    protected override void RemoveItem(int index)
    {
      var b = this[index];
      if (b != null)
      {
        b.UnScan(_scanStore);
      }

      base.RemoveItem(index);
    }
    #endregion

    #region SetFoundData

    /// <summary>Sets the target scan result and name based on its ID.</summary>
    /// <param name="id">The asynchronous instance ID.</param>
    /// <param name="newTargetScanResult">The new target scan result.</param>
    /// <param name="foundName">Name of the found.</param>
    public void SetFoundData(Guid id, TargetScanResult newTargetScanResult, string foundName)
    {
      var singleScan = this.Single(e => e.ScannedId == id);
      singleScan.SetScaned = newTargetScanResult;
      singleScan.Name = foundName;
    }
    #endregion SetFoundData

    #region Backsight Target Collection
    private IEnumerable<BacksightTargetItem> AllScannedItems()
    {
      return this.Where(e => e.Result != null);
    }

    /// <summary>Get all Backsights.</summary>
    /// <returns>An IEnumerable of measured Target items.</returns>
    public IEnumerable<TargetScanResult> AllScanned()
    {
      return AllScannedItems().Select(e => e.Result);
    }

    /// <summary>Gets the target scans that are not yet measured.</summary>
    /// <returns>An IEnumerable of non-measured target scans.</returns>
    public IEnumerable<TargetScan> LeftTargetScan()
    {
      return LeftTargetSelectedScan().Select(e => e.Value);
    }

    /// <summary>Gets remaining Backsight items that are not yet measured.</summary>
    /// <returns>An IEnumerable of non-measured Target items.</returns>
    public IEnumerable<BacksightTargetItem> LeftTargetSelectedScan()
    {
      return this.Where(e => e.Result == null);
    }

    /// <summary>Target Scan Result</summary>
    /// <param name="resultId">resultId.</param>
    /// <returns>Target scan results.</returns>
    public TargetScanResult TargetScanResult(Guid resultId)
    {
      return this.Where(e => e.Result != null && e.Result.Id == resultId).
        Select(e => e.Result).Single();
    }
    #endregion
    #region BacksightDefinitions

    /// <summary>Gets the exisitng backsights.</summary>
    /// <value>The exisitng backsights.</value>
    public IList<BacksightDefinition> BacksightDefinitions
    {
      get { return AllScannedItems().Select(e => e.BacksightDefinition).ToArray(); }
    }
    #endregion
    #region HideAllNames

    /// <summary>Hides all names.</summary>
    /// <param name="hide">if set to <c>true</c> [hide].</param>
    public void HideAllNames(bool hide = true)
    {
      foreach (var backsighttarget in this)
      {
        backsighttarget.HideName = hide;
      }
    }

    /// <summary>Gets the single scan.</summary>
    /// <param name="targetScan">The target scan.</param>
    /// <returns>The scanned values</returns>
    public BacksightTargetItem GetSingelScan(TargetScan targetScan)
    {
      BacksightTargetItem backsightTargetItem = 
        this.SingleOrDefault(e => ReferenceEquals(e.Value, targetScan));

      if (backsightTargetItem == null)
      {
        backsightTargetItem = this.SingleOrDefault(e => e.Value.Id == targetScan.Id);
      }

      return backsightTargetItem;
    }
    #endregion

    #region BackToHidden

    /// <summary>Returns all to hidden.</summary>
    public void BackToHidden()
    {
      var ListOfBackTargetItem = this.ToList();
      ListOfBackTargetItem.ForEach(e => e.BackToHidden());
    }
    #endregion

    /// <summary>Removes all.</summary>
    public void RemoveAll()
    {
      for (int idx = Count - 1; idx >= 0; idx--)
      {
        RemoveItem(idx);
      }
    }
  }
}
