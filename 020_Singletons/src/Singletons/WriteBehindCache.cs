/*
 * Buffers state-type DBObjects in memory and writes them to the database on a background thread.
 * Enqueue stores objects by identity and signals the worker. The worker swaps out the pending set
 * under cacheLock and saves it in batched transactions. requestSyncObject stays reset while work
 * is pending, so WaitIdle can block until a pass finds nothing left.
 */
using IXLAVO.ORM;
using IXLAVO.Util;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Linq;
using Microsoft.Win32;
using IXLAVO.ORM.Criteria;
using IXLAVO.Logging;
using System.Data;
using System.Diagnostics;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.DbObjects.Controllers;


namespace Singletons
{
	public class WriteBehindCache
	{
		public const int BatchSize = 1000;
		private DatabaseManager serverConnection;
		private Thread workerThread;
		/// <summary>
		/// Filled once by the static constructor with the five types that Enqueue accepts.
		/// </summary>
		private readonly static List<Type> TypesToBypass;
		/// <summary>
		/// An auto-reset event holds only one signal, so several Enqueue calls made while the
		/// worker is busy or sleeping lead to a single extra Save pass.
		/// </summary>
		private AutoResetEvent requestEvent = new AutoResetEvent(false);
		/// <summary>
		/// Created signaled, meaning idle. Enqueue resets it and WorkerLoop sets it again.
		/// </summary>
		private ManualResetEvent requestSyncObject = new ManualResetEvent(true);
		private Dictionary<object, DBObject> cacheDict = new Dictionary<object, DBObject>();
		private object cacheLock = new object();
		private DateTime lastLogTime = DateTime.MinValue;
		private int numMillisecondsSleep = 50;

		public WriteBehindCache(DatabaseManager paramServerConnection)
		{
			this.serverConnection = paramServerConnection;

			workerThread = new Thread(WorkerLoop);
			workerThread.IsBackground = true;
			workerThread.Name = "DBObjectCache";
			workerThread.Start();
		}

		static WriteBehindCache()
		{
			TypesToBypass = new List<Type>();

			TypesToBypass.Add(typeof(IXLAVO.Integriti.DbObjects.EntityState));
			TypesToBypass.Add(typeof(IXLAVO.Integriti.DbObjects.IntegratedDeviceState));
			TypesToBypass.Add(typeof(IXLAVO.Integriti.DbObjects.Controllers.ControllerState));
			TypesToBypass.Add(typeof(IXLAVO.Integriti.DbObjects.Controllers.ThirdPartyControllerState));
			TypesToBypass.Add(typeof(IXLAVO.Integriti.DbObjects.RTLSAssetState));
		}

		public static bool IsStateType(Type dbObjectType)
		{
			foreach (Type typeToBypass in TypesToBypass)
			{
				if (typeToBypass == dbObjectType)
					return true;
			}

			return false;
		}


		/// <summary>
		/// Waits at most the given milliseconds and ignores whether the idle signal actually
		/// arrived.
		/// </summary>
		public void WaitIdle(int milliseconds)
		{
			requestSyncObject.WaitOne(milliseconds);
		}

		public void Enqueue(DBObject dbObject)
		{

			if (!IsStateType(dbObject.GetType()))
				throw new Exception(string.Format("DBType '{0}' not supported for caching", dbObject.GetType()));

			lock (cacheLock)
			{
				// Dictionary.Add throws if this identity is already pending, so an object can be
				// enqueued only once until the worker takes the batch.
				cacheDict.Add(dbObject.GetIdentity(), dbObject);
			}

			requestEvent.Set();
			requestSyncObject.Reset();
		}

		/// <summary>
		/// Lets readers see an object that has been enqueued but not yet taken by Save.
		/// </summary>
		public bool TryGetPending(object dbObjectID, out DBObject foundDBObject)
		{
			lock (cacheLock)
			{
				return cacheDict.TryGetValue(dbObjectID, out foundDBObject);
			}
		}


		private void WorkerLoop()
		{
			while (requestEvent.WaitOne())
			{
				try
				{
					Save();

					lock (cacheLock)
					{
						// Checked again under the lock because Enqueue may have added items during
						// Save. In that case idle stays unsignaled.
						if (!cacheDict.Any())
						{
							var placebo = requestSyncObject.Set();
						}
					}

					CheckRegistryForSleepIntervalChanges();

					if (this.numMillisecondsSleep > 0)
						Thread.Sleep(this.numMillisecondsSleep);
				}
				catch (Exception e)
				{
					Log.WriteException(LogLevel.Error, e, "Unexpected error in DBObjectCache.WorkerLoop");
				}

			}
		}

		public void Save()
		{

			Dictionary<object, DBObject> localCacheDict;
			lock (cacheLock)
			{
				// Swapping in a new dictionary lets Enqueue keep adding items while this snapshot
				// is written outside the lock.
				localCacheDict = cacheDict;
				cacheDict = new Dictionary<object, DBObject>();
			}

			using (ISession session = serverConnection.GetSession())
			{
				foreach (IEnumerable<DBObject> localDBObjList in Misc.SplitEnumerable<DBObject>(localCacheDict.Values, BatchSize))
				{
					using (var logFinal = new AutoLog(LogLevel.Debug, "DBObjectCache.ForEach(dbObject => session.Save(dbObject);) dbObjCount: {0}", localDBObjList.Count()))
					{
						ForEachWithFinallyRetry(session, localDBObjList);
					}
				}
			}
		}

		private void ForEachWithFinallyRetry(ISession retrySession, IEnumerable<DBObject> dbObjectList)
		{
			try
			{
				using (ITransaction transaction = retrySession.BeginTransaction(System.Data.IsolationLevel.ReadUncommitted))
				{
					foreach (DBObject dbObject in dbObjectList)
					{
						try
						{
							retrySession.Save(dbObject);
						}
						catch (Exception e)
						{
							// A failed save is logged and skipped, and the transaction below still
							// commits the rest of the batch.
							Log.WriteException(LogLevel.Error, e, "Unable to save DBObject - Type: {0} ID: {1}", dbObject.GetIdentity(), dbObject.GetType());
						}
					}
					transaction.Commit();
				}
			}
			catch (Exception e)
			{
				Log.WriteException(LogLevel.Error, e, "Failed to retry saving list");
			}
		}

		private void CheckRegistryForSleepIntervalChanges()
		{
			// Limits registry reads to about once a minute. lastLogTime starts at
			// DateTime.MinValue, so the first pass reads it right away.
			if (lastLogTime + TimeSpan.FromMinutes(1d) > DateTime.Now)
			{
				return;
			}

			lastLogTime = DateTime.Now;

			try
			{
				// Falls back to 50 ms when the value is absent. A value of 0 or less disables the
				// sleep in WorkerLoop.
				numMillisecondsSleep = (int)RegistryHelper.GetValueSetDefault(Registry.LocalMachine, RegistryPaths.ServerKeyPath, "DBObjectCacheMillisecondsSleep", 50);
			}
			catch (Exception e)
			{
				Log.WriteException(LogLevel.Debug, e, "Unable to read DBObjectCacheMillisecondsSleep from the registry");
			}
		}

	}
}
