/*
 * Holds the shared 50-character line length that StringHelper.Split wraps to.
 */
namespace VelsaTra.Common
{
    public static class Constants
    {
        public const int MaxCharactersPerLine = 50;
    }
}
