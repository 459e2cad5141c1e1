/*
 * Option holders for viewer panels: ViewerSettings sets viewer defaults in its constructor, and
 * ImageViewerSettings adds image-viewer flags, with the base defaults applied first because the
 * base constructor runs before the derived one.
 */
using Alrinor.Scanning.Data;
using Alrinor.Scanning.View;

namespace Alrinor.Scanning.View.Model
{
    public class ViewerSettings
    {
        public ViewerSettings()
        {
            // Callers can override any of these defaults after construction, since every property
            // has a public setter.
            InitialDirection = null;
            InitialViewerMode = ViewerMode.Pan;
            AllowPickByFence = true;
            AllowMultipleSelection = true;
            AllowStartScan = false;
            AllowBubbleView = true;
            DisplayErrorText = false;
        }

		public Direction InitialDirection { get; set; }
		public ViewerMode InitialViewerMode { get; set; }
		public bool AllowPickByFence { get; set; }
        public bool AllowMultipleSelection { get; set; }
        public bool AllowStartScan { get; set; }
        public bool AllowBubbleView { get; set; }
        public bool DisplayErrorText { get; set; }
	}

    public class ImageViewerSettings : ViewerSettings
    {
        public ImageViewerSettings() {
            ParkOnPop = true;
            UpdateLiveImage = true;
            ExternalCamera = false;
        }

        public bool ParkOnPop { get; set; }
        public bool UpdateLiveImage { get; set; }
        public bool ExternalCamera { get; set; }
    }
}
