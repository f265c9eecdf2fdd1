namespace Microsoft.HomeServer.HomeServerConsoleTab.DiskMgt.Gui
{
    /// <summary>
    /// Defines a 3D Position in the rack.
    /// </summary>
    public struct Point3d
    {
        /// <summary>
        /// Coordinates are doubles for a position in the rack.
        /// </summary>
        public double X;
        public double Y;
        public double Z;
    }
}
