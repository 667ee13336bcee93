using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Xml.Serialization;
using Integriti;
using IntegritiSecurityIPCommon;
using Protocom;
using static CellGuardPlugin.CellGuardPersistedConnection;

namespace CellGuardPlugin
{
	public class CellGuardTCPClient
	{
		public const int RECEIVE_BUFFER_SIZE = 1024;

		TcpClient client;
		CellGuardConnectionDetails connectionDetails;
		int id = 0;
		string pendingData = "";

		public CellGuardTCPClient(CellGuardConnectionDetails details)
		{
			connectionDetails = details;
			client = new TcpClient();
		}

		/// <summary>
		/// Each read advances the counter, so the first id sent is 1.
		/// </summary>
		public int IncrementId
		{
			get
			{
				return ++id;
			}
		}

		/// <summary>
		/// The session the invoker's raw "doc :session:command" lines name; nothing sets it.
		/// </summary>
		public string SessionId { get; set; }

		public string Endpoint
		{
			get
			{
				return client?.Client?.RemoteEndPoint?.ToString() ?? "";
			}
		}

		public void Connect()
		{
			// A piece left from an earlier link is not the start of this link's first message.
			pendingData = "";
			client.Connect(IPAddress.Parse(connectionDetails.LoginDetails.Address), connectionDetails.LoginDetails.Port);
		}

		public bool IsConnected()
		{
			try
			{
				if (client != null && client.Client != null && client.Client.Connected)
				{
					// Detect if client disconnected
					if (client.Client.Poll(0, SelectMode.SelectRead))
					{
						byte[] buff = new byte[1];
						// A readable socket that peeks 0 bytes means the peer closed the
						// connection.
						if (client.Client.Receive(buff, SocketFlags.Peek) == 0)
						{
							// Client disconnected
							return false;
						}
						else
						{
							return true;
						}
					}

					return true;
				}
				else
				{
					return false;
				}
			}
			catch
			{
				return false;
			}
		}

		public void Close()
		{
			if (client != null)
			{
				// Any socket error while checking counts as not connected.
				if (IsConnected())
					client.GetStream().Close();
				client.Close();
			}
		}

		public void SendData(CellGuardMessageData data)
		{
			// Acknowledgements keep the id they were built with and do not consume an id, so
			// ids stay consecutive for real messages.
			if (data.MessageType != MessageType.Acknowledge)
			{
				data.MessageId = IncrementId;
			}

			//turn it into a string
			string toSend = data.ToSendableString();
			SendData(toSend);
		}

		public void SendData(string toSendString)
		{
			//put the data into the write buffer
			Byte[] bytesYouSend = System.Text.Encoding.ASCII.GetBytes(toSendString);

			//make sure it is connected
			if (!IsConnected())
				throw new Exception("Can't Send Data, Not Connected!");

			client.GetStream().Write(bytesYouSend, 0, bytesYouSend.Length);

		}

		public List<CellGuardMessageData> ReceiveData()
		{
			Byte[] bytes = new Byte[RECEIVE_BUFFER_SIZE];
			int bytesToRead = 0;
			// Reads until no more data is waiting; a trailing piece not yet ended by '\r' is kept
			// for the next call.
			client.ReceiveBufferSize = RECEIVE_BUFFER_SIZE;
			NetworkStream stream = client.GetStream();
			do
			{
				int noBytesRead = stream.Read(bytes, bytesToRead, RECEIVE_BUFFER_SIZE);
				if (noBytesRead == 0)
					break;
				pendingData += Encoding.ASCII.GetString(bytes, 0, noBytesRead);
			} while (stream.DataAvailable);

			string message = "";
			int lastSeparator = pendingData.LastIndexOf('\r');
			if (lastSeparator >= 0)
			{
				message = pendingData.Substring(0, lastSeparator);
				pendingData = pendingData.Substring(lastSeparator + 1);
			}

			// Only the bytes actually read are decoded; '\0', '\n' and '\r' are trimmed from the ends.
			message = message
				.Trim('\0')
				.Trim('\n')
				.Trim('\r');

			List<CellGuardMessageData> toReturn = new List<CellGuardMessageData>();

			// Messages are separated by '\r'; blank pieces between separators are skipped.
			foreach (string messageString in message.Split('\r'))
			{
				if (!string.IsNullOrWhiteSpace(messageString))
				{
					var dataItem = new CellGuardMessageData(messageString);

					// Acknowledgements are never acknowledged back, which stops an endless ack
					// exchange with the peer.
					if (dataItem.MessageType != MessageType.Acknowledge)
					{
						//send the acknowledge
						SendData(CellGuardMessageData.CreateAcknowledgeMessage(dataItem.MessageId));
					}

					toReturn.Add(dataItem);
				}
			}

			return toReturn;
		}
	}
}
