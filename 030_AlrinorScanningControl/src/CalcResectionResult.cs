namespace Alrinor.Scanning.Control
{
    public class CalcResectionResult
    {
    }
}
