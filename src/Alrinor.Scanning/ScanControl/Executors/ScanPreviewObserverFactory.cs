namespace Alrinor.Scanning.ScanControl.Executors
{
    using System.Runtime.CompilerServices;

    using Alrinor.Scanning.Control;
    using Alrinor.Scanning.Data;

    /// <summary>
    /// Factory that takes care of instanciating new observervers.
    /// </summary>
    internal static class ScanPreviewObserverFactory
    {
        /// <summary>
        /// Creates observer for preview. The dimension of preview is hardcoded.
        /// </summary>
        /// <param name="currentPreview">Baseline SensorWindow.</param>
        /// <param name="scanParameter">The scan parameter.</param>
        /// <param name="scanFace">The scanned face.</param>
        /// <param name="ignoreFirstPoints">The number of first points to ignore.</param>
        /// <returns>The preview observer.</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ScanPreviewObserver Create(LivePreview currentPreview, ScanParameter scanParameter, Face scanFace = Face.Face1, int ignoreFirstPoints = 1)
        {
            // Observer for preview
            return new ScanPreviewObserver(
                currentPreview,
                scanParameter,
                960,
                492,
                scanFace,
                ignoreFirstPoints);
        }
    }
}
