/*
 * Kinds of license a VelsaTraFile can carry: trial, full or beta.
 */
namespace VelsaTra.Common.Types
{
    public enum VelsaTraType
    {
        Trial,
        Full,
        Beta
    }
}
