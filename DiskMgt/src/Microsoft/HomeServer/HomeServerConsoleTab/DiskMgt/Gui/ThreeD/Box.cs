/*
 * Models a rectangular box as eight corner points in 3D and turns it into sorted, screen-projected
 * faces for drawing. The corners start at the origin and span width, height and depth. Rotate
 * rewrites the corners permanently. Translation and the relative rotation (RelativeRotation about
 * RotationPoint) are kept apart from the corners and applied only when points are read or faces
 * are built. FacesToRender makes six quads that share the corner objects, runs them through
 * WireframeRenderer's rotations, measures each against the camera, projects them with
 * GetScreenPosition and sorts them. Boxes compare by DistanceToCamera, which the caller must set,
 * so a list of boxes sorts farthest first.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Microsoft.HomeServer.HomeServerConsoleTab.DiskMgt.Gui.ThreeD 
{
    public class Box : IComparable<Box>
    {

        /// <summary>
        /// Dimensions feed only Center; changing them through the properties later does not rebuild
        /// the corner points.
        /// </summary>
        private double _width, _height, _depth;
        /// <summary>
        /// Relative rotation applied again on every FacesToRender call, unlike Rotate, which writes
        /// its rotation into the corners.
        /// </summary>
        private Rotation3d _rotationobj;
        /// <summary>
        /// Offset kept apart from the corners; Points, Center and the screen projection add it, and
        /// Move accumulates into it.
        /// </summary>
        private Point3d _translation;
        private Point3d _rotationpoint;
        /// <summary>
        /// Not computed by Box; the caller sets it, and CompareTo is its only reader here.
        /// </summary>
        private double _distancetocamera;

        #region Initial Points

        /// <summary>
        /// Corner layout: the front face is at z = 0 and the rear at z = depth, the top is at y = 0
        /// and the bottom at y = height; for a 10 x 4 x 6 box, FrontBottomRight is (10, 4, 0) and
        /// RearTopLeft is (0, 0, 6).
        /// </summary>
        private Point3d _front_top_left;
        private Point3d _front_top_right;
        private Point3d _front_bottom_left;
        private Point3d _front_bottom_right;
        private Point3d _rear_top_left;
        private Point3d _rear_top_right;
        private Point3d _rear_bottom_left;
        private Point3d _rear_bottom_right;

        #endregion


        private Color _drawcolor;

        /// <summary>
        /// Leaves the dimensions at zero and the eight corner fields at their default values, so
        /// set the corners through their properties before calling Points or FacesToRender.
        /// </summary>
        public Box()
        {
            _rotationobj = new Rotation3d();
            _translation = new Point3d();
            _rotationpoint = new Point3d();
        }

        /// <summary>
        /// Creates the Box Object
        /// </summary>
        public Box(double width, double height, double depth)
        {
            _rotationobj = new Rotation3d();
            _translation = new Point3d(); //No Translation
            _rotationpoint = new Point3d(); //By Default, rotate on 0,0,0.

            _width = width;
            _height = height;
            _depth = depth;

            // Corners are built from the arguments once; they do not follow later changes to
            // Width, Height or Depth.
            _front_top_left = new Point3d(0, 0, 0);
            _front_top_right = new Point3d(width, 0, 0);
            _front_bottom_left = new Point3d(0, height, 0);
            _front_bottom_right = new Point3d(width, height, 0);

            _rear_top_left = new Point3d(0, 0, depth);
            _rear_top_right = new Point3d(width, 0, depth);
            _rear_bottom_left = new Point3d(0, height, depth);
            _rear_bottom_right = new Point3d(width, height, depth);
        }


        public Box(double width, double height, double depth, Rotation3d rotationObject, Point3d translation, Point3d rotationPoint)
        {

            _width = width;
            _height = height;
            _depth = depth;
            // The given Rotation3d is stored as is, not copied, so later edits to that object
            // change this box's relative rotation.
            _rotationobj = rotationObject;
            _translation = translation;
            _rotationpoint = rotationPoint;

            _front_top_left = new Point3d(0, 0, 0);
            _front_top_right = new Point3d(width, 0, 0);
            _front_bottom_left = new Point3d(0, height, 0);
            _front_bottom_right = new Point3d(width, height, 0);

            _rear_top_left = new Point3d(0, 0, depth);
            _rear_top_right = new Point3d(width, 0, depth);
            _rear_bottom_left = new Point3d(0, height, depth);
            _rear_bottom_right = new Point3d(width, height, depth);
        }

        #region Properties

        public double Width
        {
            get { return _width; }
            set { _width = value; }
        }

        public double Height
        {
            get { return _height; }
            set { _height = value; }
        }

        public double Depth
        {
            get { return _depth; }
            set { _depth = value; }
        }

        public Point3d Translation
        {
            get { return _translation; }
            set { _translation = value; }
        }

        public Point3d RotationPoint
        {
            get { return _rotationpoint; }
            set { _rotationpoint = value; }
        }

        public Rotation3d RelativeRotation
        {
            get { return _rotationobj; }
            set { _rotationobj = value; }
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

        #region Points

        public Point3d FrontTopLeft
        {
            get { return _front_top_left; }
            set { _front_top_left = value; }
        }
        public Point3d FrontTopRight
        {
            get { return _front_top_right; }
            set { _front_top_right = value; }
        }
        public Point3d FrontBottomLeft
        {
            get { return _front_bottom_left; }
            set { _front_bottom_left = value; }
        }
        public Point3d FrontBottomRight
        {
            get { return _front_bottom_right; }
            set { _front_bottom_right = value; }
        }
        public Point3d RearTopLeft
        {
            get { return _rear_top_left; }
            set { _rear_top_left = value; }
        }
        public Point3d RearTopRight
        {
            get { return _rear_top_right; }
            set { _rear_top_right = value; }
        }
        public Point3d RearBottomLeft
        {
            get { return _rear_bottom_left; }
            set { _rear_bottom_left = value; }
        }
        public Point3d RearBottomRight
        {
            get { return _rear_bottom_right; }
            set { _rear_bottom_right = value; }
        }

        #endregion

        /// <summary>
        /// Uses the current dimensions plus Translation, not the corners, so it ignores Rotate; for
        /// a 10 x 4 x 6 box with Translation (1, 2, 3), the half sizes (5, 2, 3) give (6, 4, 6).
        /// </summary>
        public Point3d Center
        {
            get
            {
                double x = Width / 2;
                double y = Height / 2;
                double z = Depth / 2;
                Point3d point = new Point3d(x, y, z);
                return point.Add(_translation);
            }
        }

        #endregion

        #region Rotation

        /// <summary>
        /// Applies the two Translate steps, then the X, Y and Z rotations, then the final
        /// Translate, in that fixed order; rotations about different axes do not commute, so
        /// reordering them changes the result. The array form ignores any return value and works on
        /// the array it is given.
        /// </summary>
        private void RotatePoints(Point3d[] points)
        {
            //Relative Rotation
            WireframeRenderer.Translate(points, _rotationpoint, _translation);
            WireframeRenderer.Translate(points, _rotationpoint, new Point3d(0, 0, 0));
            WireframeRenderer.RotateX(points, _rotationobj.X.Rotation);
            WireframeRenderer.RotateY(points, _rotationobj.Y.Rotation);
            WireframeRenderer.RotateZ(points, _rotationobj.Z.Rotation);
            WireframeRenderer.Translate(points, new Point3d(0, 0, 0), _rotationpoint);

        }

        /// <summary>
        /// Single-point form of the same Translate and rotate sequence, returning the result rather
        /// than working on an array.
        /// </summary>
        private Point3d RotatePoint(Point3d point)
        {
            point = WireframeRenderer.Translate(point, _rotationpoint, _translation);
            point = WireframeRenderer.Translate(point, _rotationpoint, new Point3d(0, 0, 0));
            point = WireframeRenderer.RotateX(point, _rotationobj.X.Rotation);
            point = WireframeRenderer.RotateY(point, _rotationobj.Y.Rotation);
            point = WireframeRenderer.RotateZ(point, _rotationobj.Z.Rotation);
            point = WireframeRenderer.Translate(point, new Point3d(0, 0, 0), _rotationpoint);

            return point;
        }

        /// <summary>
        /// Moves the point between rotationPoint and Center around the X, Y and Z rotations;
        /// because Center includes Translation, the result depends on the box's current offset.
        /// </summary>
        private Point3d RotatePoint(Point3d point, Rotation3d angle, Point3d rotationPoint)
        {
            point = WireframeRenderer.Translate(point, rotationPoint, Center);
            point = WireframeRenderer.RotateX(point, angle.X.Rotation);
            point = WireframeRenderer.RotateY(point, angle.Y.Rotation);
            point = WireframeRenderer.RotateZ(point, angle.Z.Rotation);
            point = WireframeRenderer.Translate(point, Center, rotationPoint);

            return point;
        }

        /// <summary>
        /// Rotates the Entire Box based on the specified Rotation Angle. 
        /// </summary>
        /// <param name="angle">Angle to Rotate (RotationAngle) </param>
        /// <param name="rotationPoint"> Point to Rotate on (Point3d) </param>
        public void Rotate(Rotation3d angle, Point3d rotationPoint)
        {
            // Each corner is replaced by its rotated result, so repeated calls build on one
            // another rather than starting from the original layout.
            _front_top_left = RotatePoint(_front_top_left, angle, rotationPoint);
            _front_top_right = RotatePoint(_front_top_right, angle, rotationPoint);
            _front_bottom_left = RotatePoint(_front_bottom_left, angle, rotationPoint);
            _front_bottom_right = RotatePoint(_front_bottom_right, angle, rotationPoint);
            _rear_top_left = RotatePoint(_rear_top_left, angle, rotationPoint);
            _rear_top_right = RotatePoint(_rear_top_right, angle, rotationPoint);
            _rear_bottom_left = RotatePoint(_rear_bottom_left, angle, rotationPoint);
            _rear_bottom_right = RotatePoint(_rear_bottom_right, angle, rotationPoint);
            
        }

        /// <summary>
        /// Moves the entire Box based on the specified Translation Matrix.
        /// </summary>
        public void Move(Point3d translationMatrix)
        {
            // Only the offset changes; for example, calling Move((1, 0, 0)) twice adds (2, 0, 0)
            // to Translation while the corners stay where they are.
            Translation = Translation.Add(translationMatrix);
        }

        #endregion
        /// <summary>
        /// Gets all the Points currently on the Box
        /// </summary>
        public List<Point3d> Points
        {
            get
            {
                // Builds a fresh list on every read, in the order front TL, TR, BL, BR, then rear
                // in the same order, each shifted by Translation.
                List<Point3d> points = new List<Point3d>();
                points.Add(_front_top_left.Add(Translation));
                points.Add(_front_top_right.Add(Translation));
                points.Add(_front_bottom_left.Add(Translation));
                points.Add(_front_bottom_right.Add(Translation));

                points.Add(_rear_top_left.Add(Translation));
                points.Add(_rear_top_right.Add(Translation));
                points.Add(_rear_bottom_left.Add(Translation));
                points.Add(_rear_bottom_right.Add(Translation));

                return points;
            }
        }

        /// <summary>
        /// Gets all the polygon (faces) of the box relative to the specified camera.
        /// </summary>
        public List<Face> FacesToRender(Camera camera, float zoom)
        {
            // Every face lists its corners in a cycle around the quad, for example top is FTL,
            // RTL, RTR, FTR, so the projected Flat polygon does not cross itself.
            List<Face> faces = new List<Face>();

            //Front Face
            faces.Add(new Face(_front_top_left, _front_top_right, _front_bottom_right, _front_bottom_left));

            //Rear Face
            faces.Add(new Face(_rear_top_left, _rear_top_right, _rear_bottom_right, _rear_bottom_left));

            //Top Face
            faces.Add(new Face(_front_top_left, _rear_top_left, _rear_top_right, _front_top_right));


            //Bottom Face
            faces.Add(new Face(_front_bottom_left, _rear_bottom_left, _rear_bottom_right, _front_bottom_right));

            //Left Face
            faces.Add(new Face(_front_top_left, _rear_top_left, _rear_bottom_left, _front_bottom_left));

            //Right Face
            faces.Add(new Face(_front_top_right, _rear_top_right, _rear_bottom_right, _front_bottom_right));

            foreach (Face face in faces)
            {
                // The face shares the box corner objects; how RotatePoints treats them in place
                // follows WireframeRenderer, and the relative rotation is redone on every call.
                RotatePoints(face.Vertices);

                // Distance is measured after the relative rotation, so it reflects where the face
                // is drawn.
                face.DistanceToCamera = face.GetDistanceToCamera(camera);
                face.DrawColor = this.DrawColor;
                // A fresh four-point array per face, one screen point per vertex in the same order
                // as Vertices.
                face.Flat = new PointF[4];

                //Gets the Flat Surface points based on the Camera Position and the viewing angle.
                for (int i = 0; i < face.Flat.Length; i++) 
                {
                    // The zoom argument is used only here, passed through with the box's
                    // translation to the projection.
                    face.Flat[i] = face.Vertices[i].GetScreenPosition(_translation, camera, zoom);
                }
            }

            // Uses Face.CompareTo, so the nearest face ends up first in the returned list.
            faces.Sort();

            return faces;
        }

        /// <summary>
        /// Compares this Box to another Box based on DistanceToCamera
        /// </summary>
        public int CompareTo(Box other)
        {
            // Arguments are reversed relative to Face.CompareTo: a box at distance 8 sorts before
            // one at distance 5.
            return other.DistanceToCamera.CompareTo(this.DistanceToCamera);
        }

    }
}
