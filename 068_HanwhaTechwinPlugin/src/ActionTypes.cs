/*
 * Lowercase action kinds for JSON via JsonStringToEnumConverter; view is zero, hence the default.
 */
using IXLAVO.Integration.Util;

namespace HanwhaTechwinPlugin
{
	[global::Newtonsoft.Json.JsonConverter(typeof(JsonStringToEnumConverter))]
	public enum ActionTypes
	{
		view,
		control,
		monitordiff
	}
}
