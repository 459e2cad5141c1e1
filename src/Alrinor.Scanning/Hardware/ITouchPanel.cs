using Alrinor.Scanning.Control;

namespace Alrinor.Scanning.Hardware
{
    /// <summary>
    /// gives control over the touch panel controller functionality
    /// </summary>
    public interface ITouchPanel
    {
        /// <summary>
        /// starts calibration sequence which is a GUI at native layer
        /// This can be used in the following use cases:
        /// a) USER wnats to enforce recalibration for whatever reason
        /// b) At init time to check wether a proper calibration is already provided
        ///    In this case Calibrate() would return directly and NeedsCalibration() would
        ///    tell that everything is fine wiithout further attempts for calibration
        /// </summary>
        void Calibrate();

        /// <summary>
        /// Manually confirm the touch panel calibration output. Note: Don't
        /// use for Imx onscreen keyboard port yet.
        /// </summary>
        void ConfirmTouchCalibration();

        /// <summary>
        /// returns wether the given touchscreen is calibrated
        /// sth shoud be wrong with the touchsscreen and reenforce an explicit
        /// UiRecalibration by the USER.
        /// </summary>
        bool NeedsCalibration { get; }

        /// <summary>
        /// Gets a list of all TouchPoints currently active in the touchscreen.
        /// </summary>
        TouchPoint[] GetTouchPoints();
    }
}
