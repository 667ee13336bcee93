/*
 * These helpers wait on a task synchronously. When the task fails, they rethrow its first inner
 * exception with its original stack trace, so callers do not get the AggregateException wrapper.
 * The OrHandle variants pass any exception to an optional callback and then return the default
 * value.
 */
using System;
using System.Runtime.ExceptionServices;
using System.Threading.Tasks;

namespace Singletons
{
    public static class TaskExtensions2
    {
        public static T GetResult<T>(this Task<T> task)
        {
            try
            {
                return task.Result;
            }
            catch (AggregateException ex)
            {
                // Only the first inner exception is rethrown; any others in the aggregate are
                // dropped.
                ExceptionDispatchInfo.Capture(ex.InnerException).Throw();
                // The compiler cannot tell that Throw never returns, so it still needs a return
                // statement here.
                return default(T);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public static void GetResult(this Task task)
        {
            try
            {
                task.Wait();
            }
            catch (AggregateException ex)
            {
                ExceptionDispatchInfo.Capture(ex.InnerException).Throw();
            }
        }

        public static T GetResultOrHandle<T>(this Task<T> task, Action<Exception> onError)
        {
            try
            {
                return TaskExtensions2.GetResult(task);
            }
            catch (Exception ex)
            {
                // With a null callback, the exception is swallowed and the caller gets default(T),
                // such as null or 0.
                if (onError != null)
                    onError(ex);
                return default(T);
            }
        }

        public static void GetResultOrHandle(this Task task, Action<Exception> onError)
        {
            TaskExtensions2.GetResultOrHandle(task.ContinueWith(t => true), onError);
        }
    }
}
