/*
 * Adds a custom white-balance step to the exposure check page, using the internal camera setting
 * from the default scan parameters. OnContinue saves where the live image is pointing, pauses live
 * updates, and runs an adjust-white-balance activity that a wait page follows. When that page
 * completes, WhiteBalanceChanged is set, live updates resume, and the camera moves back to the
 * saved direction and face. If the activity does not start, live updates resume right away and the
 * flag stays false.
 */
using Alrinor.Scanning.Control;
using Alrinor.Scanning.Data;
using Resource = Alrinor.Scanning.View.Model.StringTable;

namespace Alrinor.Scanning.View.Model
{
    public class SetWhiteBalanceVM : CheckExposureVM
    {
        public SetWhiteBalanceVM(IViewContext context)
            : base(context, context.DefaultScanParameters.CameraSettingInternal, ImageWhiteBalance.Custom, null)
        {
            WhiteBalanceChanged = false;
        }

        public bool WhiteBalanceChanged { get; private set; }

        public override void OnContinue()
        {
            // Captured before the adjustment starts, so the camera can be moved back to the same
            // view afterwards.
            Direction currentLiveImageCenter = LiveImage.Center;
            Face currentLiveImageFace = LiveImage.Face;

            EnableUpdateLiveImage = false;

            var settingWhiteBalance = new AdjustWhiteBalance();

            var act = new ActivityGroup("Adjust White Balance", settingWhiteBalance);

            if (ScanControl.Run(act, Environment.ScanStoreConnection))
            {
                var v = new WaitForTaskVM(Context, Resource.Translate("Adjusting@TitleBar"), act)
                {
                    DisablePauseResume = true
                };

                PanelStack.Push(v, () =>
                {
                    WhiteBalanceChanged = true; 
                    EnableUpdateLiveImage = true;
                    ScanControl.MoveCamera(currentLiveImageCenter, currentLiveImageFace);
                });
            }
            else
            {
                // Without this, the live image would stay frozen after a failed start, because the
                // completion callback never runs.
                EnableUpdateLiveImage = true;
            }
        }
    }
}
