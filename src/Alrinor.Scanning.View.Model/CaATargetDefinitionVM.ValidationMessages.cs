/*
 * Holds the user-facing texts of the target definition on both stations, translated once into
 * static read-only lists, together with a few workflow steps. The message lists are indexed by
 * position: each criterion's text sits at its number minus one. ShowIntermediateDataCheckResult
 * joins dialog entry 1, the failed criteria and entry 2, and uses entry 0 as the caption. Activate
 * starts station 2: it records the current setup for Station 2 and plans rescans of the station 1
 * targets the resection did not cover.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Alrinor.Scanning.Data;

namespace Alrinor.Scanning.View.Model
{
    public sealed partial class CaATargetDefinitionVM : CaAPageableViewModelBase
    {
        #region Fields...

        private static readonly string cAdditionalExpectedUnconsideredResults = StringTable.Translate("{0} target(s) in high elevation have been identified and scanned twice in order to increase the reliability of the check.");

        /// <summary>
        /// These are the single-station criteria. Entry 0 takes three arguments (the limit, the
        /// target name and its distance). Entries 1 to 4 each take one count.
        /// </summary>
        private static readonly IList<string> cValidationMessages = new List<string>
        {
            StringTable.Translate("Criterion 1/5: No target must be closer than {0}m to the station, but for target {1} the distance is {2}m."),
            StringTable.Translate("Criterion 2/5: There has to be one target in a distance of max. 6.66m to the station near horizon. {0} targets apply to this criterion."),
            StringTable.Translate("Criterion 3/5: There has to be at least one target in a distance of at least 20m from the station near horizon. {0} targets apply to this criterion."),
            StringTable.Translate("Criterion 4/5: There has to be at least one target in an elevation angle of at least 20 deg. {0} targets apply to this criterion."),
            StringTable.Translate("Criterion 5/5: At least 5 different targets are necessary for a complete angular parameter check. {0} targets are currently available")
        };

        /// <summary>
        /// These are the two-station criteria. Entry 0 takes four arguments, one distance per
        /// station. Entries 1 to 3 take one count, and entry 4 takes none.
        /// </summary>
        private static readonly IList<string> cValidationMessagesHE = new List<string>()
        {
           StringTable.Translate("Criterion 1/5: No target must be closer than {0}m to the station. For target {1} the distance to Station 1 is {2}m and the distance to Station 2 is {3}m."),
           StringTable.Translate("Criterion 2/5: There has to be one target behind and close to each station near horizon. {0} targets apply to this criterion."),
           StringTable.Translate("Criterion 3/5: There has to be one target in a distance of at least ds from both stations near horizon, where ds is the distance between both stations. {0} targets apply to this criterion."),
           StringTable.Translate("Criterion 4/5: There has to be at least one target in an height of at least 18m above one station in an elevation angle of at least 73 deg. {0} targets apply to this criterion."),
           StringTable.Translate("Criterion 5/5: The distance ds between both stations has to be at least 20m.")
        };

        /// <summary>
        /// Entry 1 ends with two line breaks and entry 2 starts with two, so the criteria appended
        /// between them stand apart as their own block.
        /// </summary>
        private static readonly IList<string> cDialogMessages = new List<string>
        {
            StringTable.Translate("Unsuitable Measurement\nConfiguration"),
            StringTable.Translate("For a thoroughly parameter check the measurement configuration misses the following criteria:") + "\n\n",
            "\n\n" + StringTable.Translate("Do you want to improve the measurement configuration and add more targets?")
        };

        /// <summary>
        /// This uses the same caption and introduction, but closes with a note that only part of
        /// the parameters can be checked, instead of a question.
        /// </summary>
        private static readonly IList<string> cDialogMessages2 = new List<string>
        {
            StringTable.Translate("Unsuitable Measurement\nConfiguration"),
            StringTable.Translate("For a thoroughly parameter check the measurement configuration misses the following criteria:") + "\n\n",
            "\n\n" + StringTable.Translate("Only a subset of the system parameters can be checked.")
        };

        #endregion

        #region Methods...

        private void Activate()
        {
            // Set current setup as station setup.
            StationSetups[CaAHelper.CaAStation.Station2] = Environment.ScanControl.GetCurrentSetup();

            // The resection results are merged into the batch and backed up. CollectScanResults
            // later adds these results from LastBackup for targets that a run did not scan again.
            DefineSecondRoundScans(CurrentScanBatch.TargetScanResult);

            // Determine target scans for rescanning.
            var lTargetScansAndResultsSecondRound = ScanBatches[CaAState.S1RescanningHeTargets].TargetScanResult
                .Where(targetScanResult => (null != targetScanResult.Center))
                .Where(targetScanResult => !ScanBatches[CaAState.S2ScanningResectionTargets].TargetScanResult.Any(resectionResult => (resectionResult.Name == targetScanResult.Name)))
                .Select(targetScanResult =>
                {
                    // The target type follows the fiber laser feature, as in InitCaA. The features
                    // are queried again for each target.
                    var lTargetType = ScanControl.GetFeatures().HasFiberLaser ? TargetType.BWTarget4Inch : TargetType.BlackWhite;
                    // Each rescan reuses the station 1 activity id and target name, with the
                    // measured center as the expected position.
                    return new CaATargetScan(targetScanResult.ActivityId, new Target(targetScanResult.Name, lTargetType.Name, lTargetType.FitType, lTargetType.Diameter, 0, 0),
                        Vector.FromEastingNorthingHeight(targetScanResult.Center.Easting, targetScanResult.Center.Northing, targetScanResult.Center.Height));
                });

            // The query above is evaluated only here, so the resection results are compared by
            // name as they stand at this moment.
            ScanBatches[CaAState.S2ScanningRemainingTargets].TargetScanDefinition = new List<CaATargetScan>(lTargetScansAndResultsSecondRound);
            // Unless the current state already is S2ScanningRemainingTargets, StartTargetScanBatch
            // treats this as a new run and imports this batch.
            StartScanning(CaAState.S2ScanningRemainingTargets, ScanBatches[CaAState.S2ScanningRemainingTargets]);
        }

        private void ShowTargetResults()
        {
            PanelStack.Push(_targetResultsVM);
        }

        /// <summary>
        /// True when some stored result whose converted Target.Id equals the current target type's
        /// name has a center named like the point.
        /// </summary>
        private bool ValidateTarget(Point point)
        {
            return ResultsInScanStore.Any(resultInStore => ((Target.ConvertStandardIdentificationToStandardType(resultInStore.Target.Id) == TargetType.Name) && (null != resultInStore.Center) && (point.Name == resultInStore.Center.Name)));
        }

        /// <summary>
        /// Each list item pairs the current Configuration with the target scan.
        /// </summary>
        private CaATargetScanListItem CreateListViewItemForCaATargetScan(CaATargetScan v)
        {
            return new CaATargetScanListItem(Configuration, v);
        }

        #endregion
    }
}
