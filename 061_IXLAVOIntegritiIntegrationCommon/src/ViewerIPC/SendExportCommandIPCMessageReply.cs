/*
 * Reply to an export command, holding exported data as a byte array and a file extension string.
 */
using System;

namespace IXLAVO.Integriti.Integration.Common.ViewerIPC
{
	public class SendExportCommandIPCMessageReply : CCTVIPCMessage
	{
		public SendExportCommandIPCMessageReply()
		{
		}

		byte[] exportData;
		public byte[] ExportData
		{
			set{exportData = value;}
			get{return exportData;}
		}

		string fileExtension;
		public string FileExtension
		{
			set{fileExtension = value;}
			get{return fileExtension;}
		}

		/// <summary>
		/// Reports the same SendExportCommand kind as the request rather than a separate reply
		/// kind.
		/// </summary>
		public override RequestType Type => RequestType.SendExportCommand;
	}
}
