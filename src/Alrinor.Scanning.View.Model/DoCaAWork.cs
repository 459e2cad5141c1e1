/*
 * Runs a given action only once the scanner's tilt is acceptable. It reads the tilt, and if the
 * tilt is invalid or its norm, taken as radians, exceeds
 * CaALevelLaserPlummetViewModel.TiltOutOfRangeLimit, it logs which case applies and shows that
 * view model as an overlay. Otherwise it runs the action at once. Any exception, including one
 * from the action itself, is traced and not rethrown.
 */
using System;
using Alrinor.Scanning.Data;
using Alrinor.Scanning.View;
using Alrinor.Scanning.View.Model;
using Alrinor.Scanning.Control;
using System.Diagnostics;
using System.Windows;
using System.Runtime.Serialization.Json;
using Alrinor.Scanning.Measurement;
using System.Runtime.CompilerServices;
using System.Runtime.ConstrainedExecution;

namespace Alrinor.Scanning.View.Model
{
    public class DoCaAWork
    {
        public static void DoCheckAndAdjustTiltAndDoAction(IViewContext context, System.Action actionAfterTiltHasBeenConfigured)
        {
            try
            {
                Tilt myTilt = context.Environment.ScanControl.GetTilt();
                if (!myTilt.Valid || (Angle.FromRadian(myTilt.Norm) > Model.CaALevelLaserPlummetViewModel.TiltOutOfRangeLimit)) 
                {
                    if (!myTilt.Valid)
                    {
                        ViewModelBase.Tracer.TraceEvent(TraceEventType.Warning, 0, "Tilt is invalid. {0}", myTilt);
                    } else {
                        ViewModelBase.Tracer.TraceEvent(TraceEventType.Warning, 0, "Tilt is too big. {0}", myTilt);
                    }

                    // The action is handed to the overlay panel together with the view model
                    // instead of being run here.
                    context.Environment.PanelStack.SetOverlayPanel(new CaALevelLaserPlummetViewModel(context), actionAfterTiltHasBeenConfigured);
                }
                else
                {
                    actionAfterTiltHasBeenConfigured();
                }
            } catch (Exception ex) { ex.TraceException(ViewModelBase.Tracer); }
        }
    }
}
