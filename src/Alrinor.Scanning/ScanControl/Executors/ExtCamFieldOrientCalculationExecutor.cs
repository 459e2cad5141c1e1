/*
 * Computes an external camera orientation from the target measurements held by the activity. For
 * each measurement, the target scan result is turned into a fit and the matching fisheye pictures
 * are opened as streams from a scan store. That store is the local one when this host's addresses
 * match the control store's URIs; otherwise it is created from the connection or the first URI.
 * The image-fit module matches the targets against the pictures. When there are matches, a pose
 * and per-match errors are computed and stored on CurrentResult; with no matches, only the empty
 * match array is stored.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using Alrinor.Scanning.Algorithm.ImageFitModule;
using Alrinor.Scanning.Data;
using Alrinor.Scanning.Hardware;
using System.IO;
using System.Net;
using Alrinor.Scanning.ScanControl;

namespace Alrinor.Scanning.ScanControl.Executors
{
    internal class ExtCamFieldOrientCalculationExecutor : ActivityExecutor<ExtCamFieldOrientCalculation, ExtCamFieldOrientCalculationResult>
    {
        private readonly IScanStore mLocalScanStore;
        private readonly IImageFitModule m_extCamFieldOrientCalculation;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public ExtCamFieldOrientCalculationExecutor(ScanControl scanControl,
            Activity activity, ExecutionContext context, IScanStore localScanStore, IImageFitModule extCamFieldOrientCalculation, ITiltSensor tiltSensor, ISensorControl sensorControl)
            : base(activity, context, tiltSensor, sensorControl)
        {
            ScanControl = scanControl;
            mLocalScanStore = localScanStore;
            m_extCamFieldOrientCalculation = extCamFieldOrientCalculation;
            // The result starts with a new id and empty text; RunActivityProcedure later fills
            // Matches and, only when matches exist, Orientation.
            CurrentResult = new ExtCamFieldOrientCalculationResult(Guid.NewGuid(), context.Id, context.Setup.ProjectId, context.Setup.Id, activity.Id, DateTime.Now,
                "");

            // Because this check runs in the constructor, an activity without measurements fails
            // at construction, before any run starts.
            if (Activity == null || Activity.ExtCamFiledOrientMeasResults == null || Activity.ExtCamFiledOrientMeasResults.Count == 0)
            {
                throw new IndexOutOfRangeException("extCamFieldOrientCalculationAcivity is Empty");
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void RunActivityProcedure()
        {
            if (Activity == null || !Activity.ExtCamFiledOrientMeasResults.Any())
            {
                throw new ArgumentOutOfRangeException("camFieldOrientCalculation");
            }
            var targetForMatches = new List<TargetForMatch>();
            var fisheyeImagesWithModel = new List<Tuple<Stream, ExtCamFisheyeImageOrientation>>();

            // The store is resolved once per run and reused for every measurement and picture.
            var scanStore = GetScanStore(Context.ControlScanStore);
            var setupProjectId = Context.Setup.ProjectId;

            foreach (var target in Activity.ExtCamFiledOrientMeasResults)
            {
                var targetFit = ConvertMeasResultToTargetFit(target);
                // Each measurement adds a target even when its image result is not found below, so
                // the target list can cover measurements that contribute no pictures.
                targetForMatches.Add( new TargetForMatch(target.TargetScanResult.Target.FitType, targetFit));

                var scanresults = scanStore.GetResults(setupProjectId, target.ImageResult.SetupId);
                // Takes the result with the image's id from that setup's results and keeps it only
                // if it is an ImageScanExtCamResult; otherwise the result is null and the
                // measurement adds no pictures.
                var imageresult = scanresults.Where(d => d.Id == target.ImageResult.Id).OfType<ImageScanExtCamResult>().FirstOrDefault();
                if (imageresult == null)
                    continue;
                // Each picture adds one pair of an opened blob-slice stream and its orientation
                // model, in picture order.
                fisheyeImagesWithModel.AddRange(imageresult.Pictures.Select(f => Tuple.Create(scanStore.GetBlobSliceStream(setupProjectId, f.Blob.BlobSliceId), f.Model)));
            }

            var matches = 
                m_extCamFieldOrientCalculation.FindMatchExtCam(targetForMatches.ToArray(), fisheyeImagesWithModel.ToArray(), CurrentProgress).ToArray();

            if (matches.Length == 0)
            {
                CurrentResult.Matches = matches;
            }
            else
            {
                // This guards the First call below: matches with no collected pictures cannot
                // supply camera intrinsics.
                if (fisheyeImagesWithModel.Count == 0)
                {
                    throw new IndexOutOfRangeException("fisheyeImagesWithModel is Empty");
                }
                // The intrinsics for the whole pose come only from the first collected picture's
                // model.
                var fisheyeintrinsic =
                fisheyeImagesWithModel.First().Item2.VCam;
                var poseInEv = m_extCamFieldOrientCalculation.FindPose(fisheyeintrinsic, matches);
                var poseErrors = m_extCamFieldOrientCalculation.ComputePoseError(poseInEv, matches);
                foreach (var item in matches)
                {
                    // First throws if no pose error has both the same picture index and the same
                    // target index as the match.
                    item.FitError = poseErrors.First(d => d.FisheyeImageIndex == item.FisheyeImageIndex && d.TargetIndex == item.TargetIndex);
                }
                CurrentResult.Matches = matches;
                CurrentResult.Orientation = poseInEv;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private TargetFit ConvertMeasResultToTargetFit(ExtCamOrientMeasurement d)
        {
            var center = d.TargetScanResult.MeasuredCenter;
            var normal = d.TargetScanResult.NormalVector;
            var dist = d.TargetScanResult.PlaneDistanceFaceI;
            var angle = d.TargetScanResult.TargetRotationFaceI;
            return new TargetFit(center, normal, dist, angle);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private IScanStore GetScanStore(IControlScanStore controlScanStore )
        {
            // Compares the string forms of all of this host's addresses with the control store's
            // URI strings by exact equality, so an entry matches only if it is written exactly as
            // IPAddress.ToString() renders it.
            var host = Dns.GetHostAddresses(Dns.GetHostName());
            var hostsAddresses = host.Select(d => d.ToString());
            var overlappingUris = hostsAddresses.Intersect(controlScanStore.GetUri()).ToArray();
            if (overlappingUris.Any())
            {
                return mLocalScanStore;
            }

            var connection = controlScanStore.GetScanStoreConnection();
            // The connection's address and NetTcpPort are preferred; without a connection, the
            // first URI is used, and that is null when the URI list is empty.
            return connection != null ? ScanStoreFactory.Create(connection.Address, connection.NetTcpPort) : ScanStoreFactory.Create(controlScanStore.GetUri().FirstOrDefault());
        }

    }
}
