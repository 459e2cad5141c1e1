/*
 * Looks up the feature table for the scanner's instrument type once, at construction, and answers
 * every capability query from that table.
 */
namespace Alrinor.Scanning.ScannerAPI.Data
{
    public class ScannerFeatures : IScannerFeatures
    {
        private Scanning.Measurement.IFeatureTable m_table;

        public ScannerFeatures(IScannerInfo scannerInfo)
        {
            var scannerType = Scanning.Measurement.FeatureTableHelper.GetScannerType(scannerInfo.InstrumentType);
            this.m_table = Scanning.Measurement.FeatureTableHelper.Get(scannerType);
        }

        public bool HasQuality
        {
            get
            {
                // Quality and sensitivity are mutually exclusive: exactly one of HasQuality and
                // HasSensitivity is true.
                return !(m_table.HasSensitivity);
            }
        }

        public bool HasSensitivity
        {
            get
            {
                return m_table.HasSensitivity;
            }
        }

        public bool HasSensitivityHigh
        {
            get
            {
                // True only when the table has both sensitivity and the quality-or-sensitivity
                // slider.
                return m_table.HasSensitivity && m_table.HasQualityOrSensitivitySlider;
            }
        }

        public bool HasRangeMode
        {
            get
            {
                // Any range mode other than None counts, while HasLongRangeMode needs LongRange
                // exactly.
                return (m_table.MaxRangeMode != Scanning.Measurement.RangeScanMode.None);
            }
        }


        public bool HasLongRangeMode
        {
            get
            {
                return m_table.MaxRangeMode == Scanning.Measurement.RangeScanMode.LongRange;
            }
        }


        public bool HasResolution0mm8At10m
        {
            get
            {
                return m_table.HasResolution0mm8;
            }
        }
    }
}
