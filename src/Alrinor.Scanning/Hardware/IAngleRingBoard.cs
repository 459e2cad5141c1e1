namespace Alrinor.Scanning.Hardware
{
    // here is a good place for this enum to live - might be refactored if necessary
    public enum AngleRingBoardType
    {
        Ellis,
        Epc
    }
    public delegate void AngleRingBoardTypesAvailableEventHandler (AngleRingBoardTypesMessage args);
}
