/*
 * Checks the flag helpers on ScanControlState, and that activity groups and results survive a
 * DataContractSerializer round trip with their concrete types and values. RoundTrip writes a value
 * to memory and reads it back through the same serializer. The activity test builds one group
 * holding three different activity kinds. The result test sends a TargetScanResult through the
 * serializer declared for its base type Result.
 */
using System;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using Alrinor.Scanning;
using Alrinor.Scanning.Control;
using Alrinor.Scanning.Data;
using Alrinor.Scanning.Measurement;
using Xunit;

namespace Alrinor.Tests
{
    public class DataModelTests
    {
        /// <summary>
        /// The serializer is built for the declared type T. An object passed as its base type comes
        /// back as its derived type only if that serializer knows the derived type, and the casts
        /// after the calls depend on that.
        /// </summary>
        private static T RoundTrip<T>(T value)
        {
            var serializer = new DataContractSerializer(typeof(T));
            using (var stream = new MemoryStream())
            {
                serializer.WriteObject(stream, value);
                // The stream is rewound here; otherwise ReadObject would start at the end of what
                // was just written.
                stream.Position = 0;
                return (T)serializer.ReadObject(stream);
            }
        }

        [Fact]
        public void ScanControlStateCheckNeedsEveryFlagAndNoFault()
        {
            // Three flags are set, and a check passes only when every requested flag is present.
            ScanControlState state = ScanControlState.SensorReady | ScanControlState.IsLevelled | ScanControlState.ExecutingActivityGroup;

            Assert.True(state.CheckFlag(ScanControlState.SensorReady | ScanControlState.IsLevelled));
            // IsCalibrated is not set, so the combined check fails although SensorReady alone
            // would pass.
            Assert.False(state.CheckFlag(ScanControlState.SensorReady | ScanControlState.IsCalibrated));
            Assert.True(state.CheckFlagAndNoError(ScanControlState.ExecutingActivityGroup));
            // An added error flag makes CheckFlagAndNoError fail even though the requested flag is
            // set.
            Assert.False((state | ScanControlState.SdErrorScannerInUse).CheckFlagAndNoError(ScanControlState.ExecutingActivityGroup));
            // the top bit of the 64-bit state counts like any other
            Assert.False(state.CheckFlag(ScanControlState.HandleOff));
            // HandleOff and SensorReady must both be found, which holds only if the flag test
            // covers the highest bit too.
            Assert.True((state | ScanControlState.HandleOff).CheckFlag(ScanControlState.HandleOff | ScanControlState.SensorReady));
        }

        [Fact]
        public void ActivityGroupAndResultKeepTheirKindsOverWcf()
        {
            // NumAz is only compared with the original object's value after the round trip, not
            // with a worked number.
            var range = new RangeScan(new HxWindow(0.5, 0.1, Math.PI, 0.8), FieldOfViewType.Window, ResolutionType.UserDefined,
                RangeScanMode.Standard, 10.0, 0.01, 0.02);
            range.SetDoubleScan(true);
            var target = new TargetScan(new Target("T1", "BW", TargetFitType.Sphere, 0.145, 1.5, 0.05), Face.Both, Scanning.Vector.FromXYZ(1, 2, 3));
            var group = new ActivityGroup("group", range, target,
                new MeasureDistance(new Direction(0.2, -0.1), Face.Face2, new EnvironmentalCorrection(), RangeScanMode.Long, 5));
            // Per-member settings are changed on the second member only. After reading, Active is
            // expected to be true although it is never set here.
            group.Members[1].Redo = true;
            group.Members[1].AbortGroupOnError = false;
            group.LastExecutionContextId = Guid.NewGuid();

            ActivityGroup read = RoundTrip(group);

            Assert.Equal(group.LastExecutionContextId, read.LastExecutionContextId);
            Assert.Equal(new[] { typeof(RangeScan), typeof(TargetScan), typeof(MeasureDistance) }, read.Activities.Select(a => a.GetType()));
            // Ids must survive the round trip rather than be regenerated when the objects are
            // rebuilt.
            Assert.Equal(group.Activities.Select(a => a.Id), read.Activities.Select(a => a.Id));
            var readRange = (RangeScan)read.Members[0].Activity;
            Assert.Equal(range.NumAz, readRange.NumAz);
            Assert.True(readRange.DoubleScan);
            var readTarget = (TargetScan)read.Members[1].Activity;
            Assert.Equal(new[] { 1.0, 2.0, 3.0 }, new[] { readTarget.GuessCenter.X, readTarget.GuessCenter.Y, readTarget.GuessCenter.Z });
            // The TotalHeight of 1.55 is the sum of the 1.5 and 0.05 given to Target.
            Assert.Equal(1.55, readTarget.Target.TotalHeight, 12);
            Assert.Equal("T1", readTarget.Name);
            Assert.True(read.Members[1].Redo && !read.Members[1].AbortGroupOnError && read.Members[1].Active);
            Assert.Equal(RangeScanMode.Long, ((MeasureDistance)read.Members[2].Activity).RangeScanMode);

            var result = new TargetScanResult(Guid.NewGuid(), Guid.NewGuid(), Guid.NewGuid(), Guid.NewGuid(), target.Id, new DateTime(2024, 5, 1, 12, 0, 0))
            {
                State = ResultState.Success,
                Face = Face.Both,
                MeasuredCenterFaceI = SensorVector.FromXYZ(1.0, 10.0, 0.5),
                MeasuredCenterFaceII = SensorVector.FromXYZ(1.2, 10.2, 0.7),
                TargetRotationFaceI = Angle.FromDegree(12),
                PlaneDistanceFaceI = Distance.FromMeters(10.05),
            };

            // The result is serialized as Result, so the cast back shows that the concrete
            // TargetScanResult came through.
            var readResult = (TargetScanResult)RoundTrip<Result>(result);

            Assert.Equal("TargetScanResult", readResult.Type);
            // HasTwoFaces reflects the Face.Both set above, and SuccessStatus follows the Success
            // state.
            Assert.True(readResult.SuccessStatus && readResult.HasTwoFaces);
            Assert.Equal(target.Id, readResult.ActivityId);
            Assert.Equal(result.ExecutionId, readResult.ExecutionId);
            // MeasuredCenter is the mean of the two faces: ((1.0 + 1.2) / 2, (10.0 + 10.2) / 2,
            // (0.5 + 0.7) / 2) = (1.1, 10.1, 0.6). It is rounded to 12 places because the double
            // arithmetic leaves tiny differences.
            Assert.Equal(new[] { 1.1, 10.1, 0.6 }, new[] { readResult.MeasuredCenter.X, readResult.MeasuredCenter.Y, readResult.MeasuredCenter.Z }.Select(x => Math.Round(x, 12)));
            Assert.Equal(12.0, readResult.TargetRotationFaceI.Degree, 12);
            // Compared exactly, so the distance in meters must come back unchanged.
            Assert.Equal(10.05, readResult.PlaneDistanceFaceI.Meters);
            // A result whose State is Success is expected to report MeasurementSucceeded.
            Assert.Equal(TargetScanResultState.MeasurementSucceeded, readResult.TargetScanResultState);
        }
    }
}
