namespace Alrinor.Scanning.View.Model {
    /// <summary>
    /// Defines a group of sound kinds used to give sound notification
    /// for a particular event.
    /// </summary>
    public enum SoundType {
        Notify,
        Chimes
    }
}
