using System;
using System.Net;
using System.Xml;
using Holders;

namespace IntegritiControllerServer.ControllerDiscovery
{
	[Serializable]
	public partial class IntegritiControllerBasicInfo
	{
		/// <summary>
		/// Both addresses start as IPAddress.None, so an object never exposes null addresses.
		/// </summary>
		private IntegritiControllerBasicInfo()
		{
			SingletonHolder044.Invoke(this, IPAddress.None);
			InstanceHolder033.Invoke(this, IPAddress.None);
		}

		public IPAddress LocalIPAddress { get; internal set; }

		public IPAddress RemoteIPAddress { get; internal set; }

		public int DbVersionNumber { get; private set; }

		public string MACAddress { get; private set; }

		public string HwRevision { get; private set; }

		public string SerialNumber { get; set; }

		public string SWVersion { get; private set; }

		/// <summary>
		/// Returns null when the text is not well-formed XML, when the root query matches no nodes,
		/// or on any other exception. Missing fields do not fail the load: text becomes empty,
		/// numbers zero and addresses IPAddress.None.
		/// </summary>
		public static IntegritiControllerBasicInfo LoadFromXml(string xml)
		{
			try
			{
				var xmlDocument = SingletonHolder74.Invoke();
				SingletonHolder1144.InvokeVirtual(xmlDocument, xml);
				var integritiControllerBasicInfo = SingletonHolder111.Invoke();
				var nodes = ProtectedSingletonHolder140.InvokeVirtual(xmlDocument,
					StringResources.GetString(10174));
				if (SingletonHolder1172.InvokeVirtual(nodes) == 0)
				{
					return null;
				}
				SingletonHolder044.InvokeVirtual(integritiControllerBasicInfo,
					ReadIPAddress(xmlDocument, StringResources.GetString(10187)));
				InstanceHolder033.InvokeVirtual(integritiControllerBasicInfo,
					ReadIPAddress(xmlDocument, StringResources.GetString(10216)));
				Holder0142.InvokeVirtual(integritiControllerBasicInfo,
					ReadInt(xmlDocument, StringResources.GetString(10247)));
				SingletonHolder73.InvokeVirtual(integritiControllerBasicInfo,
					ReadText(xmlDocument, StringResources.GetString(10280)));
				ProtectedSingletonHolder004.InvokeVirtual(integritiControllerBasicInfo,
					ReadText(xmlDocument, StringResources.GetString(10315)));
				var text = ReadText(xmlDocument, StringResources.GetString(10350));
				SingletonHolder050.InvokeVirtual(integritiControllerBasicInfo,
					text);
				// The software version is put together from a number and a text field through a
				// format string, not read as one value; an unparsable number contributes zero.
				var num = ReadInt(xmlDocument, StringResources.GetString(10381));
				var text2 = ReadText(xmlDocument, StringResources.GetString(10406));
				ProtectedSingletonHolder056.InvokeVirtual(integritiControllerBasicInfo,
					StringFormatter.Invoke(StringResources.GetString(10435), text2, num));
				return integritiControllerBasicInfo;
			}
			catch (Exception)
			{
				return null;
			}
		}

		/// <summary>
		/// Yields zero both for a missing node and for text that does not parse, so a genuine zero
		/// cannot be told apart from absence.
		/// </summary>
		private static int ReadInt(XmlDocument document, string xpath)
		{
			var num = 0;
			if (!Holder0092.Invoke(ReadText(document, xpath), ref num))
			{
				return 0;
			}
			return num;
		}

		private static IPAddress ReadIPAddress(XmlDocument document, string xpath)
		{
			var none = IPAddress.None;
			if (!SingletonHolder0863.Invoke(ReadText(document, xpath), ref none))
			{
				return IPAddress.None;
			}
			return none;
		}

		/// <summary>
		/// A missing node gives an empty string rather than null, so the callers never see null.
		/// </summary>
		private static string ReadText(XmlDocument document, string xpath)
		{
			var xmlNode = SingletonHolder1002.InvokeVirtual(document, xpath);
			if (xmlNode == null)
			{
				return "";
			}
			return SharedHolder137.InvokeVirtual(xmlNode);
		}
	}
}
