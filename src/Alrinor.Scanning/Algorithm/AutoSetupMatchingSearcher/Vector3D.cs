namespace Alrinor.Scanning.Algorithm.AutoSetupMatchingSearcher
{
    /// <summary>
    /// A point handed to the matching searcher: X = Easting, Y = Northing, Z = Height.
    /// </summary>
    public class Vector3D : IVector3D
    {
        public Vector3D(double x, double y, double z)
        {
            X = x;
            Y = y;
            Z = z;
        }

        public double X { get; private set; }

        public double Y { get; private set; }

        public double Z { get; private set; }
    }
}
