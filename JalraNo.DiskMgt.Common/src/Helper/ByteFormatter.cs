/*
 * Converts byte counts and ratios to display text: GetByteFormatter picks a unit object by size,
 * and GetFormattedString multiplies the count by that unit's Divisor and appends the unit's short
 * name.
 */
namespace JalraNo.DiskMgt.Common.Helper
{
    #region Using Directives

    using System;
    using System.Globalization;

    #endregion

    public static class ByteFormatter
    {
        #region Public Members

        /// <summary>
        /// Powers of 1024 are checked largest first, so the first match wins; 5000 bytes gets a
        /// Kilobyte, and zero or negative counts fall through to Byte.
        /// </summary>
        public static Byte GetByteFormatter(float bytes)
        {
            // Evaluate to resolve the family of Byte formats to be used.
            if (bytes >= 1099511627776f)
            {
                return new Terabyte();
            }

            if (bytes >= 1073741824)
            {
                return new Gigabyte();
            }

            if (bytes >= 1048576)
            {
                return new Megabyte();
            }

            if (bytes >= 1024)
            {
                return new Kilobyte();
            }

            return new Byte();
        }

        public static string GetFormattedString(float bytes)
        {
            Byte formatter = GetByteFormatter(bytes);
            if (formatter is Terabyte)
            {
                // Terabytes keep two decimals and other units keep one; 1610612736 bytes picks
                // Gigabyte and shows 1.5 with its short name.
                return string.Format(
                    CultureInfo.CurrentCulture,
                    "{0} {1}",
                    Math.Round(bytes * formatter.Divisor, 2),
                    formatter.ShortName);
            }

            return string.Format(
                CultureInfo.CurrentCulture,
                "{0} {1}",
                Math.Round(bytes * formatter.Divisor, 1),
                formatter.ShortName);
        }

        public static string GetPercentageString(float value, float maximum)
        {
            // Only 0 < value <= maximum is computed, so 1 of 3 gives "33.3%"; anything else
            // returns the fixed fallback.
            if (value > 0 && maximum > 0 && value <= maximum)
            {
                return string.Format(CultureInfo.CurrentCulture, "{0}%", Math.Round(value * 100 / maximum, 1));
            }

            return "0.00%";
        }

        public static int GetPercentage(float value, float maximum)
        {
            if (value > 0 && maximum > 0 && value <= maximum)
            {
                // The cast truncates, so 2 of 3 yields 66.
                return (int)(value * 100 / maximum);
            }

            return 0;
        }

        #endregion
    }
}
