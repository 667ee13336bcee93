using System;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using IXLAVO.Logging;
using IXLAVO.ORM;
using Scheduling;

namespace IXLAVO.Integriti.Scheduler.Actions
{
    /// <summary>
    /// Work the actions hand off to run after they return: each job runs once on the thread pool, and
    /// a failure is logged under the job's name.
    /// </summary>
    internal static class TaskManager
    {
        /// <param name="priority">Passed by the callers; the thread pool runs jobs without priorities.</param>
        public static Task AddOneOffJob(string name, System.Action job, int priority)
        {
            return Task.Run(() =>
            {
                try
                {
                    job();
                }
                catch (Exception ex)
                {
                    Log.WriteException(LogLevel.Error, ex, "Job '{0}' failed", name);
                }
            });
        }
    }

    /// <summary>
    /// Loading a record the actions hold only by its identity: its stored property values are read
    /// from the database into it.
    /// </summary>
    internal static class DbObjectLoadExtensions
    {
        public static void Load(this DBObject item)
        {
            using (var session = SchedulerService.Instance.SchedulerEnvironment.GetSession())
            {
                var stored = session.GetObject(item.GetType(), item.GetIdentity());
                if (stored == null)
                {
                    return;
                }
                foreach (var property in item.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance).Where(p => p.CanRead && p.CanWrite && p.GetIndexParameters().Length == 0))
                {
                    property.SetValue(item, property.GetValue(stored));
                }
            }
        }
    }
}
