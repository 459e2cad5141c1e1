/*
 * Keeps one batch of check and adjust target scans: the scan definitions, their results, an
 * activity group and a stack of snapshots for going back. Backup pushes a shallow snapshot, Undo
 * restores the newest one, and RestoreBestTargets searches the snapshots for results with a lower
 * two-face deviation for targets not located and swaps them in together with their definitions.
 * The merge methods treat a definition's Target.Id and a result's Name as the same key. Most
 * methods that change the lists end with Sort, keeping definitions ordered by Target.Id and
 * results by Name.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using System.ServiceModel;
using System.Text;
using Alrinor.Scanning.Data;
using Alrinor.Scanning.View.Infrastructure;

#pragma warning disable 612, 618

namespace Alrinor.Scanning.View.Model {
    public sealed partial class CaATargetDefinitionVM : CaAPageableViewModelBase {

        public partial class CaAScanBatch {
            /// <summary>
            /// Set only by Backup; on the next Backup it becomes Previous. LastBackup reads the
            /// stack, not this field.
            /// </summary>
            private CaAScanBatch lastBackup;
            /// <summary>
            /// Snapshots with the newest on top; each snapshot also holds a copy of the stack as it
            /// was when it was taken.
            /// </summary>
            private Stack<CaAScanBatch> backups;
            private List<CaATargetScan> targetScanDefinition;
            private IList<CaATargetScanResult> targetScanResult;
            private ActivityGroup activities;
            private CaAState state;
            private int autoRedos;
            private CaAScanBatch previous;

            
            [System.Diagnostics.DebuggerNonUserCode]
            public CaAScanBatch(CaAState state) {
                // Init creates empty lists and an empty snapshot stack; Activities and Previous
                // start as null.
                this.Init();
                this.State = state;
            }

            public List<CaATargetScan> TargetScanDefinition {
                [System.Diagnostics.DebuggerNonUserCode]
                get { return this.targetScanDefinition; }
                [System.Diagnostics.DebuggerNonUserCode]
                set { this.targetScanDefinition = value; }
            }

            public IList<CaATargetScanResult> TargetScanResult {
                [System.Diagnostics.DebuggerNonUserCode]
                get { return this.targetScanResult; }
                [System.Diagnostics.DebuggerNonUserCode]
                set { this.targetScanResult = value; }
            }

            public ActivityGroup Activities {
                [System.Diagnostics.DebuggerNonUserCode]
                get { return this.activities; }
                [System.Diagnostics.DebuggerNonUserCode]
                set { this.activities = value; }
            }

            private CaAState State {
                [System.Diagnostics.DebuggerNonUserCode]
                get { return this.state; }
                [System.Diagnostics.DebuggerNonUserCode]
                set { this.state = value; }
            }

            public int AutoRedos {
                [System.Diagnostics.DebuggerNonUserCode]
                get { return this.autoRedos; }
                [System.Diagnostics.DebuggerNonUserCode]
                set { this.autoRedos = value; }
            }

            public CaAScanBatch LastBackup {
              [System.Diagnostics.DebuggerNonUserCode]
                get { return this.backups.Count > 0 ? this.backups.Peek() : default(CaAScanBatch); }
            }

            public CaAScanBatch Previous {
                [System.Diagnostics.DebuggerNonUserCode]
                get { return this.previous; }
                [System.Diagnostics.DebuggerNonUserCode]
                set { this.previous = value; }
            }

            [System.Diagnostics.DebuggerNonUserCode]
            public void Backup() {
                // Clone runs twice, so the lastBackup field and the pushed snapshot are separate
                // objects with equal content that share the elements of the current lists.
                this.Previous = this.lastBackup;
                this.lastBackup = this.Clone();
                this.backups.Push(this.Clone());
            }

            [System.Diagnostics.DebuggerNonUserCode]
            private bool Undo() {
                if (this.backups.Count > 0) {
                    CaAScanBatch backup = this.backups.Pop();
                    // Init would replace the stack, so the remaining snapshots are kept aside and
                    // put back.
                    Stack<CaAScanBatch> remaining = this.backups;
                    this.Init();
                    this.backups = remaining;
                    // The lists are empty after Init, so every definition and result of the
                    // snapshot is copied back; AutoRedos stays 0, and Activities is left as it
                    // was, since snapshots made by Clone carry no activity group.
                    this.AddOnlyNewFrom(backup);

                    return true;
                }

                return false;
            }

            [System.Diagnostics.DebuggerNonUserCode]
            public void Sort() {
                // Both lists are replaced by new sorted lists, so references to the old list
                // objects do not see later changes.
                if (this.TargetScanDefinition != null)
                    this.TargetScanDefinition = this.TargetScanDefinition.OrderBy(e => e.Target.Id).ToList();
                if (this.TargetScanResult != null)
                    this.TargetScanResult = this.TargetScanResult.OrderBy(e => e.Name).ToList();
            }

            [System.Diagnostics.DebuggerNonUserCode]
            private bool ReplaceTargetResults(string targetName) {
                bool retval = false;
                // Snapshots are visited newest first, and currentTSR is looked up again on each
                // pass, so the lowest deviation wins: current 0.30, then snapshots with 0.20 and
                // 0.10, ends with 0.10.
                foreach (CaAScanBatch older in this.backups.Where(backup => (from result in backup.TargetScanResult where result.Name == targetName select result).Any())) {
                    // Single throws unless the current results hold exactly one entry with this
                    // name.
                    CaATargetScanResult currentTSR = this.TargetScanResult.Single(result => result.Name == targetName);
                    // Snapshot results with no deviation, or a deviation of 0.25 or more, are
                    // never taken.
                    CaATargetScanResult olderBackupTargetScanResult = (from result in older.TargetScanResult where result.Name == targetName  && (result.TwoFaceDeviationInDistance < 0.25) select result).OrderBy(e => e.TwoFaceDeviationInDistance).FirstOrDefault();

                    if (olderBackupTargetScanResult != null) {
                        // A missing current deviation counts as 0, so such a result is replaced
                        // only by a negative one.
                        if (olderBackupTargetScanResult.TwoFaceDeviationInDistance.GetValueOrDefault() < currentTSR.TwoFaceDeviationInDistance.GetValueOrDefault()) {
                            ViewModelBase.Tracer.TraceInformation("...inspecting scan '{0}' from target '{1}' (deviation = '{2}')...", older.AutoRedos + 1, targetName, olderBackupTargetScanResult.TwoFaceDeviationInDistance);
                            this.TargetScanResult.Remove(currentTSR);
                            this.TargetScanResult.Add(olderBackupTargetScanResult);

                            // The definition is found by matching Target.Id to the result name;
                            // First throws if either list lacks it.
                            CaATargetScan currentTargetScan = this.TargetScanDefinition.First(scan => scan.Target.Id == olderBackupTargetScanResult.Name);
                            CaATargetScan olderBackupTargetScan = older.TargetScanDefinition.First(scan => scan.Target.Id == olderBackupTargetScanResult.Name);
                            this.TargetScanDefinition.Remove(currentTargetScan);
                            this.TargetScanDefinition.Add(olderBackupTargetScan);

                            // Rebuilt from the changed definitions under the old name, so
                            // Activities must not be null here.
                            this.Activities = new ActivityGroup(this.Activities.Name, this.TargetScanDefinition);

                            retval = true;
                        }
                    }
                }

                ViewModelBase.Tracer.TraceInformation("...using taget '{0}' from scan '{1}'  (deviation = '{2}')!!!", targetName, this.AutoRedos + 1, this.TargetScanResult.Single(result => result.Name == targetName).TwoFaceDeviationInDistance);
                
                return retval;
            }

            [System.Diagnostics.DebuggerNonUserCode]
            public int RestoreBestTargets() {
                ViewModelBase.Tracer.TraceInformation("RestoreBestTargets...");

                ViewModelBase.Tracer.TraceInformation("...input targets: '{0}'", string.Join(",", this.TargetScanResult.Select(e => e.Name)));
                // Only results whose TargetLocated flag is clear are restored; the names are
                // copied to a list first because ReplaceTargetResults changes TargetScanResult.
                List<string> targets = this.TargetScanResult.Where(e => !e.Flags[StateFlag.TargetLocated]).Select(e => e.Name).ToList();
                ViewModelBase.Tracer.TraceInformation("...restoring targets: '{0}'", string.Join(",", this.TargetScanResult.Select(e => e.Name)));
                // Count calls ReplaceTargetResults for every name and counts those that swapped at
                // least one result.
                int retval = targets.Count(this.ReplaceTargetResults);

                // Swapped definitions were appended at the end, so they are sorted again; the
                // results stay in swap order.
                this.TargetScanDefinition = this.TargetScanDefinition.OrderBy(e => e.Target.Id).ToList();
                ViewModelBase.Tracer.TraceInformation("...total '{0}' targets restored: ", retval);
                return retval;
            }

            [System.Diagnostics.DebuggerNonUserCode]
            private void Init() {
                this.TargetScanDefinition = new List<CaATargetScan>();
                this.TargetScanResult = new List<CaATargetScanResult>();
                this.backups = new Stack<CaAScanBatch>();
                this.AutoRedos = 0;
            }
            
            [System.Diagnostics.DebuggerNonUserCode]
            public void Import(CaAScanBatch other) {
                // Copies the lists and the snapshot stack but not their elements; Activities is
                // cleared, while AutoRedos, State and Previous keep their own values.
                this.TargetScanDefinition = new List<CaATargetScan>(other.TargetScanDefinition);
                this.Activities = null;
                this.TargetScanResult = new List<CaATargetScanResult>(other.TargetScanResult);
                // A Stack enumerates from the top, so Reverse feeds the bottom first and the order
                // is kept: top C, B, bottom A is read C, B, A, reversed to A, B, C and pushed with
                // C on top again.
                this.backups = new Stack<CaAScanBatch>(other.backups.Reverse());

                this.Sort();
            }

            [System.Diagnostics.DebuggerNonUserCode]
            public void Remove(CaATargetScan itemToDelete) {
                // A null item is ignored; otherwise the list's Remove drops the first equal entry,
                // if any.
                if (itemToDelete != null) {
                    RemoveFrom(this.TargetScanDefinition, itemToDelete);
                    this.Sort();
                }
            }
            
            [System.Diagnostics.DebuggerNonUserCode]
            public void AddOnlyNewFrom(CaAScanBatch older) {
                if (older == null)
                    return;

                // Entries already present by key are kept: current results {T1, T2} merged with
                // older {T2, T3} gain only T3.
                AddOnlyNewFrom(this.TargetScanDefinition, older.TargetScanDefinition);
                AddOnlyNewFrom(this.TargetScanResult, older.TargetScanResult);
                if (older.Activities != null) {
                    if (this.Activities != null) {
                        foreach (ActivityGroupMember toCheck in older.Activities.Members) {
                            // An activity member is added only when no current member refers to
                            // the same Activity.
                            if (this.Activities.Members.All(e => e.Activity != toCheck.Activity)) {
                                this.Activities.Members.Add(toCheck);
                            }
                        }
                    } else {
                        // With no current group, a new one is built from the older group's name
                        // and members.
                        this.Activities = new ActivityGroup(older.Activities.Name, older.Activities.Members);
                    }
                }

                this.Sort();
            }

            [System.Diagnostics.DebuggerNonUserCode]
            public static void AddOnlyNewFrom(IList<CaATargetScanResult> currentTargetScanResult, IEnumerable<CaATargetScanResult> previouseTargetScanResult) {
                // The candidates are materialised before adding, so each is checked only against
                // the entries present beforehand; two older entries with the same name are both
                // added.
                List<CaATargetScanResult> toAdd = previouseTargetScanResult.Where(olderTSR => currentTargetScanResult.All(currentTSR => currentTSR.Name != olderTSR.Name)).ToList();
                toAdd.ForEach(currentTargetScanResult.Add);
            }

            [System.Diagnostics.DebuggerNonUserCode]
            public static void AddOnlyNewFrom(IList<CaATargetScan> currentTargetScanDefinition, IEnumerable<CaATargetScan> previouseTargetScanDefinition) {
                List<CaATargetScan> toAdd = previouseTargetScanDefinition.Where(olderTS => currentTargetScanDefinition.All(currentTS => currentTS.Target.Id != olderTS.Target.Id)).ToList();
                toAdd.ForEach(currentTargetScanDefinition.Add);
            }

            [System.Diagnostics.DebuggerNonUserCode]
            public static void RemoveFrom(IList<CaATargetScan> currentTargetScanDefintition, CaATargetScan deleteTargetScanDefinition) {
                currentTargetScanDefintition.Remove(deleteTargetScanDefinition);
            }

            [System.Diagnostics.DebuggerNonUserCode]
            public void UpdateOldAndAddNewFrom(IEnumerable<CaATargetScanResult> newResult) {
                // Materialised so the source is enumerated once here, not again for every
                // comparison below.
                newResult = newResult.ToList();

                // New results win: old entries with a name found in newResult are dropped and all
                // new ones appended, so {A old, B} updated with {A new, C} gives {A new, B, C}.
                this.TargetScanResult = new List<CaATargetScanResult>(this.TargetScanResult.Where(ViM => newResult.All(viVm => viVm.Name != ViM.Name)));
                newResult.ToList().ForEach(this.TargetScanResult.Add);

                this.Sort();
            }

            [System.Diagnostics.DebuggerNonUserCode]
            private CaAScanBatch Clone() {
                // A shallow copy with new lists and stack over the same elements; Activities and
                // Previous are not copied, so the clone has no activity group.
                return new CaAScanBatch(this.State) {
                    AutoRedos = this.AutoRedos,
                    TargetScanResult = new List<CaATargetScanResult>(this.TargetScanResult),
                    TargetScanDefinition = new List<CaATargetScan>(this.TargetScanDefinition),
                    backups = new Stack<CaAScanBatch>(this.backups.Reverse())
                };
            }

            [System.Diagnostics.DebuggerNonUserCode]
            public bool HasRedos() {
                // Every activity member is cast to CaATargetScan, which throws for any other type;
                // without a group or members there are no redos.
                if (this.Activities != null && this.Activities.Members != null)
                    return this.Activities.Members.Any(e => !((CaATargetScan)e.Activity).SuccessfulScan);

                return false;
            }

            [System.Diagnostics.DebuggerNonUserCode]
            public override string ToString() {
                int backupcount = this.backups == null ? 0 : this.backups.Count;
                int targetscancount = this.TargetScanDefinition == null ? 0 : this.TargetScanDefinition.Count;
                int activitymembers = (this.Activities != null && this.Activities.Members != null) ? this.Activities.Members.Count : 0;
                int targetscanresults = this.TargetScanResult == null ? 0 : this.TargetScanResult.Count;
                // The placeholders pick arguments by index, giving for example "State (3 DEF, 2
                // RES, 3 ACT, 1 BAK)"; null lists count as 0.
                return string.Format("{0} ({2} DEF, {4} RES, {3} ACT, {1} BAK)", this.State, backupcount, targetscancount, activitymembers, targetscanresults);
            }

            [System.Diagnostics.DebuggerNonUserCode]
            public string TraceTatrgetResults() {
                StringBuilder stringBuilder = new StringBuilder();
                stringBuilder.AppendLine(string.Format("Targetresults from {0}", this));
                // Each entry gets the embedded \n plus AppendLine's own line break, so entries are
                // separated by an empty line.
                foreach (CaATargetScanResult result in this.TargetScanResult)
                    stringBuilder.AppendLine(string.Format("  - {0}\n", result));
                return stringBuilder.ToString();
            }
        }
    }

    #pragma warning restore 612, 618
}
