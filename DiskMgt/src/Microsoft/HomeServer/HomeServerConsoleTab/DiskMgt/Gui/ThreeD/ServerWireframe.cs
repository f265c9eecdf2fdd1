/*
 * Models a server case as a list of drive bays, each owning a 3D Box, and turns that model into
 * coloured boxes for drawing and into hit-test results. Bays go either at a fixed starting point
 * or beside a target bay. External bays and stacks are placed against a case box that GetServerBox
 * rebuilds on each call from the extents of the internal bays, so at least one internal bay must
 * exist before anything is added against the case. GetBoxesToRender gives every bay's box the
 * current rotation object, colours it by its state flags and appends the case box last.
 * GetDriveBayAtPoint and the selection methods read and set those same flags.
 */
#region Using
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Reflection;
using Microsoft.HomeServer.HomeServerConsoleTab.DiskMgt.Objects;

using JalraNo.DiskMgt.Common;
using JalraNo.DiskMgt.Common.Interface;
#endregion
namespace Microsoft.HomeServer.HomeServerConsoleTab.DiskMgt.Gui.ThreeD
{
    #region Class
    /// <summary>
    /// Holds the bay list, the shared rotation object, camera and zoom used for hit testing, the
    /// layout margins and the state colours, all exposed through read-write properties.
    /// </summary>
    [Serializable]
    public class ServerWireframe
    {
        #region Variables
        /// <summary>
        /// Starts as the executing assembly's version string; the public setter can replace it with
        /// any value.
        /// </summary>
        private String schema = Assembly.GetExecutingAssembly().GetName().Version.ToString();
        /// <summary>
        /// Passed with the camera to Box.FacesToRender in GetDriveBayAtPoint; the constructor sets
        /// it to 300.
        /// </summary>
        private float zoom;
        /// <summary>
        /// Only its Z coordinate is read here, as the depth of the reference point for hit-test
        /// distances.
        /// </summary>
        private Camera camera = new Camera();
        /// <summary>
        /// Handed to every Box built here and reassigned to each bay's box by GetBoxesToRender
        /// before drawing.
        /// </summary>
        private Rotation3d rotationObject = new Rotation3d();

        /// <summary>
        /// Passed as the last Box constructor argument for every bay and for the case box; it
        /// shares X and Y with the camera position set in the constructor.
        /// </summary>
        private Point3d rotationPoint = new Point3d(145, 200, -50);
        /// <summary>
        /// Default translation for bays added without a neighbour and for the ADD_NEW operation.
        /// </summary>
        private Point3d startingPoint = new Point3d(245, 400, 0);

        /// <summary>
        /// State colours are stored opaque; GetBoxesToRender applies an alpha between 100 and 240
        /// when it uses them.
        /// </summary>
        private Color colorDriveBayUnselected;
        private Color colorDriveBaySelected;
        private Color colorDriveBayMissingUnselected;
        private Color colorDriveBayMissingSelected;
        private Color colorDriveBayEmpty;
        private Color colorDriveBayNonDisk;
        private Color colorDriveBayAddingUnselected;
        private Color colorDriveBayAddingSelected;

        /// <summary>
        /// Drawn at alpha 30, so the case box stays faint behind the bays.
        /// </summary>
        private Color colorServerCase;
        #endregion

        #region Drive Bay Variables
        /// <summary>
        /// Internal and external bays share this one list; every add method appends at the end, and
        /// the stack methods rely on that to find the bays just added.
        /// </summary>
        private List<DriveBay> driveBays = new List<DriveBay>();
        /// <summary>
        /// Bay dimensions are copied from Constants once per instance and have no setters, unlike
        /// the three margins below.
        /// </summary>
        private double threeInchWidth = Constants.ThreeInchWidth;
        private double threeInchHeight = Constants.ThreeInchHeight;
        private double threeInchDepth = Constants.ThreeInchDepth;
        private double fiveInchWidth = Constants.FiveInchWidth;
        private double fiveInchHeight = Constants.FiveInchHeight;
        private double fiveInchDepth = Constants.FiveInchDepth;
        /// <summary>
        /// Padding added around the internal bays' extents when the case box is built; half of
        /// marginX is also used to line up bays placed above the case.
        /// </summary>
        private double marginX = Constants.MarginX;
        private double marginY = Constants.MarginY;
        private double marginZ = Constants.MarginZ;
        #endregion

        #region Constructor
        /// <summary>
        /// Sets the zoom, camera position and default colours; the bay list starts empty.
        /// </summary>
        public ServerWireframe()
        {
            driveBays = new List<DriveBay>();
            this.zoom = 300f;
            this.camera.Position = new Point3d(145, 200, 500);

            colorDriveBayUnselected = Color.RoyalBlue;
            colorDriveBaySelected = Color.ForestGreen;
            colorDriveBayMissingUnselected = Color.Red;
            colorDriveBayMissingSelected = Color.Red;
            colorDriveBayEmpty = Color.LightGray;
            colorDriveBayNonDisk = Color.FromArgb(171, 189, 242);
            colorDriveBayAddingUnselected = Color.LimeGreen;
            colorDriveBayAddingSelected = Color.Lime;

            colorServerCase = Color.RoyalBlue;
        }
        #endregion

        #region Properties
        /// <summary>
        /// Returned and set as a plain string; nothing in this class reads it.
        /// </summary>
        public String Schema
        {
            get { return schema; }
            set { schema = value; }
        }

        /// <summary>
        /// Raising or lowering this changes which faces FacesToRender yields for hit testing.
        /// </summary>
        public float Zoom
        {
            get { return zoom; }
            set { zoom = value; }
        }

        public Camera Camera
        {
            get { return camera; }
            set { camera = value; }
        }

        public Rotation3d RotationObject
        {
            get { return rotationObject; }
            set { rotationObject = value; }
        }

        /// <summary>
        /// Changing a margin resizes the case box on the next GetBoxesToRender or external add;
        /// bays already placed keep their positions.
        /// </summary>
        public double MarginX
        {
            get { return marginX; }
            set { marginX = value; }
        }

        public double MarginY
        {
            get { return marginY; }
            set { marginY = value; }
        }

        public double MarginZ
        {
            get { return marginZ; }
            set { marginZ = value; }
        }

        /// <summary>
        /// Colours cross this boundary as HTML colour strings via ColorTranslator, so a custom
        /// colour such as the non-disk default 171,189,242 reads back as #ABBDF2.
        /// </summary>
        public String ColorDriveBayUnselected
        {
            get { return ColorTranslator.ToHtml(colorDriveBayUnselected); }
            set { colorDriveBayUnselected = ColorTranslator.FromHtml(value); }
        }

        public String ColorDriveBaySelected
        {
            get { return ColorTranslator.ToHtml(colorDriveBaySelected); }
            set { colorDriveBaySelected = ColorTranslator.FromHtml(value); }
        }

        public String ColorDriveBayMissingUnselected
        {
            get { return ColorTranslator.ToHtml(colorDriveBayMissingUnselected); }
            set { colorDriveBayMissingUnselected = ColorTranslator.FromHtml(value); }
        }

        public String ColorDriveBayMissingSelected
        {
            get { return ColorTranslator.ToHtml(colorDriveBayMissingSelected); }
            set { colorDriveBayMissingSelected = ColorTranslator.FromHtml(value); }
        }

        public String ColorDriveBayEmpty
        {
            get { return ColorTranslator.ToHtml(colorDriveBayEmpty); }
            set { colorDriveBayEmpty = ColorTranslator.FromHtml(value); }
        }

        public String ColorDriveBayNonDisk
        {
            get { return ColorTranslator.ToHtml(colorDriveBayNonDisk); }
            set { colorDriveBayNonDisk = ColorTranslator.FromHtml(value); }
        }

        public String ColorDriveBayAddingUnselected
        {
            get { return ColorTranslator.ToHtml(colorDriveBayAddingUnselected); }
            set { colorDriveBayAddingUnselected = ColorTranslator.FromHtml(value); }
        }

        public String ColorDriveBayAddingSelected
        {
            get { return ColorTranslator.ToHtml(colorDriveBayAddingSelected); }
            set { colorDriveBayAddingSelected = ColorTranslator.FromHtml(value); }
        }

        public String ColorServerCase
        {
            get { return ColorTranslator.ToHtml(colorServerCase); }
            set { colorServerCase = ColorTranslator.FromHtml(value); }
        }
        #endregion

        #region Drive Bay Properties
        /// <summary>
        /// Returns the live list, so callers that add or remove bays through it bypass the
        /// last-internal-bay checks in RemoveDriveBay.
        /// </summary>
        public List<DriveBay> DriveBays
        {
            get { return driveBays; }
            set { driveBays = value; }
        }

        /// <summary>
        /// When true, GetBoxesToRender returns an empty list and draws no case box either.
        /// </summary>
        public bool IsEmpty
        {
            get { return (this.DriveBays.Count == 0); }
        }
        #endregion

        #region Drive Bay Methods
        #region Generic
        /// <summary>
        /// Recolours every bay's box, then appends the case box, so the result has one box per bay
        /// plus one, or none at all when there are no bays.
        /// </summary>
        public List<Box> GetBoxesToRender()
        {
            List<Box> boxlist = new List<Box>();

            // Guards the case box, which GetServerBox returns as null for an empty list.
            if (DriveBays.Count > 0)
            {
                foreach (DriveBay driveBay in DriveBays)
                {
                    Box box = driveBay.Box;
                    // Box is a reference type here, so this sets the rotation on the bay's own
                    // box, not on a copy.
                    box.RelativeRotation = this.rotationObject;

                    // The checks below run in sequence and each later match overwrites the colour,
                    // so precedence is adding, then non-disk, then empty, then missing, then plain
                    // selected or unselected. For example, an unselected bay that is both missing
                    // and adding ends up LimeGreen at alpha 200.
                    if (driveBay.IsSelected)
                    {
                        driveBay.Box.DrawColor = Color.FromArgb(240, colorDriveBaySelected);
                    }
                    else
                    {
                        driveBay.Box.DrawColor = Color.FromArgb(160, colorDriveBayUnselected);
                    }

                    // Missing bays stay red whether selected or not; only the alpha differs, 160
                    // against 100.
                    if (driveBay.IsMissing && driveBay.IsSelected)
                    {
                        driveBay.Box.DrawColor = Color.FromArgb(160, this.colorDriveBayMissingSelected);
                    }
                    else if (driveBay.IsMissing && !driveBay.IsSelected)
                    {
                        driveBay.Box.DrawColor = Color.FromArgb(100, this.colorDriveBayMissingUnselected);
                    }

                    if (driveBay.IsEmpty && driveBay.IsSelected)
                    {
                        driveBay.Box.DrawColor = Color.FromArgb(240, colorDriveBaySelected);
                    }
                    else if (driveBay.IsEmpty && !driveBay.IsSelected)
                    {
                        driveBay.Box.DrawColor = Color.FromArgb(100, this.colorDriveBayEmpty);
                    }

                    if (driveBay.IsNonDisk && driveBay.IsSelected)
                    {
                        driveBay.Box.DrawColor = Color.FromArgb(240, colorDriveBaySelected);
                    }
                    else if (driveBay.IsNonDisk && !driveBay.IsSelected)
                    {
                        driveBay.Box.DrawColor = Color.FromArgb(100, this.colorDriveBayNonDisk);
                    }

                    // Adding is checked last, so this colour wins over every other state.
                    if (driveBay.IsAdding && driveBay.IsSelected)
                    {
                        driveBay.Box.DrawColor = Color.FromArgb(240, colorDriveBayAddingSelected);
                    }
                    else if (driveBay.IsAdding && !driveBay.IsSelected)
                    {
                        driveBay.Box.DrawColor = Color.FromArgb(200, colorDriveBayAddingUnselected);
                    }


                    boxlist.Add(driveBay.Box);
                }
                // Added after the bays so the faint case box comes last in the list.
                boxlist.Add(this.GetServerBox(this.DriveBays));
            }

            return boxlist;
        }

        /// <summary>
        /// Builds the enclosing case from internal bays only; external bays are left out so they
        /// never grow the case they were placed against.
        /// </summary>
        private Box GetServerBox(List<DriveBay> driveBayList)
        {
            if (driveBayList.Count > 0)
            {
                List<Box> boxList = new List<Box>();

                foreach (DriveBay driveBay in driveBayList)
                {
                    // If every bay is external this list stays empty and GetMax3DPoint throws when
                    // it reads element 0.
                    if (!driveBay.IsExternal)
                    {
                        boxList.Add(driveBay.Box);
                    }
                }

                // The corners of the axis-aligned bounding box of every point of every internal
                // bay's box.
                Point3d max = this.GetMax3DPoint(boxList);
                Point3d min = this.GetMin3DPoint(boxList);

                // X and Y margins are split evenly on both sides, while the whole Z margin goes
                // before the lowest Z, so the far Z face ends exactly at the largest internal Z.
                // For points spanning X 245 to 345 with marginX 20, the case is 120 wide starting
                // at 235.
                Box serverBox = new Box(max.X - min.X + marginX,
                                        max.Y - min.Y + marginY,
                                        max.Z - min.Z + marginZ,
                                        rotationObject,
                                        new Point3d(min.X - marginX / 2,
                                                    min.Y - marginY / 2,
                                                    min.Z - marginZ),
                                        rotationPoint);
                // Returns a new Box on each call; changing it does not affect later calls.
                serverBox.DrawColor = Color.FromArgb(30, colorServerCase);

                return serverBox;
            }
            // Only reached with an empty list; callers that pass this null on to
            // GetAddOperationTranslation fail when it reads the source translation.
            return null;
        }

        /// <summary>
        /// Seeds from the first point and folds in every point per axis, so the list must hold at
        /// least one box with at least one point.
        /// </summary>
        private Point3d GetMin3DPoint(List<Box> list)
        {
            double x = list[0].Points[0].X;
            double y = list[0].Points[0].Y;
            double z = list[0].Points[0].Z;

            foreach (Box box in list)
            {
                foreach (Point3d point in box.Points)
                {
                    x = Math.Min(x, point.X);
                    y = Math.Min(y, point.Y);
                    z = Math.Min(z, point.Z);
                }
            }

            return new Point3d(x, y, z);
        }

        /// <summary>
        /// Same scan as GetMin3DPoint with Math.Max; the same non-empty precondition applies.
        /// </summary>
        private Point3d GetMax3DPoint(List<Box> list)
        {
            double x = list[0].Points[0].X;
            double y = list[0].Points[0].Y;
            double z = list[0].Points[0].Z;

            foreach (Box box in list)
            {
                foreach (Point3d point in box.Points)
                {
                    x = Math.Max(x, point.X);
                    y = Math.Max(y, point.Y);
                    z = Math.Max(z, point.Z);
                }
            }

            return new Point3d(x, y, z);
        }

        /// <summary>
        /// Orientation only reorders and signs the three 5.25-inch constants; each box starts at
        /// the origin and the caller sets its translation.
        /// </summary>
        private Box GetFiveInchBox(DRIVE_BAY_ORIENTATION orientation)
        {
            Box newBox = new Box();

            switch (orientation)
            {
                case DRIVE_BAY_ORIENTATION.HORIZONTAL:
                    newBox = new Box(fiveInchWidth, fiveInchHeight, fiveInchDepth, this.rotationObject, new Point3d(0, 0, 0), this.rotationPoint);
                    break;
                case DRIVE_BAY_ORIENTATION.VERTICAL:
                    // Vertical swaps width and height, standing the bay on its side.
                    newBox = new Box(fiveInchHeight, fiveInchWidth, fiveInchDepth, this.rotationObject, new Point3d(0, 0, 0), this.rotationPoint);
                    break;
                case DRIVE_BAY_ORIENTATION.PERPENDICULAR:
                    // Perpendicular uses the height as width and passes depth and width as
                    // negative height and depth, so the box extends into negative Y and Z from its
                    // translation.
                    newBox = new Box(fiveInchHeight, -fiveInchDepth, -fiveInchWidth, this.rotationObject, new Point3d(0, 0, 0), this.rotationPoint);
                    break;
                // Any other orientation value falls back to the horizontal layout.
                default:
                    newBox = new Box(fiveInchWidth, fiveInchHeight, fiveInchDepth, this.rotationObject, new Point3d(0, 0, 0), this.rotationPoint);
                    break;
            }
            return newBox;
        }

        /// <summary>
        /// Same rules as GetFiveInchBox, using the 3.5-inch constants.
        /// </summary>
        private Box GetThreeInchBox(DRIVE_BAY_ORIENTATION orientation)
        {
            Box newBox = new Box();

            switch (orientation)
            {
                case DRIVE_BAY_ORIENTATION.HORIZONTAL:
                    newBox = new Box(threeInchWidth, threeInchHeight, threeInchDepth, this.rotationObject, new Point3d(0, 0, 0), this.rotationPoint);
                    break;
                case DRIVE_BAY_ORIENTATION.VERTICAL:
                    newBox = new Box(threeInchHeight, threeInchWidth, threeInchDepth, this.rotationObject, new Point3d(0, 0, 0), this.rotationPoint);
                    break;
                case DRIVE_BAY_ORIENTATION.PERPENDICULAR:
                    newBox = new Box(threeInchHeight, -threeInchDepth, -threeInchWidth, this.rotationObject, new Point3d(0, 0, 0), this.rotationPoint);
                    break;
                default:
                    newBox = new Box(threeInchWidth, threeInchHeight, threeInchDepth, this.rotationObject, new Point3d(0, 0, 0), this.rotationPoint);
                    break;
            }
            return newBox;
        }

        /// <summary>
        /// Works out where target should sit so that it touches source on one side, lined up with
        /// source on the other two axes. Larger Y is below, smaller X is right, larger Z is rear.
        /// </summary>
        private Point3d GetAddOperationTranslation(DRIVE_BAY_OPERATION operation, Box target, Box source)
        {
            // An operation with no case below returns this fresh point unchanged.
            Point3d result = new Point3d();

            switch (operation)
            {
                // Below puts target's top at source's bottom edge: source Y 400 with height 40
                // gives 440, added onto the fresh point's initial Y.
                case DRIVE_BAY_OPERATION.ADD_BELOW:
                    result.Y = result.Y + (source.Translation.Y + source.Height);
                    result.X = source.Translation.X;
                    result.Z = source.Translation.Z;
                    break;
                // Above uses the target's own height, so target's bottom touches source's top:
                // source Y 400 and target height 40 give 360.
                case DRIVE_BAY_OPERATION.ADD_ABOVE:
                    result.Y = result.Y + (source.Translation.Y - target.Height);
                    result.X = source.Translation.X;
                    result.Z = source.Translation.Z;
                    break;
                // Right and left mirror each other on X: right subtracts the target's width, left
                // adds the source's width.
                case DRIVE_BAY_OPERATION.ADD_RIGHT:
                    result.X = result.X + (source.Translation.X - target.Width);
                    result.Y = source.Translation.Y;
                    result.Z = source.Translation.Z;
                    break;
                case DRIVE_BAY_OPERATION.ADD_LEFT:
                    result.X = result.X + (source.Translation.X + source.Width);
                    result.Y = source.Translation.Y;
                    result.Z = source.Translation.Z;
                    break;
                // Rear and front follow the same pattern on Z with depth.
                case DRIVE_BAY_OPERATION.ADD_REAR:
                    result.Z = result.Z + (source.Translation.Z + source.Depth);
                    result.Y = source.Translation.Y;
                    result.X = source.Translation.X;
                    break;
                case DRIVE_BAY_OPERATION.ADD_FRONT:
                    result.Z = result.Z + (source.Translation.Z - target.Depth);
                    result.Y = source.Translation.Y;
                    result.X = source.Translation.X;
                    break;
                // ADD_NEW moves the target box itself to the starting point and returns it.
                case DRIVE_BAY_OPERATION.ADD_NEW:
                    target.Translation = startingPoint;
                    result = startingPoint;
                    break;
            }
            return result;
        }

        /// <summary>
        /// A standard-size bay at the starting point, with no neighbour, marked internal by
        /// default.
        /// </summary>
        public void AddInternalDriveBay(DRIVE_BAY_SIZE size, DRIVE_BAY_ORIENTATION orientation)
        {
            DriveBay driveBay = new DriveBay();
            switch (size)
            {
                case DRIVE_BAY_SIZE.SIZE_3_5:
                    driveBay.Box = this.GetThreeInchBox(orientation);
                    break;
                case DRIVE_BAY_SIZE.SIZE_5_25:
                    driveBay.Box = this.GetFiveInchBox(orientation);
                    break;
            }
            driveBay.Size = size;
            driveBay.Orientation = orientation;
            // Every bay added through this overload lands on the same point, so several of them
            // overlap until moved.
            driveBay.Box.Translation = startingPoint;

            this.DriveBays.Add(driveBay);
        }

        /// <summary>
        /// A custom-size bay at the starting point; Size and Orientation are filled with fixed
        /// labels that do not describe the given dimensions.
        /// </summary>
        public void AddInternalDriveBay(double width, double height, double depth)
        {
            DriveBay driveBay = new DriveBay();

            // These labels only tag the bay; the box below uses the supplied dimensions.
            driveBay.Size = DRIVE_BAY_SIZE.SIZE_3_5;
            driveBay.Orientation = DRIVE_BAY_ORIENTATION.VERTICAL;
            driveBay.Box = new Box(width, height, depth, this.rotationObject, new Point3d(0, 0, 0), this.rotationPoint);
            driveBay.Box.Translation = startingPoint;

            this.DriveBays.Add(driveBay);
        }

        /// <summary>
        /// Like the first overload, but placed against target's box by GetAddOperationTranslation;
        /// with ADD_NEW it goes to the starting point instead.
        /// </summary>
        public void AddInternalDriveBay(DRIVE_BAY_SIZE size, DRIVE_BAY_ORIENTATION orientation, DRIVE_BAY_OPERATION operation, DriveBay target)
        {
            DriveBay driveBay = new DriveBay();
            switch (size)
            {
                case DRIVE_BAY_SIZE.SIZE_3_5:
                    driveBay.Box = this.GetThreeInchBox(orientation);
                    break;
                case DRIVE_BAY_SIZE.SIZE_5_25:
                    driveBay.Box = this.GetFiveInchBox(orientation);
                    break;
            }
            driveBay.Size = size;
            driveBay.Orientation = orientation;
            // The new box is passed as the target, so ABOVE, RIGHT and FRONT can use its own size
            // to sit flush against the neighbour.
            driveBay.Box.Translation = this.GetAddOperationTranslation(operation, driveBay.Box, target.Box);

            this.DriveBays.Add(driveBay);
        }

        /// <summary>
        /// Custom-size counterpart of the previous overload, with the same fixed Size and
        /// Orientation labels.
        /// </summary>
        public void AddInternalDriveBay(double width, double height, double depth, DRIVE_BAY_OPERATION operation, DriveBay target)
        {
            DriveBay driveBay = new DriveBay();

            driveBay.Size = DRIVE_BAY_SIZE.SIZE_3_5;
            driveBay.Orientation = DRIVE_BAY_ORIENTATION.VERTICAL;
            driveBay.Box = new Box(width, height, depth, this.rotationObject, new Point3d(0, 0, 0), this.rotationPoint);
            driveBay.Box.Translation = this.GetAddOperationTranslation(operation, driveBay.Box, target.Box);

            this.DriveBays.Add(driveBay);
        }

        /// <summary>
        /// Adds a single bay at an absolute translation; the box's rotation object comes from this
        /// instance.
        /// </summary>
        public void AddInternalDriveBay(double width, double height, double depth, Point3d translation, Rotation3d rotationObject)
        {
            DriveBay driveBay = new DriveBay();

            driveBay.Type = DRIVE_BAY_TYPE.SINGLE;
            driveBay.Box = new Box(width, height, depth, this.rotationObject, new Point3d(0, 0, 0), rotationPoint);
            driveBay.Box.Translation = translation;

            this.DriveBays.Add(driveBay);
        }

        /// <summary>
        /// Same as the single-bay overload, but tags the bay STACKED and stores the given stack
        /// value; AddInternalStack calls it once per bay in a row.
        /// </summary>
        public void AddInternalDriveBay(Stack stack, double width, double height, double depth, Point3d translation, Rotation3d rotationObject)
        {
            DriveBay driveBay = new DriveBay();

            driveBay.Type = DRIVE_BAY_TYPE.STACKED;
            driveBay.Stack = stack;
            driveBay.Box = new Box(width, height, depth, this.rotationObject, new Point3d(0, 0, 0), this.rotationPoint);
            driveBay.Box.Translation = translation;

            this.DriveBays.Add(driveBay);
        }

        /// <summary>
        /// Places a standard-size external bay against the case box, not a bay. Only ABOVE, RIGHT
        /// and LEFT are accepted; every other operation throws NotSupportedException before the
        /// list is touched.
        /// </summary>
        public void AddExternalDriveBay(DRIVE_BAY_SIZE size, DRIVE_BAY_ORIENTATION orientation, DRIVE_BAY_OPERATION operation)
        {
            DriveBay driveBay = new DriveBay();
            switch (size)
            {
                case DRIVE_BAY_SIZE.SIZE_3_5:
                    driveBay.Box = this.GetThreeInchBox(orientation);
                    break;
                case DRIVE_BAY_SIZE.SIZE_5_25:
                    driveBay.Box = this.GetFiveInchBox(orientation);
                    break;
            }
            driveBay.Size = size;
            driveBay.Orientation = orientation;

            // Needs at least one internal bay; with no bays this is null and the next call fails.
            Box serverBox = this.GetServerBox(this.DriveBays);
            Point3d translation = this.GetAddOperationTranslation(operation, driveBay.Box, serverBox);
            // The base position from GetAddOperationTranslation is adjusted here per side.
            switch (operation)
            {
                case DRIVE_BAY_OPERATION.ADD_BELOW:
                    throw new NotSupportedException();
                case DRIVE_BAY_OPERATION.ADD_ABOVE:
                    // The case starts marginX/2 before the internal extents, so this lines the bay
                    // up with the leftmost internal point. The Z step puts it past the case's far
                    // Z face by one eighth of the bay's depth.
                    translation.X = translation.X + marginX / 2;
                    translation.Z = translation.Z + (serverBox.Depth + driveBay.Box.Depth / 8);
                    break;
                case DRIVE_BAY_OPERATION.ADD_RIGHT:
                    // The gap to the case is half the 5.25-inch height constant, whatever the
                    // bay's size. The Y step aligns the bay's bottom with the case's bottom.
                    translation.X = translation.X - fiveInchHeight / 2;
                    translation.Y = translation.Y + (serverBox.Height - driveBay.Box.Height);
                    translation.Z = translation.Z + (serverBox.Depth + driveBay.Box.Depth / 8);
                    break;
                // Mirrors the right side: GetAddOperationTranslation already placed the bay just
                // past the case's far X edge, and this widens the gap by the same half height.
                case DRIVE_BAY_OPERATION.ADD_LEFT:
                    translation.X = translation.X + fiveInchHeight / 2;
                    translation.Y = translation.Y + (serverBox.Height - driveBay.Box.Height);
                    translation.Z = translation.Z + (serverBox.Depth + driveBay.Box.Depth / 8);
                    break;
                case DRIVE_BAY_OPERATION.ADD_REAR:
                    throw new NotSupportedException();
                case DRIVE_BAY_OPERATION.ADD_FRONT:
                    throw new NotSupportedException();
                case DRIVE_BAY_OPERATION.ADD_NEW:
                    throw new NotSupportedException();
            }
            // Set only after the switch, so a throwing operation leaves the new bay unadded.
            driveBay.Box.Translation = translation;
            driveBay.IsExternal = true;

            this.DriveBays.Add(driveBay);
        }

        /// <summary>
        /// Custom-size counterpart of the previous method, with identical side rules and fixed Size
        /// and Orientation labels.
        /// </summary>
        public void AddExternalDriveBay(double width, double height, double depth, DRIVE_BAY_OPERATION operation)
        {
            DriveBay driveBay = new DriveBay();

            driveBay.Size = DRIVE_BAY_SIZE.SIZE_3_5;
            driveBay.Orientation = DRIVE_BAY_ORIENTATION.VERTICAL;
            driveBay.Box = new Box(width, height, depth, this.rotationObject, new Point3d(0, 0, 0), this.rotationPoint);

            // Measured from the internal bays before this bay is added, so it never counts itself.
            Box serverBox = this.GetServerBox(this.DriveBays);
            Point3d translation = this.GetAddOperationTranslation(operation, driveBay.Box, serverBox);

            switch (operation)
            {
                case DRIVE_BAY_OPERATION.ADD_BELOW:
                    throw new NotSupportedException();
                case DRIVE_BAY_OPERATION.ADD_ABOVE:
                    translation.X = translation.X + marginX / 2;
                    translation.Z = translation.Z + (serverBox.Depth + driveBay.Box.Depth / 8);
                    break;
                case DRIVE_BAY_OPERATION.ADD_RIGHT:
                    translation.X = translation.X - fiveInchHeight / 2;
                    translation.Y = translation.Y + (serverBox.Height - driveBay.Box.Height);
                    translation.Z = translation.Z + (serverBox.Depth + driveBay.Box.Depth / 8);
                    break;
                case DRIVE_BAY_OPERATION.ADD_LEFT:
                    translation.X = translation.X + fiveInchHeight / 2;
                    translation.Y = translation.Y + (serverBox.Height - driveBay.Box.Height);
                    translation.Z = translation.Z + (serverBox.Depth + driveBay.Box.Depth / 8);
                    break;
                case DRIVE_BAY_OPERATION.ADD_REAR:
                    throw new NotSupportedException();
                case DRIVE_BAY_OPERATION.ADD_FRONT:
                    throw new NotSupportedException();
                case DRIVE_BAY_OPERATION.ADD_NEW:
                    throw new NotSupportedException();
            }

            driveBay.Box.Translation = translation;

            driveBay.IsExternal = true;

            this.DriveBays.Add(driveBay);
        }

        /// <summary>
        /// Places an external bay against a chosen bay instead of the case; all operations reach
        /// GetAddOperationTranslation, and no extra offsets are applied.
        /// </summary>
        public void AddExternalDriveBay(DRIVE_BAY_SIZE size, DRIVE_BAY_ORIENTATION orientation, DRIVE_BAY_OPERATION operation, DriveBay target)
        {
            DriveBay driveBay = new DriveBay();
            switch (size)
            {
                case DRIVE_BAY_SIZE.SIZE_3_5:
                    driveBay.Box = this.GetThreeInchBox(orientation);
                    break;
                case DRIVE_BAY_SIZE.SIZE_5_25:
                    driveBay.Box = this.GetFiveInchBox(orientation);
                    break;
            }
            driveBay.Size = size;
            driveBay.Orientation = orientation;
            // With ADD_NEW this also resets the new box to the starting point; target is not
            // changed.
            driveBay.Box.Translation = this.GetAddOperationTranslation(operation, driveBay.Box, target.Box);

            driveBay.IsExternal = true;

            this.DriveBays.Add(driveBay);
        }

        /// <summary>
        /// Custom-size counterpart of the previous method.
        /// </summary>
        public void AddExternalDriveBay(double width, double height, double depth, DRIVE_BAY_OPERATION operation, DriveBay target)
        {
            DriveBay driveBay = new DriveBay();

            driveBay.Size = DRIVE_BAY_SIZE.SIZE_3_5;
            driveBay.Orientation = DRIVE_BAY_ORIENTATION.VERTICAL;
            driveBay.Box = new Box(width, height, depth, this.rotationObject, new Point3d(0, 0, 0), this.rotationPoint);
            driveBay.Box.Translation = this.GetAddOperationTranslation(operation, driveBay.Box, target.Box);

            driveBay.IsExternal = true;

            this.DriveBays.Add(driveBay);
        }

        /// <summary>
        /// Default stack size is a 5.25-inch width across, a 3.5-inch width tall and a 3.5-inch
        /// depth deep.
        /// </summary>
        public void AddExternalStack(int numberOfDriveBays, STACK_TYPE stackType, DRIVE_BAY_OPERATION operation)
        {
            this.AddExternalStack(numberOfDriveBays, stackType, operation, fiveInchWidth, threeInchWidth, threeInchDepth);
        }

        /// <summary>
        /// Builds a row stack with AddInternalStack above a placeholder bay, then moves the bays
        /// just added by an offset measured from the case and marks them external. Only ABOVE,
        /// RIGHT and LEFT are accepted.
        /// </summary>
        public void AddExternalStack(int numberOfDriveBays, STACK_TYPE stackType, DRIVE_BAY_OPERATION operation, double x, double y, double z)
        {
            // Placeholder neighbour for the stack; it is never added to the list.
            DriveBay stackBay = new DriveBay(0, 0, 0);
            Box serverBox = this.GetServerBox(this.DriveBays);

            // The base is always measured as ABOVE the case, whatever side was asked for; the
            // switch below adds the side-specific shift.
            Point3d translation = this.GetAddOperationTranslation(DRIVE_BAY_OPERATION.ADD_ABOVE, stackBay.Box, serverBox);
            switch (operation)
            {
                case DRIVE_BAY_OPERATION.ADD_BELOW:
                    throw new NotSupportedException();
                case DRIVE_BAY_OPERATION.ADD_ABOVE:
                    translation.X = translation.X + marginX / 2;
                    translation.Z = translation.Z + (serverBox.Depth + fiveInchDepth / 8);
                    break;
                case DRIVE_BAY_OPERATION.ADD_RIGHT:
                    // The row's total width x is subtracted, so its right end stops half a
                    // 5.25-inch height short of the case's left edge.
                    translation.X = translation.X - (x + fiveInchHeight / 2);
                    translation.Y = translation.Y + (serverBox.Height);
                    translation.Z = translation.Z + (serverBox.Depth + fiveInchDepth / 8);
                    break;
                case DRIVE_BAY_OPERATION.ADD_LEFT:
                    // Adds the case width, moving the row past the case's far X edge with the same
                    // half-height gap.
                    translation.X = translation.X + (serverBox.Width + fiveInchHeight / 2);
                    translation.Y = translation.Y + (serverBox.Height);
                    translation.Z = translation.Z + (serverBox.Depth + fiveInchDepth / 8);
                    break;
                case DRIVE_BAY_OPERATION.ADD_REAR:
                    throw new NotSupportedException();
                case DRIVE_BAY_OPERATION.ADD_FRONT:
                    throw new NotSupportedException();
                case DRIVE_BAY_OPERATION.ADD_NEW:
                    throw new NotSupportedException();
            }
            // Appends exactly numberOfDriveBays bays for STACKED_ROW and throws for the other
            // stack types, which the index arithmetic below relies on.
            this.AddInternalStack(numberOfDriveBays, stackType, DRIVE_BAY_OPERATION.ADD_ABOVE, stackBay, x, y, z);
            // The new bays are the last numberOfDriveBays entries, because every add method
            // appends.
            int startingPosition = this.DriveBays.Count - numberOfDriveBays;
            for (int i = startingPosition; i < this.DriveBays.Count; i++)
            {
                this.DriveBays[i].IsExternal = true;
                this.DriveBays[i].Box.Translation = this.DriveBays[i].Box.Translation.Add(translation);                
            }
        }

        /// <summary>
        /// Defaults the row size as the first overload does.
        /// </summary>
        public void AddExternalStack(int numberOfDriveBays, STACK_TYPE stackType, DRIVE_BAY_OPERATION operation, DriveBay target)
        {
            this.AddExternalStack(numberOfDriveBays, stackType, operation, target, fiveInchWidth, threeInchWidth, threeInchDepth);
        }

        public void AddExternalStack(int numberOfDriveBays, STACK_TYPE stackType, DRIVE_BAY_OPERATION operation, DriveBay target, double x, double y, double z)
        {
            // Placed against target exactly as an internal stack would be; only the external flag
            // differs.
            this.AddInternalStack(numberOfDriveBays, stackType, operation, target, x, y, z);
            int startingPosition = this.DriveBays.Count - numberOfDriveBays;
            for (int i = startingPosition; i < this.DriveBays.Count; i++)
            {
                this.DriveBays[i].IsExternal = true;
            }
        }

        /// <summary>
        /// Starts a fresh row at the starting point, using a zero-size seed bay as the target.
        /// </summary>
        public void AddInternalStack(int numberOfDriveBays, STACK_TYPE stackType)
        {
            DriveBay driveBay = new DriveBay(0, 0, 0);

            // The seed box is replaced so its translation can be set; with ADD_NEW the seed is not
            // consulted for placement.
            driveBay.Box = new Box(0, 0, 0);
            driveBay.Box.Translation = this.startingPoint;
            this.AddInternalStack(numberOfDriveBays, stackType, DRIVE_BAY_OPERATION.ADD_NEW, driveBay);
        }

        /// <summary>
        /// Same as the previous overload with a custom total row size.
        /// </summary>
        public void AddInternalStack(int numberOfDriveBays, STACK_TYPE stackType, double x, double y, double z)
        {
            DriveBay driveBay = new DriveBay(0, 0, 0);

            driveBay.Box = new Box(0, 0, 0);
            driveBay.Box.Translation = this.startingPoint;
            this.AddInternalStack(numberOfDriveBays, stackType, DRIVE_BAY_OPERATION.ADD_NEW, driveBay, x, y, z);
        }

        /// <summary>
        /// Uses the default row size from the size constants.
        /// </summary>
        public void AddInternalStack(int numberOfDriveBays, STACK_TYPE stackType, DRIVE_BAY_OPERATION operation, DriveBay target)
        {
            this.AddInternalStack(numberOfDriveBays, stackType, operation, target, fiveInchWidth, threeInchWidth, threeInchDepth);
        }

        /// <summary>
        /// Creates numberOfDriveBays STACKED bays that share one GUID and split the width x evenly,
        /// side by side along X. Each bay gets height y and depth z.
        /// </summary>
        public void AddInternalStack(int numberOfDriveBays, STACK_TYPE stackType, DRIVE_BAY_OPERATION operation, DriveBay target, double x, double y, double z)
        {
            Point3d translation = startingPoint;

            // One Stack variable serves every bay in the row. Stack is a struct, so each bay gets
            // its own copy and keeps the position it was added with (0 .. n-1).
            Stack stack = new Stack();
            stack.Type = stackType;
            stack.StackCount = numberOfDriveBays;
            stack.GUID = Guid.NewGuid();

            // Only STACKED_ROW produces bays; column and none throw before anything is added, and
            // any other value adds nothing.
            if (stackType == STACK_TYPE.STACKED_COLUMN)
            {
                throw new InvalidOperationException("Unable to add new Stack of type " + STACK_TYPE.STACKED_COLUMN);
            }
            else if (stackType == STACK_TYPE.STACKED_ROW)
            {
                double width = x;
                // Integer count into a double width: x 120 over 3 bays gives 40 each. With a count
                // of 0 the loop never runs and nothing is added.
                double widthPerBay = width / numberOfDriveBays;
                Point3d stackTranslation = new Point3d();

                // For ADD_NEW the row stays at the starting point and target is ignored; otherwise
                // a box of the whole row's size is placed against target.
                if (operation != DRIVE_BAY_OPERATION.ADD_NEW)
                {
                    translation = this.GetAddOperationTranslation(operation, new Box(x, y, z), target.Box);
                }

                for (int p = 0; p < numberOfDriveBays; p++)
                {
                    // Bay p sits at p widths from the row origin: with 40-wide bays, offsets are
                    // 0, 40 and 80.
                    stackTranslation.X = widthPerBay * p;
                    Point3d finalStackTranslation = stackTranslation.Add(translation);
                    stack.StackPosition = p;
                    this.AddInternalDriveBay(stack, widthPerBay, y, z, finalStackTranslation, this.rotationObject);
                }
            }
            else if (stackType == STACK_TYPE.NONE)
            {
                throw new InvalidOperationException("Unable to add new Stack of type " + STACK_TYPE.NONE);
            }
        }

        /// <summary>
        /// Shifts every bay, external ones included, by the same offset; the case box follows
        /// because it is rebuilt from the bays.
        /// </summary>
        public void MoveWireframe(Point3d translation)
        {
            foreach (DriveBay driveBay in this.DriveBays)
            {
                driveBay.Box.Translation = driveBay.Box.Translation.Add(translation);
            }
        }

        /// <summary>
        /// Counts bays without the external flag; used by the removal checks.
        /// </summary>
        public int GetInternalBayCount()
        {
            int count = 0;
            foreach (DriveBay driveBay in this.DriveBays)
            {
                if (!driveBay.IsExternal)
                {
                    ++count;
                }
            }
            return count;
        }

        /// <summary>
        /// Counts flagged external bays; any nonzero count blocks removing the last internal bays.
        /// </summary>
        public int GetExternalBayCount()
        {
            int count = 0;
            foreach (DriveBay driveBay in this.DriveBays)
            {
                if (driveBay.IsExternal)
                {
                    ++count;
                }                
            }
            return count;
        }

        /// <summary>
        /// Removes every bay whose stack GUID matches. At least one must match, or the element-0
        /// check throws. Internal stacks are refused when
        /// removing them would leave no internal bays while external ones remain, because external
        /// bays are placed relative to the case built from internal bays.
        /// </summary>
        public void RemoveStack(Guid stackGUID)
        {
            // Collected into a separate list first, because removing from DriveBays while
            // enumerating it would throw.
            List<DriveBay> driveBayList = new List<DriveBay>();
            foreach (DriveBay driveBay in this.DriveBays)
            {
                if (driveBay.Stack.GUID == stackGUID)
                {
                    driveBayList.Add(driveBay);
                }
            }
            if (!driveBayList[0].IsExternal)
            {
                // The stack holds every internal bay when its size reaches the internal count. For
                // example, with 3 internal bays all in this stack and 1 external bay, the removal
                // is refused.
                if (GetInternalBayCount() <= driveBayList.Count && GetExternalBayCount() > 0)
                {
                    throw new InvalidOperationException("Unable to remove last internal drive bay. Remove external drive bays first.");
                }
            }
            // Removes by reference from the field directly, which is the same list that DriveBays
            // returns.
            foreach (DriveBay driveBay in driveBayList)
            {
                driveBays.Remove(driveBay);
            }
        }

        /// <summary>
        /// External bays are always removable. An internal bay is removed if another internal bay
        /// remains, or if no external bays exist. A bay not in the list is ignored by List.Remove.
        /// </summary>
        public void RemoveDriveBay(DriveBay target)
        {
            if (target.IsExternal)
            {
                DriveBays.Remove(target);
            }
            else
            {
                // More than one internal bay means the case box still has something to enclose
                // after this removal.
                if (GetInternalBayCount() > 1)
                {
                    DriveBays.Remove(target);
                }
                else if (GetExternalBayCount() > 0)
                {
                    throw new InvalidOperationException("Unable to remove last internal drive bay. Remove external drive bays first.");
                }
                else
                {
                    DriveBays.Remove(target);
                }
            }
        }
        #endregion

        #region Find Methods
        /// <summary>
        /// Returns a new list in bay order, empty when no bay carries that GUID.
        /// </summary>
        public List<DriveBay> GetDriveBaysInStack(Guid stackGUID)
        {
            List<DriveBay> result = new List<DriveBay>();
            foreach (DriveBay driveBay in this.DriveBays)
            {
                if (driveBay.Stack.GUID == stackGUID)
                {
                    result.Add(driveBay);
                }
            }
            return result;
        }

        /// <summary>
        /// Tests the point against each visible face's flat outline and returns the bay whose hit
        /// face is nearest to (point, camera Z), within 99999. Returns null when nothing is hit.
        /// </summary>
        public DriveBay GetDriveBayAtPoint(PointF point)
        {
            // Screen coordinates are used as world X and Y for the distance test below.
            double mouseX = point.X;
            double mouseY = point.Y;

            // Distances are measured to this point, so faces whose centre is nearer the camera's Z
            // plane win.
            Point3d compareTo = new Point3d(mouseX, mouseY, this.camera.Position.Z);

            // Faces whose centre is 99999 or more away are never chosen.
            double minDistance = 99999;
            DriveBay closest = null;

            foreach (DriveBay driveBay in this.DriveBays)
            {
                // Only the faces FacesToRender returns for the current camera and zoom can be hit.
                List<Face> faceList = driveBay.Box.FacesToRender(this.camera, this.zoom);
                foreach (Face face in faceList)
                {
                    bool isInside = face.IsPointInsideFace(point, face.Flat);
                    if (isInside)
                    {
                        Point3d midpoint = face.Center;
                        double distance = midpoint.GetDistanceFrom(compareTo);
                        // Strict comparison keeps the earlier bay when two faces are equally near.
                        if (distance < minDistance)
                        {
                            closest = driveBay;
                            minDistance = distance;
                        }
                    }
                }
            }
            return closest;
        }
        #endregion

        #region Selection Methods
        /// <summary>
        /// Deselects all bays; selection is a per-bay flag, so several bays can be selected at
        /// once.
        /// </summary>
        public void ClearSelection()
        {
            foreach (DriveBay driveBay in this.DriveBays)
            {
                driveBay.IsSelected = false;
            }
        }

        public void ClearAdding()
        {
            foreach (DriveBay driveBay in this.DriveBays)
            {
                driveBay.IsAdding = false;
            }
        }

        /// <summary>
        /// Returns the first selected bay in list order, or null when none is selected.
        /// </summary>
        public DriveBay GetSelectedDriveBay()
        {
            DriveBay result = null;
            foreach (DriveBay driveBay in this.DriveBays)
            {
                if (driveBay.IsSelected)
                {
                    result = driveBay;
                    break;
                }
            }
            return result;
        }

        /// <summary>
        /// A non-null bay is added to the selection without clearing others; null clears the whole
        /// selection.
        /// </summary>
        public void SelectDriveBay(DriveBay target)
        {
            if (target != null)
            {
                target.IsSelected = true;
            }
            else
            {
                this.ClearSelection();
            }
        }

        /// <summary>
        /// An empty list clears the selection; otherwise each bay is added in turn.
        /// </summary>
        public void SelectDriveBay(List<DriveBay> target)
        {
            if (target.Count > 0)
            {
                foreach (DriveBay driveBay in target)
                {
                    // A null entry clears everything selected before it in this loop, and the bays
                    // after it are still selected.
                    this.SelectDriveBay(driveBay);
                }
            }
            else
            {
                ClearSelection();
            }
        }

        /// <summary>
        /// Adds every bay of the stack to the selection without clearing other selections.
        /// </summary>
        public void SelectStack(Guid stackGUID)
        {
            foreach (DriveBay driveBay in this.DriveBays)
            {
                if (driveBay.Stack.GUID == stackGUID)
                {
                    driveBay.IsSelected = true;
                }
            }
        }

        /// <summary>
        /// Returns the most recently appended bays in order, as a new list holding the same bay
        /// objects.
        /// </summary>
        public List<DriveBay> GetLastDriveBays(int count)
        {
            List<DriveBay> returnList = new List<DriveBay>();
            // GetRange throws when count is negative or larger than the number of bays; a count of
            // 0 gives an empty list.
            returnList.AddRange(DriveBays.GetRange(DriveBays.Count - count, count));
            return returnList;
        }

        /// <summary>
        /// Matches bays by the Name of their drive path; bays without a path are skipped.
        /// </summary>
        public List<DriveBay> GetDriveBaysWithPath(IDiskPath path)
        {
            List<DriveBay> returnList = new List<DriveBay>();
            foreach (DriveBay driveBay in this.DriveBays)
            {
                if (driveBay.DrivePath != null)
                {
                    // Comparison is by Name only, so different path objects with equal names
                    // match; a null path throws here once a bay with a path is reached.
                    if (driveBay.DrivePath.Name == path.Name)
                    {
                        returnList.Add(driveBay);
                    }
                }
            }
            return returnList;
        }
        #endregion
        #endregion
    }
    #endregion
}
