/*
 * Supplies the standard variant of the scan setting transformation. The instance's own settings
 * and the settings taken from any given scan parameter both resolve to its StandardScanSetting.
 * The resolution reference distance is fixed to the standard step size.
 */
using Alrinor.Scanning.Measurement;

namespace Alrinor.Scanning.View.Model
{
    using ScanParameter = Alrinor.Scanning.Measurement.ScanParameter;
    public class StandardScanSettingTransformation : ScanSettingsTransformation
    {
        public StandardScanSettingTransformation(ScanParameter scanParameter, IQualityCalulations calculations, DistanceUnit distanceUnit)
            : base(scanParameter, calculations, distanceUnit)
        {
            ScanSettingType = ScanSettingType.Standard;
        }

        protected override ScanSetting Settings
        {
            get
            {
                return ScanParameter.StandardScanSetting;
            }
        }

        protected override ScanSetting GetScanSetting(ScanParameter scanParameter)
        {
            return scanParameter.StandardScanSetting;
        }

        public override ResolutionReferenceDistance ReferenceDistanceOption
        {
            get
            {
                // The value is fixed, and an assignment is accepted with no effect, so this
                // variant cannot be switched to another reference distance.
                return ResolutionReferenceDistance.UseStandardStepSize;
            }
            set
            {
            }
        }
    }
}
