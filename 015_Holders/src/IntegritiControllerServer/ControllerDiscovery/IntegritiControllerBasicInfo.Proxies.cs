using System;
using System.Net;
using System.Xml;

namespace IntegritiControllerServer.ControllerDiscovery
{
	// Call proxies of the controller's basic-info reader: each stands for the one call its callers
	// make. Nested, as they set the private setters.
	public partial class IntegritiControllerBasicInfo
	{
		// The addresses, in the order they are declared and read: local, then remote.
		private static class SingletonHolder044
		{
			internal static void Invoke(IntegritiControllerBasicInfo info, IPAddress value) => info.LocalIPAddress = value;
			internal static void InvokeVirtual(IntegritiControllerBasicInfo info, IPAddress value) => info.LocalIPAddress = value;
		}

		private static class InstanceHolder033
		{
			internal static void Invoke(IntegritiControllerBasicInfo info, IPAddress value) => info.RemoteIPAddress = value;
			internal static void InvokeVirtual(IntegritiControllerBasicInfo info, IPAddress value) => info.RemoteIPAddress = value;
		}

		private static class SingletonHolder74 { internal static XmlDocument Invoke() => new XmlDocument(); }

		private static class SingletonHolder1144 { internal static void InvokeVirtual(XmlDocument document, string xml) => document.LoadXml(xml); }

		private static class SingletonHolder111 { internal static IntegritiControllerBasicInfo Invoke() => new IntegritiControllerBasicInfo(); }

		private static class ProtectedSingletonHolder140 { internal static XmlNodeList InvokeVirtual(XmlDocument document, string xpath) => document.SelectNodes(xpath); }

		private static class SingletonHolder1172 { internal static int InvokeVirtual(XmlNodeList nodes) => nodes.Count; }

		// The one number field: the database version.
		private static class Holder0142 { internal static void InvokeVirtual(IntegritiControllerBasicInfo info, int value) => info.DbVersionNumber = value; }

		// The text fields, in the order they are declared and read: MAC address, hardware revision, serial number.
		private static class SingletonHolder73 { internal static void InvokeVirtual(IntegritiControllerBasicInfo info, string value) => info.MACAddress = value; }

		private static class ProtectedSingletonHolder004 { internal static void InvokeVirtual(IntegritiControllerBasicInfo info, string value) => info.HwRevision = value; }

		private static class SingletonHolder050 { internal static void InvokeVirtual(IntegritiControllerBasicInfo info, string value) => info.SerialNumber = value; }

		private static class ProtectedSingletonHolder056 { internal static void InvokeVirtual(IntegritiControllerBasicInfo info, string value) => info.SWVersion = value; }

		private static class Holder0092 { internal static bool Invoke(string text, ref int value) => int.TryParse(text, out value); }

		private static class SingletonHolder0863 { internal static bool Invoke(string text, ref IPAddress value) => IPAddress.TryParse(text, out value); }

		private static class SingletonHolder1002 { internal static XmlNode InvokeVirtual(XmlDocument document, string xpath) => document.SelectSingleNode(xpath); }

		private static class SharedHolder137 { internal static string InvokeVirtual(XmlNode node) => node.InnerText; }
	}
}
