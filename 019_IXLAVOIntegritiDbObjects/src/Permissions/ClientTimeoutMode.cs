/*
 * Chooses whether a client logs out by itself. Each member carries an IRDescription text.
 */
using IXLAVO.Util;
using IXLAVO.Util.Translation;
using System.ComponentModel;

namespace IXLAVO.Integriti.DbObjects.Permissions
{
	[TypeConverter(typeof(EnumDescriptionTypeConverter))]
	public enum ClientTimeoutMode
	{
		[IRDescription("None")]
		None = 0,
		/// <summary>
		/// Explicitly 1; the only mode besides None.
		/// </summary>
		[IRDescription("Auto-logout after no system activity for the 'Inactivity Timeout'")]
		AfterComputerInactivity = 1
	}
}
