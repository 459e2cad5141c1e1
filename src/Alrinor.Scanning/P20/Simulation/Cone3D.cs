/*
 * Builds a frozen WPF mesh for a cone whose axis runs along Y, from radius 1 at y = -1 to the apex
 * at y = +1. Tessellate samples a 13 by 13 grid of (theta, z) values and asks GetSurfacePoint,
 * Normal and TextureCoord for each vertex's position, normal and texture coordinate. It then
 * stitches each cell of neighbouring grid vertices into two triangles.
 */
using Alrinor.Scanning.P20.Simulation.Math;
using System;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Media3D;

namespace Alrinor.Scanning.P20.Simulation
{
    public sealed class Cone3D : Primitive3D
    {
        internal override Geometry3D Tessellate()
        {
            int segments = 12;
            int stacks = 12;

            double tau = RadiansFromDegrees(360);

            double top = -1.0;
            double bottom = +1.0;

            double deltaTheta = tau / segments;
            double deltaZ = (bottom - top) / stacks;

            var mesh = new MeshGeometry3D();

            // The loops use <= so each stack gets segments + 1 vertices, and the last column
            // repeats theta = 0 as theta = 2π so texture u reaches 1 instead of wrapping.
            for (int stack = 0; stack <= stacks; ++stack)
            {
                double z = top + (stack * deltaZ);
                for (int segment = 0; segment <= segments; ++segment)
                {
                    double theta = segment * deltaTheta;

                    mesh.Positions.Add(GetSurfacePoint(theta, z));
                    mesh.Normals.Add(Normal(theta, z));
                    mesh.TextureCoordinates.Add(TextureCoord(theta, z));
                }
            }

            for (int stack = 0; stack < stacks; ++stack)
            {
                for (int segment = 0; segment < segments; ++segment)
                {
                    int nextSegment = segment + 1;

                    // Vertices are stored stack by stack, 13 per stack, so vertex (stack, segment)
                    // has index stack * 13 + segment; stack 2, segment 5 is index 31.
                    int offset = stack * (segments + 1);
                    int nextStackOffset = (stack + 1) * (segments + 1);

                    // Each cell becomes two triangles that share the edge from (nextSegment,
                    // stack) to (segment, stack + 1).
                    mesh.TriangleIndices.Add(segment + offset);
                    mesh.TriangleIndices.Add(segment + nextStackOffset);
                    mesh.TriangleIndices.Add(nextSegment + offset);

                    mesh.TriangleIndices.Add(nextSegment + offset);
                    mesh.TriangleIndices.Add(segment + nextStackOffset);
                    mesh.TriangleIndices.Add(nextSegment + nextStackOffset);
                }
            }

            // Freezing makes the mesh read-only so it can be shared across threads.
            mesh.Freeze();
            return mesh;
        }

        internal Point3D GetSurfacePoint(double theta, double z)
        {
            // radius shrinks to zero at the bottom
            double r = (1.0 - z) / 2;

            // At z = 0 the radius is 0.5, so theta = 0 gives the point (0.5, 0, 0).
            double x = r * System.Math.Cos(theta);
            double y = r * System.Math.Sin(theta);

            // the cone's axis is placed along the Y axis
            return new Point3D(x, z, y);
        }

        private Vector3D Normal(double theta, double z)
        {
            // Normals stick out from the cone's side.
            double x = 2*System.Math.Cos(theta);
            double y = 2 * System.Math.Sin(theta);
            // The vector is proportional to the gradient of the side, because the radius falls by
            // 1/2 per unit of height; it is not normalised and does not depend on z.
            return new Vector3D(x, 1, y);
        }

        private Point TextureCoord(double theta, double z)
        {
            // theta runs along the texture's width, z along its height
            Matrix transformation = new Matrix();
            // u = theta / 2π runs from 0 to 1 and v = -z / 2, so z = -1 gives v = 0.5 and z = +1
            // gives v = -0.5.
            transformation.Scale(1.0 / (2 * System.Math.PI), -0.5);

            Point texturePosition = new Point(theta, z); 
            texturePosition *= transformation;

            return texturePosition;
        }
    }
}
