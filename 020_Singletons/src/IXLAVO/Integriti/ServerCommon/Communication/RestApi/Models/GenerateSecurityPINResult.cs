/*
 * Holds a generated Security PIN with a message; only SecurityPIN has IRDescription, so
 * DocBuilder.WritePropertyXml skips Message.
 */
using IXLAVO.Util.Translation;
using System.ComponentModel.DataAnnotations;

namespace IXLAVO.Integriti.ServerCommon.Communication.RestApi.Models
{
    public class GenerateSecurityPINResult
	{
		public GenerateSecurityPINResult()
		{ }

		/// <summary>
		/// Takes the PIN first and the message second.
		/// </summary>
		public GenerateSecurityPINResult(string PIN, string message)
		{
			Message = message;
			SecurityPIN = PIN;
		}
	
		public string Message { get; set; }

		[IRDescription("The generated Security PIN.")]
		public string SecurityPIN { get; set; }
	}
}
