/*
 * Serializable description of one drive bay in the 3D server view. It holds a GUID identity,
 * display text, the DrivePath it maps to, state flags, and the bay's type, size and orientation. A
 * Box gives the bay's 3D extent and position. Each constructor gives the bay a fresh GUID, but
 * only the sized constructor creates the Box. Move shifts the bay by adding a translation to the
 * box.
 */
using System;
using System.Collections;
using Microsoft.HomeServer.HomeServerConsoleTab.DiskMgt.Gui;
using Microsoft.HomeServer.HomeServerConsoleTab.DiskMgt.Gui.ThreeD;
namespace Microsoft.HomeServer.HomeServerConsoleTab.DiskMgt.Objects
{
	[Serializable]
	public class DriveBay
	{
		private Guid guid;
		private string text;
		private DrivePath drivePath;
		private bool isSelected;
		private bool isEmpty;
		private bool isNonDisk;	// Water cooler reservoir, etc
		private bool isExternal;
		private bool isAdding;
		private bool isMissing;
		private DRIVE_BAY_TYPE type;
		/// <summary>
		/// This is the non-generic System.Collections.Stack, so its items are untyped objects.
		/// </summary>
		private Stack stack;
		private DRIVE_BAY_SIZE size;
		private DRIVE_BAY_ORIENTATION orientation;
		private Box box;

		public DriveBay()
		{
			// No Box is created here; Box must be assigned before Move is called.
			this.GUID = Guid.NewGuid();
		}

		public DriveBay(double width, double height, double depth)
		{
			this.GUID = Guid.NewGuid();
			// The box starts with a default rotation and default points, so any later Move offsets
			// from those.
			this.box = new Box(width, height, depth, new Rotation3d(), (new Point3d()), (new Point3d()));
		}

		public Guid GUID
		{
			get { return this.guid; }
			set { this.guid = value; }
		}

		public string Text
		{
			get { return this.text; }
			set { this.text = value; }
		}

		public DrivePath DrivePath
		{
			get { return this.drivePath; }
			set { this.drivePath = value; }
		}

		public bool IsSelected
		{
			get { return this.isSelected; }
			set { this.isSelected = value; }
		}

		public bool IsEmpty
		{
			get { return this.isEmpty; }
			set { this.isEmpty = value; }
		}

		public bool IsNonDisk
		{
			get { return this.isNonDisk; }
			set { this.isNonDisk = value; }
		}

		public bool IsExternal
		{
			get { return this.isExternal; }
			set { this.isExternal = value; }
		}

		public bool IsAdding
		{
			get { return this.isAdding; }
			set { this.isAdding = value; }
		}

		public bool IsMissing
		{
			get { return this.isMissing; }
			set { this.isMissing = value; }
		}

		public DRIVE_BAY_TYPE Type
		{
			get { return this.type; }
			set { this.type = value; }
		}

		public Stack Stack
		{
			get { return this.stack; }
			set { this.stack = value; }
		}

		public DRIVE_BAY_SIZE Size
		{
			get { return this.size; }
			set { this.size = value; }
		}

		public DRIVE_BAY_ORIENTATION Orientation
		{
			get { return this.orientation; }
			set { this.orientation = value; }
		}

		public Box Box
		{
			get { return this.box; }
			set { this.box = value; }
		}

		public void Move(Point3d translation)
		{
			// Translation is replaced by the value Add returns, so each call builds on the
			// previous translation.
			this.Box.Translation = this.Box.Translation.Add(translation);
		}
	}
}
