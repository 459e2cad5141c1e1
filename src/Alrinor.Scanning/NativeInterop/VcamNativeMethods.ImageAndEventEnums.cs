namespace NativeInterop
{
	internal partial class VcamNativeMethods
	{
		/// <summary>
		/// Pixel format the camera delivers.
		/// </summary>
		public enum ImageType
		{
			DirectPixel,
			Raw8Bit,
			Raw16Bit
		}

		/// <summary>
		/// Capture mode, named by its width x height x bits per pixel.
		/// </summary>
		public enum ImageResolution
		{
			VCAM_ONLY_640x640x8_Q255_F015_N,
			VCAM_ONLY_J_640x640x8_Q255_F015_N_SIKA,
			VCAM_J_960x960x10_Q255_F015_N,
			VCAM_J_1024x1024x10_Q255_F015_N
		}

		/// <summary>
		/// Event identifier the driver callback reports in <see cref="VersionInfo.Version"/>.
		/// </summary>
		public enum VersionNumber
		{
			VDRV_SUCCESS_EVENT,
			VCAM_IMAGE_START_EVENT,
			VCAM_IMAGE_READY_EVENT,
			VCAM_PREVIEW_400x_DONE_EVENT,
			VCAM_TIMEOUT_EVENT,
			VCAM_LINE_READY_EVENT,
			VCAM_ERROR_EVENT,
			VCAM_NOTE_EVENT
		}
	}
}
