/*
 * Makes the quad for one face of a cube centred on the origin with corners at ±1. A fixed square
 * on the plane x = 1 is mapped onto the chosen face by Transform, and ViewerLocation decides
 * whether the quad faces outward or inward. Create in the base class runs CreateGeometry once to
 * fill the shared collections.
 */
using System;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Converters;
using System.Windows.Media.Media3D;
using System.Windows.Resources;


namespace Alrinor.Scanning.View.Infrastructure
{
    public class CubeFaceMesh : Mesh3D
    {

        #region Mesh parameters
        /// <summary>
        /// Corner order 0 to 3 walks round the square on x = 1, and the triangle indices and
        /// texture points below rely on this order.
        /// </summary>
        readonly Point3D[] points =
        {
            new Point3D(1, 1, -1), 
            new Point3D(1, -1, -1), 
            new Point3D(1, -1, 1),
            new Point3D(1, 1, 1) 
        };
        /// <summary>
        /// Outward normal of the untransformed square; Transform turns it into the normal of the
        /// chosen face.
        /// </summary>
        readonly Point3D normal = new Point3D(1, 0, 0);
        private CubeFace face;
        private double size = 1.0;
        private ViewerLocation viewerLocation = ViewerLocation.Out;

        #endregion
  
        public CubeFaceMesh(CubeFace face, ViewerLocation viewerLocation)
        {
            this.Face = face;
            this.ViewerLocation = viewerLocation;
        }

        public double Size
        {
            get { return size; }
            set { size = value; }
        }

        public ViewerLocation ViewerLocation
        {
            get { return viewerLocation; }
            set { viewerLocation = value; }
        }

        public CubeFace Face
        {
            get { return face; }
            set { face = value; }
        }

        protected override void CreateGeometry()
        {
            foreach (Point3D p in points)
                Positions.Add(Transform(p));
            {
                // Example for Top: (1,0,0) maps to (0,0,1), so the normal points up the z axis.
                Vector3D n = (Vector3D)Transform(normal);
                // Viewed from inside, the normal is negated so it points toward the viewer.
                Vector3D myNormal = this.ViewerLocation == ViewerLocation.Out ? n : -n;
                Normals.Add(myNormal);
                Normals.Add(myNormal);
                Normals.Add(myNormal);
                Normals.Add(myNormal);
            }

            // Out and In list the corners in opposite order, so the side the triangles present
            // flips together with the normal.
            switch (this.ViewerLocation)
            {
                case ViewerLocation.Out:
                    Triangles = new Int32Collection { 0, 3, 2, 2, 1, 0 };
                    break;
                case ViewerLocation.Inside:
                    Triangles = new Int32Collection { 0, 1, 2, 2, 3, 0 };
                    break;
            }

            // Each corner gets a texture point in the same order as the positions, so corner 0
            // maps to (0,1) and corner 2 to (1,0).
            TextureMap.Add(new Point(0, 1));
            TextureMap.Add(new Point(1, 1));
            TextureMap.Add(new Point(1, 0));
            TextureMap.Add(new Point(0, 0));
        }


        /// <summary>
        /// Each case moves the x = 1 square onto one face. For example, Top sends (1,1,-1) to
        /// (-1,1,1), so the face lies on z = 1, and Back gives x = -1, Left y = 1, Right y = -1,
        /// Bottom z = -1.
        /// </summary>
        private Point3D Transform(Point3D p)
        {
            switch (Face)
            {
                case CubeFace.Front:
                    return p;
                case CubeFace.Back:
                    return new Point3D(-p.X, -p.Y, p.Z);
                case CubeFace.Top:
                    return new Point3D(-p.Y, -p.Z, p.X);
                case CubeFace.Bottom:
                    return new Point3D(p.Y, -p.Z, -p.X);
                case CubeFace.Left:
                    return new Point3D(-p.Y, p.X, p.Z);
                case CubeFace.Right:
                    return new Point3D(p.Y, -p.X, p.Z);
                default:
                    throw new Exception("Invalid Cube face");
            }
        }
    }
}
