/*
 * The contract for a trigger: it exposes its ScheduledTask through the get-only Task property.
 */
using System.Threading.Tasks;

namespace IXLAVO.Integriti.DbObjects.Scheduler
{
	public interface IScheduledTrigger
	{
		ScheduledTask Task { get; }
	}
}
