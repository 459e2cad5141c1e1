/*
 * Runs the target scan batches of Check & Adjust and builds the target lists that go to its
 * calculation. StartTargetScanBatch either starts a new run for a state or counts one more
 * automatic redo of the current state. It then hands the batch's activity group to a preview scan,
 * and OnScanPreviewCompleted continues once that scan ends. StartCalculation picks target lists by
 * state and check flags, wraps them in a CaACalculation activity, runs it and pushes a wait panel.
 * The getters read the TargetScanResult lists of ScanBatches, or _targetResultsVM's results while
 * that view model is set, and order them by NamingDigit.
 */
namespace Alrinor.Scanning.View.Model
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Linq;
    using System.Runtime.CompilerServices;
    using Alrinor.Scanning.Control;
    using Alrinor.Scanning.Data;

    public sealed partial class CaATargetDefinitionVM : CaAPageableViewModelBase
    {
        /// <summary>
        /// Returns false, without scanning, when an automatic redo would be the third one. By then
        /// the state is already set and AutoRedos already incremented, while the activities are
        /// left as they were.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool StartTargetScanBatch(CaAState state, CaAScanBatch batch = null)
        {
            try
            {
                // This is compared before SetCaAState, because afterwards the two states would
                // always be equal.
                var isRedo = state == CaACurrState;
                SetCaAState(state);
                if (isRedo)
                {
                    // AutoRedos starts at 0 after ResetScanAttempts(0). The first and second redo
                    // raise it to 1 and 2 and scan. The third raises it to 3 and is refused.
                    CurrentScanBatch.AutoRedos += 1;
                    if (CurrentScanBatch.AutoRedos >= 3)
                    {
                        return false;
                    }
                    ViewModelBase.Tracer.TraceInformation("'Batch Target Scan': Redo {0} 'Target Scans': {1}", new object[] { CurrentScanBatch.Activities.Members.Count(m => m.Active), string.Join(",", from m in CurrentScanBatch.Activities.Members where m.Active select m.GetType().Name) });
                }
                else
                {
                    // A new run takes the given batch, or the current definition when there is
                    // none. Attempts and the redo count then start again from 0.
                    if (batch != null) CurrentScanBatch.Import(batch);
                    else UpdateCurrentTargetScanDef();
                    ResetScanAttempts(0);
                }
                // A fresh run builds a group named after the state from the target scan
                // definitions. A redo keeps only the active members, so only the targets still to
                // be measured are scanned again.
                if (CurrentScanBatch.Activities == null)
                {
                    CurrentScanBatch.Activities = new ActivityGroup(Convert.ToString(CaACurrState), CurrentScanBatch.TargetScanDefinition);
                }
                else
                {
                    // The inactive activities are collected into a list first, so Remove does not
                    // run while Members is being enumerated.
                    foreach (var activity in (from m in CurrentScanBatch.Activities.Members where !m.Active select m.Activity).ToList())
                    {
                        CurrentScanBatch.Activities.Remove(activity);
                    }
                }
                // Every run starts with each target's station 2 affiliation undetermined and no
                // results from an earlier run.
                CurrentScanBatch.TargetScanDefinition.ForEach(t => { t.StationTwo = StationTwoAffiliation.Undetermined; });
                CurrentScanBatch.TargetScanResult.Clear();
                var scanWork = new DoScanWork(this);
                // When the preview scan is done, OnScanPreviewCompleted is called, which goes on
                // to PressButtonToNext.
                scanWork.UseScanPreview(CurrentScanBatch.Activities, OnScanPreviewCompleted);
                return true;
            }
            catch (Exception ex)
            {
                // The exception is traced and then rethrown, so the caller still sees it.
                ViewModelBase.TraceException(ex);
                throw;
            }
        }
        /// <summary>
        /// Exceptions are traced and swallowed here. Each definition's Attempt and the batch's
        /// AutoRedos are set to the same value.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ResetScanAttempts(int attempt)
        {
            try
            {
                CurrentScanBatch.TargetScanDefinition.ForEach(k => k.Attempt = attempt);
                CurrentScanBatch.AutoRedos = attempt;
            }
            catch (Exception ex)
            {
                ViewModelBase.TraceException(ex);
            }
        }
        /// <summary>
        /// The two station 1 states and the station 2 states each get their own title. Evaluate and
        /// SaveResults leave the title as it is. Any other state throws, the catch below traces it,
        /// and the title stays unchanged.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void UpdateTitle(CaAState state)
        {
            try
            {
                switch (state)
                {
                    case CaAState.S1SelectTargets:
                    case CaAState.S1ScanningTargets:
                    case CaAState.S1RescanningHeTargets:
                        Title = StringTable.Translate("Define Targets on Station 1@TitleBar");
                        break;
                    case CaAState.S2ScanningResectionTargets:
                    case CaAState.S2ScanningRemainingTargets:
                        Title = StringTable.Translate("Define Targets on Station 2@TitleBar");
                        break;
                    case CaAState.Evaluate:
                    case CaAState.SaveResults:
                        break;
                    default:
                        throw new NotImplementedException();
                }
            }
            catch (Exception ex)
            {
                ViewModelBase.TraceException(ex);
            }
        }
        /// <summary>
        /// On S1RescanningHeTargets, only station 1's results are used. On
        /// S2ScanningRemainingTargets, the resection lists are used if the overall check succeeded,
        /// otherwise station 1's results. Any other state throws, which ends in the error box and a
        /// return to the main menu.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void StartCalculation()
        {
            try
            {
                IList<IList<CaATargetScanResult>> targets;
                switch (CaACurrState)
                {
                    case CaAState.S1RescanningHeTargets:
                        targets = GetStationOneTargetLists();
                        break;
                    case CaAState.S2ScanningRemainingTargets:
                        targets = overallCheckSucceeded ? GetResectionTargetLists() : GetStationOneTargetLists();
                        break;
                    case CaAState.S2ScanningResectionTargets:
                    default:
                        throw new NotImplementedException();
                }
                ViewModelBase.Tracer.TraceInformation("==>  SENDIG THIS TARGETS TO CaACalculation: {0}", IEnumerableIListToString(targets));
                var calculation = new CaACalculation
                {
                    Targets = targets,
                    StationTwoSetup = stationTwoSetup,
                    IntermediateCheckSucceeded = intermediateCheckSucceeded,
                    OverallCheckSucceeded = overallCheckSucceeded
                };
                ViewModelBase.Tracer.TraceInformation(calculation.ToString());
                // The state becomes Evaluate before Activities is assigned.
                // GetCaATargetScanResultsForReport later looks for the calculation in
                // ScanBatches[CaAState.Evaluate].Activities.
                SetCaAState(CaAState.Evaluate);
                CurrentScanBatch.Activities = new ActivityGroup("caa calculation", new Activity[] { calculation });
                ScanControl.Run(CurrentScanBatch.Activities, Environment.ScanStoreConnection, null);
                // PressButtonBackToMainMenu runs as the continuation of the wait panel and reads
                // the calculation result.
                PanelStack.Push(new CaAWaitForTaskVM(Context, CaACurrState, CurrentScanBatch.Activities, null), PressButtonBackToMainMenu);
            }
            catch (Exception ex)
            {
                ViewModelBase.Tracer.TraceException(ex);
                MessageBoxOk("Error", "Check & Adjust calculator has thrown an exception.", MessageBoxImage.Error, BackToMainMenu);
            }
        }
        /// <summary>
        /// Exceptions are traced and swallowed. PrepareTargetScans calls this before each station 1
        /// round, so no earlier setups or check outcomes carry over.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ResetCalculationResults()
        {
            try
            {
                stationOneSetup = null;
                stationTwoSetup = null;
                intermediateCheckSucceeded = false;
                overallCheckSucceeded = false;
            }
            catch (Exception ex)
            {
                ViewModelBase.TraceException(ex);
            }
        }
        /// <summary>
        /// Returns two lists: station 1 first, station 2 second. Candidates have no TargetLocation,
        /// are successful and have a non-empty Id. Station 1 keeps only targets whose Target.Id
        /// also appears on station 2. For example, station 2 with A, B, C and station 1 with A, C,
        /// D give station 1 A, C and station 2 A, B, C.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private IList<IList<CaATargetScanResult>> GetResectionTargetLists()
        {
            try
            {
                var stationOneResults = ScanBatches[CaAState.S1RescanningHeTargets].TargetScanResult;
                // While the results view model is set, its possibly edited results are used
                // instead of the station 2 batch.
                var stationTwoResults = _targetResultsVM != null ? _targetResultsVM.Results.Select(j => j.CaaTargetScanResult).ToList() : ScanBatches[CaAState.S2ScanningRemainingTargets].TargetScanResult;
                var stationOneCandidates = stationOneResults.Where(j => j.TargetLocation == null && j.Success && j.Id != Guid.Empty);
                var stationTwoCandidates = stationTwoResults.Where(j => j.TargetLocation == null && j.Success && j.Id != Guid.Empty);
                var stationTwoTargets = (from r in stationTwoCandidates orderby r.NamingDigit, r.Name select r).ToList();
                var stationOneTargets = (from r in stationOneCandidates where stationTwoTargets.Any(l => l.Target.Id == r.Target.Id) orderby r.NamingDigit select r).ToList();
                var lists = new List<IList<CaATargetScanResult>>();
                lists.Add(stationOneTargets);
                lists.Add(stationTwoTargets);
                return lists;
            }
            catch (Exception ex)
            {
                ViewModelBase.TraceException(ex);
                throw;
            }
        }
        /// <summary>
        /// Returns a single list holding the station 1 results without a TargetLocation, ordered by
        /// NamingDigit and then Name.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private IList<IList<CaATargetScanResult>> GetUnlocatedStationOneTargetLists()
        {
            try
            {
                var targets = (from r in ScanBatches[CaAState.S1RescanningHeTargets].TargetScanResult where r.TargetLocation == null orderby r.NamingDigit, r.Name select r).ToList();
                var lists = new List<IList<CaATargetScanResult>> { targets };
                return lists;
            }
            catch (Exception ex)
            {
                ViewModelBase.TraceException(ex);
                throw;
            }
        }
        /// <summary>
        /// Flattens the resection lists into one, with the station 1 entries ahead of the station 2
        /// entries.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private IList<CaATargetScanResult> GetResectionTargets()
        {
            try
            {
                var lists = GetResectionTargetLists();
                var targets = new List<CaATargetScanResult>(lists.First());
                targets.AddRange(lists.Last());
                return targets;
            }
            catch (Exception ex)
            {
                ViewModelBase.TraceException(ex);
                throw;
            }
        }
        /// <summary>
        /// While the results view model is set, its results are returned unfiltered. Otherwise the
        /// station 1 results without a TargetLocation are returned, ordered by NamingDigit only.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private IList<CaATargetScanResult> GetCurrentTargetResults()
        {
            try
            {
                var results = _targetResultsVM != null ?
                        _targetResultsVM.Results.Select(j => j.CaaTargetScanResult).ToList() :
                        (from r in ScanBatches[CaAState.S1RescanningHeTargets].TargetScanResult where r.TargetLocation == null orderby r.NamingDigit select r).ToList();
                return results;
            }
            catch (Exception ex)
            {
                ViewModelBase.TraceException(ex);
                throw;
            }
        }
        /// <summary>
        /// Copies every station 1 result, unfiltered and in stored order, as the only list.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private IList<IList<CaATargetScanResult>> GetStationOneTargetLists()
        {
            try
            {
                var lists = new List<IList<CaATargetScanResult>>();
                lists.Add((ScanBatches[CaAState.S1RescanningHeTargets].TargetScanResult).ToList());
                return lists;
            }
            catch (Exception ex)
            {
                ViewModelBase.TraceException(ex);
                throw;
            }
        }
        /// <summary>
        /// Keeps only the last run's results whose key is the Id of an active member's activity and
        /// whose value is a CaATargetScanResult. Results of targets already done are skipped this
        /// way. With no results, activities or members, it returns an empty dictionary.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private Dictionary<Guid, Alrinor.Scanning.Data.Result> GetActiveLastResults()
        {
            try
            {
                var lastResults = ScanControl.GetLastResults();
                ViewModelBase.Tracer.TraceInformation(string.Format("GetLastResults...{0}", lastResults == null ? string.Empty : string.Join<Alrinor.Scanning.Data.Result>(",", lastResults.Values)));
                Dictionary<Guid, Alrinor.Scanning.Data.Result> activeResults = lastResults == null || CurrentScanBatch.Activities == null || CurrentScanBatch.Activities.Members == null ?
                    new Dictionary<Guid, Alrinor.Scanning.Data.Result>() :
                    lastResults.Where(k => CurrentScanBatch.Activities.Members.Any(l => l.Activity.Id == k.Key && l.Active) && k.Value is CaATargetScanResult)
                        .ToDictionary(k => k.Key, k => k.Value);
                return activeResults;
            }
            catch (Exception ex)
            {
                ViewModelBase.TraceException(ex);
                throw;
            }
        }
        /// <summary>
        /// Returns the active results of the last run as a list ordered by NamingDigit.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private IEnumerable<CaATargetScanResult> GetLastTargetScanResults()
        {
            try
            {
                var lastResults = GetActiveLastResults();
                var ordered = lastResults == null ? null : lastResults.Values.OfType<CaATargetScanResult>().OrderBy(k => k.NamingDigit);
                return ordered == null ? new List<CaATargetScanResult>() : (ordered.ToList());
            }
            catch (Exception ex)
            {
                ViewModelBase.TraceException(ex);
                throw;
            }
        }
        /// <summary>
        /// Computes the straight three-dimensional distance from the differences in easting,
        /// northing and height. For example, differences of 3, 4 and 0 give 5.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private double GetDistanceToStation(Point point, Coordinate station)
        {
            try
            {
                var distance = Math.Sqrt(Math.Pow(point.Easting - station.Easting, 2) + Math.Pow(point.Northing - station.Northing, 2) + Math.Pow(point.Height - station.Height, 2));
                Trace.TraceInformation("GetDistanceToStation({0},{1}) => {2}", point, station, distance);
                return distance;
            }
            catch (Exception ex)
            {
                ViewModelBase.TraceException(ex);
                throw;
            }
        }
    }
}
