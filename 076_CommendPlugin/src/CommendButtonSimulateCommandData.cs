/*
 * Carries the settings for simulating a button press or release on one intercom station.
 */
namespace CommendPlugin
{
	using System;
	using System.ComponentModel;

	[System.Serializable]
	public class CommendButtonSimulateCommandData : BaseCommand
	{
		[DisplayName("Station Number")]
		[Description("Select the station to simulate a button press on")]
		public string StationNumber { get; set; }

		/// <summary>
		/// Kept as a string so the letter codes named in the description fit beside the digits.
		/// </summary>
		[DisplayName("Button")]
		[Description("Select the button to press: 0-9, A=T, B=X, E=privacy")]
		public string Button { get; set; }

		[DisplayName("Press/Release")]
		[Description("True to simulate pressing the selected button, false to simulate releasing it")]
		public bool Press { get; set; }

		/// <summary>
		/// Sent after the press/release flag in the simulate-button frame.
		/// </summary>
		[DisplayName("Disable Buttons")]
		[Description("True to disable the station's buttons")]
		public bool DisableButtons { get; set; }
	}
}
