/*
 * Holds connection and request options in one mutable object exposed through IRestClientSettings.
 * Each public property reads and writes its own private backing field, with no validation or
 * defaulting.
 */
using System;

namespace App.Mqtt
{
	public class ConnectionSettings : IRestClientSettings
	{
		public string Address { get => address; set => address = value; }
		/// <summary>
		/// Port is not range-checked; any int is accepted, including 0 and negative values.
		/// </summary>
		public int Port { get => port; set => port = value; }
		public string Name { get => name; set => name = value; }
		public string Password { get => password; set => password = value; }
		public string Prefix { get => prefix; set => prefix = value; }
		public bool UseHttps { get => useHttps; set => useHttps = value; }
		public RestClient.CertificateValidationMode CertificateValidationMode { get => certificateValidationMode; set => certificateValidationMode = value; }
		public string CertificateThumbprint { get => certificateThumbprint; set => certificateThumbprint = value; }
		/// <summary>
		/// The field has no initializer, so a new instance has a zero TimeSpan timeout until a
		/// caller assigns one.
		/// </summary>
		public TimeSpan RequestTimeout { get => requestTimeout; set => requestTimeout = value; }
		public RestClient.AuthenticationType AuthenticationType { get => authenticationType; set => authenticationType = value; }
		public RestClient.RequestType RequestType { get => requestType; set => requestType = value; }
		public RestClient.DataFormat DataFormat { get => dataFormat; set => dataFormat = value; }
		public RestClient.MediaType MediaType { get => mediaType; set => mediaType = value; }
		/// <summary>
		/// Keys and values are stored as two separate strings; nothing here pairs them up or checks
		/// that they line up.
		/// </summary>
		public string ConfigurableHeaderKeys { get => configurableHeaderKeys; set => configurableHeaderKeys = value; }
		public string ConfigurableHeaderValues { get => configurableHeaderValues; set => configurableHeaderValues = value; }




		/// <summary>
		/// The fields start at language defaults: null strings, false for UseHttps, 0 for Port and
		/// the zero value of each enum.
		/// </summary>
		private string address;
		private int port;
		private string name;
		private string password;
		private string prefix;
		private bool useHttps;
		private RestClient.CertificateValidationMode certificateValidationMode;
		private string certificateThumbprint;
		private TimeSpan requestTimeout;
		private RestClient.AuthenticationType authenticationType;
		private RestClient.RequestType requestType;
		private RestClient.DataFormat dataFormat;
		private RestClient.MediaType mediaType;
		private string configurableHeaderKeys;
		private string configurableHeaderValues;
	}
}
