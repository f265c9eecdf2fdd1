/*
 * Tests usage thresholds and sizes directories: IsCritical and IsWarning differ only in the
 * percentage they pass to IsHigherThanPercent, and CalculateDirectorySize sums file lengths in
 * bytes.
 */
namespace JalraNo.DiskMgt.Common.Helper
{
    #region Using Directives

    using System.IO;

    #endregion

    public static class CalculationHelper
    {
        #region Public Members

        public static bool IsCritical(float capacity, float value, int criticalPercentage)
        {
            return IsHigherThanPercent(capacity, value, criticalPercentage);
        }

        public static bool IsWarning(float capacity, float value, int warningPercentage)
        {
            return IsHigherThanPercent(capacity, value, warningPercentage);
        }

        public static bool IsHigherThanPercent(float capacity, float value, int percentage)
        {
            // The test is strictly greater: capacity 1000 at 75 percent gives a limit of 750, so a
            // value of 750 is not over it but 751 is.
            return value > ((capacity / 100) * percentage);
        }

        public static long CalculateDirectorySize(DirectoryInfo directory, bool includeSubdirectories)
        {
            long size = 0;

            // Add file sizes.
            FileInfo[] fileInfo = directory.GetFiles();
            foreach (FileInfo fileInfoEntry in fileInfo)
            {
                size += fileInfoEntry.Length;
            }

            // Add subdirectory sizes.
            if (includeSubdirectories)
            {
                DirectoryInfo[] directoryInfo = directory.GetDirectories();
                foreach (DirectoryInfo directoryInfoEntry in directoryInfo)
                {
                    // The recursion always passes true, so every nested level is summed; any
                    // exception from GetFiles or GetDirectories aborts the whole total.
                    size += CalculateDirectorySize(directoryInfoEntry, true);
                }
            }

            return size;
        }

        #endregion
    }
}
