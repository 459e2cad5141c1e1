namespace Alrinor.Scanning.Data
{
    /// <summary>
    /// The station setup chosen in the station setup screen.
    /// </summary>
    public enum PreSelectedSetup
    {
        Traverse,
        SetAzimuth,
        KnownBacksightsDefinition,
        InstrumentResection,
        AutoInstrumentResection,
        NewManualResection,
        NewAutomatedResection,
        KnownBacksight
    }
}
