/*
 * Configures a service that serves XML to smartphone clients over HTTP or HTTPS. It holds a port
 * and a security type chosen from a nested enum, and reports every property as visible.
 */
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Util.Translation;
using System;

namespace IXLAVO.Integriti.Common.Communication
{
	public class SmartPhoneXMLServiceSettings : CommunicationServiceSettings, IDynamicPropertyVisibility
	{
		public SmartPhoneXMLServiceSettings()
		{
			// The default port stays 80 even when the security type is HTTPS, so a user selecting
			// HTTPS must change the port separately.
			Port = 80;
		}

		[IRDisplayName("Port")]
		[IRDescription("Port number for HTTP/HTTPS protocol.\r\n The standard default value for HTTP is 80, for HTTPS is 443")]
		public int Port { get; set; }

		public enum SecurityOption
		{
			Basic,
			HTTPS
		}

		[IRDisplayName("Security Type")]
		[IRDescription("If security is enabled, selects the type of authentication to use.\r\nNOTE:\r\n1. Basic and HTTPS authenticate against the username and password of the chosen Integriti Operator.\r\n2. In order to use HTTPS you MUST register a valid SSL Certificate and Private Key with the selected port using the 'Certificates' Snap-In of the Windows MMC.")]
		public SmartPhoneXMLServiceSettings.SecurityOption SecurityType { get; set; }	

		/// <summary>
		/// Every property name is reported as visible.
		/// </summary>
		public bool IsPropertyVisible(string propertyName)
		{
			return true;
		}
	}
}
