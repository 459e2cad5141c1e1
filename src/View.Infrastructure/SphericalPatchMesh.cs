using System;
using System.Windows;
using System.Windows.Media.Media3D;
using System.Runtime.CompilerServices;

namespace Alrinor.Scanning.View.Infrastructure
{
  /// <summary>
  /// Defines a Mesh of Sperical Patch.
  /// </summary>
  public class SphericalPatchMesh : Mesh3D 
  {
    /// <summary>
    /// Number of quads along each direction of the patch.
    /// </summary>
    private const int numQuads = 40;
    /// <summary>
    /// The radius of the Sphere.
    /// </summary>
    private int radius_;
    /// <summary>
    /// Horizontal start angle
    /// </summary>
    private double startHorizontalAngle_ = 0;
    /// <summary>
    /// The end horizontal angle_
    /// </summary>
    private double endHorizontalAngle_ = 2*Math.PI;
    /// <summary>
    /// The start vertical angle_
    /// </summary>
    private double startVerticalAngle_ = -Math.PI/2f;
    /// <summary>
    /// The end vertical angle_
    /// </summary>
    private double endVerticalAngle_ = Math.PI/2f;
    /// <summary>
    /// The viewer location of the sphere. Outside of the sphere, or inside of the Sphere.
    /// </summary>
    private ViewerLocation viewerLocation_;

    /// <summary>
    /// Start Horizontal Angle in radians.
    /// </summary>
    public double StartHorizontalAngle
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get { return startHorizontalAngle_; }
      [MethodImpl(MethodImplOptions.NoInlining)]
      set { startHorizontalAngle_ = value; }
    }

    /// <summary>
    /// End Horizontal Angle in radians.
    /// </summary>
    public double EndHorizontalAngle
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get { return endHorizontalAngle_; }
      [MethodImpl(MethodImplOptions.NoInlining)]
      set { endHorizontalAngle_ = value; }
    }

    /// <summary>
    /// Start Vertical Angle in radians.
    /// </summary>
    public double StartVerticalAngle
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get { return startVerticalAngle_; }
      [MethodImpl(MethodImplOptions.NoInlining)]
      set { startVerticalAngle_ = value; }
    }

    /// <summary>
    /// End Vertical Angle in radians.
    /// </summary>
    public double EndVerticalAngle
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get { return endVerticalAngle_; }
      [MethodImpl(MethodImplOptions.NoInlining)]
      set { endVerticalAngle_ = value; }
    }

    /// <summary>
    /// Radius of the sphere.
    /// </summary>
    public int Radius
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get { return radius_; }
      [MethodImpl(MethodImplOptions.NoInlining)]
      set { radius_ = value; }
    }

    /// <summary>
    /// Viewer location of the sphere.
    /// </summary>
    public ViewerLocation ViewerLocation
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get { return viewerLocation_; }
      [MethodImpl(MethodImplOptions.NoInlining)]
      set { viewerLocation_ = value; }
    }

    /// <summary>
    /// Creates the geometry of the Sphere.
    /// </summary>
    protected override void CreateGeometry()
    {
      double stepHor = (endHorizontalAngle_ - startHorizontalAngle_) / numQuads;
      double stepVert = (endVerticalAngle_ - startVerticalAngle_) / numQuads;

      double tol = stepHor / 10.0f;
      for (int y = 0; y <= numQuads; y++)
      {
        double z = radius_ * Math.Sin(startVerticalAngle_ + stepVert * y);
        double xyRadius = radius_ * Math.Cos(startVerticalAngle_ + stepVert * y);

        for (int x = 0; x <= numQuads; x++)
        {
          double xx = xyRadius * Math.Cos(startHorizontalAngle_ + stepHor * x);
          double yy = xyRadius * Math.Sin(startHorizontalAngle_ + stepHor * x);
          
          Positions.Add(new Point3D(xx, yy, z));
          Normals.Add(new Vector3D(xx, yy, z));
        }
      }

      for (int y = 0; y < numQuads; y++)
      {
        int horQuads = Math.Abs(Math.Abs(endHorizontalAngle_ - startHorizontalAngle_) - (2 * Math.PI)) < tol
                         ? numQuads + 1
                         : numQuads;

        for (int x = 0; x < horQuads; x++)
        {
          int i = x + y * (numQuads + 1);
          int ii = x + y * (numQuads + 1) + (numQuads + 1);
          int j = ((x + 1) % (numQuads + 1)) + y * (numQuads + 1);
          int jj = ((x + 1) % (numQuads + 1)) + y * (numQuads + 1) + (numQuads + 1);

          if (ViewerLocation == ViewerLocation.Inside)
          {
            Triangles.Add(i);
            Triangles.Add(ii);
            Triangles.Add(j);
            Triangles.Add(j);
            Triangles.Add(ii);
            Triangles.Add(jj);
          }
          else
          {
            Triangles.Add(i); 
            Triangles.Add(j);
            Triangles.Add(ii);
            Triangles.Add(ii);
            Triangles.Add(j);
            Triangles.Add(jj);
          }
        }
      }

      for (int y = 0; y <= numQuads; y++)
        for (int x = 0; x <= numQuads; x++)
        {
          double i = 1.0 - ((double)y / (double)numQuads);
          double j = 1.0 - ((double)x / (double)numQuads);
          TextureMap.Add(new Point(j, i));
        }
    }
  }
}
