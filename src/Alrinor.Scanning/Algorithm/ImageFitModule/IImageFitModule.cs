/*
 * Declares image fitting for an external camera. It matches targets against fisheye image streams
 * paired with their orientations, fits a camera pose to the matches, and computes an array of pose
 * errors.
 */
using System.Collections.Generic;
using System.IO;
using Alrinor.Scanning.Data;
using System;

namespace Alrinor.Scanning.Algorithm.ImageFitModule
{
    public interface IImageFitModule
   {
       IEnumerable<ExtCamFieldOrientMatchWithThumbnail> FindMatchExtCam(TargetForMatch[] targets, Tuple<Stream, ExtCamFisheyeImageOrientation>[] fisheyeImages, Progress progress);
       VCamera FindPose(VCamera vCam, IEnumerable<ExtCameraOrientFitMatch> matches);
       ExtCameraOrientFitError[] ComputePoseError(VCamera vCam, IEnumerable<ExtCameraOrientFitMatch> matches);
   }
}
