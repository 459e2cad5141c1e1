/*
 * Wraps a DefinedScan for display. Number passes straight through to it, and its azimuth and
 * elevation counts and resolution settings are turned into display strings. It also carries the
 * environment, configuration and default scan parameters taken from the view context.
 */
using System.Windows;
using Alrinor.Scanning.Data;
using Alrinor.Scanning.Measurement;

namespace Alrinor.Scanning.View.Model
{
    using ScanParameter = Alrinor.Scanning.Measurement.ScanParameter;
    public class DefinedScanItemVm : IConfigEnvironmentProvider
    {
        /// <summary>
        /// The three context values are copied once, so a later reassignment on the context is not
        /// seen here, though Configuration and DefaultScanParameters can be reassigned on this
        /// object afterwards.
        /// </summary>
        public DefinedScanItemVm(IViewContext context, DefinedScan definedScan)
        {
            Environment = context.Environment;
            Configuration = context.Configuration;
            DefaultScanParameters = context.DefaultScanParameters;
            DefinedScan = definedScan;

        }

        public DefinedScan DefinedScan { get; private set; }

        public int Number
        {
            get { return DefinedScan.Number; }
            set { DefinedScan.Number = value; }
        }

        /// <summary>
        /// A count of zero or below shows as "---" instead of a number, and NumEl follows the same
        /// rule.
        /// </summary>
        public string NumAz
        {
            get { return (DefinedScan.NumAz > 0) ? DefinedScan.NumAz.ToString() : "---"; }
        }

        public string NumEl
        {
            get { return (DefinedScan.NumEl > 0) ? DefinedScan.NumEl.ToString() : "---"; }
        }
        
        public string ResolutionInfo
        {
            get
            {
                var resolution = DefinedScan.ScanSettings.HorizontalResolution;
                var distance = DefinedScan.ScanSettings.Distance;
                // A zero resolution gives an empty string, and with KnownDistance a zero distance
                // does too. Otherwise a known distance gets the resolution-at-distance text, while
                // an unknown one gets only the resolution at the object, both in the configured
                // distance unit.
                if (resolution == 0) return string.Empty;
                if (DefinedScan.KnownDistance)
                {
                    if (distance == 0) return string.Empty;
                    return ScanSettingsTransformation.ResolutionAtDistanceInfoString(Configuration.DistanceUnit, resolution, distance);
                }
                return ScanSettingsTransformation.ResolutionAtObjectInfoString(Configuration.DistanceUnit, resolution);
            }
        }

        public ViewEnvironment Environment { get; private set; }
        public ViewConfiguration Configuration { get; set; }
        public ScanParameter DefaultScanParameters { get; set; }
    }
}
