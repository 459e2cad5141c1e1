namespace Alrinor.Scanning.View.Model {
    /// <summary>
    /// This enum describes different Temperature Units.
    /// </summary>
    public enum TemperatureUnit {
        Celsius,
        Fahrenheit
    }
}
