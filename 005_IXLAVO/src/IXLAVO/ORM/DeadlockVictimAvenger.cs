/*
 * Runs a delegate and runs it again when it fails with a database deadlock or serialization error
 * found anywhere in the exception's inner chain. Any other error, or a deadlock once the retries
 * are used up, rethrows the original exception.
 */
using System;
using System.Data.Common;
using System.Data.SqlClient;
using IXLAVO.Logging;
using Npgsql;

namespace IXLAVO.ORM
{
	public static class DeadlockVictimAvenger
	{
		public static void SaveVictim(string taskDescription, Action action, int numRetries = 5)
		{
			SaveVictim(taskDescription, () => { action(); return true; }, numRetries);
		}

		public static RESULT_TYPE SaveVictim<RESULT_TYPE>(string taskDescription, Func<RESULT_TYPE> function, int numRetries = 5)
		{
			while (true)
			{
				try
				{
					return function();
				}
				catch (Exception ex)
				{
					var deadlockVictimException = GetDeadlockVictimException(ex);

					// numRetries is tested before it is decremented, so the default of 5 allows
					// five reruns and six calls in all.
					if (deadlockVictimException != null && numRetries-- > 0)
					{
						Log.WriteException(LogLevel.Information, ex, "DeadlockVictimAvenger: {0}: Retrying Transaction {1} retries left", taskDescription, numRetries);

						// Only the later reruns pause: with the default, those logged with 2, 1
						// and 0 retries left first sleep a random 20 to 500 ms.
						if (numRetries < 3)
						{
							System.Threading.Thread.Sleep(new Random().Next(20, 501));
						}
					}
					else
					{
						throw;
					}
				}
			}
		}

		private static DbException GetDeadlockVictimException(Exception ex)
		{
			do
			{
				// SQL Server reports a deadlock victim as error 1205.
				if (ex is SqlException sqlex && sqlex.Number == 1205)
					return sqlex;

				if (ex is PostgresException npgsql)
				{
					// http://www.postgresql.org/docs/9.1/static/mvcc-serialization-failure-handling.html
					// Code      Name                      
					// 40P01     deadlock_detected         
					// 40001     serialization_failure     

					if (npgsql.SqlState != null &&
						(npgsql.SqlState.Equals("40P01") || // deadlock
						npgsql.SqlState.Equals("40001")))   // cannot serialize access
					{
						return npgsql;
					}
				}

				// Walking InnerException lets wrapped provider errors still be recognised.
				ex = ex.InnerException;
			} while (ex != null);

			return null;
		}
	}
}
