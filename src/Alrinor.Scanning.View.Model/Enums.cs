/*
 * Declares the named value sets of the view model layer. Each member has an explicit integer, so a
 * cast or stored number keeps its member even if the declarations are reordered.
 */
namespace Alrinor.Scanning.View.Model
{
    public enum AngleUnit
    {
        Degree = 0,
        Rad = 1,
    }

    /// <summary>
    /// Values rise from 0 to 7 in declaration order, so numeric comparisons between states follow
    /// this listing.
    /// </summary>
    public enum CaAState
    {
        Init = 0,
        S1SelectTargets = 1,
        S1ScanningTargets = 2,
        S1RescanningHeTargets = 3,
        S2ScanningResectionTargets = 4,
        S2ScanningRemainingTargets = 5,
        Evaluate = 6,
        SaveResults = 7,
    }

    public enum CallAcceptance
    {
        CallQueued = 0,
        PreviousCallOverwritten = 1,
        CallRejected = 2,
    }

    public enum CamOriCalibReminder
    {
        No = 0,
        Yes = 1,
        Ignore = 2,
    }

    public enum DelimiterType
    {
        Comma = 0,
        Semicolon = 1,
        Space = 2,
        Tab = 3,
    }

    public enum DistanceUnit
    {
        Meter = 0,
        FeetUS = 1,
        FeetInt = 2,
    }

    public enum ERetVal
    {
        NonDef = 0,
        JustReturn = 1,
        ReturnTakeList = 2,
        ReturnScan = 3,
    }

    public enum ForesightResultVmState
    {
        Save = 0,
        Discard = 1,
        Redefine = 2,
        Redo = 3,
        Move = 4,
    }

    public enum FormatMessageBoxResult
    {
        Quick = 0,
        Full = 1,
        Cancel = 2,
    }

    public enum GeometricPpmApplication
    {
        Targets = 0,
        ScansAndTargets = 1,
    }

    /// <summary>
    /// Each member's value equals the line count its name spells out, from None as 0 to TenLine as
    /// 10, so a cast to int gives that count directly.
    /// </summary>
    public enum HeaderLinesType
    {
        None = 0,
        OneLine = 1,
        TwoLine = 2,
        ThreeLine = 3,
        FourLine = 4,
        FiveLine = 5,
        SixLine = 6,
        SevenLine = 7,
        EightLine = 8,
        NineLine = 9,
        TenLine = 10,
    }
}
