using System;
using System.Drawing;
using Microsoft.HomeServer.HomeServerConsoleTab.DiskMgt.Gui.ThreeD;

namespace Microsoft.HomeServer.HomeServerConsoleTab.DiskMgt.Gui
{
    /// <summary>
    /// Defines a 3D Position in the rack. It is a value type: the renderer's transforms change
    /// their parameter, and boxes pass their own corners to them.
    /// </summary>
    public struct Point3d
    {
        /// <summary>
        /// Coordinates are doubles for a position in the rack.
        /// </summary>
        public double X;
        public double Y;
        public double Z;

        public Point3d(double x, double y, double z)
        {
            X = x;
            Y = y;
            Z = z;
        }

        public Point3d Add(Point3d other)
        {
            return new Point3d(X + other.X, Y + other.Y, Z + other.Z);
        }

        /// <summary>
        /// The midpoint between this point and the other.
        /// </summary>
        public Point3d Average(Point3d other)
        {
            return new Point3d((X + other.X) / 2, (Y + other.Y) / 2, (Z + other.Z) / 2);
        }

        public double GetDistanceFrom(Point3d other)
        {
            double dx = X - other.X;
            double dy = Y - other.Y;
            double dz = Z - other.Z;
            return Math.Sqrt((dx * dx) + (dy * dy) + (dz * dz));
        }

        /// <summary>
        /// Projects the point, already translated and rotated, onto the screen as seen by a camera
        /// on +Z looking down -Z: +X goes left and +Y goes down, and a larger zoom draws bigger.
        /// The translation is already contained in the point and is not added again.
        /// </summary>
        public PointF GetScreenPosition(Point3d translation, Camera camera, float zoom)
        {
            Point3d cam = camera.Position;
            double depth = cam.Z - Z;
            if (depth == 0)
            {
                depth = double.Epsilon;
            }

            double k = zoom / depth;
            return new PointF((float)(cam.X - ((X - cam.X) * k)), (float)(cam.Y + ((Y - cam.Y) * k)));
        }
    }
}
