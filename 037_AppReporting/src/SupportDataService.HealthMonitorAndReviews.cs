/*
 * Exposes server-side utility operations over RPC. These cover naming IO points on programming
 * objects, forwarding calls to the health monitor singleton, recalculating scheduled triggers,
 * loading site defaults, resolving a controller's reconnection endpoint, managing review databases
 * and storing evidence. Most methods open their own database session from
 * ServerApplication.Current and dispose it before returning, so no session is shared between
 * calls. The only shared state is reached through the Singletons services and the current
 * application's DbManager.
 */
namespace App.Reporting
{
    using System;
    using System.CodeDom;
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;
    using System.IO;
    using System.IO.IsolatedStorage;
    using System.Linq;
    using System.Net;
    using System.Net.Sockets;
    using System.Reflection;
    using System.Reflection.Emit;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using System.Runtime.Versioning;
    using System.Security;
    using System.Security.Cryptography;
    using System.Security.Principal;
    using System.ServiceProcess;
    using IXLAVO.Integriti.DbObjects;
    using IXLAVO.Logging;
    using IXLAVO.Util;

    public sealed partial class SupportDataService : IXLAVO.Integriti.SharedTypes.RPCInterfaces.IUtilityServices, IXLAVO.RPC.IRPCInterface
    {
        /// <summary>
        /// Returns without opening a session when ct is null. For each of 32 slots it reads two
        /// dynamically named module properties (a pooled prefix plus the slot number) and passes
        /// every module it finds, with a slot-based label, to the matching naming routine on one
        /// shared session. Slots whose property yields null are skipped.
        /// </summary>
        public void AutoNameIoPoints(IXLAVO.Integriti.DbObjects.NemTekCTProgramming ct)
        {
            if (ct == null)
            {
                return;
            }
            using (IXLAVO.ORM.ISession session = ServerApplication.Current.GetDatabaseSession())
            {
                // The loop index is zero-based, but property names and labels use i + 1; slot i =
                // 0 reads the "...1" property and is labelled "Expansion 1 Module".
                for (int i = 0; i < 32; i++)
                {
                    IXLAVO.Integriti.DbObjects.VirtualModule module = IXLAVO.Util.PropertyUtil.GetDynamic<IXLAVO.Integriti.DbObjects.VirtualModule>(ct, StringPool.ReadString(31617) + (i + 1));
                    if (module != null)
                    {
                        IXLAVO.Integriti.DbObjects.NemTekCTProgramming.AutoNameEnergizerIoPoints(session, module, $"Expansion {i + 1} Module");
                    }
                    // The same variable is reused for the second module kind of the same slot, so
                    // both lookups happen before moving to the next slot.
                    module = IXLAVO.Util.PropertyUtil.GetDynamic<IXLAVO.Integriti.DbObjects.VirtualModule>(ct, StringPool.ReadString(31650) + (i + 1));
                    if (module != null)
                    {
                        IXLAVO.Integriti.DbObjects.NemTekCTProgramming.AutoNameIoCardIoPoints(session, module, StringPool.ReadString(31663) + (i + 1) + " Module");
                    }
                }
            }
        }
		
	/// <summary>
	/// Hands the event straight to the health monitor singleton without opening a database session.
	/// </summary>
	public void ProcessHealthMonitorEvent(IXLAVO.Integriti.DbObjects.HealthMonitorLogEventTypes logEvent)
	{
		Singletons.HealthMonitorService.Instance.HandleHealthEvent(logEvent);
	}
	
	/// <summary>
	/// An ID with no matching task does nothing and raises no error. The session is disposed once
	/// the calculator returns.
	/// </summary>
	public void RecalculateScheduledTimeTriggers(Guid scheduledTaskID)
	{
		using (IXLAVO.ORM.ISession newSession = ServerApplication.Current.GetDatabaseSession())
		{
			IXLAVO.Integriti.DbObjects.Scheduler.ScheduledTask scheduledTask = newSession.GetObject<IXLAVO.Integriti.DbObjects.Scheduler.ScheduledTask>(scheduledTaskID);
			
			if (scheduledTask != null)
			{
				ScheduledTimeTriggerCalculator.calculateScheduledTimeTrigger(scheduledTask);
			}
		}
	}
	
	public void GenerateHealthMonitorMIBFile(string savePath)
	{
		// The cast to the concrete service type throws InvalidCastException if Instance holds any
		// other implementation.
		Singletons.HealthMonitorService healthMonitor = 
               (Singletons.HealthMonitorService)Singletons.HealthMonitorService.Instance;
		
		healthMonitor.ExportEventDefinitions(savePath);
	}
	
	public void UpdateHealthMonitorSettings()
	{
		Singletons.HealthMonitorService healthMonitor = 
                (Singletons.HealthMonitorService)Singletons.HealthMonitorService.Instance;
						
		healthMonitor.LoadSettings();
	}
	
	/// <summary>
	/// The try/finally disposes the session even when LoadSiteDefaults throws, so the exception
	/// still reaches the caller.
	/// </summary>
	public IXLAVO.Integriti.SharedTypes.DTO.SiteDefaults DefaultsForSite(int siteID)
	{
		IXLAVO.ORM.ISession session = ServerApplication.Current.GetDatabaseSession();
		
		IXLAVO.Integriti.SharedTypes.DTO.SiteDefaults siteDefaults;
		
		try
		{
			siteDefaults = Singletons.ControllerIdAllocator.LoadSiteDefaults(session, siteID);
		}
		finally
		{
			if (session != null)
			{
				((IDisposable)session).Dispose();
			}
		}
		
		return siteDefaults;
	}
	
	/// <summary>
	/// Resolves the port first and then the address. The port comes from the controller's
	/// PortForwardPort, falls back to 4711, and may be overridden by the last comms task's
	/// programming. The address comes from that programming, or otherwise from the controller's
	/// last recorded server IP. A missing controller throws Exception, and IPAddress.Parse throws
	/// on malformed address text.
	/// </summary>
	public IPEndPoint GetReconnectionAddress(int controllerID)
	{
		using (IXLAVO.ORM.ISession session = ServerApplication.Current.GetDatabaseSession())
		{
			IXLAVO.ORM.LinqProvider.QueryableORMData<IXLAVO.Integriti.DbObjects.Controllers.ControllerState> source = session.CreateLinqQuery<IXLAVO.Integriti.DbObjects.Controllers.ControllerState>();
			
			IXLAVO.Integriti.DbObjects.Controllers.ControllerState controllerState = source.Where((IXLAVO.Integriti.DbObjects.Controllers.ControllerState cs) => cs.ID == controllerID).FirstOrDefault<IXLAVO.Integriti.DbObjects.Controllers.ControllerState>();
			
			if (controllerState == null)
			{
				throw new Exception("Could not locate Controller");
			}
			// A LastCommsTaskIndex of 0 skips the comms task lookup, so only LastServerIPAddress
			// can supply the address.
			byte b = controllerState.LastCommsTaskIndex;
			
			int num = 0;
			
			if (num == 0)
			{
				try
				{
				if (controllerState.Controller?.PortForwardPort != null)
				{
					// Convert.ToInt32 reads the stripped text as decimal; any parse failure is
					// swallowed by the empty catch, leaving num at 0 so the 4711 fallback applies.
					num = Convert.ToInt32(IXLAVO.Util.HexConverter.StripNonHexChars(controllerState.Controller.PortForwardPort));
				}
				}
				catch
				{
				}
			}
			if (num == 0)
			{
				num = 4711;
			}
			if (b > 0)
			{
				// The comms task is found by a natural key built from the controller ID, the
				// Controller entity type and the task index.
				IXLAVO.Integriti.DbObjects.CommsTask commsTask = session.GetObject<IXLAVO.Integriti.DbObjects.CommsTask>(IXLAVO.Integriti.DbObjects.NaturalKey.Create((ushort)controllerID, IXLAVO.Integriti.DbObjects.EntityType.Controller, (uint)b));
				
				if (commsTask != null)
				{
					IXLAVO.Integriti.DbObjects.IntegritiCTProgramming integritiCTProgramming = commsTask.Programming as IXLAVO.Integriti.DbObjects.IntegritiCTProgramming;
					
					if (integritiCTProgramming != null)
					{
						// A programmed port of 0 or 4711 keeps the port already chosen. For
						// example, with PortForwardPort "5000", a programmed port of 4711 gives
						// 5000, while a programmed port of 6000 gives 6000.
						switch (integritiCTProgramming.Port)
						{
						case 0:
						case 4711:
							break;
						default:
							num = (int)integritiCTProgramming.Port;
							break;
						}
						
						// Once the programming is found, its IPAddress is always used and
						// LastServerIPAddress is never consulted.
						return new IPEndPoint(IPAddress.Parse(integritiCTProgramming.IPAddress), num);
					}
				}
			}
			
			string lastServerIPAddress = controllerState.LastServerIPAddress;
			
			if (!string.IsNullOrWhiteSpace(lastServerIPAddress))
			{
				return new IPEndPoint(IPAddress.Parse(lastServerIPAddress), num);
			}
		}
		// Reached when no comms-task programming supplied an address and LastServerIPAddress is
		// null or whitespace.
		throw new InvalidOperationException("Could not connect to controller because the controller could not calculate the reconnection address. Forcing a mass sync may fix the above issue.");
	}

	/// <summary>
	/// Runs four queries for Review records whose Name contains "BC Soak" and whose Timestamp lies
	/// between 2010-01-01 and 2019-12-31. Each query sits in its own AutoLog block, which has the
	/// result count appended.
	/// </summary>
	public void TestReview()
	{
		using (Singletons.ICachedAnswerSession LinqSession = ServerApplication.Current.DbManager.CurrentProvider.GetReviewSource())
		{
			IXLAVO.ORM.IQuery<Review> qw;
			IXLAVO.ORM.IPagedQuery pqw;
			IXLAVO.ORM.Criteria.FilterExpression whereFilter;

			DateTime begin = new DateTime(2010, 1, 1);
			DateTime end = new DateTime(2019, 12, 31);
			// The span is 3651 days: ten years with two leap days (2012 and 2016), minus one
			// because the end date is 31 December.
			double daysicity = (end - begin).TotalDays;

			qw = ((IXLAVO.ORM.ISession)LinqSession).CreateQuery<Review>();

			pqw = ((IXLAVO.ORM.ISession)LinqSession).CreatePagedQuery(typeof(Review));

			// The same filter object is passed to all four queries, so they differ only in query
			// kind, session and ordering.
			whereFilter = IXLAVO.ORM.Filter.And(
					IXLAVO.ORM.Filter.Like("Name", "%BC Soak%")
					, IXLAVO.ORM.Filter.Between("Timestamp", begin, end)
					);

			using (IXLAVO.Logging.AutoLog log = new IXLAVO.Logging.AutoLog(IXLAVO.Logging.LogLevel.Info, "LoadIdentities {0}", daysicity))
			{
				pqw.Where(whereFilter);
				log.AppendToMessage("found {0}", pqw.LoadIdentities());
			}

			// The second and fourth queries open a separate DbManager session and sort by
			// Timestamp ascending. The first and third run on the review source session without
			// ordering.
			using (IXLAVO.Logging.AutoLog log = new IXLAVO.Logging.AutoLog(IXLAVO.Logging.LogLevel.Info, "LoadIDentites sort {0}", daysicity))
			{
				using (var session = ServerApplication.Current.DbManager.GetSession())
				{
					var qww = session.CreatePagedQuery<Review>()
						.Where(whereFilter)
						.OrderBy("Timestamp", IXLAVO.ORM.SortOrder.Asc);

					log.AppendToMessage("found {0}", qww.LoadIdentities());
				}
			}

			using (IXLAVO.Logging.AutoLog log = new IXLAVO.Logging.AutoLog(IXLAVO.Logging.LogLevel.Info, "List {0}", daysicity))
			{
				var datas = qw.Where(whereFilter).List();
				log.AppendToMessage("found {0}", datas.Count);
			}


			using (IXLAVO.Logging.AutoLog log = new IXLAVO.Logging.AutoLog(IXLAVO.Logging.LogLevel.Info, "List with OrderBy {0}", daysicity))
			{
				using (var session = ServerApplication.Current.DbManager.GetSession())
				{
					var datas = session.CreateQuery(typeof(Review))
						.Where(whereFilter)
						.OrderBy("Timestamp", IXLAVO.ORM.SortOrder.Asc).List();
					
					log.AppendToMessage("found {0}", datas.Count);
				}
			}
		}
	}

        public void RegenerateReviewView()
        {
            // Re-reads the review provider's settings through a fresh session that is disposed
            // straight afterwards.
            using (IXLAVO.ORM.ISession session = ServerApplication.Current.DbManager.GetSession())
            {
                ServerApplication.Current.DbManager.CurrentProvider.ReadSettings(session);
            }
        }

        public void EnableReviewDBs(System.Collections.Generic.List<long> reviewDBs)
        {
            using (IXLAVO.ORM.ISession session = ServerApplication.Current.DbManager.GetSession())
            {
                // IDs with no matching ReviewDB row are ignored; only the rows found are passed to
                // the provider.
                var objects = session.CreateLinqQuery<ReviewDB>().Where(db => reviewDBs.Contains(db.ID)).ToList();
                ServerApplication.Current.DbManager.CurrentProvider.SaveDumpsters(session, objects);
            }
        }

        public void DisableReviewDBs(System.Collections.Generic.List<long> reviewDBs)
        {
            using (IXLAVO.ORM.ISession session = ServerApplication.Current.DbManager.GetSession())
            {
                // Same lookup as EnableReviewDBs, but the rows go to StoreDumpsters instead of
                // SaveDumpsters.
                var objects = session.CreateLinqQuery<ReviewDB>().Where(db => reviewDBs.Contains(db.ID)).ToList();
                ServerApplication.Current.DbManager.CurrentProvider.StoreDumpsters(session, objects);
            }
        }

        public void ConsolidateReviewDatabases(System.Collections.Generic.List<long> ReviewDBIds)
        {

        }

        public void DefragReviewDumpster(string dumpsterID)
        {

        }
		
		public IXLAVO.Integriti.DbObjects.EvidenceItem RetrieveEvidence(Guid evidenceItemId)
		{
			// The item is loaded through an operator session that is disposed as the method
			// returns.
			using (IXLAVO.ORM.ISession session = ServerApplication.Current.OpenOperatorSession())
			{
				return Singletons.EvidenceService.GetEvidenceItem(session, evidenceItemId);
			}
		}
		
		public IXLAVO.Integriti.DbObjects.Card RetriveMatchingCard(IXLAVO.Integriti.DbObjects.Card chosenCard, int userPartition)
		{
			IXLAVO.ORM.ISession session = ServerApplication.Current.OpenOperatorSession();
			try
			{
				return PermissionQuery.RetrieveMatchingCard(session, chosenCard, userPartition);
			}
			finally
			{
				if (session != null)
				{
					((IDisposable)session).Dispose();
				}
			}
		}
		
		/// <summary>
		/// The CreateObject permission call runs before the save. It uses the item's site ID, or 1
		/// when the item has no Site.
		/// </summary>
		public Guid SaveEvidence(IXLAVO.Integriti.DbObjects.EvidenceItem item, byte[] evidenceData)
		{
			using (IXLAVO.ORM.ISession session = ServerApplication.Current.OpenOperatorSession())
			{
				OperatorContext2.OperatorContext.Permissions.CreateObject(session, typeof(IXLAVO.Integriti.DbObjects.EvidenceItem), null, ((IXLAVO.Integriti.DbObjects.AbstractIntegritiObject)item).Site?.ID ?? 1);
				return Singletons.EvidenceService.SaveEvidenceItem(session, item, evidenceData);
			}
		}

		/// <summary>
		/// Selects ReviewDB rows whose ID is in dbIDs and whose Status is 0, closing that session
		/// before any processing starts. Each database is then processed with one shared
		/// ReviewSource. A failure is logged and the loop moves on to the next database. After all
		/// databases have been tried, a single translated exception is thrown if any of them
		/// failed.
		/// </summary>
		public void ReProcessReview(List<long> dbIDs)
		{
			IXLAVO.ORM.ISession session = ServerApplication.Current.DbManager.GetSession();
			List<ReviewDB> objects;
			ReviewSource storageServicesEnumerator;
			bool raisedException;
			using (session)
			{
				IXLAVO.ORM.LinqProvider.QueryableORMData<ReviewDB> source = session.CreateLinqQuery<ReviewDB>();
				
				objects = source.Where(db => dbIDs.Contains(db.ID) && db.Status == 0).ToList();
			}
			// The cache is reset after the rows are loaded and before the first database is
			// processed.
			ReviewActionHandler.ResetCache();
			
			Log.Write(LogLevel.Info, "Found {0} ReviewDBs for save subscription processing: {1}",
				objects.Count, string.Join(",", from db in objects select db.Name));
			
			storageServicesEnumerator = new ReviewSource(ServerApplication.Current.DbManager);
			
			using (storageServicesEnumerator)
			{
				raisedException = false;
				
				foreach (ReviewDB database in objects)
				{
					try
					{
						ApplyReviewChanges(database, storageServicesEnumerator);
					}
					catch (Exception ex)
					{
						raisedException = true;
						Log.WriteException(LogLevel.Warn, ex, 
							"Failed to process Review '{0}' for save subscription processing", new object[]
						{
							database.Name
						});
					}
				}
				Log.Write(LogLevel.Info, "Finished reviewing databases for Subscription processing", new object[0]);
				
				if (raisedException)
				{
					// The exception is thrown inside the using block, so the ReviewSource is still
					// disposed.
					throw new Exception(TS.Translate("One or more exceptions occurred while reprocessing review databases"));
				}
			}
		}
	}
}
