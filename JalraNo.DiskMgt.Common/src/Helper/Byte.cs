namespace JalraNo.DiskMgt.Common.Helper
{
    #region Using Directives

    using Properties;

    #endregion

    /// <summary>
    /// Static Class to define the default Byte format properties.
    /// </summary>
    public class Byte
    {
        #region Constructors and Destructors

        /// <summary>
        /// Initializes a new instance of the <see cref="Byte"/> class.
        /// </summary>
        public Byte()
        {
            // Divisor is used as a multiplier (shown value = bytes * Divisor), so 1.0 leaves a
            // byte count unchanged. Subclass constructors run after this one and overwrite all
            // three values.
            Divisor = 1.0;
            LongName = Resources.ByteLong;
            ShortName = Resources.ByteShort;
        }

        #endregion

        #region Fields

        // Divisor to use within this family.
        private double divisor;

        // The long name for the Byte.
        private string longName;

        // The short name for the Byte.
        private string shortName;

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the Divisor.
        /// </summary>
        public double Divisor
        {
            get
            {
                return divisor;
            }

            set
            {
                divisor = value;
            }
        }

        /// <summary>
        /// Gets or sets the LongName.
        /// </summary>
        public string LongName
        {
            get
            {
                return longName;
            }

            set
            {
                longName = value;
            }
        }

        /// <summary>
        /// Gets or sets the ShortName.
        /// </summary>
        public string ShortName
        {
            get
            {
                return shortName;
            }

            set
            {
                shortName = value;
            }
        }

        #endregion
    }
}
