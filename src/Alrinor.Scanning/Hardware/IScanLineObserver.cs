using System;

namespace Alrinor.Scanning.Hardware
{
    /// <summary>
    /// Container for one scan line. Note: This object will be reused internally.
    /// Hence the observer needs to copy all necessary content.
    /// </summary>
    public interface IScanLineObserver
    {
        void OnHeader(byte[] data);

        void OnFooter(byte[] data);

        /// <summary>
        /// next line with scan data
        /// </summary>
        /// <param name="lineContainer">line data (no image data!)</param>
        void OnNextLine(IScanLineContainer lineContainer);

        /// <summary>
        /// scan successfully finished
        /// </summary>
        void OnCompleted();

        /// <summary>
        /// scan failed or has been aborted
        /// </summary>
        /// <param name="error">reason (not full description)</param>
        void OnError(Exception error);
    }
}
