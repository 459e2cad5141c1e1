/*
 * Checks that the point chosen as backsight target lies at a plausible distance from the station,
 * and passes target scans to a subclass-specific distance calculation before scanning. Pushing the
 * panel runs the check once and attaches a PropertyChanged handler, so later changes of
 * SelectedPoint re-run it, set StatusText and show a warning; popping the panel detaches the
 * handler.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Alrinor.Scanning.Data;


namespace Alrinor.Scanning.View.Model
{
    public abstract class BacksightDefinitionVMBase : SetupDefinitonVM
    {
        /// <summary>
        /// Holds the formatted out-of-range distance for the status text and warning; it is written
        /// only when the check fails, so it keeps the last failing value.
        /// </summary>
        string m_DistanceString = "";
        bool m_ValidDistance = false;
        protected bool ValidDistance
        {
            get
            {
                return m_ValidDistance;
            }
            set
            {
                m_ValidDistance = value;
            }
        }


        protected BacksightDefinitionVMBase(IViewContext context):base(context)
        {
        }

        protected override void GetTabNameAddTarget()
        {
            TabName = "TargetDef";
        }

        /// <summary>
        /// Builds the station-to-target offset vector and returns null when no point is given,
        /// though stationPoint itself must not be null. With the point 10 m east of the station at
        /// the same ground height, target height 0.5, TargetOffset 0 and instrument height 1.5, the
        /// components are dE=10, dN=0, dZ=10.5-11.5=-1.
        /// </summary>
        protected Vector CalculateGuessCenterFromPoint(Point point, Point stationPoint, double targetHeight, double instrumentHeight)
        {
            if (point == null)
            {
                return null;
            }
            // coordinates of target
            double dE = point.Easting - stationPoint.Easting;
            double dN = point.Northing - stationPoint.Northing;
            // The target centre height adds the target type's own offset on top of the entered
            // target height.
            double targH =  point.Height + targetHeight + TargetType.TargetOffset;
            double dH = stationPoint.Height + instrumentHeight;
            double dZ = targH - dH;
            Vector guessTargetCenter = Vector.FromXYZ(dE, dN, dZ);

            Tracer.TraceInformation("KnownBacksightDefinition: dz {0:F3}m ({1:F3},{2:F3}), Guess Distance {3:F3}m", dZ, targH, dH, guessTargetCenter.Distance);
            return guessTargetCenter;
        }


        protected abstract void CalculateDistanceToTarget(IEnumerable<TargetScan> targetScans);

        protected override void PreScanTarget(IEnumerable<BacksightTargetItem> targetScan, Action doWork = null)
        {
            // Materializes the sequence once so the subclass calculation and the base scan see the
            // same items without enumerating it twice.
            BacksightTargetItem[] refs = targetScan as BacksightTargetItem[] ?? targetScan.ToArray();
            CalculateDistanceToTarget(refs.Select(r => r.Value));
            base.PreScanTarget(refs, doWork);
        }
        void OnPropChange(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "SelectedPoint")
            {   
                // Clearing the selection counts as valid and removes any warning text.
                if(SelectedPoint == null)
                {
                    StatusText = null;
                    ValidDistance = true;
                }
                else
                {
                    ValidDistance = CalculateDistance();
                    StatusText = ValidDistance ? null : string.Format(StringTable.Translate("Invalid target distance: {0}."), m_DistanceString);
                    if (!ValidDistance)
                    {
                        // show warning
                        MessageBoxOk("Warning", "Invalid target distance: {0}.\n Please check the selected Station and Target ID.", MessageBoxImage.Warning, null, m_DistanceString);
                    }
                }
            }
        }
        private bool CalculateDistance()
        {
            Vector guessCenter = CalculateGuessCenterFromPoint(SelectedPoint, StationPoint, TargetHeight, InstrumentHeightValue);
            // With no selected point there is nothing to check, so the state counts as valid.
            if (guessCenter == null)
            {
                return true;
            }
            double distance = guessCenter.Distance;
            // Accepts distances from 0.4 m to 150 m, with both bounds themselves passing.
            bool ok = !(distance < 0.4 || distance > 150d);
            var distanceObj = Distance.FromMeters(distance);
            if (!ok)
            {
                m_DistanceString = distanceObj.ToString(Configuration.DistanceDecimals, Configuration.DistanceUnit);
                return false;
            }
            return true;
        }

        public override void OnPushPanel()
        {
            base.OnPushPanel();

            // Validates immediately on push, without the warning box, so the status reflects a
            // point that was already selected before the handler exists.
            ValidDistance = CalculateDistance();
            StatusText = ValidDistance ? null : string.Format(StringTable.Translate("Invalid target distance: {0}."), m_DistanceString);
            PropertyChanged += OnPropChange;
        }
        public override void OnPopPanel(ref bool refusePopping)
        {
            // Unsubscribes before the base pop so property changes during or after popping no
            // longer trigger the check.
            PropertyChanged -= OnPropChange;
            base.OnPopPanel(ref refusePopping);
        }
    }

}
