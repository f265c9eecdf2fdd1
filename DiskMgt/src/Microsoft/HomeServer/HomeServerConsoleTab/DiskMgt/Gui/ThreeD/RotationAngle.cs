/*
 * Holds one axis angle and folds any value written through Rotation into the range 0 up to, but
 * not including, 360.
 */
namespace Microsoft.HomeServer.HomeServerConsoleTab.DiskMgt.Gui.ThreeD
{
     /// <summary>
     ///An object that represents a rotation angle in degrees
     /// </summary>
    public class RotationAngle
    {
        private float _rotation;

        public RotationAngle()
        {
            _rotation = 0;
        }

        /// <summary>
        /// Stores the angle as given, without the folding that the setter applies.
        /// </summary>
        public RotationAngle(float angle)
        {
            _rotation = angle;
        }

        public float Rotation
        {
            get
            {
                return _rotation;
            }
            set
            {
                if (value < 360 && value >= 0)
                {
                    _rotation = value;
                    return;
                }
                

                //Negative value!
                if (value < 0 && value > -360)
                {
                    _rotation = 360 + value;
                    return;
                }
                else if (value <= -360)
                {
                    // -450 % 360 is -90, giving (360 - 90) % 360 = 270; the outer % 360 turns -720
                    // into 0 rather than 360.
                    _rotation = (360 + (value % 360)) % 360;
                    return;
                }

                //Greater than 360 value!
                if (value >= 360)
                {
                    // 725 becomes 5. A NaN matches no branch and leaves the angle unchanged.
                    _rotation = value % 360;
                }

            }
        }

    }
}
