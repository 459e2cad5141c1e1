/*
 * Refines a camera pose from the activity's starting orientation and its match list, then scores
 * every match against the refined pose. The image fit module is called twice, first for the pose
 * and then for per-match errors, and both results go into CurrentResult.
 */
using System.Linq;
using Alrinor.Scanning.Algorithm.ImageFitModule;
using Alrinor.Scanning.Data;
using Alrinor.Scanning.Hardware;

namespace Alrinor.Scanning.ScanControl.Executors
{
	/// <summary>
	/// task: This Task is to compute the corresponding camera orientation
	/// by using the raw data for a camera orientation calculation (TIE match result)
	/// </summary>
	internal class ExtCamFieldOrientReCalculationExecutor : ActivityExecutor<ExtCamFieldOrientReCalculation, ExtCamFieldOrientReCalculationResult>
	{
		private readonly IImageFitModule _extCamFieldOrientCalculation;

		public ExtCamFieldOrientReCalculationExecutor(ScanControl scanControl, Activity activity, ExecutionContext context, IImageFitModule extCamFieldOrientCalculation, ITiltSensor tiltSensor, ISensorControl sensorControl)
				: base(activity, context, tiltSensor, sensorControl)
		{
			ScanControl = scanControl;
			_extCamFieldOrientCalculation = extCamFieldOrientCalculation;

			CurrentResult = new ExtCamFieldOrientReCalculationResult(System.Guid.NewGuid(), context.Id, context.Setup.ProjectId, context.Setup.Id, activity.Id, System.DateTime.Now, "");
		}

		protected override void RunActivityProcedure()
		{
			var initialPose = Activity.Orientation;
			// One materialized list is fitted, updated and stored, so the FitError set in the loop
			// lands on the same objects placed in the result.
			var matches = Activity.Matches.ToList();
			var refinedPose = _extCamFieldOrientCalculation.FindPose(initialPose, matches);
			var fitErrors = _extCamFieldOrientCalculation.ComputePoseError(refinedPose, matches);

			CurrentResult.Orientation = refinedPose;
			foreach (var match in matches)
			{
				// Pairs errors by fisheye image index and target index; First throws if the error
				// list lacks an entry for some match.
				match.FitError = fitErrors.First(d => d.FisheyeImageIndex == match.FisheyeImageIndex && d.TargetIndex == match.TargetIndex);
			}
			CurrentResult.Matches = matches;
		}
	}
}
