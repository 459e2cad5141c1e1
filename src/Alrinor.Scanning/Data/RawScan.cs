/*
 * Describes one raw scan as an Activity. It holds the scan window's centre and deltas in azimuth
 * and elevation, the line and point counts, the elevation speed, the scan and quality modes, and
 * an optional elevation offset. The public constructor issues a fresh Guid and chains to the
 * internal one, which takes an existing id. Accept double-dispatches only to visitors that also
 * implement IActivityVisitorInt.
 */
using Alrinor.Scanning.GeoAssembly;
using Alrinor.Scanning.Measurement;
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;

namespace Alrinor.Scanning.Data
{
    [DataContract]
    public class RawScan : Activity
    {
        [DataMember]
        public double WindowCenterAzRaw { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] private set; }

        [DataMember]
        public double WindowCenterElRaw { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] private set; }

        [DataMember]
        public double WindowDeltaAz { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] private set; }

        [DataMember]
        public double WindowDeltaEl { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] private set; }

        [DataMember]
        public int NumLines { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] private set; }

        [DataMember]
        public int NumPointsInLine { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] private set; }

        [DataMember]
        public double ElSpeed { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] private set; }

        [DataMember]
        public ScanMode ScanMode { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] private set; }

        [DataMember]
        public QualityType QualityType { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] private set; }

        /// <summary>
        /// Null means no offset was given. This is the only nullable member, so a scan without an
        /// offset keeps null through serialization.
        /// </summary>
        [DataMember]
        public double? OriScanElevationOffset { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] private set; }

        /// <summary>
        /// Every call draws a new Guid, so two scans built with identical settings still have
        /// distinct ids.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public RawScan(double windowCenterAzRaw, double windowCenterElRaw, double windowDeltaAz, double windowDeltaEl, int numLines, int numPointsInLine, double elSpeed, ScanMode scanMode, QualityType qualityType, double? dOriScanElevationOffset) : this(Guid.NewGuid(), windowCenterAzRaw, windowCenterElRaw, windowDeltaAz, windowDeltaEl, numLines, numPointsInLine, elSpeed, scanMode, qualityType, dOriScanElevationOffset)
        {

        }

        /// <summary>
        /// Values are stored exactly as given with no range checks. For example, numLines 0 or a
        /// negative numPointsInLine is accepted and kept.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal RawScan(Guid id, double windowCenterAzRaw, double windowCenterElRaw, double windowDeltaAz, double windowDeltaEl, int numLines, int numPointsInLine, double elSpeed, ScanMode scanMode, QualityType qualityType, double? oriScanElevationOffset) : base(id)
        {
            this.WindowCenterAzRaw = windowCenterAzRaw;
            this.WindowCenterElRaw = windowCenterElRaw;
            this.WindowDeltaAz = windowDeltaAz;
            this.WindowDeltaEl = windowDeltaEl;
            this.NumLines = numLines;
            this.NumPointsInLine = numPointsInLine;
            this.ElSpeed = elSpeed;
            this.ScanMode = scanMode;
            this.QualityType = qualityType;
            this.OriScanElevationOffset = oriScanElevationOffset;
        }

        /// <summary>
        /// A visitor that does not implement IActivityVisitorInt gets no call and no error, so the
        /// scan is silently skipped.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void Accept(IActivityVisitor visitor)
        {
            IActivityVisitorInt activityVisitor = visitor as IActivityVisitorInt;
            if (activityVisitor != null)
                activityVisitor.Visit(this);
        }
    }
}
