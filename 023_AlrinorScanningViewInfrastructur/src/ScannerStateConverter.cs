/*
 * Turns a scanner control state into a status-bar text by checking flags in a fixed priority and
 * passing a key through the shared Translate hook. Values that are not a ScanControlState are
 * returned unchanged. Failure outranks everything. Next come a wake-up session, then the
 * sub-states of a running session, then readiness. Anything else reads as initializing.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using Alrinor.Scanning.Control;

namespace Alrinor.Scanning.View.Infrastructure
{
    public class ScannerStateConverter : IValueConverter
    {
        /// <summary>
        /// Static, so one assignment changes the text for every instance; the default returns the
        /// key itself, such as "Failure@StatusBar", until something replaces it.
        /// </summary>
        public static Func<string, string> Translate = c => c;

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (!(value is ScanControlState))
            {
                return value;
            }

            var scannerState = (ScanControlState)value;

            if (scannerState.CheckFlag(ScanControlState.Failure))
            {
                return Translate("Failure@StatusBar");
            }

            if (scannerState.CheckFlag(ScanControlState.WakeUpSession))
            {
                return Translate("WakeUpSessionRunning@StatusBar");
            }

            // Inside a session the checks run from Calulate down to AcquirePhaseCompleted, and the
            // first flag found wins. Reordering them changes which text shows when several flags
            // are set.
            if (scannerState.CheckFlag(ScanControlState.Session))
            {
                if (scannerState.CheckFlag(ScanControlState.Calulate))
                {
                    return Translate("Calculating@StatusBar");
                }

                if (scannerState.CheckFlag(ScanControlState.AcquirePhase))
                {
                    return Translate("Imaging@StatusBar");
                }

                if (scannerState.CheckFlag(ScanControlState.SessionPaused))
                {
                    return Translate("Paused@StatusBar");
                }
                if (scannerState.CheckFlag(ScanControlState.TiltSensorCalibration))
                {
                    return Translate("Calibrating tilt sensor...@StatusBar");
                }

                // Both Ready and SessionAvailable must be set for this text.
                if (scannerState.CheckFlag(ScanControlState.Ready) &&
                    scannerState.CheckFlag(ScanControlState.SessionAvailable))
                {
                    return Translate("Preparing scan...@StatusBar");
                }
                if (scannerState.CheckFlag(ScanControlState.AcquirePhaseCompleted))
                {
                    return Translate("Scanning@StatusBar");
                }

                return Translate("");
            }

            // The three flags are combined into one value and passed to CheckFlag in a single
            // call.
            if (scannerState.CheckFlag(ScanControlState.Serial | ScanControlState.Tpc | ScanControlState.Scanner))
            {
                return Translate("Ready@StatusBar");
            }

            return Translate("Initializing@StatusBar");
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
