/*
 * Orients an external fisheye camera through the native image module, using targets whose centers
 * are known in sensor coordinates. FindMatchExtCam decodes each image to packed RGB, pins the
 * buffers, and hands the native matcher the targets, per-target search radii, per-image camera
 * models, RKin rows and the starting pose. It then turns each window found into a target pixel and
 * a JPEG thumbnail. FindPose and ComputePoseError pack their matches with ToNativeTargets:
 * FindPose refits only the six pose values, and ComputePoseError returns each match's reprojection
 * error. Each public method checks its camera with CheckCamera first, since the packing reads
 * Params up to index 13.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using Alrinor.Scanning.Data;
using Alrinor.Scanning.Measurement;
using ModuleErrors;
using Matrix = Alrinor.Scanning.Mathematics.Matrix;

namespace Alrinor.Scanning.Algorithm.ImageFitModule
{
    /// <summary>
    /// The external camera orientation through ImgModule.dll (layouts as stubs/native/ImgModule.c reads them):
    /// <list type="bullet">
    /// <item>A camera model is the <see cref="VCamera.Params"/> vector: [0..2] rotation vector r and [3..5] translation t
    /// of the pose (a point X_h of the alidade frame is R(r) X_h + t in the camera frame, z the optical axis), [6] focal
    /// length f, [7..8] principal point (pixel), [9..12] fisheye distortion k1..k4, [13] skew. A pose array holds its
    /// first 6 values as floats; a <c>NativeCameraModel</c> holds f, cx, cy (Intrinsics) and k1..k4, skew (Distortion).</item>
    /// <item>IMG_FindMatchesExtCam: one <c>NativeFeature</c> per image (Bounds: the image, RGB rows from X = Y = 0;
    /// Calibration.Secondary: its RKin row by row), one <c>NativeCameraModel</c> per image, one <c>NativeTarget</c> per
    /// target (Translation: the center), a search radius (pixel) per target, the initial pose; outputMatches
    /// [image · targets + target] gets the window around the target found (X, Y its top-left corner, Width, Height), all
    /// 0 when the target is not seen. Returns the number found, negative on an error.</item>
    /// <item>IMG_FindPose / IMG_ComputeError: one <c>NativeTarget</c> per match (Index: target, Status: image, Camera: the
    /// camera model, Rotation: the rotation vector of the image's RKin, Matrix[0..1]: the pixel the target was found at,
    /// Translation: the target center, Score: the weight); IMG_ComputeError writes each match's reprojection error
    /// (pixel) to its Error. Both return 0 or an error code.</item>
    /// </list>
    /// RKin turns tilt-corrected sensor coordinates into alidade coordinates.
    /// </summary>
    unsafe public partial class ImageFitter
    {
        /// <summary>
        /// The Params length the layout above needs: indexes 0 to 13.
        /// </summary>
        private const int CameraParameterCount = 14;
        /// <summary>
        /// Params[0..5] hold the rotation vector and translation; the native calls take and fit
        /// only these, as floats.
        /// </summary>
        private const int PoseParameterCount = 6;
        /// <summary>
        /// The smallest search radius in pixels, used for far or small targets.
        /// </summary>
        private const int MinimumSearchRadius = 16;
        /// <summary>
        /// Passed to IMG_FindMatchesExtCam as its iteration count.
        /// </summary>
        private const int MaximumMatchIterations = 10;
        /// <summary>
        /// Passed to IMG_FindPose as its iteration count.
        /// </summary>
        private const int PoseIterations = 50;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public IEnumerable<ExtCamFieldOrientMatchWithThumbnail> FindMatchExtCam(TargetForMatch[] targets, Tuple<Stream, ExtCamFisheyeImageOrientation>[] fisheyeImages, Progress progress)
        {
            if (targets == null)
            {
                throw new ArgumentNullException("targets");
            }

            if (fisheyeImages == null)
            {
                throw new ArgumentNullException("fisheyeImages");
            }

            var result = new List<ExtCamFieldOrientMatchWithThumbnail>();
            // Empty arrays return an empty list before the camera is checked, so they need no
            // camera model.
            if (targets.Length == 0 || fisheyeImages.Length == 0)
            {
                return result;
            }

            // The first image's model supplies the focal length for the search radii, the starting
            // pose, and the model for any image without its own.
            VCamera camera = fisheyeImages[0].Item2.VCam;
            CheckCamera(camera);

            // When this debug property is "true", the inputs are saved before any decoding.
            string propertyValue = debugManager.GetProperty(DebugManager.DebugProperties.SaveOriginalCanonImage);
            if (propertyValue != null && bool.Parse(propertyValue))
            {
                SerializeInputDataAndSave(targets.Select(t => t.TargetFit).ToArray(), fisheyeImages);
            }

            if (progress != null)
            {
                // One step per decoded image, plus a last one once the results are built.
                progress.ResetProgress(fisheyeImages.Length + 1);
            }

            int numTargets = targets.Length;
            int numImages = fisheyeImages.Length;

            var nativeTargets = new NativeTarget[numTargets];
            var searchRadii = new int[numTargets];
            for (int k = 0; k < numTargets; k++)
            {
                SensorVector center = targets[k].TargetFit.Center;
                // Index k is the target's column in outputMatches and its index in the matches
                // returned.
                nativeTargets[k].Index = k;
                SetTranslation(ref nativeTargets[k], center);

                // The window holds the whole target with half its size to spare.
                double apparentSize = camera.Params[PoseParameterCount] * targets[k].TargetFitType.GetDefaultDiameter() / Math.Max(center.Distance, 0.1);
                // Example: with f = 800 px, a default diameter of 0.1 and a distance of 2 in the
                // same unit, 800 · 0.1 / 2 = 40 gives radius 40. At a distance of 10 it is 8,
                // which is raised to 16. Max(distance, 0.1) keeps a zero distance from dividing by
                // zero.
                searchRadii[k] = Math.Max(MinimumSearchRadius, (int)Math.Ceiling(apparentSize));
            }

            // The starting pose: the first six camera values as floats.
            var pose = camera.Params.Take(PoseParameterCount).Select(x => (float)x).ToArray();
            var features = new NativeFeature[numImages];
            var models = new NativeCameraModel[numImages];
            var pixels = new byte[numImages][];
            // Default handles are not allocated, so the finally block frees only those that were
            // pinned, also when decoding fails partway.
            var handles = new System.Runtime.InteropServices.GCHandle[numImages];
            // One window per image and target, stored at i · numTargets + k.
            var outputMatches = new NativeBounds[numImages * numTargets];
            try
            {
                for (int i = 0; i < numImages; i++)
                {
                    ExtCamFisheyeImageOrientation orientation = fisheyeImages[i].Item2;
                    int width;
                    pixels[i] = DecodeImage(fisheyeImages[i].Item1, out width);
                    // Pinned so the native module gets a fixed address. The pin lasts only until
                    // the finally block, so the pointer is valid only for the call below.
                    handles[i] = System.Runtime.InteropServices.GCHandle.Alloc(pixels[i], System.Runtime.InteropServices.GCHandleType.Pinned);
                    features[i].Bounds.Width = width;
                    // Three bytes per pixel: a 4000-pixel-wide image of 36,000,000 bytes has
                    // 36,000,000 / 3 / 4000 = 3000 rows.
                    features[i].Bounds.Height = pixels[i].Length / 3 / width;
                    features[i].Bounds.Pixels = (RgbPixel*)handles[i].AddrOfPinnedObject();
                    // RKin goes to the native side as nine floats, row by row.
                    double[] rKin = RowsOf(orientation.RKin);
                    fixed (float* secondary = &features[i].Calibration.Secondary.FixedElementField)
                    {
                        for (int n = 0; n < 9; n++)
                        {
                            secondary[n] = (float)rKin[n];
                        }
                    }

                    models[i].Id = i;
                    // An image's own model wins; otherwise the first image's model is used.
                    SetCameraModel(ref models[i], orientation.VCam ?? camera);

                    if (progress != null)
                    {
                        progress.SetTaskProgress(i + 1);
                    }
                }

                int found;
                fixed (NativeFeature* featurePtr = features)
                fixed (NativeCameraModel* modelPtr = models)
                fixed (NativeTarget* targetPtr = nativeTargets)
                fixed (int* radiusPtr = searchRadii)
                fixed (float* posePtr = pose)
                fixed (NativeBounds* outputPtr = outputMatches)
                {
                    // The image count is passed both as the feature count and as the model count,
                    // one model per image.
                    found = IMG_FindMatchesExtCam(featurePtr, numImages, modelPtr, numImages, targetPtr, radiusPtr, numTargets, posePtr, MaximumMatchIterations, outputPtr);
                }

                // A negative count is an error code; the exception carries its positive value, so
                // -3 gives ModuleException(3).
                if (found < 0)
                {
                    throw new ModuleException(-found);
                }
            }
            finally
            {
                foreach (var handle in handles)
                {
                    if (handle.IsAllocated)
                    {
                        handle.Free();
                    }
                }
            }

            // Results are grouped by target: all images of target 0 come first, then those of
            // target 1.
            for (int k = 0; k < numTargets; k++)
            {
                for (int i = 0; i < numImages; i++)
                {
                    NativeBounds window = outputMatches[i * numTargets + k];
                    // A window of zero size means the target was not seen in that image.
                    if (window.Width <= 0 || window.Height <= 0)
                    {
                        continue;
                    }

                    int imageWidth = features[i].Bounds.Width;
                    int imageHeight = features[i].Bounds.Height;
                    // The radius is the half-width the search window had around the target center.
                    int radius = searchRadii[k];

                    // The window is centered on the target unless the image border cut it.
                    double x = window.X > 0 ? window.X + radius : window.X + window.Width < imageWidth ? window.X + window.Width - 1 - radius : window.X + (window.Width - 1) / 2.0;
                    // The vertical uses the same rule. Example with radius 16: a window at Y = 200
                    // gives y = 216. One cut at the top (Y = 0, Height = 20, 3000 rows) gives 0 +
                    // 20 - 1 - 16 = 3, since the full window would have started at row -13. A
                    // window touching both borders takes its middle.
                    double y = window.Y > 0 ? window.Y + radius : window.Y + window.Height < imageHeight ? window.Y + window.Height - 1 - radius : window.Y + (window.Height - 1) / 2.0;

                    // The match keeps what FindPose and ComputePoseError need later: the indexes,
                    // the target center and the image's RKin.
                    var match = new ExtCameraOrientFitMatch(k, i, targets[k].TargetFit.Center, fisheyeImages[i].Item2.RKin, x, y);
                    // The pixel arrays stay usable after unpinning, so the thumbnail is cut from
                    // the decoded image.
                    result.Add(new ExtCamFieldOrientMatchWithThumbnail(match, EncodeThumbnail(pixels[i], imageWidth, window)));
                }
            }

            if (progress != null)
            {
                // The last progress step, once every match is built.
                progress.SetTaskProgress(numImages + 1);
            }

            return result;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public VCamera FindPose(VCamera vCam, IEnumerable<ExtCameraOrientFitMatch> matches)
        {
            CheckCamera(vCam);

            // Matches the user left out (weight 0) take no part in the fit.
            NativeTarget[] segments = ToNativeTargets(vCam, matches.Where(m => m.Weight > 0));
            // The fit starts from the camera's current pose.
            float[] poseInit = vCam.Params.Take(PoseParameterCount).Select(x => (float)x).ToArray();
            var poseOut = new float[PoseParameterCount];

            int error;
            fixed (float* initPtr = poseInit)
            fixed (float* outPtr = poseOut)
            fixed (NativeTarget* segmentPtr = segments)
            {
                error = IMG_FindPose(PoseIterations, initPtr, segmentPtr, segments.Length, outPtr);
            }

            // Any nonzero return is an error code.
            if (error != 0)
            {
                throw new ModuleException(error);
            }

            // Cloned, so vCam is left unchanged. Only the six pose values are replaced, and they
            // come back with float precision; focal length, principal point, distortion and skew
            // are kept.
            var parameters = (double[])vCam.Params.Clone();
            for (int k = 0; k < PoseParameterCount; k++)
            {
                parameters[k] = poseOut[k];
            }

            return new VCamera(parameters);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public ExtCameraOrientFitError[] ComputePoseError(VCamera vCam, IEnumerable<ExtCameraOrientFitMatch> matches)
        {
            CheckCamera(vCam);
            // Unlike FindPose, matches with weight 0 are included here; they reach the native side
            // with Score 0.
            ExtCameraOrientFitMatch[] matchList = matches.ToArray();
            if (matchList.Length == 0)
            {
                // With no matches, the result is empty and the native module is not called.
                return new ExtCameraOrientFitError[0];
            }

            NativeTarget[] segments = ToNativeTargets(vCam, matchList);
            float[] pose = vCam.Params.Take(PoseParameterCount).Select(x => (float)x).ToArray();
            double reProjectionError;
            double poseError;

            int error;
            fixed (float* posePtr = pose)
            fixed (NativeTarget* segmentPtr = segments)
            {
                // The overall reprojection and pose errors are written here but not returned; only
                // each match's Error is used.
                error = IMG_ComputeError(posePtr, segmentPtr, segments.Length, &reProjectionError, &poseError);
            }

            if (error != 0)
            {
                throw new ModuleException(error);
            }

            // ToNativeTargets keeps the order, so segments[k] belongs to matchList[k].
            return matchList.Select((m, k) => new ExtCameraOrientFitError(m.TargetIndex, m.FisheyeImageIndex, segments[k].Error)).ToArray();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void CheckCamera(VCamera vCam)
        {
            // Fewer than 14 values would make the packing read past the end of Params. The message
            // names vCam also when the camera comes from the first image.
            if (vCam == null || vCam.Params == null || vCam.Params.Length < CameraParameterCount)
            {
                throw new ArgumentException("No external camera model", "vCam");
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void SetCameraModel(ref NativeCameraModel model, VCamera vCam)
        {
            // Params[6..8] become f, cx and cy, and Params[9..13] become k1..k4 and skew, as in
            // the layout above.
            fixed (NativeCameraModel* m = &model)
            {
                float* intrinsics = &m->Intrinsics.FixedElementField;
                float* distortion = &m->Distortion.FixedElementField;
                for (int k = 0; k < 3; k++)
                {
                    intrinsics[k] = (float)vCam.Params[PoseParameterCount + k];
                }

                for (int k = 0; k < 5; k++)
                {
                    distortion[k] = (float)vCam.Params[PoseParameterCount + 3 + k];
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static NativeTarget[] ToNativeTargets(VCamera vCam, IEnumerable<ExtCameraOrientFitMatch> matches)
        {
            // Materialized once, so the count and order of the segments follow the caller's
            // sequence.
            ExtCameraOrientFitMatch[] matchList = matches.ToArray();
            var segments = new NativeTarget[matchList.Length];
            for (int k = 0; k < matchList.Length; k++)
            {
                ExtCameraOrientFitMatch match = matchList[k];
                segments[k].Index = match.TargetIndex;
                // Status carries the image index, as does the camera's Id.
                segments[k].Status = match.FisheyeImageIndex;
                segments[k].Camera.Id = match.FisheyeImageIndex;
                // Every match gets the same model from vCam, unlike FindMatchExtCam, which uses
                // each image's own.
                SetCameraModel(ref segments[k].Camera, vCam);
                // The match weight becomes the native score.
                segments[k].Score = (float)match.Weight;
                SetTranslation(ref segments[k], match.TargetCenter);
                // RKin is passed as its rotation vector rather than as its nine elements.
                double[] rotation = RotationVector(RowsOf(match.RKin));
                fixed (NativeTarget* s = &segments[k])
                {
                    float* r = &s->Rotation.FixedElementField;
                    r[0] = (float)rotation[0];
                    r[1] = (float)rotation[1];
                    r[2] = (float)rotation[2];

                    // Matrix[0..1] holds the pixel where the target was found.
                    float* pixel = &s->Matrix.FixedElementField;
                    pixel[0] = (float)match.ImageX;
                    pixel[1] = (float)match.ImageY;
                }
            }

            return segments;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void SetTranslation(ref NativeTarget target, SensorVector center)
        {
            fixed (NativeTarget* t = &target)
            {
                float* translation = &t->Translation.FixedElementField;
                translation[0] = (float)center.X;
                translation[1] = (float)center.Y;
                translation[2] = (float)center.Z;
                // A fourth component of 1 makes the center a homogeneous point.
                translation[3] = 1;
            }
        }

        /// <summary>
        /// The elements of a 3 x 3 matrix row by row.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static double[] RowsOf(Matrix matrix)
        {
            var rows = new double[9];
            for (int row = 1; row <= 3; row++)
            {
                for (int column = 1; column <= 3; column++)
                {
                    // Matrix indexes run from 1, so element (2, 3) lands at (2 - 1) · 3 + 3 - 1 =
                    // 5.
                    rows[(row - 1) * 3 + column - 1] = matrix[row, column];
                }
            }

            return rows;
        }

        /// <summary>
        /// The rotation vector (axis times angle) of a rotation matrix given row by row.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static double[] RotationVector(double[] m)
        {
            // The angle comes from the trace: cos θ = (trace - 1) / 2. It is clamped so rounding
            // just outside [-1, 1] does not make Acos return NaN.
            double cosAngle = Math.Max(-1.0, Math.Min(1.0, (m[0] + m[4] + m[8] - 1.0) / 2.0));
            double angle = Math.Acos(cosAngle);
            // The skew part equals 2 sin θ times the unit axis. Example: 90° about z has rows (0,
            // -1, 0), (1, 0, 0), (0, 0, 1), so trace 1, θ = π/2, axis (0, 0, 2), sine 1 and result
            // (0, 0, π/2).
            var axis = new[] { m[7] - m[5], m[2] - m[6], m[3] - m[1] };
            double sine = Math.Sin(angle);
            // At or below 1e-6, dividing by sin θ is unreliable, so the cases below handle angles
            // near 0 and near π.
            if (sine > 1e-6)
            {
                return axis.Select(a => a / (2.0 * sine) * angle).ToArray();
            }

            if (angle < Math.PI / 2)
            {
                // Near the identity the skew part is the rotation vector.
                return axis.Select(a => a / 2.0).ToArray();
            }

            // Near a half turn: the axis from the diagonal, its signs from the symmetric part.
            var result = new double[3];
            // The largest diagonal element gives the largest axis component, so the division below
            // is by the biggest value. Example: a half turn about x has diagonal (1, -1, -1), so
            // largest = 0, result[0] = 1, the others are 0, and the vector is (π, 0, 0).
            int largest = m[0] >= m[4] && m[0] >= m[8] ? 0 : m[4] >= m[8] ? 1 : 2;
            result[largest] = Math.Sqrt(Math.Max(0.0, (m[4 * largest] + 1.0) / 2.0));
            for (int n = 0; n < 3; n++)
            {
                if (n != largest)
                {
                    // For R = 2uuᵀ - I, the two off-diagonal elements sum to 4 · u_largest · u_n.
                    // The largest component is taken as positive, which gives the same half turn
                    // as the negative one.
                    result[n] = (m[3 * largest + n] + m[3 * n + largest]) / (4.0 * result[largest]);
                }
            }

            return result.Select(a => a * angle).ToArray();
        }

        /// <summary>
        /// Decodes an image to RGB pixels, rows top down.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static byte[] DecodeImage(Stream stream, out int width)
        {
            // A seekable stream is rewound so it decodes from its start even if it was read
            // before; any other stream is read from its current position.
            if (stream.CanSeek)
            {
                stream.Position = 0;
            }

            using (var bitmap = new Bitmap(stream))
            {
                width = bitmap.Width;
                int height = bitmap.Height;
                var rgb = new byte[width * height * 3];
                // Locking as Format24bppRgb gives three bytes per pixel in blue, green, red order.
                BitmapData data = bitmap.LockBits(new Rectangle(0, 0, width, height), ImageLockMode.ReadOnly, PixelFormat.Format24bppRgb);
                try
                {
                    for (int y = 0; y < height; y++)
                    {
                        // Rows are addressed through Stride, which can exceed width · 3 by
                        // padding; the output rows are packed with no padding.
                        byte* line = (byte*)data.Scan0 + (long)y * data.Stride;
                        int o = y * width * 3;
                        for (int x = 0; x < width; x++)
                        {
                            // Bytes are swapped to red, green, blue, the RGB rows the native
                            // module and EncodeThumbnail read.
                            rgb[o + 3 * x] = line[3 * x + 2];
                            rgb[o + 3 * x + 1] = line[3 * x + 1];
                            rgb[o + 3 * x + 2] = line[3 * x];
                        }
                    }
                }
                finally
                {
                    bitmap.UnlockBits(data);
                }

                return rgb;
            }
        }

        /// <summary>
        /// Encodes the section <paramref name="window"/> of an image (RGB rows) as JPEG.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static byte[] EncodeThumbnail(byte[] rgb, int imageWidth, NativeBounds window)
        {
            using (var bitmap = new Bitmap(window.Width, window.Height, PixelFormat.Format24bppRgb))
            {
                BitmapData data = bitmap.LockBits(new Rectangle(0, 0, window.Width, window.Height), ImageLockMode.WriteOnly, PixelFormat.Format24bppRgb);
                try
                {
                    for (int y = 0; y < window.Height; y++)
                    {
                        byte* line = (byte*)data.Scan0 + (long)y * data.Stride;
                        // The start of the window's row y in the packed image. Example: for window
                        // X = 100, Y = 200 and imageWidth 4000, its first row starts at (200 ·
                        // 4000 + 100) · 3 = 2,400,300.
                        long o = ((long)(window.Y + y) * imageWidth + window.X) * 3;
                        for (int x = 0; x < window.Width; x++)
                        {
                            // Swapped back from red, green, blue to the bitmap's blue, green, red.
                            line[3 * x] = rgb[o + 3 * x + 2];
                            line[3 * x + 1] = rgb[o + 3 * x + 1];
                            line[3 * x + 2] = rgb[o + 3 * x];
                        }
                    }
                }
                finally
                {
                    bitmap.UnlockBits(data);
                }

                using (var memory = new MemoryStream())
                {
                    bitmap.Save(memory, ImageFormat.Jpeg);
                    return memory.ToArray();
                }
            }
        }
    }
}
