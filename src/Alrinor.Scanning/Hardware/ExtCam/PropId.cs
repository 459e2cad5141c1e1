namespace Alrinor.Scanning.Hardware.ExtCam
{
    /// <summary>
    /// Identifier of the camera property an extension camera event refers to. Backed by uint so raw
    /// codes reported by the camera cast directly.
    /// </summary>
    public enum PropId : uint
    {
    }
}
