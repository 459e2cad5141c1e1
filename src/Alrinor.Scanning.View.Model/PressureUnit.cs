namespace Alrinor.Scanning.View.Model {
    /// <summary>
    /// This enum describes different Pressure Units.
    /// </summary>
    public enum PressureUnit {
        mbar,
        inHg
    }
}
