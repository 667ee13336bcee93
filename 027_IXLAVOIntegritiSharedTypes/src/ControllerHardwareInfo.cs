/*
 * Extends the shared hardware description with controller status counters and a flag for whether
 * all child devices are online. Equality requires these four values to match and then falls back
 * to the base comparison of the descriptive fields.
 */
using System;
using IXLAVO.Integriti.SharedTypes;
using IXLAVO.Util;

namespace IXLAVO.Integriti.SharedTypes
{
	public class ControllerHardwareInfo : HardwareInfo
	{
		private int _PendingSync;

		private int _Warnings;

		private bool _AllChildrenOnline;

		private int _Uploading;

		public bool AllChildrenOnline
		{
			get
			{
				return this._AllChildrenOnline;
			}
			set
			{
				this._AllChildrenOnline = value;
			}
		}

		public int PendingSync
		{
			get
			{
				return this._PendingSync;
			}
			set
			{
				this._PendingSync = value;
			}
		}

		public int Uploading
		{
			get
			{
				return this._Uploading;
			}
			set
			{
				this._Uploading = value;
			}
		}

		public int Warnings
		{
			get
			{
				return this._Warnings;
			}
			set
			{
				this._Warnings = value;
			}
		}

		/// <summary>
		/// Returns false for null or non-controller objects before the base check, so a plain
		/// HardwareInfo never equals a ControllerHardwareInfo through this method.
		/// </summary>
		public override bool Equals(object obj)
		{
			ControllerHardwareInfo controllerHardwareInfo = obj as ControllerHardwareInfo;
			if (controllerHardwareInfo == null)
			{
				return false;
			}
			if (!this.PendingSync.Equals(controllerHardwareInfo.PendingSync) || !this.Warnings.Equals(controllerHardwareInfo.Warnings) || !this.AllChildrenOnline.Equals(controllerHardwareInfo.AllChildrenOnline) || !this.Uploading.Equals(controllerHardwareInfo.Uploading))
			{
				return false;
			}
			return base.Equals(obj);
		}

		/// <summary>
		/// Combines the base hash with PendingSync, which Equals also compares, so equal objects
		/// still hash alike.
		/// </summary>
		public override int GetHashCode()
		{
			return base.GetHashCode() ^ this.PendingSync.GetHashCode();
		}
	}
}
