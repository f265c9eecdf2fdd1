/*
 * Draws 3D boxes into a new bitmap by collecting each box's visible faces, sorting them, and
 * painting them in reverse sort order so later-painted faces cover earlier ones. Each face is
 * filled with its own color and outlined in WhiteSmoke. The rotate and translate helpers transform
 * single points, or whole arrays in place, around the coordinate axes.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using Microsoft.HomeServer.HomeServerConsoleTab.DiskMgt.Gui;
using Microsoft.HomeServer.HomeServerConsoleTab.DiskMgt.Gui.ThreeD;

internal static class WireframeRenderer
{
    internal static Image Render(ServerWireframe wireframe, Size size)
    {
        return Render(wireframe.GetBoxesToRender(), wireframe.Camera, wireframe.Zoom, size);
    }

    internal static Image Render(List<Box> boxes, Camera camera, float zoom, Size size)
    {
        // The caller owns the returned bitmap and must dispose it; with an empty box list it comes
        // back blank.
        Image image = new Bitmap(size.Width, size.Height);
        using (Graphics graphics = Graphics.FromImage(image))
        {
            graphics.SmoothingMode = SmoothingMode.AntiAlias;
            if (boxes.Count <= 0)
            {
                return image;
            }
            List<Face> list = new List<Face>();
            foreach (Box box in boxes)
            {
                list.AddRange(box.FacesToRender(camera, zoom));
            }
            // The sort uses Face's own comparison, and the reverse paints the faces that sort last
            // first, so faces sorting earlier are drawn on top.
            list.Sort();
            list.Reverse();
            foreach (Face face in list)
            {
                // A brush and pen are created and disposed for each face, because the fill color
                // differs per face.
                using (SolidBrush brush = new SolidBrush(face.DrawColor))
                using (Pen pen = new Pen(Color.WhiteSmoke, 1f))
                {
                    graphics.FillPolygon(brush, face.Flat);
                    graphics.DrawPolygon(pen, face.Flat);
                }
            }
        }
        return image;
    }

    internal static Point3d RotateX(Point3d point, double degrees)
    {
        // Converts degrees to radians, e.g. 90 gives π/2, where cos is 0 and sin is 1, so (x, 1,
        // 0) becomes (x, 0, −1).
        double radians = Math.PI * degrees / 180.0;
        double cos = Math.Cos(radians);
        double sin = Math.Sin(radians);
        double y = (point.Y * cos) + (point.Z * sin);
        double z = (point.Y * -sin) + (point.Z * cos);
        return new Point3d(point.X, y, z);
    }

    internal static Point3d RotateY(Point3d point, double degrees)
    {
        double radians = Math.PI * degrees / 180.0;
        double cos = Math.Cos(radians);
        double sin = Math.Sin(radians);
        // Same pattern in the XZ plane: at 90 degrees, (1, y, 0) becomes (0, y, −1).
        double x = (point.X * cos) + (point.Z * sin);
        double z = (point.X * -sin) + (point.Z * cos);
        return new Point3d(x, point.Y, z);
    }

    internal static Point3d RotateZ(Point3d point, double degrees)
    {
        double radians = Math.PI * degrees / 180.0;
        double cos = Math.Cos(radians);
        double sin = Math.Sin(radians);
        // Rotates in the XY plane: at 90 degrees, (1, 0, z) becomes (0, −1, z).
        double x = (point.X * cos) + (point.Y * sin);
        double y = (point.X * -sin) + (point.Y * cos);
        return new Point3d(x, y, point.Z);
    }

    internal static Point3d Translate(Point3d point, Point3d from, Point3d to)
    {
        // Shifts by the difference to − from, e.g. from (1, 1, 1) to (4, 1, 0) adds (3, 0, −1).
        Point3d offset = new Point3d(to.X - from.X, to.Y - from.Y, to.Z - from.Z);
        point.X += offset.X;
        point.Y += offset.Y;
        point.Z += offset.Z;
        return new Point3d(point.X, point.Y, point.Z);
    }

    internal static Point3d[] RotateX(Point3d[] points, double degrees)
    {
        // Overwrites each element of the passed array and returns that same array, not a copy.
        for (int i = 0; i < points.Length; i++)
        {
            points[i] = RotateX(points[i], degrees);
        }
        return points;
    }

    internal static Point3d[] RotateY(Point3d[] points, double degrees)
    {
        for (int i = 0; i < points.Length; i++)
        {
            points[i] = RotateY(points[i], degrees);
        }
        return points;
    }

    internal static Point3d[] RotateZ(Point3d[] points, double degrees)
    {
        for (int i = 0; i < points.Length; i++)
        {
            points[i] = RotateZ(points[i], degrees);
        }
        return points;
    }

    internal static Point3d[] Translate(Point3d[] points, Point3d from, Point3d to)
    {
        for (int i = 0; i < points.Length; i++)
        {
            points[i] = Translate(points[i], from, to);
        }
        return points;
    }
}
