namespace Alrinor.Scanning.ScanControl.Executors
{
    using System.Runtime.CompilerServices;

    using Alrinor.Scanning.Data;
    
    using Alrinor.Scanning.Measurement;

    /// <summary>
    /// Factory that takes care of instanciating new live preview objects.
    /// </summary>
    internal static class LivePreviewFactory
    {
        /// <summary>
        /// Creates a live preview object.
        /// </summary>
        /// <param name="wnd">Baseline SensorWindow.</param>
        /// <param name="coarseScan">Is coarseScan or not.</param>
        /// <returns>The new live preview.</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static LivePreview Create(HxWindow wnd, bool coarseScan = false)
        {
            var bitmapImage = new BitmapImage(640, 400);
            var baseline = wnd ?? new HxWindow(0, 0, 0, 0);

            LivePreview livePreview = new LivePreview(
                baseline,
                1,
                bitmapImage.Width,
                bitmapImage.Height,
                bitmapImage.BitmapArray,
                coarseScan);

            return livePreview;
        }
    }
}
