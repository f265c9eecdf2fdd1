/*
 * Represents one four-sided polygon of a box. It holds the 3D vertices in cyclic order, their
 * projected screen points in Flat, a color and a camera distance. GetDistanceToCamera returns the
 * shortest distance from the camera to nine sample points on the face, and CompareTo orders faces
 * by the stored distance, nearest first. IsPointInsideFace is an even-odd hit test that works on
 * any 2D polygon passed to it.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

namespace Microsoft.HomeServer.HomeServerConsoleTab.DiskMgt.Gui.ThreeD
{
    public class Face : IComparable<Face>
    {
        private Point3d[] _vertices;
        private PointF[] _flatsurface;
        private double _distancetocamera;
        private Color _drawcolor;

        public Face(Point3d topleft, Point3d topright, Point3d bottomright, Point3d bottomleft)
        {
            // Assumes exactly four vertices; Center and PlainPoints index 0 to 3 directly.
            _vertices = new Point3d[4] { topleft, topright, bottomright, bottomleft };
        }

        /// <summary>
        /// Plain points
        /// </summary>
        private List<Point3d> PlainPoints()
        {
            // Samples nine points: the center, the Average of each adjacent vertex pair, and the
            // Average of each vertex with the center.
            Point3d t_average = Vertices[0].Average(Vertices[1]);
            Point3d r_average = Vertices[1].Average(Vertices[2]);
            Point3d b_average = Vertices[2].Average(Vertices[3]);
            Point3d l_average = Vertices[3].Average(Vertices[0]);

            Point3d center_tl = Vertices[0].Average(Center);
            Point3d center_tr = Vertices[1].Average(Center);
            Point3d center_br = Vertices[2].Average(Center);
            Point3d center_bl = Vertices[3].Average(Center);

            List<Point3d> points = new List<Point3d>();
            points.Add(Center);
            points.Add(t_average);
            points.Add(r_average);
            points.Add(b_average);
            points.Add(l_average);

            points.Add(center_tl);
            points.Add(center_tr);
            points.Add(center_br);
            points.Add(center_bl);
            return points;
        }

        #region properties
        public Point3d Center
        {
            get
            {
                // Plain mean of the four vertices; for (0,0,0), (4,0,0), (4,2,0), (0,2,0) this
                // gives (2,1,0).
                double x = (_vertices[0].X + _vertices[1].X + _vertices[2].X + _vertices[3].X) / 4;
                double y = (_vertices[0].Y + _vertices[1].Y + _vertices[2].Y + _vertices[3].Y) / 4;
                double z = (_vertices[0].Z + _vertices[1].Z + _vertices[2].Z + _vertices[3].Z) / 4;

                return new Point3d(x, y, z);
            }
        }

        public Point3d[] Vertices
        {
            get { return _vertices; }
            set { _vertices = value; }
        }

        public PointF[] Flat
        {
            get { return _flatsurface; }
            set { _flatsurface = value; }
        }

        public double DistanceToCamera
        {
            get { return _distancetocamera; }
            set { _distancetocamera = value; }
        }

        public Color DrawColor
        {
            get { return _drawcolor; }
            set { _drawcolor = value; }
        }
        #endregion

        /// <summary>
        /// Uses only the face argument, not this face's Flat. Each edge whose X span contains the
        /// point and that lies at a larger Y than the point flips the result.
        /// </summary>
        public bool IsPointInsideFace(PointF point, PointF[] face)
        {
            PointF highestpoint, lowestpoint;
            bool isinside = false;

            // A polygon needs at least three points, so shorter input counts as outside.
            if (face.Length < 3)
            {
                return isinside;
            }

            // Starts from the last vertex so that the first edge checked is the closing edge from
            // last to first.
            PointF pointb = new PointF(face[face.Length - 1].X, face[face.Length - 1].Y);
            for (int i = 0; i < face.Length; i++)
            {
                PointF pointa = face[i];

                if (pointa.X > pointb.X)
                {
                    lowestpoint = pointb;
                    highestpoint = pointa;

                }
                else
                {
                    lowestpoint = pointa;
                    highestpoint = pointb;
                }

                // The mixed < and <= give each edge a half-open X span, so a vertex shared by two
                // edges is counted once. For the square (0,0), (4,0), (4,4), (0,4) and the point
                // (2,1), only the edge at y = 4 passes: (1-4)*4 = -12 < 0, one flip, so the point
                // is inside.
                if ((pointa.X < point.X) == (point.X <= pointb.X) && (point.Y - lowestpoint.Y) * (highestpoint.X - lowestpoint.X) < (highestpoint.Y - lowestpoint.Y) * (point.X - lowestpoint.X))
                {
                    isinside = !isinside;
                }
                pointb = pointa;
            }
            return isinside;
        }

        public double GetDistanceToCamera(Camera camera)
        {
            // Seeds the minimum with the center and then also scans it in the loop; PlainPoints is
            // rebuilt on each call.
            double distance = PlainPoints()[0].GetDistanceFrom(camera.Position);
            foreach (Point3d point in PlainPoints())
            {
                distance = Math.Min(distance, point.GetDistanceFrom(camera.Position));
            }
            return distance;

        }

        public int CompareTo(Face other)
        {
            // Ascending distance, so List.Sort puts the nearest face first.
            return DistanceToCamera.CompareTo(other.DistanceToCamera);
        }
    }
}
