/*
 * Three responses for a task that is already running: do nothing, run after it completes, or run
 * in parallel. They are numbered 0 to 2.
 */
using IXLAVO.Util;
using IXLAVO.Util.Translation;
using System.ComponentModel;
using System.Threading.Tasks;

namespace IXLAVO.Integriti.DbObjects.Scheduler
{
	[TypeConverter(typeof(EnumDescriptionTypeConverter))]
	public enum TaskRunningResponse
	{
		[IRDescription("Do Nothing")]
		DoNothing = 0,
		[IRDescription("Run After Completion")]
		RunAfterCompletion,
		[IRDescription("Run In Parallel")]
		RunInParallel,
	}
}
