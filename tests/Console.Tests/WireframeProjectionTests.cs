namespace Console.Tests
{
    using System.Drawing;
    using System.Linq;
    using Microsoft.HomeServer.HomeServerConsoleTab.DiskMgt.Gui;
    using Microsoft.HomeServer.HomeServerConsoleTab.DiskMgt.Gui.ThreeD;
    using Microsoft.HomeServer.HomeServerConsoleTab.DiskMgt.Objects;
    using Xunit;

    /// <summary>
    /// Point3d's projection and arithmetic as ServerWireframe and Box use them: the screen
    /// position of a bay's front face, the hit test on it, and moving the wireframe.
    /// </summary>
    public class WireframeProjectionTests
    {
        private static ServerWireframe OneBay()
        {
            ServerWireframe wireframe = new ServerWireframe();
            wireframe.AddInternalDriveBay(70, 35, -100);
            return wireframe;
        }

        // The projected corners of the face nearest the camera (which sits on +Z).
        private static PointF[] FrontFace(ServerWireframe wireframe, DriveBay bay)
        {
            return bay.Box.FacesToRender(wireframe.Camera, wireframe.Zoom)
                .Where(f => f.Vertices.All(v => v.Z == f.Vertices[0].Z))
                .OrderByDescending(f => f.Vertices[0].Z)
                .First()
                .Flat;
        }

        private static PointF Middle(PointF[] flat)
        {
            return new PointF(flat.Average(p => p.X), flat.Average(p => p.Y));
        }

        [Fact]
        public void ClickOnProjectedBaySelectsItAndEmptySpaceSelectsNothing()
        {
            ServerWireframe wireframe = OneBay();
            DriveBay bay = wireframe.DriveBays[0];

            PointF middle = Middle(FrontFace(wireframe, bay));

            Assert.Same(bay, wireframe.GetDriveBayAtPoint(middle));
            Assert.Null(wireframe.GetDriveBayAtPoint(new PointF(middle.X + 500, middle.Y)));
        }

        [Fact]
        public void PlusXGoesScreenLeftPlusYGoesDownAndZoomEnlarges()
        {
            ServerWireframe wireframe = OneBay();
            DriveBay bay = wireframe.DriveBays[0];
            PointF[] before = FrontFace(wireframe, bay);

            wireframe.MoveWireframe(new Point3d(20, 10, 0));
            PointF[] moved = FrontFace(wireframe, bay);
            Assert.True(Middle(moved).X < Middle(before).X);
            Assert.True(Middle(moved).Y > Middle(before).Y);

            float width = before.Max(p => p.X) - before.Min(p => p.X);
            wireframe.MoveWireframe(new Point3d(-20, -10, 0));
            wireframe.Zoom = wireframe.Zoom * 2;
            PointF[] zoomed = FrontFace(wireframe, bay);
            Assert.Equal(width * 2, zoomed.Max(p => p.X) - zoomed.Min(p => p.X), 3);
        }

        [Fact]
        public void RenderingTwiceLeavesTheBoxCornersInPlace()
        {
            // Box passes its own corners to the renderer's in-place transforms; Point3d being a
            // value type keeps them from drifting on every render.
            ServerWireframe wireframe = OneBay();
            DriveBay bay = wireframe.DriveBays[0];

            PointF[] first = FrontFace(wireframe, bay);
            PointF[] second = FrontFace(wireframe, bay);

            Assert.Equal(first, second);
        }
    }
}
