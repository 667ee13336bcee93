/*
 * Private accessors that read and write the area's backing fields: the timing tick counts, the
 * reporting and arming flags, a linked entity, the input list, the general-area exclusion flag and
 * the client code. Most of them pass values through unchanged, with no validation or conversion.
 * The inputs summary is the one derived value, built from the Inputs list.
 */
using System.Collections.Generic;
using System.Linq;
using IXLAVO.Util;

namespace IXLAVO.Integriti.DbObjects
{
    /// <summary>An area is a group of inputs logically assigned to a time and usage routine and optionally response routine</summary>
    public partial class Area : ControllerEntity, IControlNeedsConfirmation, ILocationBoundsProvider
	{
		private void SetEntryTimeTicks(long value)
		{
			entryTimeTicks = value;
		}

		private long GetExitTimeTicks()
		{
			return exitTimeTicks;
		}

		private void SetExitTimeTicks(long value)
		{
			exitTimeTicks = value;
		}

		private long GetArmTimeTicks()
		{
			return armTimeTicks;
		}

		private void SetArmTimeTicks(long value)
		{
			armTimeTicks = value;
		}

		private bool IsReportOpenings()
		{
			return isOpenAfterAlarmPending;
		}

		private void SetReportOpenings(bool value)
		{
			isOpenAfterAlarmPending = value;
		}

		private bool IsReportClosings()
		{
			return isOpenCloseEnabled;
		}

		private void SetReportClosings(bool value)
		{
			isOpenCloseEnabled = value;
		}

		private bool IsCloseAtExitStart()
		{
			return closeAtExitStart;
		}

		private void SetCloseAtExitStart(bool value)
		{
			closeAtExitStart = value;
		}

		private bool IsReportOpenAfterAlarm()
		{
			return isArmWithoutExit;
		}

		private void SetReportOpenAfterAlarm(bool value)
		{
			isArmWithoutExit = value;
		}

		private Entity GetSmsPhone()
		{
			return keypadEntity;
		}

		private void SetSmsPhone(Entity value)
		{
			keypadEntity = value;
		}

		private List<RefInputArea> GetInputs()
		{
			return inputs;
		}

		/// <summary>
		/// Stores the caller's list reference rather than a copy, so later changes to that list
		/// show through GetInputs.
		/// </summary>
		private void SetInputs(List<RefInputArea> value)
		{
			inputs = value;
		}

        /// <summary>
        /// Builds one "input (process group)" entry per input, for example Door 1 (Lobby), and uses
        /// the deleted-entity display name when either reference is null. A null Inputs makes
        /// Select throw.
        /// </summary>
        private string GetInputsCsv()
        {
            return CSVEncoding.EncodeCSVDispalyString(Inputs.Select(I => string.Format("{0} ({1})", I.Input == null ? Entity.GetDeletedDisplayName() : I.Input.Name, I.ProcessGroup == null ? Entity.GetDeletedDisplayName() : I.ProcessGroup.Name)));
        }

        private void SetRemarks(string value)
        {
        }

		private bool IsExcludeFromGeneral()
		{
			return excludeFromGeneral;
		}

		private void SetExcludeFromGeneral(bool value)
		{
			excludeFromGeneral = value;
		}

		private string GetClientCode()
		{
			return clientCode;
		}

		/// <summary>
		/// Stores the code as given; null or empty values are not rejected here.
		/// </summary>
		private void SetClientCode(string value)
		{
			clientCode = value;
		}
	}
}
