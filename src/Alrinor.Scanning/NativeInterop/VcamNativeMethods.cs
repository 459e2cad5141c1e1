/*
 * Declares the managed side of vcam.dll: enums and sequential structs that must match the native
 * layouts, and extern entry points bound by name through EntryPoint. Setters, control calls and
 * two getters (VcamGetCameraState, VcamGetFirmwareStatus) are public and hand their status back
 * unchecked. The other getters are private externs. Each is wrapped by a public method that sends
 * the status to ThrowIfFailed and returns the value the native side wrote through a pointer or out
 * parameter, so callers of those wrappers get an InvalidOperationException instead of a status
 * code.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using System.Text;

namespace NativeInterop
{
	internal partial class VcamNativeMethods
	{
		/// <summary>
		/// VCAM_NO_ERROR is implicitly 0 and is the only value ThrowIfFailed lets through; the
		/// error values are numbered consecutively from 73500.
		/// </summary>
		public enum StatusCode
		{
			VCAM_NO_ERROR,
			VCAM_FIRST_ERR = 73500,
			VCAM_INIT_ERR = 73501,
			VCAM_PARAM_ERR = 73502,
			VCAM_MALLOC_ERR = 73503,
			VCAM_USB_ERR = 73504,
			VCAM_BUSY_ERR = 73505,
			VCAM_THREAD_ERR = 73506,
			VCAM_VIDEO_ERR = 73507,
			VCAM_IMAGE_ERR = 73508,
			VCAM_UNSUPPORTED_ERR = 73509,
			VCAM_FILE_ERR = 73510,
			VCAM_FUNCTION_ERR = 73511,
			VCAM_CALLBACK_ERROR = 73512,
			VCAM_PARAMETER_ERROR = 73513,
			VCAM_NULL_BUFFER = 73514
		}

		/// <summary>
		/// Values 0 to 5 in declaration order, as written through the pointer given to
		/// VcamGetCameraState.
		/// </summary>
		public enum CameraState
		{
			VCAM_NOT_OPEN_STATE,
			VCAM_ERROR_STATE,
			VCAM_IDLE_STATE,
			VCAM_INITIALIZING_STATE,
			VCAM_VIDEO_STREAMING_STATE,
			VCAM_IMAGE_ACQUIRING_STATE
		}

		public struct WhiteBalanceGains
		{
			public float RedGain;
			public float GreenGain;
			public float BlueGain;

			/// <summary>
			/// The defaults of 1 apply only when this constructor is called;
			/// default(WhiteBalanceGains), as used in GetWhiteBalance, starts with all three gains
			/// at 0.
			/// </summary>
			[MethodImpl(MethodImplOptions.NoInlining)]
			public WhiteBalanceGains(float red = 1f, float green = 1f, float blue = 1f)
			{
				RedGain = red;
				GreenGain = green;
				BlueGain = blue;
			}
		}

		public struct ImageSettings
		{
			public ImageType ImageType;
			public ImageResolution Resolution;
			public int Width;
			public int Height;
		}

		/// <summary>
		/// Sequential with Pack = 4: the enum and the int take four bytes each, then comes a
		/// pointer to a null-terminated ANSI string that the marshaler turns into Description;
		/// reordering or retyping a field breaks the match with the native struct.
		/// </summary>
		[StructLayout(LayoutKind.Sequential, Pack = 4)]
		public struct VersionInfo
		{
			public VersionNumber Version;
			public int Flags;
			[MarshalAs(UnmanagedType.LPStr)]
			public string Description;
		}

		/// <summary>
		/// Offsets follow declaration order with alignment capped at four bytes. Gamma and Hue sit
		/// at 24 and 25, two padding bytes follow, and ExposureTime starts at 28. BufferPointer
		/// lands at offset 92 in both 32- and 64-bit processes, so inserting or resizing any field
		/// shifts everything after it.
		/// </summary>
		[StructLayout(LayoutKind.Sequential, Pack = 4)]
		public struct CameraSettings
		{
			public ImageType ImageType;
			public ImageResolution Resolution;
			public int Brightness;
			public int Contrast;
			public int Saturation;
			public int Sharpness;
			public byte Gamma;
			public byte Hue;
			public uint ExposureTime;
			public uint FrameRate;
			public uint MinExposure;
			public uint MaxExposure;
			public uint MinGain;
			public uint MaxGain;
			public float HdrRatio;
			public float ReservedFloat1;
			public float ReservedFloat2;
			public byte Rotation;
			public byte Mirror;
			public ushort Width;
			public ushort Height;
			public uint BufferSize;
			public uint FirmwareVersion;
			public uint SerialNumber;
			public byte LogEnabled;
			public byte StreamingEnabled;
			public byte AutoExposureEnabled;
			public byte AutoWhiteBalanceEnabled;
			public byte MirrorVerticalEnabled;
			public byte MirrorHorizontalEnabled;
			public IntPtr BufferPointer;
		}

		/// <summary>
		/// The state is written through the pointer, so the caller passes the address of a local
		/// CameraState; the returned status is not checked here.
		/// </summary>
		[DllImport("vcam.dll", EntryPoint = "VCAM_GetStatus", SetLastError = true)]
		public static extern unsafe StatusCode VcamGetCameraState(CameraState* p0);

		[DllImport("vcam.dll", EntryPoint = "VCAM_OpenCamera", SetLastError = true)]
		public static extern StatusCode VcamOpenCamera([MarshalAs(UnmanagedType.LPStr)] string p0, IntPtr p1);

		/// <summary>
		/// Returns a plain int rather than StatusCode, as does VcamSetImageResolution, so comparing
		/// its result with StatusCode values needs a cast.
		/// </summary>
		[DllImport("vcam.dll", EntryPoint = "VCAM_CloseCamera", SetLastError = true)]
		public static extern int VcamCloseCamera();

		/// <summary>
		/// The StringBuilder is marshaled as a writable ANSI buffer of its capacity, which must be
		/// large enough for what the native side writes.
		/// </summary>
		[DllImport("vcam.dll", EntryPoint = "VCAM_GetVersion", SetLastError = true)]
		public static extern StatusCode VcamGetVersion(StringBuilder p0);

		[DllImport("vcam.dll", EntryPoint = "VCAM_SetImageType", SetLastError = true)]
		public static extern StatusCode VcamSetImageType(ImageType p0);

		[DllImport("vcam.dll", EntryPoint = "VCAM_SetImageResolution", SetLastError = true)]
		public static extern int VcamSetImageResolution(ImageResolution p0);

		/// <summary>
		/// UnmanagedType.Bool marshals the flag as a four-byte value, 1 for true and 0 for false.
		/// </summary>
		[DllImport("vcam.dll", EntryPoint = "VCAM_SetAutoexposure", SetLastError = true)]
		public static extern StatusCode VcamSetAutoexposure([MarshalAs(UnmanagedType.Bool)] bool p0);

		[DllImport("vcam.dll", EntryPoint = "VCAM_SetExposure", SetLastError = true)]
		public static extern StatusCode VcamSetExposure(uint p0);

		[DllImport("vcam.dll", EntryPoint = "VCAM_SetHdrRatio", SetLastError = true)]
		public static extern StatusCode VcamSetHdrRatio(float p0);

		[DllImport("vcam.dll", EntryPoint = "VCAM_SetHdrBlack", SetLastError = true)]
		public static extern StatusCode VcamSetHdrBlack(int p0);

		[DllImport("vcam.dll", EntryPoint = "VCAM_SetWhiteBalance", SetLastError = true)]
		public static extern StatusCode VcamSetWhiteBalance(float p0, float p1, float p2);

		[DllImport("vcam.dll", EntryPoint = "VCAM_Configure", SetLastError = true)]
		public static extern StatusCode VcamConfigure();

		[DllImport("vcam.dll", EntryPoint = "VCAM_SetRotate", SetLastError = true)]
		public static extern StatusCode VcamSetRotate(float p0);

		/// <summary>
		/// Managed name and native entry differ: this calls VCAM_SetScale, whose value GetScale
		/// reads back.
		/// </summary>
		[DllImport("vcam.dll", EntryPoint = "VCAM_SetScale", SetLastError = true)]
		public static extern StatusCode VcamSetMagnification(float p0);

		/// <summary>
		/// GetMirrorHorizontal reads back the first flag and GetMirrorVertical the second.
		/// </summary>
		[DllImport("vcam.dll", EntryPoint = "VCAM_SetMirror", SetLastError = true)]
		public static extern StatusCode VcamSetMirror([MarshalAs(UnmanagedType.Bool)] bool p0, [MarshalAs(UnmanagedType.Bool)] bool p1);

		[DllImport("vcam.dll", EntryPoint = "VCAM_StartVideo", SetLastError = true)]
		public static extern StatusCode VcamStartVideo(IntPtr p0, IntPtr p1);

		[DllImport("vcam.dll", EntryPoint = "VCAM_ReleaseBuffer", SetLastError = true)]
		public static extern StatusCode VcamReleaseBuffer(int p0);

		[DllImport("vcam.dll", EntryPoint = "VCAM_StopVideo", SetLastError = true)]
		public static extern StatusCode VcamStopVideo();

		[DllImport("vcam.dll", EntryPoint = "VCAM_TakeImage", SetLastError = true)]
		public static extern StatusCode VcamTakeImage(IntPtr p0, IntPtr p1);

		[DllImport("vcam.dll", EntryPoint = "VCAM_TakeImageEx", SetLastError = true)]
		public static extern StatusCode VcamTakeImageEx(IntPtr p0, IntPtr p1, int p2);

		[DllImport("vcam.dll", EntryPoint = "VCAM_GetImageType", SetLastError = true)]
		private static extern unsafe StatusCode VcamGetImageType(ImageType* p0);

		/// <summary>
		/// The second parameter receives two ints, which GetImageSettings reads as width and then
		/// height.
		/// </summary>
		[DllImport("vcam.dll", EntryPoint = "VCAM_GetImageResolution", SetLastError = true)]
		private static extern unsafe StatusCode VcamGetImageResolution(ImageResolution* p0, [MarshalAs(UnmanagedType.LPArray)] int* p1);

		[DllImport("vcam.dll", EntryPoint = "VCAM_GetAutoexposure", SetLastError = true)]
		private static extern StatusCode VcamGetAutoexposure([MarshalAs(UnmanagedType.Bool)] out bool p0);

		[DllImport("vcam.dll", EntryPoint = "VCAM_GetExposure", SetLastError = true)]
		private static extern unsafe StatusCode VcamGetExposure(int* p0);

		[DllImport("vcam.dll", EntryPoint = "VCAM_GetHdrRatio", SetLastError = true)]
		private static extern unsafe StatusCode VcamGetHdrRatio(float* p0);

		[DllImport("vcam.dll", EntryPoint = "VCAM_GetHdrBlack", SetLastError = true)]
		private static extern unsafe StatusCode VcamGetHdrBlack(int* p0);

		[DllImport("vcam.dll", EntryPoint = "VCAM_GetWhiteBalance", SetLastError = true)]
		private static extern unsafe StatusCode VcamGetWhiteBalance(float* p0, float* p1, float* p2);

		[DllImport("vcam.dll", EntryPoint = "VCAM_GetRotate", SetLastError = true)]
		private static extern StatusCode VcamGetRotate(out float p0);

		[DllImport("vcam.dll", EntryPoint = "VCAM_GetScale", SetLastError = true)]
		private static extern StatusCode VcamGetScale(out float p0);

		[DllImport("vcam.dll", EntryPoint = "VCAM_GetMirror", SetLastError = true)]
		private static extern StatusCode VcamGetMirror([MarshalAs(UnmanagedType.Bool)] out bool p0, [MarshalAs(UnmanagedType.Bool)] out bool p1);

		[DllImport("vcam.dll", EntryPoint = "VCAM_GetFirmwareStatus", SetLastError = true)]
		public static extern unsafe StatusCode VcamGetFirmwareStatus(byte* p0);

		/// <summary>
		/// Returns nothing and reports no status; callers that omit the last argument pass 128.
		/// </summary>
		[DllImport("vcam.dll", EntryPoint = "Demosaic", SetLastError = true)]
		public static extern void Demosaic(int p0, int p1, int p2, IntPtr p3, IntPtr p4, int p5 = 128);

		[DllImport("vcam.dll", EntryPoint = "StartLog", SetLastError = true)]
		public static extern bool StartLog([MarshalAs(UnmanagedType.LPStr)] string p0);

		[DllImport("vcam.dll", EntryPoint = "StopLog", SetLastError = true)]
		public static extern bool StopLog();

		/// <summary>
		/// Any status but VCAM_NO_ERROR throws, naming the entry point and the status, for example
		/// "VCAM_GetExposure failed: VCAM_USB_ERR", or the bare number when the value is not a
		/// member of StatusCode.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private static void ThrowIfFailed(StatusCode status, string function)
		{
			if (status != StatusCode.VCAM_NO_ERROR)
			{
				throw new InvalidOperationException(function + " failed: " + status);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static unsafe ImageSettings GetImageSettings()
		{
			ImageType aType;
			ImageResolution resolution;
			int[] array = new int[2];
			ThrowIfFailed(VcamGetImageType(&aType), "VCAM_GetImageType");
			// fixed pins the managed array only for the duration of the call, so the garbage
			// collector cannot move it while the native side writes the two ints into it.
			fixed (int* p1 = array)
			{
				ThrowIfFailed(VcamGetImageResolution(&resolution, p1), "VCAM_GetImageResolution");
			}
			ImageSettings result = default(ImageSettings);
			result.ImageType = aType;
			result.Resolution = resolution;
			result.Width = array[0];
			result.Height = array[1];
			return result;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool GetAutoexposure()
		{
			ThrowIfFailed(VcamGetAutoexposure(out var p), "VCAM_GetAutoexposure");
			return p;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static unsafe int GetExposure()
		{
			int p;
			ThrowIfFailed(VcamGetExposure(&p), "VCAM_GetExposure");
			return p;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static unsafe float GetHdrRatio()
		{
			float p;
			ThrowIfFailed(VcamGetHdrRatio(&p), "VCAM_GetHdrRatio");
			return p;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static unsafe int GetHdrBlack()
		{
			int p;
			ThrowIfFailed(VcamGetHdrBlack(&p), "VCAM_GetHdrBlack");
			return p;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static unsafe WhiteBalanceGains GetWhiteBalance()
		{
			// gain is a local, so its fields have fixed addresses and need no fixed statement; the
			// native side writes red, green and blue into them in the order of the arguments.
			WhiteBalanceGains gain = default(WhiteBalanceGains);
			ThrowIfFailed(VcamGetWhiteBalance(&gain.RedGain, &gain.GreenGain, &gain.BlueGain), "VCAM_GetWhiteBalance");
			return gain;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static float GetRotate()
		{
			ThrowIfFailed(VcamGetRotate(out var p), "VCAM_GetRotate");
			return p;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static float GetScale()
		{
			ThrowIfFailed(VcamGetScale(out var p), "VCAM_GetScale");
			return p;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool GetMirrorHorizontal()
		{
			// Each of the two mirror getters makes its own VCAM_GetMirror call and discards the
			// other flag, so reading both costs two native calls.
			ThrowIfFailed(VcamGetMirror(out var p, out var _), "VCAM_GetMirror");
			return p;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool GetMirrorVertical()
		{
			ThrowIfFailed(VcamGetMirror(out var _, out var p), "VCAM_GetMirror");
			return p;
		}
	}
}
