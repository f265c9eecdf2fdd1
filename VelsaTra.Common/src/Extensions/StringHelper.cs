using System;

namespace VelsaTra.Common.Extensions
{
    public static class StringHelper
    {
        /// <summary>
        /// Force a string to be broken up into multiple lines at given intervals,
        /// so that each line, including its two-character line break, is
        /// Constants.MaxCharactersPerLine characters long.
        /// </summary>
        public static string Split(string base64String)
        {
            // Null input throws here. Strings of up to 48 characters fit on one line once the
            // break is added, so they come back unchanged.
            if (base64String.Length <= Constants.MaxCharactersPerLine - 2)
            {
                return base64String;
            }
            else
            {
                // Starts at 48 and steps by 50 because each inserted two-character break shifts
                // the rest. With 100 characters, breaks go in at 48 and 98, giving lines of 48, 48
                // and 4 characters.
                for (int i = Constants.MaxCharactersPerLine - 2; i < base64String.Length;
                     i += Constants.MaxCharactersPerLine)
                {
                    base64String = base64String.Insert(i, Environment.NewLine);
                }

                return base64String;
            }
        }
    }
}
