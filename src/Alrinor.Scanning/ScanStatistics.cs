/*
 * Counters describing one finished or aborted scan. The four line counts are fixed at
 * construction; the remaining counters and the Completed flag have public setters, so they can be
 * filled in afterwards. The constructor takes archived lines first and front and back lines last,
 * an order different from the property order, so callers must match arguments by position
 * carefully.
 */
namespace Alrinor.Scanning
{
    public class ScanStatistics
    {
        public ScanStatistics(int numberOfArchivedLines, int numberOfScannedLines, int numberOfScannedFrontLines, 
            int numberOfScannedBackLines)
        {
            NumberOfScannedFrontLines = numberOfScannedFrontLines;
            NumberOfScannedBackLines = numberOfScannedBackLines;
            NumberOfArchivedLines = numberOfArchivedLines;
            NumberOfScannedLines = numberOfScannedLines;
        }

        public int NumberOfScannedFrontLines { get; private set; }

        public int NumberOfScannedBackLines { get; private set; }

        public int NumberOfScannedLines { get; private set; }

        public int NumberOfArchivedLines { get; private set; }

        public int NumberOf3dCallbacks { get; set; }

        public int NumberOf3dPeaks { get; set; }

        public int NumberOfPacketGaps { get; set; }

        public int NumberOfMissingPoints { get; set; }

        public bool Completed { get; set; }

        public int NumberOfMissingLines { get; set; }

        public int NumberOfDummyLines { get; set; }
    }
}
