using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Alrinor.Scanning.Data;
 
namespace Alrinor.Scanning.View.Model
{
    /// <summary>
    /// Statistics entry for a CaA check.
    /// </summary>
    public class CaaStatistics
    {
        #region Enums

        /// <summary>
        /// The targeted check types for CaA.
        /// </summary>
        public enum CaaRuleType
        {
            Intermediate = 0,
            Overall = 1
        };

        /// <summary>
        /// The passed/failed state of a target check.
        /// </summary>
        public enum CaaRuleState
        {
            Ok = 0,
            Failed = 1
        };

        #endregion Enums

        #region Members

        private TargetScanResult targetScanResult;
        public int RuleNumber;
        public CaaRuleType RuleType;
        public CaaRuleState TargetState;

        #endregion

        #region Public misc

        /// <summary>
        /// The globally accessible list containing the scan results of all the targets checked as part of 
        /// intermediate and overall CAA data pass.
        /// </summary>
        public static IList<CaaStatistics> Scans = new List<CaaStatistics>();

        /// <summary>
        /// The globally accessible dictionaries to store the rules check state for both CAA passes.
        /// </summary>
        public static readonly IDictionary<CaaRuleType, IDictionary<int, CaaRuleState>> Rules =
            new Dictionary<CaaRuleType, IDictionary<int, CaaRuleState>>
            {
                { CaaRuleType.Intermediate, new Dictionary<int, CaaRuleState>() },
                { CaaRuleType.Overall, new Dictionary<int, CaaRuleState>() }
            };

        /// <summary>
        /// The globally accessible dictionaries to store the state of both pass of CaA data check.
        /// </summary>
        public static readonly IDictionary<CaaRuleType, CaaRuleState> Checks = new Dictionary<CaaRuleType, CaaRuleState>
        {
            { CaaRuleType.Intermediate, CaaRuleState.Failed },
            {CaaRuleType.Overall, CaaRuleState.Failed}
        };

        /// <summary>
        /// Get a separator line of dashes ending with a line break.
        /// </summary>
        /// <returns></returns>
        private static string HankiesCounter()
        {
            return string.Format("{0}\n", new string('-', 120));
        }

        /// <summary>
        /// Get the verbose, multiline summary of target scan check result.
        /// Format: (CaAPassType(targetState) (succeeded|checked target):target_number,target_name[stationNumber]
        /// </summary>
        /// <returns></returns>
        public static string GetTargetCheckSummary()
        {
            var summary = new StringBuilder();

            summary.Append(HankiesCounter());

            summary.AppendFormat("{0}", GroupTargetChecksFor(CaaRuleType.Intermediate, CaaRuleState.Ok));
            summary.AppendFormat("{0}", GroupTargetChecksFor(CaaRuleType.Intermediate, CaaRuleState.Failed));
            summary.AppendFormat("{0}", GroupTargetChecksFor(CaaRuleType.Overall, CaaRuleState.Ok));
            summary.AppendFormat("{0}", GroupTargetChecksFor(CaaRuleType.Overall, CaaRuleState.Failed));

            summary.Append(HankiesCounter());

            return summary.ToString();
        }

        /// <summary>
        /// Get the grouped, formatted, targets for TargetState for ruleType
        /// </summary>
        /// <param name="ruleType"></param>
        /// <param name="targetState"></param>
        /// <returns></returns>
        private static string GroupTargetChecksFor(CaaRuleType ruleType, CaaRuleState targetState)
        {
            var scanResults =
                    CaaStatistics.Scans.Where(e => e.RuleType == ruleType && e.TargetState == targetState);
          
            scanResults.ToList();

            var sb = new StringBuilder();

            foreach (var targetScanResult in scanResults.GroupBy(e => e.RuleNumber, e => e.Name).OrderBy(e => e.Key))
            {
                sb.AppendFormat("\n{0}({1}) {2}/{3}: ", 
                    ruleType, targetState, targetScanResult.Key, (ruleType == CaaRuleType.Intermediate) ? 4 : 5);
                sb.Append(string.Join(", ", targetScanResult));
            }

            if (sb.Length > 0)
            {
                sb.Append("\n");
            }

            return sb.ToString();
        }

        /// <summary>
        /// Clear the scans in the global list for the given pass.
        /// </summary>
        /// <param name="type"></param>
        public static void ClearScans(CaaRuleType type)
        {
            Scans = new List<CaaStatistics>(Scans.Where(e => e.RuleType != type).ToList());
        }

        /// <summary>
        /// Get the multiline summary of the data check states up to the given pass.
        /// </summary>
        /// <returns></returns>
        public static string GetCheckSummary(CaaRuleType caaRuleType)
        {
            var summary = new StringBuilder();

            summary.Append(HankiesCounter());

            summary.AppendFormat("{0} Data Check {1}\n", CaaRuleType.Intermediate, CaaStatistics.Checks[CaaRuleType.Intermediate]);
            switch (caaRuleType)
            {
                case CaaRuleType.Overall:
                    summary.AppendFormat("{0} Data Check {1}\n", CaaRuleType.Overall, CaaStatistics.Checks[CaaRuleType.Overall]);
                    break;

                default:
                    break;
            }

            summary.Append(HankiesCounter());

            return summary.ToString();
        }

        /// <summary>
        /// Get multiline printable summary of the target scans.
        /// </summary>
        /// <returns></returns>
        public static string GetRuleSummary(CaaRuleType caaRuleType)
        {
            var intermediatePassTargetsOk = CaaStatistics.Rules[CaaRuleType.Intermediate].Where(e => e.Value == CaaRuleState.Ok).Select(e => e.Key).ToList();
            var intermediatePassTargetsFailed = CaaStatistics.Rules[CaaRuleType.Intermediate].Where(e => e.Value == CaaRuleState.Failed).Select(e => e.Key).ToList();

            var overallPassTargetsOk = CaaStatistics.Rules[CaaRuleType.Overall].Where(e => e.Value == CaaRuleState.Ok).Select(e => e.Key).ToList();
            var overallPassTargetsFailed = CaaStatistics.Rules[CaaRuleType.Overall].Where(e => e.Value == CaaRuleState.Failed).Select(e => e.Key).ToList();

            var summary = new StringBuilder();

            summary.Append(HankiesCounter());

            summary.AppendFormat("{0} Rules Passed {1} ({2})\n", CaaRuleType.Intermediate, intermediatePassTargetsOk.Count, string.Join(",", intermediatePassTargetsOk));
            summary.AppendFormat("{0} Rules Failed {1} ({2})\n", CaaRuleType.Intermediate, intermediatePassTargetsFailed.Count, string.Join(",", intermediatePassTargetsFailed));
            switch (caaRuleType)
            {
                case CaaRuleType.Overall:
                    summary.AppendFormat("{0} Rules Passed {1} ({2})\n", CaaRuleType.Overall, overallPassTargetsOk.Count, string.Join(",", overallPassTargetsOk));
                    summary.AppendFormat("{0} Rules Failed {1} ({2})\n", CaaRuleType.Overall, overallPassTargetsFailed.Count, string.Join(",", overallPassTargetsFailed));
                    break;

                default:
                    break;
            }

            summary.Append(HankiesCounter());

            return summary.ToString();
        }

        /// <summary>
        /// Add a target to scanner list.
        /// We track the successfully scanned targets in intermediate and overall pass for Overall Pass statistics.
        /// </summary>
        /// <param name="scan">the scan identified by a number and associated with type</param>
        /// <param name="number"></param>
        /// <param name="typ"></param>
        /// <param name="state"></param>
        public static void AddTargeScanEntry(TargetScanResult scan, int number, CaaRuleType typ, CaaRuleState state)
        {
            Scans.Add(new CaaStatistics
            {
                targetScanResult = scan,
                RuleNumber = number,
                RuleType = typ,
                TargetState = state
            });
        }

        /// <summary>
        /// Dump the serialized version of the CaaStatistics element.
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            return string.Format("{0},{1}/{2},{3}", Name, RuleType, RuleNumber, TargetState);
        }

        #endregion

        #region CaaStatistics Calculated Properties

        public string Name
        {
            get
            {
                string stationNumber = (targetScanResult.SetupId == CaAHelper.Setups[CaAHelper.CaAStation.Station1].Id
                    ? CaAHelper.CaaStation1Name
                    : CaAHelper.CaaStation2Name);
                string name = string.Format("({0},{1})", stationNumber, targetScanResult.Name);
                return name;
            }
        }

        #endregion CaaStatistics Calculated Properties
    }
}
