/*
 * Lists the scanner models as an enum whose values count up from Unknown at 0, so
 * GenericScannerType is 1 and ScanStation is 2. The blank lines only group model families and
 * change no value.
 */
namespace Alrinor.Scanning
{
    /// <summary>
    /// The scanner model; its name is the instrument type reported in <c>SystemInfo.InstrumentType</c>.
    /// </summary>
    public enum ScannerType
    {
        /// <summary>
        /// Every value after this one is implicit, so inserting or reordering a member shifts all
        /// later numbers wherever these values are stored or sent as integers.
        /// </summary>
        Unknown = 0,
        GenericScannerType,

        ScanStation,
        ScanStation2,
        ScanStationC2,
        ScanStationBC2,
        ScanStationC5,
        ScanStationC10,
        HDS7000,
        ScanStationP15,
        ScanStationP16,
        ScanStationP20,
        ScanStationP30,
        ScanStationP40,
        ScanStationP50,

        GaMax,
        Pme,

        TSP1000,
        TSP1500,

        BLK360,
        BLK360_RGB,

        SCAN_OFFICE_MK1_EDM,
        SCAN_OFFICE_MK1_HDS,
        SCAN_OFFICE_MK2_EDM,
        SCAN_OFFICE_RR4_DUAL_CAM,
        SCAN_OFFICE_MM_EDM,
        SCAN_OFFICE_MM_HDS,
        SCAN_OFFICE_MS02,
        SCAN_OFFICE_MS04,
        SCAN_OFFICE_MS05,
        SCAN_OFFICE_MS06,
        SCANNER_OF_FUTURE
    }
}
