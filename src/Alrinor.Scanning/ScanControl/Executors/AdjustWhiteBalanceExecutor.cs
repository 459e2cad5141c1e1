/*
 * Works out custom white balance gains for the camera from a series of test exposures. The image
 * grabber is switched to white balance adjustment mode, and one color measurement is taken for
 * each of 23 exposure times. For each channel, only normalized averages strictly between 0.2 and
 * 0.9 are kept. A linear regression is fitted for each channel, and each gain is the largest slope
 * divided by that channel's slope. The gains go into the kinematic correction parameters and a
 * file, and the grabber's previous white balance mode is restored in a finally block.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Alrinor.Scanning.Control;
using Alrinor.Scanning.Data;
using Alrinor.Scanning.Hardware;
using Alrinor.Scanning.Mathematics;

namespace Alrinor.Scanning.ScanControl.Executors {
  // Measures the camera color response and stores custom white balance gains
  internal class AdjustWhiteBalanceExecutor : ActivityExecutor<AdjustWhiteBalance, AdjustWhiteBalanceResult> {
    // Initializes a new instance of the <see cref="AdjustWhiteBalanceExecutor" /> class.
    public AdjustWhiteBalanceExecutor(ScanControl scanControl, Activity activity, ExecutionContext context, ITiltSensor tiltSensor, ISensorControl sensorControl)
      : base(activity, context, tiltSensor, sensorControl) {
      ScanControl = scanControl;
      CurrentResult = new AdjustWhiteBalanceResult(
        Guid.NewGuid(),
        context.Id,
        context.Setup.ProjectId,
        context.Setup.Id,
        activity.Id,
        DateTime.Now);
    }

    /// <summary>
    /// Measures the color averages for a series of exposure times and derives the white balance gains.
    /// </summary>
    protected override void RunActivityProcedure() {
      // Saved first so the finally block can put it back after a success, a cancellation or an
      // exception.
      ImageWhiteBalance currentImageWhiteBalance = ScanControl.ImageGrabber.WhiteBalance;

      // Each entry gives one measurement and one progress step, and the values are all distinct,
      // so no dictionary key below can repeat.
      TimeSpan[] exposureTimes = new[] {
        TimeSpan.FromMilliseconds(1),
        TimeSpan.FromMilliseconds(2),
        TimeSpan.FromMilliseconds(3),
        TimeSpan.FromMilliseconds(4),
        TimeSpan.FromMilliseconds(5),
        TimeSpan.FromMilliseconds(10),
        TimeSpan.FromMilliseconds(20),
        TimeSpan.FromMilliseconds(30),
        TimeSpan.FromMilliseconds(40),
        TimeSpan.FromMilliseconds(50),
        TimeSpan.FromMilliseconds(60),
        TimeSpan.FromMilliseconds(70),
        TimeSpan.FromMilliseconds(80),
        TimeSpan.FromMilliseconds(90),
        TimeSpan.FromMilliseconds(100),
        TimeSpan.FromMilliseconds(200),
        TimeSpan.FromMilliseconds(300),
        TimeSpan.FromMilliseconds(400),
        TimeSpan.FromMilliseconds(500),
        TimeSpan.FromMilliseconds(625),
        TimeSpan.FromMilliseconds(750),
        TimeSpan.FromMilliseconds(875),
        TimeSpan.FromMilliseconds(1000),
      };

      // Each map takes exposure time in milliseconds as the key and the normalized channel average
      // as the value, and becomes one regression sample.
      Dictionary<double, double> red = new Dictionary<double, double>(exposureTimes.Length);
      Dictionary<double, double> green = new Dictionary<double, double>(exposureTimes.Length);
      Dictionary<double, double> blue = new Dictionary<double, double>(exposureTimes.Length);

      // One step per exposure, one for the gain calculation and one for writing the parameters: 23
      // + 2 = 25.
      var totalTasks = exposureTimes.Length + 2;
      CurrentProgress.ResetTaskProgress(Activity.Id, totalTasks);
      // Cancel stays suppressed in the progress flags during the measurement loop and is
      // re-enabled after it.
      CurrentProgress.SetControlFlags(Progress.ControlFlags.SuppressCancel);

      int taskCount = 0;
      ScanControl.ImageGrabber.WhiteBalance = ImageWhiteBalance.AdjustWhiteBalance;
      try {
      // Select is lazy, so each MeasureColor call runs only when the loop reaches it, and the
      // cancellation check follows each measurement.
      foreach (var stat in exposureTimes.Select(d => new { ExpositionTime = d, ColorStatistics = ScanControl.ImageGrabber.MeasureColor(d, 200) })) {

        Context.CancellationToken.ThrowIfCancellationRequested();

        Tracer.TraceEvent(TraceEventType.Verbose, 0, "Taken image with {0}ms exposure time. Color averages: red:{1} green:{2} blue:{3}",
          stat.ExpositionTime.TotalMilliseconds, stat.ColorStatistics.RedAverage, stat.ColorStatistics.GreenAverage, stat.ColorStatistics.BlueAverage);

        // Scales the 0..255 averages to 0..1; for example, an average of 153 gives 0.6.
        double redDouble = stat.ColorStatistics.RedAverage / 255.0;
        double greenDouble = stat.ColorStatistics.GreenAverage / 255.0;
        double blueDouble = stat.ColorStatistics.BlueAverage / 255.0;

        // Each channel is filtered on its own, so one exposure can add a sample for green but not
        // for red.
        if (redDouble < 0.9 && redDouble > 0.2) {
          red.Add(stat.ExpositionTime.TotalMilliseconds, redDouble);
        }
        if (greenDouble < 0.9 && greenDouble > 0.2) {
          green.Add(stat.ExpositionTime.TotalMilliseconds, greenDouble);
        }
        if (blueDouble < 0.9 && blueDouble > 0.2) {
          blue.Add(stat.ExpositionTime.TotalMilliseconds, blueDouble);
        }
        taskCount++;
        CurrentProgress.SetTaskProgress(taskCount);
      }

      CurrentProgress.SetControlFlags(Progress.ControlFlags.None);

      // Item1 of the regression result is taken as the slope of normalized average against
      // exposure time in milliseconds.
      double redSlope = LinearRegression.CalculateLinearRegression(red.Keys.ToArray(), red.Values.ToArray()).Item1;
      double greenSlope = LinearRegression.CalculateLinearRegression(green.Keys.ToArray(), green.Values.ToArray()).Item1;
      double blueSlope = LinearRegression.CalculateLinearRegression(blue.Keys.ToArray(), blue.Values.ToArray()).Item1;

      Tracer.TraceEvent(TraceEventType.Verbose, 0, "Calculated Regression slope: red:{0} green:{1} blue:{2}", 
        redSlope, greenSlope, blueSlope);

      // For example, slopes of red 0.002, green 0.004 and blue 0.003 give a maximum of 0.004 and
      // gains of 2.0, 1.0 and about 1.333, so the steepest channel gets 1.
      var maxSlope = Math.Max(Math.Max(redSlope, greenSlope), blueSlope);
      var redGain = maxSlope / redSlope;
      var greenGain = maxSlope / greenSlope;
      var blueGain = maxSlope / blueSlope;
      Tracer.TraceEvent(TraceEventType.Verbose, 0, "Calculated Gains: red:{0} green:{1} blue:{2}",
        redGain, greenGain, blueGain);

      taskCount++;
      CurrentProgress.SetTaskProgress(taskCount);

      // The parameters are read, the three custom white balance values are set, and the result is
      // assigned back and written to kinParams.bin.
      KinParams kinParameters = ScanControl.KinModule.CorrectionParameters;
      kinParameters.WBCustomRed = redGain;
      kinParameters.WBCustomGreen = greenGain;
      kinParameters.WBCustomBlue = blueGain;
      ScanControl.KinModule.CorrectionParameters = kinParameters;
      KinParams.WriteParamsToFile(kinParameters, Path.Combine(ScannerEnvironment.Instance.UserMachineConfigFolder, "kinParams.bin"));

      taskCount++;
      CurrentProgress.SetTaskProgress(taskCount);

      } finally {
        // Restores the mode saved at the start.
        ScanControl.ImageGrabber.WhiteBalance = currentImageWhiteBalance;
      }
    }
  }
}
