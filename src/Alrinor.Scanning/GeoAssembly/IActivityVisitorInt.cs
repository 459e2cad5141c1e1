namespace Alrinor.Scanning.GeoAssembly
{
    using Alrinor.Scanning.Measurement;
    using Alrinor.Scanning.Data;

    /// <summary>
    /// Internal activity visitor interface, in contrast to the
    /// public IActivityVisitor.
    /// </summary>
    public interface IActivityVisitorInt : IActivityVisitor
    {
        /// <summary>
        /// Visits the specified rawScan.
        /// </summary>
        /// <param name="rawScan">The rawScan.</param>
        void Visit(RawScan rawScan);
    }
}
