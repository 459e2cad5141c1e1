/*
 * Builds a WPF MeshGeometry3D from four collections held by the instance. A subclass fills them in
 * CreateGeometry, and Create runs that hook and then wraps the same collection instances in a new
 * mesh.
 */
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Converters;
using System.Windows.Media.Media3D;
using System.Windows.Resources;

namespace Alrinor.Scanning.View.Infrastructure
{
  public abstract class Mesh3D
    {
        Point3DCollection positions = new Point3DCollection();
        Int32Collection triangles = new Int32Collection();
        PointCollection textureMap = new PointCollection();
        Vector3DCollection normals = new Vector3DCollection();

        protected abstract void CreateGeometry();

        public Point3DCollection Positions
        {
            get { return positions;  }
        }
        public Int32Collection Triangles
        {
            get { return triangles; }
            // The protected setter lets a subclass replace the whole index list instead of
            // appending to it.
            protected set { triangles = value; }
        }
        public PointCollection TextureMap
        {
            get { return textureMap; }
        }

        public Vector3DCollection Normals
        {
            get { return normals; }
        }

        /// <summary>
        /// Every call runs CreateGeometry again on the same collections, so a second call appends
        /// another set of positions, normals and texture points to those already there.
        /// </summary>
        public MeshGeometry3D Create()
        {
            CreateGeometry();
            MeshGeometry3D geometry =
                new MeshGeometry3D()
                {
                    Positions = Positions,
                    TriangleIndices = Triangles,
                    TextureCoordinates = TextureMap,
                    Normals = Normals
                };

            return geometry;
        }

    }
}
