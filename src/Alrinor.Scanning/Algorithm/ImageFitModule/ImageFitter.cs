/*
 * Mirrors the native ImgModule interface in managed code and saves scan inputs to disk. The nested
 * structs use sequential layout so they can be passed by pointer into the Cdecl entry points, and
 * callers must keep that memory fixed for each call. GetImageFitterVersion reads the library's
 * version string and numbers. SerializeInputDataAndSave writes target fits, image orientations and
 * image streams as XML files in a CamOriData folder, plus one JPG per image. It relies on
 * CopyStream for the image copies and on Serialize for each XML file.
 */
using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using Alrinor.Scanning.Data;
using Alrinor.Scanning.Measurement;
using System.Linq;
using System;

namespace Alrinor.Scanning.Algorithm.ImageFitModule
{
    unsafe public partial class ImageFitter : IImageFitModule
    {
        #region Structures

        /// <summary>
        /// Field order and sizes must match the native struct exactly, because sequential layout
        /// hands the bytes over by pointer with no translation. Reordering or resizing any field
        /// shifts every field after it.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        struct NativeFeature
        {
            public NativeBounds Bounds;
            public NativeHeader Calibration;
            public Int32 Flags;
        };

        [StructLayout(LayoutKind.Sequential)]
        struct NativeHeader
        {
            public PrimaryBuffer Primary;

            /// <summary>
            /// This block reserves 112 bytes, room for 28 floats, but names only the first one. The
            /// other floats are reached through the address of FixedElementField.
            /// </summary>
            [StructLayout(LayoutKind.Sequential, Size = 112)]
            [UnsafeValueType()]
            public struct PrimaryBuffer
            {
                public float FixedElementField;
            }

            public SecondaryBuffer Secondary;

            /// <summary>
            /// This block reserves 36 bytes, room for 9 floats, and is read the same way from its
            /// first element.
            /// </summary>
            [StructLayout(LayoutKind.Sequential, Size = 36)]
            [UnsafeValueType()]
            public struct SecondaryBuffer
            {
                public float FixedElementField;
            }
        }

        [StructLayout(LayoutKind.Sequential)]
        struct NativeCameraModel
        {
            public int Id;
            public int Count;
            public IntrinsicsBlock Intrinsics;

            /// <summary>
            /// This block holds 3 floats in 12 bytes, and the 20-byte block below holds 5. Both are
            /// read through their first element.
            /// </summary>
            [StructLayout(LayoutKind.Sequential, Size = 12)]
            [UnsafeValueType()]
            public struct IntrinsicsBlock
            {
                public float FixedElementField;
            }

            public DistortionBlock Distortion;

            [StructLayout(LayoutKind.Sequential, Size = 20)]
            [UnsafeValueType()]
            public struct DistortionBlock
            {
                public float FixedElementField;
            }
        }

        [StructLayout(LayoutKind.Sequential)]
        struct NativeTarget
        {
            public Int32 Index;
            public Int32 Status;
            public NativeCameraModel Camera;
            public RotationBlock Rotation;

            /// <summary>
            /// The rotation, matrix and translation blocks hold 3, 28 and 4 floats. All three are
            /// reached from their first element.
            /// </summary>
            [StructLayout(LayoutKind.Sequential, Size = 12)]
            [UnsafeValueType()]
            public struct RotationBlock
            {
                public float FixedElementField;
            }

            public MatrixBlock Matrix;

            [StructLayout(LayoutKind.Sequential, Size = 112)]
            [UnsafeValueType()]
            public struct MatrixBlock
            {
                public float FixedElementField;
            }

            public TranslationBlock Translation;

            [StructLayout(LayoutKind.Sequential, Size = 16)]
            [UnsafeValueType()]
            public struct TranslationBlock
            {
                public float FixedElementField;
            }

            public float Error;
            public float Score;
        }

        [StructLayout(LayoutKind.Sequential)]
        struct NativeBounds
        {
            public Int32 X;
            public Int32 Y;
            public Int32 Width;
            public Int32 Height;
            /// <summary>
            /// This is a raw pointer to pixel memory that nothing in this struct frees. It stays
            /// valid only as long as that memory does.
            /// </summary>
            public RgbPixel* Pixels;
        }

        /// <summary>
        /// Three byte fields in sequential layout make a 3-byte pixel, so Pixels can be stepped as
        /// packed RGB triples.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        struct RgbPixel
        {
            public byte Red;
            public byte Green;
            public byte Blue;
        }

        #endregion

        #region Fields
        /// <summary>
        /// The constructor sets this once, exactly as passed in, including null.
        /// </summary>
        Alrinor.Scanning.Measurement.DebugManager debugManager;
        #endregion

        #region Constructor

        [MethodImpl(MethodImplOptions.NoInlining)]
        public ImageFitter(Alrinor.Scanning.Measurement.DebugManager debugManager)
        {
            this.debugManager = debugManager;
        }
        #endregion

        #region Static methods

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Tuple<string, int, int> GetImageFitterVersion()
        {
            try
            {
                // Both values start at -1, so any version number the native call leaves unset
                // reads back as -1.
                int majorVersion = -1;
                int minorVersion = -1;
                var versionBuffer = IMG_GetVersion(ref majorVersion, ref minorVersion);
                // The characters are copied out of the native buffer, which is not freed here. A
                // null pointer gives a null string.
                string tmp = Marshal.PtrToStringAnsi(versionBuffer);
                return new Tuple<string, int, int>(tmp, majorVersion, minorVersion);
            }
            catch (DllNotFoundException)
            {
                // This handler comes before the general one, which would otherwise catch it. A
                // missing library therefore keeps its own exception type, with a new message.
                throw new DllNotFoundException("Could not find ImgModule dll");
            }
            catch (Exception)
            {
                // Every other failure becomes a plain Exception with a fixed message, and the
                // caught exception is not attached to it.
                throw new Exception("Could not get ImgModule version");
            }
        }

        /// <summary>
        /// Each pointer argument goes to native code as is, so it must point to pinned or unmanaged
        /// memory for the whole call.
        /// </summary>
        [DllImport("ImgModule.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern int IMG_FindMatchesExtCam(NativeFeature* targets,
                Int32 numTargets,
                NativeCameraModel* fisheyeStructs,
                Int32 numFisheyes,
                NativeTarget* extcamConstString,
                Int32* stringLengths,
                Int32 numStrings,
                float* initCamOri,
                Int32 maximumIterations,
                NativeBounds* outputMatches);

        [DllImport("ImgModule.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern int IMG_ComputeError(float* ccamPose,
                NativeTarget* extcamConstString,
                Int32 numStrings,
                double* reProjectionError,
                double* poseError);

        [DllImport("ImgModule.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern int IMG_FindPose(Int32 approximateIterations,
                float* ccamPoseInit,
                NativeTarget* extcamSegments,
                int numSegments,
                float* ccamPoseOut);

        /// <summary>
        /// Both ints are passed by reference, so the native call can write the version numbers
        /// straight into the caller's variables.
        /// </summary>
        [DllImport("ImgModule.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr IMG_GetVersion(ref int majorVersion, ref int minorVersion);

        #endregion

        #region Private methods

        #region Initialization

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SerializeInputDataAndSave(TargetFit[] fits, Tuple<Stream, ExtCamFisheyeImageOrientation>[] fisheyeImagesFromScan)
        {
            // The path is resolved against the process's current directory, so the folder moves
            // with the working directory. The backslashes make it a Windows path.
            var artifactFolder = Path.GetFullPath(".\\CamOriData\\");
            if (!Directory.Exists(artifactFolder))
            {
                Directory.CreateDirectory(artifactFolder);
            }

            // The known-types list lets the serializer write TargetForMatch arrays and the other
            // listed types that occur inside the fits.
            Serialize(fits, artifactFolder, new DataContractSerializer(
                typeof(TargetFit[]),
                new Type[] { typeof(TargetForMatch[]), typeof(TargetFitType), typeof(TargetFit) }),
                "targetFitsFromScan.xml");

            // Only the orientation half of each pair is written here. The image streams are saved
            // separately below.
            Serialize(fisheyeImagesFromScan.Select(x => x.Item2), artifactFolder, new DataContractSerializer(
                typeof(IEnumerable<ExtCamFisheyeImageOrientation>),
                new Type[] { typeof(ExtCamFisheyeImageOrientation[]) }),
                "fisheyeImagesOrientations.xml");

            // streams is a deferred query, so each enumeration calls CopyStream again for every
            // image. The XML write and the JPG loop each get fresh MemoryStreams at position 0,
            // and each copy rewinds the source again.
            var streams = fisheyeImagesFromScan.Select(x => CopyStream(x.Item1)); //clone imagestreams, because memories with xml serialization

            Serialize(streams, artifactFolder, new DataContractSerializer(
                    typeof(IEnumerable<Stream>),
                    new Type[] { typeof(MemoryStream) }),
                    "fisheyeImagesFromScan.xml");

            // Files are numbered in array order, such as fisheyeImage0.jpg and fisheyeImage1.jpg,
            // and FileMode.Create overwrites any file with the same name.
            int counter = 0;
            var filePrefix = "fisheyeImage";
            foreach (var stream in streams)
            {
                using (var file = System.IO.File.Open(System.IO.Path.Combine(artifactFolder, filePrefix + counter.ToString() + ".jpg"), System.IO.FileMode.Create))
                    stream.CopyTo(file);
                counter++;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private Stream CopyStream(Stream input)
        {
            var ms = new MemoryStream();

            // A seekable input is rewound so its whole content is copied, whatever was read from
            // it before. A non-seekable input is copied from its current position and is left
            // consumed.
            if (input.CanSeek)
            {
                input.Position = 0;
            }

            input.CopyTo(ms);

            // A seekable input is left at position 0, not at the position it had before the call.
            if (input.CanSeek)
            {
                input.Position = 0;
            }

            // Without this rewind, anyone reading the copy would start at its end and get no
            // bytes.
            ms.Position = 0; //reset position to satisfy default-behavior

            return ms;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void Serialize(object obj, string folderPath, DataContractSerializer ser,  string fileName)
        {
            // The whole XML is built in memory before anything is written. A serialization error
            // therefore throws before the file is touched, and WriteAllBytes replaces any existing
            // file.
            var ms = new MemoryStream();
            ser.WriteObject(ms, obj);
            System.IO.File.WriteAllBytes(System.IO.Path.Combine(folderPath, fileName), ms.ToArray());
        }
        #endregion
        #endregion
    }
}
