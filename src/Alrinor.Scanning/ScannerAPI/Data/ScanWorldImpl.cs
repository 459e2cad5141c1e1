/*
 * Summarises one scan station for the interface. The constructor copies timing, setup method,
 * height, name and ids from a Setup. It counts range scans, images and targets in the given
 * results once. It also builds scanner info and an exterior orientation. The counts are plain
 * settable properties, so they are not recomputed if the results array changes later.
 */
using System;
using System.Linq;
using System.Runtime.CompilerServices;
using Alrinor.Scanning.Data;

namespace Alrinor.Scanning.ScannerAPI.Data {
    internal class ScanWorldImpl : IScanWorld {
        /// <summary>
        /// Holds the caller's array by reference. Only the three counting methods read it, and only
        /// during construction.
        /// </summary>
        private readonly Result[] results;

        public int NumberOfScans {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set;
        }

        public int NumberOfImages {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set;
        }

        public int NumberOfTargets {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set;
        }

        public DateTime CreationDate {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set;
        }

        public SetupMethod SetupMethod {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set;
        }

        public double InstrumentHeight {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set;
        }

        public string Name {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set;
        }

        public Guid Id {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set;
        }

        public string Report {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set;
        }

        public Guid ProjectId {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set;
        }

        public IScannerInfo ScannerInfo {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set;
        }

        /// <summary>
        /// Unlike the other properties, its setter is private, so only the constructor assigns the
        /// orientation.
        /// </summary>
        public IExtOrientation Orientation {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            private set;
        }

        /// <summary>
        /// Assigns results first because GetNumberOfScans, GetNumberOfImages and GetNumberOfTargets
        /// read that field. A null results array makes Where throw ArgumentNullException. A null
        /// setup throws NullReferenceException at its first use.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ScanWorldImpl(Setup setup, Result[] results, string report) {
            this.results = results;
            CreationDate = setup.TimeStamp;
            SetupMethod = (SetupMethod)setup.Method;
            InstrumentHeight = setup.HeightOverPoint;
            Name = setup.Name;
            Id = setup.Id;
            NumberOfScans = GetNumberOfScans();
            NumberOfImages = GetNumberOfImages();
            NumberOfTargets = GetNumberOfTargets();
            Report = report;
            ProjectId = setup.ProjectId;
            ScannerInfo = new ScannerInfoImpl(setup);
            // Builds the orientation from the station point's easting, northing and height and the
            // setup's omega, phi and kappa angles, in that order.
            Orientation = new ExtOrientationImpl(setup.StationPoint.Easting, setup.StationPoint.Northing, setup.StationPoint.Height,
                                                 setup.Omega, setup.Phi, setup.Kappa);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private int GetNumberOfTargets() {
            // Counts only targets that scanned at least one line, so a target with zero lines is
            // ignored. For example, results holding targets with 0 and 3 lines plus one image give
            // 1. Sorting by End does not change the count.
            var orderedEnumerable = results.Where(sr => sr is TargetScanResult && ((TargetScanResult)sr).NumScannedLines > 0)
                                           .OrderByDescending(sr => sr.End);
            return orderedEnumerable.Count();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private int GetNumberOfImages() {
            // Every ImageScanResult counts, with no line check, so the one image in the example
            // gives 1.
            var orderedEnumerable = results.Where(sr => sr is ImageScanResult)
                                           .OrderByDescending(sr => sr.End);
            return orderedEnumerable.Count();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private int GetNumberOfScans() {
            // Same rule as for targets: range scans count only if NumScannedLines is above zero.
            // An empty results array gives 0 for all three counts.
            var orderedEnumerable = results.Where(sr => sr is RangeScanResult && ((RangeScanResult)sr).NumScannedLines > 0);
            return orderedEnumerable.Count();
        }
    }
}
