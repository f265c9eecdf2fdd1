/*
 * Writes a wireframe with a three-bay stacked row and one loose bay to a uniquely named temp XML
 * file and reads it back with the same serializer. The check is that stack type, count, shared
 * non-empty stack id, positions 0 to 2 and each bay's X position survive the round trip.
 */
namespace Console.Tests
{
    using System;
    using System.IO;
    using System.Linq;
    using JalraNo.DiskMgt.Common.Io;
    using Microsoft.HomeServer.HomeServerConsoleTab.DiskMgt.Gui.ThreeD;
    using Microsoft.HomeServer.HomeServerConsoleTab.DiskMgt.Objects;
    using Xunit;

    /// <summary>
    /// The server wireframe file as the settings tab writes and reads it.
    /// </summary>
    public class WireframeXmlTests
    {
        [Fact]
        public void StackedBaysKeepTheirStackAndPositionsThroughTheFile()
        {
            ServerWireframe wireframe = new ServerWireframe();
            wireframe.AddInternalStack(3, STACK_TYPE.STACKED_ROW);
            wireframe.AddInternalDriveBay(70, 35, -100);
            // A unique name per run keeps parallel or repeated runs apart.
            string file = Path.Combine(Path.GetTempPath(), "diskmgt-wireframe-" + Guid.NewGuid().ToString("N") + ".xml");
            try
            {
                Serialize<ServerWireframe>.ToXml(wireframe, file);
                ServerWireframe read = Serialize<ServerWireframe>.FromXml(file);

                Assert.Equal(4, read.DriveBays.Count);
                DriveBay[] stacked = read.DriveBays.Take(3).ToArray();
                Assert.All(stacked, b => Assert.Equal(STACK_TYPE.STACKED_ROW, b.Stack.Type));
                Assert.All(stacked, b => Assert.Equal(3, b.Stack.StackCount));
                // All three stacked bays must share one id, and the next line checks that this id
                // is not empty.
                Assert.Single(stacked.Select(b => b.Stack.GUID).Distinct());
                Assert.NotEqual(Guid.Empty, stacked[0].Stack.GUID);
                Assert.Equal(new[] { 0, 1, 2 }, stacked.Select(b => b.Stack.StackPosition));
                Assert.Equal(STACK_TYPE.NONE, read.DriveBays[3].Stack.Type);
                // Compares X positions bay by bay, in order, with the wireframe that was written.
                Assert.Equal(wireframe.DriveBays.Select(b => b.Box.Translation.X), read.DriveBays.Select(b => b.Box.Translation.X));
                Assert.Equal(3, read.GetDriveBaysInStack(stacked[0].Stack.GUID).Count);
            }
            finally
            {
                // Deleted in finally, so the temp file is removed even when an assertion fails.
                File.Delete(file);
            }
        }
    }
}
