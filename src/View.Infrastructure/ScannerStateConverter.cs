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

            if (scannerState.CheckFlag(ScanControlState.Faulted))
            {
                return Translate("Failure@StatusBar");
            }

            if (scannerState.CheckFlag(ScanControlState.WakeUpActivityRunning))
            {
                return Translate("WakeUpSessionRunning@StatusBar");
            }

            // Inside a session the checks run from Calculating down to Scanning, and the
            // first flag found wins. Reordering them changes which text shows when several flags
            // are set.
            if (scannerState.CheckFlag(ScanControlState.ExecutingActivityGroup))
            {
                if (scannerState.CheckFlag(ScanControlState.Calculating))
                {
                    return Translate("Calculating@StatusBar");
                }

                if (scannerState.CheckFlag(ScanControlState.Imaging))
                {
                    return Translate("Imaging@StatusBar");
                }

                if (scannerState.CheckFlag(ScanControlState.Suspended))
                {
                    return Translate("Paused@StatusBar");
                }
                if (scannerState.CheckFlag(ScanControlState.CalibratingTiltSensor))
                {
                    return Translate("Calibrating tilt sensor...@StatusBar");
                }

                // Both SensorReady and ColdStartInProgress must be set for this text.
                if (scannerState.CheckFlag(ScanControlState.SensorReady) &&
                    scannerState.CheckFlag(ScanControlState.ColdStartInProgress))
                {
                    return Translate("Preparing scan...@StatusBar");
                }
                if (scannerState.CheckFlag(ScanControlState.Scanning))
                {
                    return Translate("Scanning@StatusBar");
                }

                return Translate("");
            }

            // The three flags are combined into one value and passed to CheckFlag in a single
            // call.
            if (scannerState.CheckFlag(ScanControlState.SensorReady | ScanControlState.EdmReady | ScanControlState.CameraInitialized))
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
