using System;
using Microsoft.HomeServer.HomeServerConsoleTab.DiskMgt.Properties;
using JalraNo.DiskMgt.Common.Interface;

namespace Microsoft.HomeServer.HomeServerConsoleTab.DiskMgt.Objects
{
	public class DrivePath : IComparable<DrivePath>, IDiskPath
	{
		private string _driveController;
		private int _scsiPort;
		private int _scsiBus;
		private int _scsiTarget;
		private int _scsiLun;

		/// <summary>
		/// Convenience Constructor
		/// </summary>
		public DrivePath() { }

		/// <summary>
		/// Convenience Constructor
		/// </summary>
		public DrivePath(IDiskPath path)
		{
			this.DriveController = path.Controller;
			this.SCSIPort = path.SCSIPort;
			this.SCSIBus = path.SCSIBus;
			this.SCSITarget = path.SCSITarget;
			this.SCSILun = path.SCSILun;
		}

		/// <summary>
		/// The drive controller for this disk
		/// This is COMPLETELY dependent on what generated the configXML in the first place
		/// </summary>
		public String DriveController
		{
			get { return this._driveController; }
			set { this._driveController = value; }
		}

		/// <summary>
		/// The SCSI port for this disk
		/// </summary>
		public Int32 SCSIPort
		{
			get { return this._scsiPort; }
			set { this._scsiPort = value; }
		}

		/// <summary>
		/// The SCSI bus for this disk
		/// </summary>
		public Int32 SCSIBus
		{
			get { return this._scsiBus; }
			set { this._scsiBus = value; }
		}

		/// <summary>
		/// The SCSI target for this disk
		/// </summary>
		public Int32 SCSITarget
		{
			get { return this._scsiTarget; }
			set { this._scsiTarget = value; }
		}

		/// <summary>
		/// The SCSI lun for this disk
		/// </summary>
		public Int32 SCSILun
		{
			get { return this._scsiLun; }
			set { this._scsiLun = value; }
		}

		/// <summary>
		/// The string representation of this drive's path
		/// </summary>
		public String Path
		{
			get 
			{
				// A negative port marks a disk with no SCSI location; e.g. port 2, bus 0, target
				// 1, lun 0 gives "2:0:1:0", while port -1 gives the localized External text.
				if (this.SCSIPort >= 0)
					return this.SCSIPort + ":" + this.SCSIBus + ":" + this.SCSITarget + ":" + this.SCSILun;
				
				else
					return Resources.External;
			}
		}

		/// <summary>
		/// The name of this DrivePath
		/// </summary>
		public String Name
		{
			get 
			{
				// A located disk shows as path plus controller, e.g. "2:0:1:0 (ahci)"; an
				// unlocated disk shows only its controller, and an empty controller on an
				// unlocated disk still returns that empty string.
				if (!String.IsNullOrEmpty(this.DriveController) && this.SCSIPort >= 0)
					return string.Format("{0} ({1})", this.Path, this.DriveController);

				if (this.DriveController != null && (this.SCSIPort < 0))
					return this.DriveController;

				// Reached when the controller is null, or when it is empty and the port is
				// non-negative.
				return Resources.None;
			}
		}

		/// <summary>
		/// Return the string represenation of this DrivePath
		/// </summary>
		/// <returns>the string represenation of this DrivePath</returns>
		public override string ToString()
		{
			return this.Name;
		}

		/// <summary>
		/// Return whether or not the given objext is the same as this DrivePath
		/// </summary>
		/// <param name="obj">the object to compare with</param>
		/// <returns>true if the object is the same, false otherwise</returns>
		public override bool Equals(object obj)
		{
			DrivePath other = obj as DrivePath;
			if (other == null)
				return false;
			return this.Equals(other);
		}

		/// <summary>
		/// Return whether or not the given DrivePath is the same as this DrivePath
		/// </summary>
		/// <param name="other">the DrivePath to compare with</param>
		/// <returns>true if the DrivePath is the same, false otherwise</returns>
		public bool Equals(DrivePath other)
		{
			Boolean result = false;

			// Controller names are compared with ordinal, case-sensitive string equality, so two
			// nulls match.
			if (this.DriveController == other.DriveController)
			{
				if (this.SCSIPort == other.SCSIPort
					&& this.SCSIBus == other.SCSIBus
					&& this.SCSITarget == other.SCSITarget
					&& this.SCSILun == other.SCSILun)
				{ result = true; }
			}

			return result;
		}

		/// <summary>
		/// Return the hashcode of this DrivePath
		/// </summary>
		/// <returns>the hashcode of this DrivePath</returns>
		public override int GetHashCode()
		{
			// Path and controller together cover every field Equals compares, so equal paths hash
			// alike.
			return (this.Path + this.DriveController).GetHashCode();
		}

		/// <summary>
		/// Compare another DrivePath to this one
		/// </summary>
		/// <param name="other">the DrivePath to compare with this one</param>
		/// <returns><para>an Integer representing how this DrivePath and the given DrivePath are related</para>
		/// <para>less than 0 -> the given DrivePath is greater than this one</para>
		/// <para>0 -> the given DrivePath is equal to this one</para>
		/// <para>greater than 0 -> the given DrivePath is less than this one</para>
		/// </returns>

		public int CompareTo(DrivePath other)
		{
			// watch out for all the possible NULL cases
			int result = this.SCSIPort.CompareTo(other.SCSIPort);
			if (result == 0)
			{
				result = this.SCSIBus.CompareTo(other.SCSIBus);
				if (result == 0)
				{
					result = this.SCSITarget.CompareTo(other.SCSITarget);
					if (result == 0)
					{
						result = this.SCSILun.CompareTo(other.SCSILun);
						if (result == 0)
						{
							if (this.DriveController != null && other.DriveController != null)
								result = this.DriveController.CompareTo(other.DriveController);
							else if (this._driveController == null && other.DriveController != null)
								result = -1;
							else if (this._driveController != null && other.DriveController == null)
								result = 1;
						}
					}
				}
			}
			return result;
		}

		/// <summary>
		/// Property used by DrivePath to bind to configXML elements.<br />
		/// This represents the driver attached to the drive.
		/// </summary>
		public String Controller
		{
			get { return this.DriveController; }
			set { this.DriveController = value; }
		}
	}
}
