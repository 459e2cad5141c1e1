using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using Alrinor.Scanning.Measurement;

namespace Alrinor.Scanning.Data
{
    /// <summary>
    /// Scans a window with the given resolution.
    /// </summary>
    [DataContract]
    public class RangeScan : Activity
    {
        /// <summary>
        /// The fewest lines a scan needs in either direction.
        /// </summary>
        public const int MinLineCount = 2;

        private IQualityCalulations qualityCalculations;

        public RangeScan(HxWindow window, FieldOfViewType fieldOfViewType, ResolutionType resolutionType, RangeScanMode rangeScanMode, double distance, double azResolution, double elResolution, EnvironmentalCorrection environmentalCorrection = null, IQualityCalulations qualityCalculations = null)
        {
            this.qualityCalculations = qualityCalculations;
            this.Window = window;
            this.FieldOfViewType = fieldOfViewType;
            this.ResolutionType = resolutionType;
            this.RangeScanMode = rangeScanMode;
            this.Distance = distance;
            this.AzResolution = azResolution;
            this.ElResolution = elResolution;
            this.EnvironmentalCorrection = environmentalCorrection;
            this.ScanFace = Face.Face1;
            this.ApplyTraceFilter = true;
        }

        [DataMember]
        public HxWindow Window { get; private set; }

        [DataMember]
        public FieldOfViewType FieldOfViewType { get; private set; }

        [DataMember]
        public ResolutionType ResolutionType { get; private set; }

        [DataMember]
        public RangeScanMode RangeScanMode { get; private set; }

        /// <summary>
        /// Gets or sets the reference distance of the resolution in meters; negative means measure it first.
        /// </summary>
        [DataMember]
        public double Distance { get; set; }

        /// <summary>
        /// Gets the point spacing in azimuth at <see cref="Distance"/>, in meters.
        /// </summary>
        [DataMember]
        public double AzResolution { get; set; }

        /// <summary>
        /// Gets the point spacing in elevation at <see cref="Distance"/>, in meters.
        /// </summary>
        [DataMember]
        public double ElResolution { get; set; }

        [DataMember]
        public EnvironmentalCorrection EnvironmentalCorrection { get; private set; }

        [DataMember]
        public Face ScanFace { get; private set; }

        [DataMember]
        public bool DoubleScan { get; private set; }

        [DataMember]
        public bool CubeMap { get; private set; }

        [DataMember]
        public ScanMode? ScanMode { get; private set; }

        [DataMember]
        public QualityType? QualityType { get; set; }

        [DataMember]
        public double? ElSpeed { get; private set; }

        [DataMember]
        public bool ApplyTraceFilter { get; private set; }

        [DataMember]
        public bool ApplyRangeLimiterFilter { get; private set; }

        [DataMember]
        public double MinRange { get; private set; }

        [DataMember]
        public double MaxRange { get; private set; }

        public RangeFilter MinMaxFilter => new RangeFilter(this.MinRange, this.MaxRange, this.ApplyRangeLimiterFilter);

        public int NumAz => GetLineCount(this.Distance, this.AzResolution, this.Window.DeltaAz);

        public int NumEl => GetLineCount(this.Distance, this.ElResolution, this.Window.DeltaEl);

        /// <summary>
        /// Gets the number of lines needed to cover the angle <paramref name="delta"/> (radian)
        /// with a point spacing of <paramref name="resolution"/> at <paramref name="distance"/>.
        /// </summary>
        public static int GetLineCount(double distance, double resolution, double delta)
        {
            double step = Math.Atan(resolution / distance);
            return Math.Max(1, (int)Math.Ceiling(delta / step));
        }

        /// <summary>
        /// Gets the point spacing at <paramref name="distance"/> that covers the angle <paramref name="delta"/> (radian)
        /// with <paramref name="lineCount"/> lines, the inverse of <see cref="GetLineCount"/>.
        /// </summary>
        public static double GetResolution(double distance, double delta, int lineCount)
        {
            return distance * Math.Tan(delta / lineCount);
        }

        /// <summary>
        /// Takes the quality calculations of <paramref name="scannerType"/> for the supported point spacings.
        /// </summary>
        public void InitQualityCalculations(ScannerType scannerType)
        {
            this.qualityCalculations = QualityCalulationsFactory.Create(scannerType);
        }

        /// <summary>
        /// Sets the point spacing of the directions that have <paramref name="lineCount"/> lines, fewer than
        /// <see cref="MinLineCount"/>, to the coarsest supported spacing that gives them enough lines.
        /// </summary>
        public void GetMaxValidResolution(int lineCount)
        {
            if (lineCount >= MinLineCount)
            {
                return;
            }

            if (this.NumAz == lineCount)
            {
                this.AzResolution = this.GetMaxValidResolution(this.Window.DeltaAz);
            }

            if (this.NumEl == lineCount)
            {
                this.ElResolution = this.GetMaxValidResolution(this.Window.DeltaEl);
            }
        }

        /// <summary>
        /// Doubles the window around its center, at most to a full turn in azimuth and a half turn in elevation.
        /// </summary>
        public void IncreaseWindow()
        {
            this.Window = new HxWindow(this.Window.Center, Math.Min(2 * Math.PI, 2 * this.Window.DeltaAz), Math.Min(Math.PI, 2 * this.Window.DeltaEl));
        }

        private double GetMaxValidResolution(double delta)
        {
            double distance = Math.Abs(this.Distance);
            double maxResolution = GetResolution(distance, delta, MinLineCount);
            if (this.qualityCalculations == null)
            {
                return maxResolution;
            }

            // The supported spacings are given at 10 m.
            double[] supported = this.qualityCalculations.SupportedResolutionsTable
                .Select(r => r * distance / 10.0)
                .Where(r => r <= maxResolution)
                .ToArray();
            return supported.Length > 0 ? supported.Max() : maxResolution;
        }

        public void SetScanFace(Face face)
        {
            this.ScanFace = face;
        }

        public void SetDoubleScan(bool doubleScan)
        {
            this.DoubleScan = doubleScan;
        }

        public void SetCubeMap(bool cubeMap)
        {
            this.CubeMap = cubeMap;
        }

        public void SetTraceFilter(bool applyTraceFilter)
        {
            this.ApplyTraceFilter = applyTraceFilter;
        }

        public void SetRangeLimiterFilter(bool applyRangeLimiterFilter, double minRange, double maxRange)
        {
            this.ApplyRangeLimiterFilter = applyRangeLimiterFilter;
            this.MinRange = minRange;
            this.MaxRange = maxRange;
        }

        /// <summary>
        /// Forces scan mode, quality, range scan mode and elevation speed; null keeps the default.
        /// </summary>
        public void SetScanModeParameters(ScanMode? scanMode = null, QualityType? qualityType = null, RangeScanMode? rangeScanMode = null, double? elSpeed = null)
        {
            this.ScanMode = scanMode;
            this.QualityType = qualityType;
            if (rangeScanMode.HasValue)
            {
                this.RangeScanMode = rangeScanMode.Value;
            }

            this.ElSpeed = elSpeed;
        }

        public override void Accept(IActivityVisitor visitor)
        {
            visitor.Visit(this);
        }
    }
}
