/*
 * Holds only the viewpoint position used for distance and projection.
 */
namespace Microsoft.HomeServer.HomeServerConsoleTab.DiskMgt.Gui.ThreeD
{
    public class Camera
    {
        public Point3d Position;
    }
}
