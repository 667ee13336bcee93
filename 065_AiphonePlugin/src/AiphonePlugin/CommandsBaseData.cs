/*
 * Defines the setting objects for intercom commands: which door release, contact, sound or CGI
 * function to act on, with what values. The commands share one base type, BaseCommand, which
 * carries no members of its own. They are read and written with XmlSerializer. The attributes on
 * each property give it a category, a description and a display label.
 */
using App.Holders;
using System.Xml.Serialization;
using IXLAVO.Util.Translation;

namespace AiphonePlugin
{
	/// <summary>
	/// XmlSerializer can only handle a subtype stored through a BaseCommand reference if that
	/// subtype is listed here. A new command class that is left off this list will fail to
	/// serialize or deserialize through the base type.
	/// </summary>
	[XmlInclude(typeof(AiphoneAdvancedCommandData))]
	[XmlInclude(typeof(AiphoneCallUpCommandData))]
	[XmlInclude(typeof(AiphoneChangeSoundCommandData))]
	[XmlInclude(typeof(AiphoneSetDoorReleaseCommandData))]
	[XmlInclude(typeof(AiphoneSetContactStateCommandData))]
	[XmlInclude(typeof(AiphoneCallWorkstationCommandData))]
	public class BaseCommand
	{
	}

	public class AiphoneSetDoorReleaseCommandData : BaseCommand
	{
		/// <summary>
		/// XmlSerializer needs a public parameterless constructor to create each instance during
		/// deserialization. Keeping this one explicit means it stays available even if other
		/// constructors are added later.
		/// </summary>
		public AiphoneSetDoorReleaseCommandData()
		{
		}

		[IRCategory("Command Settings")]
		[IRDescription("Set to true to enable the Door Release functionality on the selected Intercom Master Station, and to false to disable the Door Release functionality on the selected Intercom Master Station.")]
		[DisplayName("Enable")]
		public bool Enable { get; set; }
	}
	
	public class AiphoneSetContactStateCommandData : BaseCommand
	{
		public AiphoneSetContactStateCommandData()
		{
		}

		[IRCategory("Command Settings")]
		[IRDescription("Select whether to control the input or output contact of the selected intercom station.")]
		[DisplayName("Kind")]
		public ContactType Kind { get; set; }

		/// <summary>
		/// The contact number is a plain int that is not checked against any range here. Any value,
		/// including zero or a negative number, passes through unchanged.
		/// </summary>
		[IRCategory("Command Settings")]
		[IRDescription("Select the number identifying the contact to control on the selected intercom station.")]
		[DisplayName("Contact Number")]
		public int ContactNumber { get; set; }

		[IRCategory("Command Settings")]
		[IRDescription("Select the new status to set the selected contact to.")]
		[DisplayName("Contact Status")]
		public ContactStatus Status { get; set; }
	}
	
	public class AiphoneChangeSoundCommandData : BaseCommand
	{
		public AiphoneChangeSoundCommandData()
		{
		}

		/// <summary>
		/// The XML element name comes from the property name, not from DisplayName. Renaming
		/// FileNumber changes the stored data, so XML saved under the old name will no longer load
		/// into this property.
		/// </summary>
		[IRCategory("Command Settings")]
		[IRDescription("Select the source number of the sound file to change the sound to.\r\n" +
			"A valid sound file must be configured on the selected Intercom Station at the selected Source Sound Number.")]
		[DisplayName("Source Sound Number")]
		public int FileNumber { get; set; }

		[IRCategory("Command Settings")]
		[IRDescription("For a Sound Type of 'Ring' or 'Contact Ring' select the Station Number of the Intercom Station to change the ring for.\r\n" +
			"This should be left blank for all other Sound Types.")]
		[DisplayName("Station Number")]
		public string TermId { get; set; }

		[IRCategory("Command Settings")]
		[IRDescription("Select the type of sound to change in the selected Intercom Station")]
		[DisplayName("Sound Type")]
		public SoundType Kind { get; set; }
	}

	public class AiphoneAdvancedCommandData : BaseCommand
	{
		public AiphoneAdvancedCommandData()
		{
		}

		[IRCategory("Command Settings")]
		[IRDescription("The name of the function to trigger on the selected Intercom Station. See the Aiphone CGI Interface documentation for details on available functions.")]
		[DisplayName("CGI Function Name")]
		public string FunctionName { get; set; }

		[IRCategory("Command Settings")]
		[IRDescription("Any parameters to be passed to the selected function. Username and password parameters will be automatically added from Intercom System Configuration.\r\n" +
			"Parameters should be in the format '[Par1Name]=[Par1Value]&[Par2Name]=[Par2Value][...]'.\r\n" +
			"See the Aiphone CGI Interface documentation for details on available functions.")]
		[DisplayName("CGI Function Parameters")]
		public string Parameters { get; set; }
	}
}
