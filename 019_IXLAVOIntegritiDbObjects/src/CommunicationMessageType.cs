/*
 * Message channels, None 0 through PushNotification 4, with no description attributes.
 */
using IXLAVO.Util;
using IXLAVO.Util.Translation;

namespace IXLAVO.Integriti.DbObjects
{
	public enum CommunicationMessageType
	{
		None = 0,
		SMS = 1,
		Email = 2,
		Pager = 3,
		PushNotification = 4,
	}
}
