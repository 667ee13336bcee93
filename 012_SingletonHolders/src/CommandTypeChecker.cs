/*
 * Classifies WELLEVIO_COMMAND_T values as recognised or not through one static predicate that
 * keeps no state, so calls need no set order. The test runs as a cascade. First comes one equality
 * check, then a two-case switch, then a long chain of inequalities. A final equality check decides
 * any value that gets through all of them.
 */
namespace IXLAVO.Integriti.WELLEVIO
{
	public sealed class CommandTypeChecker
	{
		/// <summary>
		/// Returns true for general event, fire, general, every command in the long list and
		/// switch-input pulsed-out; false for all others, including WELLEVIO_COMMAND_NONE.
		/// </summary>
		public static bool IsKnownCommand(IXLAVO.Integriti.IntegritiPlatformDefinitions.WELLEVIO_COMMAND_T command)
		{
			// General event is tested outside the switch; when it matches, control skips straight
			// to the final return true.
			if (command != IXLAVO.Integriti.IntegritiPlatformDefinitions.WELLEVIO_COMMAND_T.WELLEVIO_COMMAND_GENERAL_EVENT)
			{
				switch (command)
				{
				// Fire and general break out of the switch and so reach the return true at the
				// end.
				case IXLAVO.Integriti.IntegritiPlatformDefinitions.WELLEVIO_COMMAND_T.WELLEVIO_COMMAND_FIRE:
				case IXLAVO.Integriti.IntegritiPlatformDefinitions.WELLEVIO_COMMAND_T.WELLEVIO_COMMAND_GENERAL:
					break;
				default:
					// The chain is true only when the command matches none of the listed values. A
					// listed command such as WELLEVIO_COMMAND_LOGIN makes it false and falls to
					// the break, which also ends in true. To add a command to the accepted set,
					// add one more inequality here.
					if (command != IXLAVO.Integriti.IntegritiPlatformDefinitions.WELLEVIO_COMMAND_T.WELLEVIO_COMMAND_SET_DURESS && command != IXLAVO.Integriti.IntegritiPlatformDefinitions.WELLEVIO_COMMAND_T.WELLEVIO_COMMAND_SET_ACK && command != IXLAVO.Integriti.IntegritiPlatformDefinitions.WELLEVIO_COMMAND_T.WELLEVIO_COMMAND_SET_OFF_AWAITING_ACK && command != IXLAVO.Integriti.IntegritiPlatformDefinitions.WELLEVIO_COMMAND_T.WELLEVIO_COMMAND_SET_ARMED_AWAITING_ACK && command != IXLAVO.Integriti.IntegritiPlatformDefinitions.WELLEVIO_COMMAND_T.WELLEVIO_COMMAND_START_PIN && command != IXLAVO.Integriti.IntegritiPlatformDefinitions.WELLEVIO_COMMAND_T.WELLEVIO_COMMAND_TIMED_SET && command != IXLAVO.Integriti.IntegritiPlatformDefinitions.WELLEVIO_COMMAND_T.WELLEVIO_COMMAND_ACTION && command != IXLAVO.Integriti.IntegritiPlatformDefinitions.WELLEVIO_COMMAND_T.WELLEVIO_COMMAND_EVENT && command != IXLAVO.Integriti.IntegritiPlatformDefinitions.WELLEVIO_COMMAND_T.WELLEVIO_COMMAND_HELLO && command != IXLAVO.Integriti.IntegritiPlatformDefinitions.WELLEVIO_COMMAND_T.WELLEVIO_COMMAND_ACTION_RESPONSE && command != IXLAVO.Integriti.IntegritiPlatformDefinitions.WELLEVIO_COMMAND_T.WELLEVIO_COMMAND_TIMED_SET_AWAITING_ACK && command != IXLAVO.Integriti.IntegritiPlatformDefinitions.WELLEVIO_COMMAND_T.WELLEVIO_COMMAND_TIMED_SET_ACK_RESPONSE && command != IXLAVO.Integriti.IntegritiPlatformDefinitions.WELLEVIO_COMMAND_T.WELLEVIO_COMMAND_SET_DISABLED && command != IXLAVO.Integriti.IntegritiPlatformDefinitions.WELLEVIO_COMMAND_T.WELLEVIO_COMMAND_SET_ENABLED && command != IXLAVO.Integriti.IntegritiPlatformDefinitions.WELLEVIO_COMMAND_T.WELLEVIO_COMMAND_SET_STATUS && command != IXLAVO.Integriti.IntegritiPlatformDefinitions.WELLEVIO_COMMAND_T.WELLEVIO_COMMAND_RESPONSE && command != IXLAVO.Integriti.IntegritiPlatformDefinitions.WELLEVIO_COMMAND_T.WELLEVIO_COMMAND_START_PIN_RESPONSE && command != IXLAVO.Integriti.IntegritiPlatformDefinitions.WELLEVIO_COMMAND_T.WELLEVIO_COMMAND_AUTHENTICATE && command != IXLAVO.Integriti.IntegritiPlatformDefinitions.WELLEVIO_COMMAND_T.WELLEVIO_COMMAND_DATABASE_CHANGED && command != IXLAVO.Integriti.IntegritiPlatformDefinitions.WELLEVIO_COMMAND_T.WELLEVIO_COMMAND_DELETE_DATABASE && command != IXLAVO.Integriti.IntegritiPlatformDefinitions.WELLEVIO_COMMAND_T.WELLEVIO_COMMAND_SET && command != IXLAVO.Integriti.IntegritiPlatformDefinitions.WELLEVIO_COMMAND_T.WELLEVIO_COMMAND_LOGIN && command != IXLAVO.Integriti.IntegritiPlatformDefinitions.WELLEVIO_COMMAND_T.WELLEVIO_COMMAND_SWITCH_INPUT_IMPULSE && command != IXLAVO.Integriti.IntegritiPlatformDefinitions.WELLEVIO_COMMAND_T.WELLEVIO_COMMAND_SWITCH_INPUT_PULSED_IN)
					{
						// Only values outside every earlier check reach this line. Pulsed-out is
						// the last accepted command, and anything else, for example
						// WELLEVIO_COMMAND_NONE, gives false.
						return command == IXLAVO.Integriti.IntegritiPlatformDefinitions.WELLEVIO_COMMAND_T.WELLEVIO_COMMAND_SWITCH_INPUT_PULSED_OUT;
					}
					break;
				}
			}
			// Shared exit for general event, fire, general and every value in the inequality
			// chain.
			return true;
		}
	}
}
