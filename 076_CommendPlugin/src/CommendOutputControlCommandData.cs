/*
 * Carries the target output and the on or off state to drive it to.
 */
namespace CommendPlugin
{
	using System;
	using System.ComponentModel;

	[System.Serializable]
	public class CommendOutputControlCommandData : BaseCommand
	{
		[DisplayName("Output Number")]
		[Description("Select the output to control")]
		public string OutputNumber { get; set; }

		[DisplayName("State")]
		[Description("Select the state to set the output to")]
		public bool State { get; set; }
	}
}
