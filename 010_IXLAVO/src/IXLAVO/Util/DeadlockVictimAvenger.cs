using IXLAVO.Logging;
using System;
using System.Data.SqlClient;
using System.Linq;
using System.Threading;

namespace IXLAVO.Util
{
	/// <summary>
	/// Deadlock victims can be retried.  This class provides several handlers that retry things that have been
	/// classified as victims.
	/// </summary>
	public static class DeadlockVictimAvenger
	{
		/// <summary>
		/// This is a "void" version of SaveVictim so that you can put in an action that takes no parameters.
		/// 
		/// Example: IXLAVO.Util.DeadlockVictimAvenger.SaveVictim("Save the world", () => SaveTheWorld());
		/// </summary>
		public static void SaveVictim(string taskDescription, Action action, int numRetries = 5)
		{
			bool something = SaveVictim(taskDescription, () =>
			{
				action();
				return true;
			}, numRetries);
		}

		public static RESULT_TYPE SaveVictim<RESULT_TYPE>(string taskDescription, Func<RESULT_TYPE> function, int numRetries = 5)
		{
			RESULT_TYPE retval;

			while (true)
			{
				try
				{
					retval = function();
					break;
				}
				catch (Exception e)
				{
					SqlException sqlE = GetSqlExceptionFromVictim(e);

					// Only SQL error 1205 (deadlock victim), found anywhere in the InnerException
					// chain, is retried. numRetries=5 allows 6 attempts in total, and the original
					// exception is rethrown with its stack.
					if ((null == sqlE) || (numRetries-- <= 0))
						throw;

					IXLAVO.Logging.Log.WriteException(LogLevel.Warning, e, "Recovering from exception to {0} (retry #<{1}>)", taskDescription, numRetries);

					// protect against constantly write deadlocks by "randomly" sleeping after a few retries.
					if (numRetries < 3)
						Thread.Sleep((new Random()).Next(20, 501));
				}
			}

			return retval;
		}

		private static SqlException GetSqlExceptionFromVictim(Exception e)
		{
			do
			{
				SqlException sqlE = e as SqlException;

				if (null != sqlE)
				{
					if (sqlE.Number == 1205)
					{
						return sqlE;
					}
				}

				e = e.InnerException;

			} while (null != e);
			return null;
		}
	}
}
