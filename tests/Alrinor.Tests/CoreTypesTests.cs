/*
 * Pins down basic value types against values worked out by hand, mostly to 12 decimal places.
 * Covered are angle wrapping and unit conversion, tilt rotation with the telescope azimuth, the
 * mapping between sensor vectors and x, y, z, and face separation. Further tests cover the event
 * rules of CancellationTokenEx and the flags and group progress of ScanControlProgress. Each test
 * drives one type with hand-picked inputs.
 */
using System;
using System.Collections.Generic;
using Alrinor.Scanning;
using Alrinor.Scanning.Control;
using Alrinor.Scanning.Data;
using Alrinor.Scanning.Mathematics;
using Xunit;

namespace Alrinor.Tests
{
    public class CoreTypesTests
    {
        /// <summary>
        /// Every case is checked on Angle's circle properties and on the static AngleHelper
        /// conversions, so both paths must agree. For 1.5π the signed result is 1.5π - 2π = -0.5π,
        /// and -0.5π maps to the unsigned 1.5π.
        /// </summary>
        [Fact]
        public void AnglesWrapIntoTheirCircleAtTheBoundariesAndConvertUnits()
        {
            // signed circle is [-π, π), unsigned [0, 2π): the upper bound itself wraps to the lower one
            var cases = new[]
            {
                new { Radian = Math.PI, Signed = -Math.PI, Unsigned = Math.PI },
                new { Radian = -Math.PI, Signed = -Math.PI, Unsigned = Math.PI },
                new { Radian = 2 * Math.PI, Signed = 0.0, Unsigned = 0.0 },
                new { Radian = 1.5 * Math.PI, Signed = -0.5 * Math.PI, Unsigned = 1.5 * Math.PI },
                new { Radian = -0.5 * Math.PI, Signed = -0.5 * Math.PI, Unsigned = 1.5 * Math.PI },
            };
            foreach (var c in cases)
            {
                // The integer argument is xUnit's decimal precision: both values are rounded to 12
                // places before comparing.
                Assert.Equal(c.Signed, Angle.FromRadian(c.Radian).SignedCircle.Radian, 12);
                Assert.Equal(c.Unsigned, Angle.FromRadian(c.Radian).UnsignedCircle.Radian, 12);
                Assert.Equal(c.Signed, AngleHelper.ConvertToSignedRadian(c.Radian), 12);
                Assert.Equal(c.Unsigned, AngleHelper.ConvertToUnsignedRadian(c.Radian), 12);
            }

            // a hair below zero must not come out as 2π
            Assert.InRange(Angle.FromRadian(-1e-17).UnsignedCircle.Radian, 0.0, 2 * Math.PI - 1e-9);
            // In doubles, -1e-17 + 2π rounds to exactly 2π, because 1e-17 is far below half the
            // spacing of doubles near 2π. The upper bound 2π - 1e-9 rejects that result.
            Assert.InRange(AngleHelper.ConvertToUnsignedRadian(-1e-17), 0.0, 2 * Math.PI - 1e-9);

            Assert.Equal(1.0, Angle.FromArcSec(3600).Degree, 12);
            // 10° 30' 36" is 10 + 30/60 + 36/3600 = 10.51 degrees, and π radians is 180 × 3600 =
            // 648000 arc seconds.
            Assert.Equal(10.51, Angle.FromDegreeMinSec(10, 30, 36).Degree, 12);
            Assert.Equal(648000.0, AngleHelper.Rad2ArcSec(Math.PI), 6);
            Assert.Equal(Math.PI, AngleFunctions.ArcSec2Rad(648000.0), 12);
        }

        [Fact]
        public void TiltFollowsTheTelescopeAndSensorVectorsMapToXyz()
        {
            // tilt of 1 mrad towards azimuth 0 (north): seen from east (90°) the length axis is level
            // and the cross axis (to the right, i.e. south) reads it negative; from south both flip
            var north = new Tilt(Tilt.Statuses.Valid, 0L, 1e-3, 0.0, 0.0);
            // A quarter turn from north moves the whole 1e-3 from the length axis onto the cross
            // axis with a negative sign. Azimuth becomes the new π/2.
            Tilt east = north.RotateToAz(Angle.FromDegree(90));
            Assert.Equal(0.0, east.Length, 12);
            Assert.Equal(-1e-3, east.Cross, 12);
            Assert.Equal(Math.PI / 2, east.Azimuth, 12);

            var any = new Tilt(Tilt.Statuses.Valid, 0L, 3e-4, -2e-4, 1.0);
            // The last constructor argument is the azimuth the components refer to. A half turn
            // from 1.0 to 1.0 + π flips the sign of both components.
            Tilt opposite = any.RotateToAz(Angle.FromRadian(1.0 + Math.PI));
            Assert.Equal(-3e-4, opposite.Length, 12);
            Assert.Equal(2e-4, opposite.Cross, 12);
            // Two rotations, to 2.5 and back to 1.0, must restore the original components, so
            // nothing is lost or accumulated over successive rotations.
            Tilt back = any.RotateToAz(Angle.FromRadian(2.5)).RotateToAz(Angle.FromRadian(1.0));
            Assert.Equal(any.Length, back.Length, 12);
            Assert.Equal(any.Cross, back.Cross, 12);

            // x = d·cos(el)·sin(az), y = d·cos(el)·cos(az), z = d·sin(el)
            SensorVector v = SensorVector.FromXYZ(1.0, 1.0, Math.Sqrt(2.0));
            // For (1, 1, √2) the distance is √(1 + 1 + 2) = 2, the elevation is asin(√2 / 2) = π/4
            // and the azimuth is atan2(1, 1) = π/4.
            Assert.Equal(Math.PI / 4, v.Direction.Az, 12);
            Assert.Equal(Math.PI / 4, v.Direction.El, 12);
            Assert.Equal(2.0, v.Distance, 12);
            SensorVector east5 = SensorVector.FromAzElDist(Math.PI / 2, 0.0, 5.0);
            Assert.Equal(5.0, east5.X, 12);
            // cos(π/2) in doubles is about 6e-17, so Y is about 3e-16, which rounds to 0 at 12
            // places.
            Assert.Equal(0.0, east5.Y, 12);
            Assert.Equal(0.0, east5.Z, 12);

            // a face II reading (az + π, π - el) is the same direction as face I (az, el)
            Tuple<double, double, int> face = AngleFunctions.SeparateFaceFromDirection(0.3 + Math.PI, Math.PI - 0.2);
            // Values are rounded to 12 places first because the tuple comparison needs exact
            // equality. Item3 is the face number, 2 here.
            Assert.Equal(Tuple.Create(0.3, 0.2, 2), Tuple.Create(Math.Round(face.Item1, 12), Math.Round(face.Item2, 12), face.Item3));
        }

        [Fact]
        public void CancellationTokenSignalsOnlyChangesAndCancelIsFinal()
        {
            // Only changes of state raise events. Resume while running, a second Suspend and a
            // second Resume are silent. After Cancel, neither Resume, Suspend nor a repeated
            // Cancel raises anything, which leaves the four expected entries.
            var source = new CancellationTokenEx();
            ICancellationTokenEx token = source.Token;
            var events = new List<string>();
            token.SuspendRequested += () => events.Add("suspend");
            token.ResumeRequested += () => events.Add("resume");
            token.CancellationRequested += () => events.Add("cancel");

            source.Resume();
            source.Suspend();
            source.Suspend();
            source.Resume();
            source.Resume();
            // Does not throw, since only Suspend and Resume have been called so far.
            token.ThrowIfCancellationRequested();
            source.Suspend();
            source.Cancel();
            source.Cancel();
            source.Resume();
            source.Suspend();

            Assert.Equal(new[] { "suspend", "resume", "suspend", "cancel" }, events);
            Assert.True(token.IsCancellationRequested);
            // Once cancelled, the token stays cancelled and keeps throwing
            // OperationCanceledException, even after the later Resume and Suspend.
            Assert.Throws<OperationCanceledException>(() => token.ThrowIfCancellationRequested());
        }

        [Fact]
        public void ProgressTellsWhatTheUserMayDoAndHowFarTheGroupIs()
        {
            var progress = new ScanControlProgress();
            var events = new List<ProgressEventArgs>();
            progress.ProgressChangedEvent += (s, e) => events.Add(e);

            // With no flags set, cancel, suspend and resume are all allowed.
            progress.SetControlFlags(Progress.ControlFlags.None);
            Assert.True(progress.CanCancel && progress.CanSuspend && progress.CanResume);
            progress.SetControlFlags(Progress.ControlFlags.SuppressCancel);
            Assert.False(progress.CanCancel);
            // Changing the flags raises ProgressChangedEvent, and the newest event's args already
            // carry the reduced permission.
            Assert.False(events[events.Count - 1].CanCancel);
            // a continuous distance measurement only ends by cancelling
            progress.SetControlFlags(Progress.ControlFlags.RunContinuously);
            Assert.True(progress.CanCancel);
            // permissions mirrored from a client's event args state it exactly
            progress.SetControlFlags(Progress.ControlFlags.CanCancel);
            Assert.True(progress.CanCancel);
            Assert.False(progress.CanSuspend || progress.CanResume);

            progress.SetControlFlags(Progress.ControlFlags.NoUpdate);
            // The count is taken after setting NoUpdate, so an event raised by SetControlFlags
            // itself is not counted. Only SetTaskProgress must stay silent.
            int count = events.Count;
            progress.SetTaskProgress(5);
            Assert.Equal(count, events.Count);

            // 1 s and 3 s of activities: once the first is done the group is a quarter through
            Guid first = Guid.NewGuid();
            // The flags go back to None so that the progress events below are raised again.
            progress.SetControlFlags(Progress.ControlFlags.None);
            progress.ResetTaskGroupProgress(new ActivityGroup("group"));
            // Estimates are milliseconds per activity id, so 1000 + 3000 gives a GroupEnd of 4000.
            progress.SetEstimatedActivityTimes(new Dictionary<Guid, int> { { first, 1000 }, { Guid.NewGuid(), 3000 } });
            Assert.Equal(0L, progress.GroupProgress);
            // Removing an id from the exposed EstimatedActivityTimes dictionary is expected to
            // count that activity as done. The next event reports GroupProgress 1000, which is
            // 4000 in total minus the 3000 still estimated. GroupEnd stays 4000, and TaskProgress
            // is the 6 just set.
            progress.EstimatedActivityTimes.Remove(first);
            progress.SetTaskProgress(6);
            ProgressEventArgs last = events[events.Count - 1];
            Assert.Equal(new long?[] { 1000, 4000, 6 }, new long?[] { last.GroupProgress, last.GroupEnd, last.TaskProgress });
            // Passing a null group clears GroupEnd.
            progress.ResetTaskGroupProgress(null);
            Assert.Null(progress.GroupEnd);
        }
    }
}
