/*
 * Double dispatch over the activity kinds: an activity's Accept calls back the Visit overload for
 * its own type, as ImageScan.Accept does, so a handler gets the concrete type without casting.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using Alrinor.Scanning.Measurement;

namespace Alrinor.Scanning.Data
{
    /// <summary>
    /// An implementer must supply all twelve overloads, so a new activity kind means a new overload
    /// here and in every implementer.
    /// </summary>
    public interface IActivityVisitor
    {
        void Visit(RangeScan rangeScan);

        void Visit(ImageScan image);

        void Visit(TargetScan targetScan);

        void Visit(AdjustWhiteBalance adjustWhiteBalance);

        void Visit(ImageScanExtCam imageScanExtCam);

        void Visit(CaACalculation caACalculation);

        void Visit(CaATiltCalibration caATiltCalibration);

        void Visit(CalculateSetup calculateSetup);

        void Visit(MeasureDistance measureDistance);

        void Visit(ExtCamFieldOrientCalculation extCamFieldOrientCalculation);

        void Visit(ExtCamFieldOrientReCalculation extCamFieldOrientReCalculation);

        void Visit(WarmUpActivity warmUpActivity);
    }
}
