namespace Microsoft.HomeServer.HomeServerConsoleTab.DiskMgt.Gui.ThreeD {
    /// <summary>
    /// Holds one RotationAngle for each axis, applied in the order X, Y, Z by the box.
    /// </summary>
    public class Rotation3d {

        private RotationAngle _X;
        private RotationAngle _Y;
        private RotationAngle _Z;

        /// <summary>
        /// Creates a new Rotation3d object
        /// </summary>
        public Rotation3d()
        {
            _X = new RotationAngle();
            _Y = new RotationAngle();
            _Z = new RotationAngle();
        }
        
        /// <summary>
        /// Creates a new rotation3d object with the specified rotations
        /// </summary>
        public Rotation3d(float X, float Y, float Z)
        {
            _X = new RotationAngle(X);
            _Y = new RotationAngle(Y);
            _Z = new RotationAngle(Z);
        }
        
        /// <summary>
        /// Creates a new Rotation3d object with the specified rotationangles.
        /// </summary>
        public Rotation3d(RotationAngle X, RotationAngle Y, RotationAngle Z)
        {
            // The given angle objects are stored, not copied.
            _X = X;
            _Y = Y;
            _Z = Z;
        }

        public RotationAngle X
        {
            get { return _X; }
            set { _X = value; }
        }

        public RotationAngle Y
        {
            get { return _Y; }
            set { _Y = value; }
        }

        public RotationAngle Z
        {
            get { return _Z; }
            set { _Z = value; }
        }
    }
}
