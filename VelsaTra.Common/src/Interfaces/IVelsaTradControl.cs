/*
 * Declares one member, GetUsername, for implementers that supply a user name.
 */
namespace VelsaTra.Common.Interfaces
{
    public interface IVelsaTradControl
    {
        string GetUsername();
    }
}
