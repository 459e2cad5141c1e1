namespace Alrinor.Scanning.Data
{
    /// <summary>
    /// Calculates a resection from the measured (sensor) vectors to known coordinates; returns null
    /// when there are too few points.
    /// </summary>
    public delegate CalcResectionResult CalculateResectionHandler(SensorVector[] measuredCoordinates, Coordinate[] backsightCoordinates, bool use6ParameterMethod, bool upsideDown);
}
