namespace IXLAVO.Integriti.Integration.Common.Properties
{
	/// <summary>
	/// The folder names, file masks and log texts that PluginLoader reads.
	/// </summary>
	internal static class Resources
	{
		internal static string Insight => "Insight";
		internal static string Plugins => "Plugins";
		internal static string ServerPlugins => "ServerPlugins";
		internal static string ViewerPlugins => "ViewerPlugins";
		internal static string DLL => "*.dll";
		internal static string OldDLL => "_old.dll";
		internal static string AllDirectories => "*";

		internal static string Scanning => "Scanning {0}";
		internal static string NoPluginHostFoundMessage => "No plugin host found in {0}";
		internal static string PluginHostClassDoesNotImplementIPluginHostMessage => "The plugin host class in {0} does not implement IPluginHost";
		internal static string IdentifiedPlugin => "Identified plugin {0} ({1})";
		internal static string FailedToLoadPlugin => "Failed to load plugin {0}";
		internal static string FailedToCollectPlugins => "Failed to collect plugins";
		internal static string FileDeletingFailed => "Deleting {0} failed";

		internal static string Config => "*.config";
		internal static string Settings => "*.settings";
		internal static string IR_SECURITY_LATEST => "IR_SECURITY_LATEST.*";
		internal static string IR_SECURITY_LATEST_PACKET2 => "IR_SECURITY_LATEST_PACKET2.*";
		internal static string LATEST_XML => "LATEST.xml";
		internal static string LATEST_PACKET2_XML => "LATEST_PACKET2.xml";
		internal static string LATEST_INI => "LATEST.ini";
		internal static string LATEST_PACKET2_INI => "LATEST_PACKET2.ini";
		internal static string LATEST_PACKET6_INI => "LATEST_PACKET6.ini";
		internal static string LATEST_PACKET7_INI => "LATEST_PACKET7.ini";
		internal static string LATEST_PACKET7_XML => "LATEST_PACKET7.xml";
		internal static string LATEST_PACKET8_INI => "LATEST_PACKET8.ini";
		internal static string PluginCleanUpRestrictionsConfigFileName => "PluginCleanUpRestrictions.txt";

		internal static string Dot => ".";
		internal static string EscapedDot => "\\.";
		internal static string Star => "*";
		internal static string asteriskPlusDot => ".*";
		internal static string QuestionMark => "?";
		internal static string Dollar => "$";
	}
}
