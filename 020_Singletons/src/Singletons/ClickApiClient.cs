using System;
using System.Net;
using System.Text;
using IXLAVO.Integriti.Common.Communication;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.ServerCommon.Communication;
using IXLAVO.Util;

using System.Xml;
using System.Xml.Serialization;

namespace Singletons
{
	/// <summary>
	/// Talks to the text-message gateway by posting serialized clickAPI elements and reading a
	/// clickAPI reply. The shared WebClient, StringBuilder and session id make one instance
	/// unsuited to use from several threads at once.
	/// </summary>
	public class ClickApiClient : IDisposable
	{

		#region Properties

		private XmlSerializer _Serializer;
		private XmlSerializerNamespaces _Namespaces;
		private TextMessageServiceSettings _Settings;
		#endregion

		#region Constructors

		/// <summary>
		/// Creates a new ClickApiClient instance with the given TextMessageServiceSettings
		/// </summary>
		/// <param name="settings"></param>
		public ClickApiClient(TextMessageServiceSettings settings)
		{
			_Settings = settings;
		}

		#endregion Constructors


		string _SessionID = string.Empty;
		WebClient _WC = new WebClient();
		XmlWriterSettings _Settings1 = new XmlWriterSettings();
		StringBuilder _StringBuilder =  new StringBuilder();

		#region Public Methods

		/// <summary>
		/// Sets up the serializer and makes sure a valid session exists
		/// </summary>
		public void EnsureConnected()
		{
			// SendMessage never builds the serializer itself, so EnsureConnected must run first or
			// SendItem has no serializer to use.
			InitialiseSerializer();

			//try to authenticate
			if (!AuthExists())
			{
				Authenticate();
			}
		}

		/// <summary>
		/// Attempts to send the given message
		/// </summary>
		/// <param name="message"></param>
		/// <returns>the reference returned by the gateway</returns>
		public string SendMessage(CommunicationMessage message)
		{
			//try to authenticate
			if (!AuthExists())
			{
				Authenticate();
			}

			//Start a batch to send the message in
			string batchId = StartBatch(message.Content);

			//Send the message
			var item = AddSendMessage(batchId, message.SentBy, message.Destination).sendItemResp;
			// This fault gives a fixed message, while Authenticate and StartBatch pass on the
			// gateway's own text.
			if (item.ItemElementName == ItemChoiceType7.fault)
			{
				throw new Exception("Error with the SMS Gateway");
			}
			// On success the reply item is the gateway's reference for the sent message.
			return item.Item;
		}
		#endregion

		#region Private Methods
		/// <summary>
		/// Sets up the serializer, its namespaces and the writer settings
		/// </summary>
		void InitialiseSerializer()
		{
			//Setup the serializer
			_Serializer = new XmlSerializer(typeof(clickAPI));
			_Namespaces = new XmlSerializerNamespaces();
			// Mapping the empty prefix to the empty namespace keeps the serializer from adding the
			// default xsi and xsd namespace declarations to the root.
			_Namespaces.Add(string.Empty, string.Empty);
			// Omitting the declaration makes the posted value start directly at the clickAPI
			// element.
			_Settings1.OmitXmlDeclaration = true;
			_Settings1.Indent = true;
		}

		/// <summary>
		/// Authenticates a session with the SMS gateway and saves the SessionID for later use
		/// </summary>
		void Authenticate()
		{
			//the clickAPI element
			var click = new clickAPI();

			//create the auth using the settings
			var auth = new auth();
			auth.user = _Settings.UserName;
			auth.password = _Settings.Password;
			auth.api_id = _Settings.API_ID;

			//set the item
			click.auth = auth;

			//get the response
			var resp = SendItem(click).authResp;

			// Any reply choice other than fault is taken as the new session id.
			switch (resp.ItemElementName)
			{
				case ItemChoiceType3.fault: //fault
					throw new Exception(resp.Item);
				default: //save the sessionID
					_SessionID = resp.Item;
					break;
			}
		}

		/// <summary>
		/// Checks if the current SessionID is still valid and clears it if it isn't
		/// </summary>
		bool AuthExists()
		{
			var click = new clickAPI();
			click.ping = new ping();
			click.ping.session_id = _SessionID;

			// Before any login the session id is empty and is still sent. Any reply that is not ok
			// counts as no session.
			var resp = SendItem(click).pingResp;

			// A reply with no pingResp is treated the same as a failed ping, so the caller
			// re-authenticates.
			if (resp == null || resp.ItemElementName != ItemChoiceType4.ok)
			{
				_SessionID = "";
				return false;
			}
			//if its okay return true
			return true;
		}

		/// <summary>
		/// Starts a batch to send the message in; its template is the message text
		/// </summary>
		/// <returns>the batch id</returns>
		string StartBatch(string template)
		{
			//the clickAPI element
			var click = new clickAPI();

			//create the startBatch item
			click.startBatch = new startBatch();
			// Items and ItemsElementName are parallel arrays: entry i of one names the element for
			// entry i of the other, so both must keep the same length and order.
			click.startBatch.Items = new string[] { _SessionID };
			click.startBatch.ItemsElementName = new ItemsChoiceType6[] { ItemsChoiceType6.session_id };
			click.startBatch.template = template;
			click.startBatch.from = _Settings.From;

			//get the response
			var startBatchResp = SendItem(click).startBatchResp;

			switch (startBatchResp.ItemElementName)
			{
				case ItemChoiceType6.fault:
					throw new Exception(startBatchResp.Item);
				default:
					return startBatchResp.Item;
			}
		}

		/// <summary>
		/// Returns the clickAPI element
		/// </summary>
		/// <param name="apiMsgId"></param>
		/// <returns></returns>
		clickAPI GetMessageStatus(string apiMsgId)
		{
			//the clickAPI element
			var click = new clickAPI();

			//create the message_search item
			click.queryMsg = new queryMsg();

			//set the item
			click.queryMsg.Item = apiMsgId;
			click.queryMsg.ItemElementName = ItemChoiceType.apiMsgId;
			click.queryMsg.Items = new string[] { _SessionID };
			click.queryMsg.ItemsElementName = new ItemsChoiceType3[] { ItemsChoiceType3.session_id };

			return SendItem(click);
		}

		/// <summary>
		/// Returns the clickAPI element
		/// </summary>
		/// <param name="batchId"></param>
		/// <param name="from"></param>
		/// <param name="to"></param>
		/// <returns></returns>
		clickAPI AddSendMessage(string batchId, string from, string to)
		{
			//the clickAPI element
			var click = new clickAPI();

			//create the sendItem item
			click.sendItem = new sendItem();
			click.sendItem.batch_id = batchId;
			click.sendItem.Items = new string[] { _SessionID };
			click.sendItem.ItemsElementName = new ItemsChoiceType7[] { ItemsChoiceType7.session_id };
			click.sendItem.from = from;
			click.sendItem.to = new sendItemTo();
			click.sendItem.to.Items = new string[] { to };
			click.sendItem.to.ItemsElementName = new ItemsChoiceType8[1];

			return SendItem(click);
		}

		/// <summary>
		/// Posts the given clickAPI element to the gateway and returns its response
		/// </summary>
		/// <param name="click"></param>
		/// <returns></returns>
		clickAPI SendItem(clickAPI click)
		{
			//create the form values collection
			System.Collections.Specialized.NameValueCollection headerData = new System.Collections.Specialized.NameValueCollection();
			headerData.Add("Content-Type", GetXML(click));

			// UploadValues posts the pairs form-encoded to the address from the settings. The
			// reply bytes are read as UTF-8.
			string resp = Encoding.UTF8.GetString(_WC.UploadValues(_Settings.APIBaseURI, headerData));

			// The as cast yields null when the reply root is not a clickAPI, and callers then read
			// members from it.
			return _Serializer.Deserialize(new System.IO.StringReader(resp)) as clickAPI;
		}

		/// <summary>
		/// Serializes the given clickAPI element to XML
		/// </summary>
		/// <param name="elem"></param>
		/// <returns></returns>
		string GetXML(clickAPI elem)
		{
			string content = string.Empty;

			using (XmlWriter writer = XmlWriter.Create(_StringBuilder, _Settings1))
			{
				_Serializer.Serialize(writer, elem, _Namespaces);
				content = _StringBuilder.ToString();
				writer.Close();
			}

			// The builder is reused for every call, so it is emptied here to keep the next XML
			// from being appended to this one.
			_StringBuilder.Length = 0;
			return content;
		}
		#endregion


		/// <summary>
		/// Disposes of resources
		/// </summary>
		public void Dispose()
		{
			// Releases the WebClient. The instance cannot send after this.
			_WC?.Dispose();
			_StringBuilder?.Clear();
		}
	}
}
