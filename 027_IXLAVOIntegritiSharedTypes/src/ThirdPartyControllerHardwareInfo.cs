/*
 * Adds a System.Type for the controller to the controller description; equality ignores it.
 */
using System;

namespace IXLAVO.Integriti.SharedTypes
{
	public class ThirdPartyControllerHardwareInfo : ControllerHardwareInfo
	{
		private System.Type _ControllerType;

		public System.Type ControllerType
		{
			get
			{
				return this._ControllerType;
			}
			set
			{
				this._ControllerType = value;
			}
		}
	}
}
