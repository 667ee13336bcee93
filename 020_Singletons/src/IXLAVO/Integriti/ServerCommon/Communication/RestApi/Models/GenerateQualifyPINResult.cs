/*
 * Holds a generated Qualify PIN with a message; only QualifyPIN has IRDescription, so
 * DocBuilder.WritePropertyXml skips Message.
 */
using IXLAVO.Util.Translation;
using System.ComponentModel.DataAnnotations;

namespace IXLAVO.Integriti.ServerCommon.Communication.RestApi.Models
{
    public class GenerateQualifyPINResult
	{
		public GenerateQualifyPINResult()
		{ }

		/// <summary>
		/// Takes the PIN first and the message second.
		/// </summary>
		public GenerateQualifyPINResult(string PIN, string message)
		{
			Message = message;
			QualifyPIN = PIN;
		}
	
		public string Message { get; set; }

		[IRDescription("The generated Qualify PIN.")]
		public string QualifyPIN { get; set; }
	}
}
