/*
 * Wraps three server-side contexts that relay server activity to subscribers through events: a
 * credential import, database object change notifications and an intercom queue. The import
 * context prepares an importer on the caller's thread, runs the file import on a background thread
 * and forwards its progress. The two monitors subscribe to the database manager's message stream,
 * filter each incoming message and raise their own events. The intercom monitor also buffers queue
 * changes until a caller drains them. Each class must be disposed to detach its message or
 * progress handlers.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using IXLAVO.ORM;
using IXLAVO.Util;
using IXLAVO.Integriti.Common.ImportExport;
using IXLAVO.Integriti.SharedTypes.RPCInterfaces;

namespace App.Reporting{
	
	/// <summary>
	/// Allows one import at a time per instance; the settings, data and importer fields below are
	/// shared between ImportData on the caller's thread and RunImport on the worker thread.
	/// </summary>
	internal sealed class DataImportContext: IXLAVO.Integriti.SharedTypes.RPCInterfaces.IDataImportContext{
		/// <summary>
		/// Volatile so the worker thread's reset in RunImport is seen by later ImportData calls on
		/// other threads without locking.
		/// </summary>
		private 				volatile bool importInProgress;
		// <summary>
		//  Occurs when [import progress].
		// </summary>
		private EventHandler<ProgressEventArgs> importProgress;
		/// <summary>
		/// Lock-free add: combine onto a snapshot and retry the compare-exchange until no other
		/// thread has replaced the delegate in between, so concurrent subscriptions are never lost.
		/// </summary>
		public event EventHandler<ProgressEventArgs> ImportProgress {
			add {
				EventHandler<ProgressEventArgs> temp, prev;
				do {
					prev = importProgress;
					temp = (EventHandler<ProgressEventArgs>)Delegate.Combine(prev, value);
				} while (Interlocked.CompareExchange(ref importProgress, temp, prev) != prev);
			}
			// Same compare-exchange retry loop as add, using Delegate.Remove.
			remove {
				EventHandler<ProgressEventArgs> temp, prev;
				do {
					prev = importProgress;
					temp = (EventHandler<ProgressEventArgs>)Delegate.Remove(prev, value);
				} while (Interlocked.CompareExchange(ref importProgress, temp, prev) != prev);
			}
		}

		/// <summary>
		/// The import thread
		/// </summary>
		private 				System.Threading.Thread importThread;

		/// <summary>
		/// Imports the data.
		/// </summary>
		/// <param name="importSettingsXML">The import settings XML.</param>
		/// <param name="importData">The import data.</param>
		/// <param name="bEncrypted">if set to <c>true</c> [b encrypted].</param>
		/// <exception cref="System.InvalidOperationException">Import already in progress</exception>
		public 					void ImportData(string importSettingsXML, byte[] importData, bool bEncrypted)
		{
			if (importInProgress)
			{
				throw new InvalidOperationException(IXLAVO.Util.TS.Translate("Import already in progress"));
			}
			
			// Set before preparing so a second call during the synchronous setup below is
			// rejected; it is cleared by RunImport, or below if an exception is thrown before the
			// thread starts.
			importInProgress = true;
			try
			{
			// Reports an initial 2 of 100 before any parsing, so subscribers see Started even if
			// deserialisation then throws.
			RaiseImportProgress(new ProgressEventArgs(ProgressEventArgs.ProgressStatus.Started, 2, 100, IXLAVO.Util.TS.Translate("Initialising XML data")));
			importSettings = SerializeHelper.DeserializeItem<ImportSettings>(importSettingsXML);
			dataToImport = importData;
			isEncrypted = bEncrypted;
			// The importer runs under the current operator's identity and permissions taken from
			// the ambient operator context, so ImportData must be called on a thread where that
			// context is set.
			importer = Singletons.CredentialImporterBase.Create(new Singletons.OperatorSessionProvider((IXLAVO.ORM.ISessionProvider)(ServerApplication.Current.DbManager), OperatorContext2.OperatorContext.CurrentOperator, OperatorContext2.OperatorContext.Permissions), ServerApplication.Current.DbManager, importSettings);
			// Hooked before Import and ImportFile run, so the importer's own progress reaches this
			// context's subscribers from the start.
			importer.Progress += new System.EventHandler<ProgressEventArgs>(OnImporterProgress);
			// Runs synchronously on the caller's thread; only ImportFile below moves to the worker
			// thread, so failures here reach the caller through the catch block.
			importer.Import(importSettings);
			importThread = new System.Threading.Thread(new System.Threading.ThreadStart(RunImport));
			// Background thread, so a running import does not keep the process alive at shutdown.
			importThread.IsBackground = true;
			importThread.Start();
			}
			catch
			{
				// Clears the flag only when the worker never started; once it has, RunImport owns
				// the reset.
				importInProgress = false;
				throw;
			}

		}

		/// <summary>
		/// Relays importer progress with this context, not the importer, as sender; the local copy
		/// keeps a concurrent unsubscribe from nulling the field between the check and the call.
		/// </summary>
		private void OnImporterProgress(object sender, ProgressEventArgs e)
		{
			var handler = importProgress;
			if( handler != null )
				handler(this, e);
		}

		/// <summary>
		/// Aborts this instance.
		/// </summary>
		public 					void Abort()
		{
			// Does nothing if ImportData never got as far as creating the importer.
			if( importer != null )
				importer.Cancel();
		}

		public 					IXLAVO.Integriti.SharedTypes.RPCInterfaces.ImportOperationSummary GetImportSummary()
		{
			throw new NotSupportedException();
		}

		private 				void RaiseImportProgress(IXLAVO.Util.ProgressEventArgs e)
		{
			var handler = importProgress;
			if(handler != null)
			{
				handler(this, e);
			}
		}

		/// <summary>
		/// Worker thread body, which reports exactly one of three terminal statuses (Completed,
		/// Aborted or Exception), each as 1 of 1.
		/// </summary>
		private 				void RunImport()
		{
			try
			{
				importer.ImportFile(dataToImport, isEncrypted);
				RaiseImportProgress(new ProgressEventArgs(ProgressEventArgs.ProgressStatus.Completed, 1, 1, IXLAVO.Util.TS.Translate("Import complete")));
			}
			catch(OperationCanceledException)
			{
				// Complete is called only on the cancel and failure paths, before the status is
				// raised.
				importer.Complete();
				RaiseImportProgress(new ProgressEventArgs(ProgressEventArgs.ProgressStatus.Aborted, 1, 1, IXLAVO.Util.TS.Translate("Import aborted")));
			}
			catch(Exception exception)
			{
				importer.Complete();
				// The exception is handed to subscribers and not rethrown, so a failed import
				// never ends the worker thread with an unhandled exception.
				RaiseImportProgress(new ProgressEventArgs(ProgressEventArgs.ProgressStatus.Exception, 1, 1, IXLAVO.Util.TS.Translate("Import aborted due to exception") 
				              , exception));
			}
			finally
			{
				// Always releases the in-progress flag, whichever way the import ended, so a new
				// ImportData call is accepted.
				importInProgress = false;
			}
		}

		// <summary>
		/// Dispose of the object
		/// </summary>
		public void Dispose()
		{
			// Cancels any running import first, then detaches from the importer.
			this.Abort();

			if (importer != null)
			{
				// A new delegate for the same target and method compares equal, so this removes
				// the handler added in ImportData.
				importer.Progress -= new System.EventHandler<ProgressEventArgs>(this.OnImporterProgress);
			}
		}
		/// <summary>
		/// The import settings for this import
		/// </summary>
		private 				IXLAVO.Integriti.Common.ImportExport.ImportSettings importSettings;

		/// <summary>
		/// The data to be imported
		/// </summary>
		private 				byte[] dataToImport;

		/// <summary>
		/// Whether the data to be imported is encrypted
		/// </summary>
		private 				bool isEncrypted;

		/// <summary>
		/// The importer which the above settings will be used to import
		/// </summary>
		private 				Singletons.CredentialImporterBase importer;
	}
}
namespace App.Reporting{
	/// <summary>
	/// Raises change events for one configured database object type, optionally limited to given
	/// IDs and extended to related alerts.
	/// </summary>
	public sealed class ObjectChangeMonitor: IXLAVO.Integriti.SharedTypes.RPCInterfaces.IDBObjectChangedContext{
		private EventHandler<IXLAVO.Util.EventArgs<Type>> objectChanged;
		public event EventHandler<IXLAVO.Util.EventArgs<Type>> ObjectChanged {
			add {
				EventHandler<IXLAVO.Util.EventArgs<Type>> temp, prev;
				do {
					prev = objectChanged;
					temp = (EventHandler<IXLAVO.Util.EventArgs<Type>>)Delegate.Combine(prev, value);
				} while (Interlocked.CompareExchange(ref objectChanged, temp, prev) != prev);
			}
			remove {
				EventHandler<IXLAVO.Util.EventArgs<Type>> temp, prev;
				do {
					prev = objectChanged;
					temp = (EventHandler<IXLAVO.Util.EventArgs<Type>>)Delegate.Remove(prev, value);
				} while (Interlocked.CompareExchange(ref objectChanged, temp, prev) != prev);
			}
		}

		private EventHandler<IXLAVO.Util.EventArgs<IXLAVO.ORM.TypedIdentifier>> specificObjectChanged;
		public event EventHandler<IXLAVO.Util.EventArgs<IXLAVO.ORM.TypedIdentifier>> SpecificObjectChanged {
			add {
				EventHandler<IXLAVO.Util.EventArgs<IXLAVO.ORM.TypedIdentifier>> temp, prev;
				do {
					prev = specificObjectChanged;
					temp = (EventHandler<IXLAVO.Util.EventArgs<IXLAVO.ORM.TypedIdentifier>>)Delegate.Combine(prev, value);
				} while (Interlocked.CompareExchange(ref specificObjectChanged, temp, prev) != prev);
			}
			remove {
				EventHandler<IXLAVO.Util.EventArgs<IXLAVO.ORM.TypedIdentifier>> temp, prev;
				do {
					prev = specificObjectChanged;
					temp = (EventHandler<IXLAVO.Util.EventArgs<IXLAVO.ORM.TypedIdentifier>>)Delegate.Remove(prev, value);
				} while (Interlocked.CompareExchange(ref specificObjectChanged, temp, prev) != prev);
			}
		}

		/// <summary>
		/// Stays null until ConfigureContext succeeds; OnMessageReceived ignores every message
		/// until then.
		/// </summary>
		public 					Type MonitoringType{ get;  private set; }
		public 					List<object> IdFilter{ get;  private set; }
		public 					AdditionalMonitorTypes AdditionalTypes{ get;  private set; }

		/// <summary>
		/// Guards against subscribing to the message stream twice when ConfigureContext is called
		/// more than once.
		/// </summary>
		private 				bool isSubscribed;

		/// <summary>
		/// Configures this object changed context
		/// </summary>
		/// <param name="type">The type to monitor must be a database object</param>
		/// <param name="idFilter">The IDs to filter to</param>
		/// <exception cref="System.InvalidOperationException"></exception>
		public 					void ConfigureContext(System.Type type, List<object> idFilter)
		{
			// A null type also fails this check, because IsAssignableFrom returns false for null.
			if (!typeof (IXLAVO.ORM.DBObject).IsAssignableFrom(type))
			{
				throw new InvalidOperationException(String.Format(IXLAVO.Util.TS.Translate("Specified type:{0} is not a database object type"), type));
			}

			MonitoringType = type;

			IdFilter = idFilter;

			// An empty filter list is treated like null and means every ID passes; for example,
			// new List<object>() matches all identities.
			if (IdFilter != null)
			{
				if (IdFilter.Count == 0)
				{
					IdFilter = null;
				}
			}

			// Reconfiguring only replaces the type and filter; the one existing subscription reads
			// them on each message.
			if(!isSubscribed)
			{
				ServerApplication.Current.DbManager.MessagingServices.MessageReceived += new System.EventHandler<IXLAVO.ORM.MessageReceivedEventArgs>(OnMessageReceived);
			}
			isSubscribed = true;
		}

		/// <summary>
		/// Flags are read on each incoming message, so they take effect for the next message
		/// without reconfiguring.
		/// </summary>
		public 					void MonitorAdditionalTypes(AdditionalMonitorTypes types)
		{
			AdditionalTypes = types;
		}

		private 				void OnMessageReceived(object sender, MessageReceivedEventArgs e)
		{
			if (MonitoringType == null)
			{
				return;
			}
			
			var changedMessage = e.Message as DataChangedMessage;
			
			if (changedMessage != null)
			{
				HandleDataChanged(changedMessage);
			}
			else
			{
				var alertMessage = e.Message as IXLAVO.Integriti.DbObjects.Messages.AlertUpdatedMessage;
				if (alertMessage != null)
				{
					// Only alerts whose change type includes Raised are forwarded; other alert
					// updates are dropped.
					if (alertMessage.ChangeType.HasFlag(IXLAVO.Integriti.DbObjects.Messages.AlertUpdateChangeType.Raised))
					{
						HandleAlertUpdated(alertMessage);
					}
				}
			}
		}

		private 				void HandleDataChanged(DataChangedMessage message)
		{
			// Subclasses match too: monitoring a base type reports changes to any derived entity
			// type.
			if (MonitoringType.IsAssignableFrom(message.EntityType))
			{
				message.Identities.ForEach(id=>
					{
						if (IdFilter == null || IdFilter.Contains(id))
						{
							RaiseObjectChanged(message.EntityType, id);
						}
					});
			}

			// Second, independent path: a change to a system warning is reported when the warning
			// concerns an entity of the monitored type, even though the warning type itself is not
			// monitored.
			if (typeof(IXLAVO.Integriti.DbObjects.Entity).IsAssignableFrom(MonitoringType))
			{
				if (AdditionalTypes.HasFlag(AdditionalMonitorTypes.Alerts))
				{
					if (typeof (IXLAVO.Integriti.DbObjects.SystemWarning).IsAssignableFrom(message.EntityType))
					{
						message.Identities.ForEach(id=>
							{
									long entityId = 0;
									
									// For inserts the message identity is used directly as the
									// entity ID, so it must be a boxed long or the cast throws;
									// for other changes the warning is loaded to find its affected
									// entity.
									if (message.ChangeType == IXLAVO.ORM.ChangeType.Inserted)
									{
										entityId = (long) id;
									}
									else
									{
										using (IXLAVO.ORM.ISession session = ServerApplication.Current.GetDatabaseSession())
										{
											var warning = session.GetObject<IXLAVO.Integriti.DbObjects.SystemWarning>(id);
											if (warning != null)
											{
												if (warning.AffectedEntity != null)
												{
													entityId = warning.AffectedEntity.ID;
												}
											}
										}
									}

									// Maps the entity ID to its entity type so it can be compared
									// with the monitored type.
									var monitoredType = IXLAVO.Integriti.DbObjects.EntityManager.GetEntityInfo(IXLAVO.Integriti.DbObjects.NaturalKey.GetEntityType(entityId)).Type;

									if (MonitoringType.IsAssignableFrom(monitoredType))
									{
										// Raised with the warning's type and ID, not the affected
										// entity's.
										RaiseObjectChanged(message.EntityType, id);
									}
							});
					}
				}
			}
		}

		/// <summary>
		/// Raises one event per affected entity of the monitored type, so an alert touching three
		/// matching entities raises three identical events.
		/// </summary>
		private 				void HandleAlertUpdated(IXLAVO.Integriti.DbObjects.Messages.AlertUpdatedMessage message)
		{
			if (AdditionalTypes.HasFlag(AdditionalMonitorTypes.AlertRaised))
			{
				if (typeof(IXLAVO.Integriti.DbObjects.Entity).IsAssignableFrom(MonitoringType))
				{
					foreach (var entityId in message.AffectedEntityIDs)
					{
						if (MonitoringType.IsAssignableFrom(entityId.Type))
						{
							// No single alert ID is carried here, so a fixed 0 is sent as the
							// identifier.
							RaiseObjectChanged(typeof (IXLAVO.Integriti.DbObjects.Alert.Alert), 0);
						}
					}
				}
			}
		}

		/// <summary>
		/// Both events fire for every match with a null sender; the second carries the type
		/// together with the ID.
		/// </summary>
		private 				void RaiseObjectChanged(Type type, object id)
		{
			objectChanged?.Invoke(null, new IXLAVO.Util.EventArgs<Type>(type));
			specificObjectChanged?.Invoke(null, new IXLAVO.Util.EventArgs<IXLAVO.ORM.TypedIdentifier>(new IXLAVO.ORM.TypedIdentifier(type, id)));
		}

		/// <summary>
		/// Detaches only if ConfigureContext ever subscribed.
		/// </summary>
		public 					void Dispose()
		{
			if (isSubscribed)
			{
				ServerApplication.Current.DbManager.MessagingServices.MessageReceived -= new System.EventHandler<IXLAVO.ORM.MessageReceivedEventArgs>(OnMessageReceived);
			}
		}
	}
}
namespace App.Reporting{
	/// <summary>
	/// Tracks one intercom device's call queue and state, buffering queue changes until a caller
	/// collects them.
	/// </summary>
	public sealed class IntercomQueueMonitor: IXLAVO.Integriti.SharedTypes.RPCInterfaces.IIntercomSystemQuery{
		private 				Guid deviceId;
		private EventHandler queueChanged;
		private EventHandler deviceStateChanged;

		/// <summary>
		/// Subscribes on construction, so every instance must be disposed to release the handler
		/// held by the messaging service.
		/// </summary>
		public IntercomQueueMonitor()
		{
			ServerApplication.Current.DbManager.MessagingServices.MessageReceived += new System.EventHandler<IXLAVO.ORM.MessageReceivedEventArgs>(OnMessageReceived);
		}

		public event EventHandler QueueChanged {
			add {
				EventHandler temp, prev;
				do {
					prev = queueChanged;
					temp = (EventHandler)Delegate.Combine(prev, value);
				} while (Interlocked.CompareExchange(ref queueChanged, temp, prev) != prev);
			}
			remove {
				EventHandler temp, prev;
				do {
					prev = queueChanged;
					temp = (EventHandler)Delegate.Remove(prev, value);
				} while (Interlocked.CompareExchange(ref queueChanged, temp, prev) != prev);
			}
		}

		private 				void OnQueueChanged()
		{
			// Carries no data; listeners call GetQueueChanges to fetch what changed.
			queueChanged?.Invoke(null, null);
		}

		public event EventHandler DeviceStateChanged {
			add {
				EventHandler temp, prev;
				do {
					prev = deviceStateChanged;
					temp = (EventHandler)Delegate.Combine(prev, value);
				} while (Interlocked.CompareExchange(ref deviceStateChanged, temp, prev) != prev);
			}
			remove {
				EventHandler temp, prev;
				do {
					prev = deviceStateChanged;
					temp = (EventHandler)Delegate.Remove(prev, value);
				} while (Interlocked.CompareExchange(ref deviceStateChanged, temp, prev) != prev);
			}
		}

		private 				void OnDeviceStateChanged()
		{
			deviceStateChanged?.Invoke(null, null);
		}

		/// <summary>
		/// Sets the device filter first, then asks for the queue by broadcast, so the reply is
		/// matched by OnMessageReceived.
		/// </summary>
		public 					void InitialiseIntercomSystem(Guid id)
		{
			deviceId = id;
			var req = new IXLAVO.Integriti.DbObjects.Messages.IntercomQueueRequestMsg();
			req.DeviceId = id;
			ServerApplication.Current.DbManager.MessagingServices.BroadcastMessage(req);
		}

		private 				void OnMessageReceived(object sender, MessageReceivedEventArgs e)
		{
			var msg = e.Message as IXLAVO.Integriti.DbObjects.Messages.IntercomQueueChangedMsg;
			if (msg != null)
			{
				// Queue messages for other devices fall through to the data-change check below,
				// while messages for this device return here.
				if (msg.DeviceId == deviceId)
				{
					var changes = IXLAVO.Util.SerializeHelper.DeserializeItem<List<IXLAVO.Integriti.SharedTypes.IntercomQueueData>>(msg.QueueChangesSerialized);
					if (changes != null)
					{
						if (changes.Count > 0)
						{
							lock (queueLock)
							{
								foreach (var queueItem in changes)
								{
									// Keyed by element ID, so a later change to the same element
									// replaces the earlier one until the buffer is drained.
									queueChanges[queueItem.ElementId] = queueItem;
								}

								// Raised while the lock is held; a handler on this thread may
								// still call GetQueueChanges because the lock is re-entrant, but
								// other threads wait until the handlers return.
								OnQueueChanged();
							}
						}
					}
					return;
				}
			}
			
			var dbMsg = e.Message as IXLAVO.ORM.DataChangedMessage;

			if (dbMsg != null)
			{
				// Any change to this device's state record raises DeviceStateChanged, whatever the
				// change type.
				if (typeof(IXLAVO.Integriti.DbObjects.IntegratedDeviceState).IsAssignableFrom(dbMsg.EntityType))
				{
					if (dbMsg.Identities.Contains(deviceId))
					{
						OnDeviceStateChanged();
					}
				}
			}
		}
		
		/// <summary>
		/// Buffer of the latest pending change per queue element, guarded by queueLock.
		/// </summary>
		private 				Dictionary<object, IXLAVO.Integriti.SharedTypes.IntercomQueueData> queueChanges = new Dictionary<object, IXLAVO.Integriti.SharedTypes.IntercomQueueData>();
		
		private 				object queueLock = new object();

		public 					void Dispose()
		{
			ServerApplication.Current.DbManager.MessagingServices.MessageReceived -= new System.EventHandler<IXLAVO.ORM.MessageReceivedEventArgs>(OnMessageReceived);
		}

		/// <summary>
		/// Returns and clears the buffer in one locked step, so each change is handed out once; a
		/// second call with no new messages returns an empty list.
		/// </summary>
		public 					List<IXLAVO.Integriti.SharedTypes.IntercomQueueData> GetQueueChanges()
		{
			lock(queueLock)
			{
				var returnValue = new List<IXLAVO.Integriti.SharedTypes.IntercomQueueData>();
				returnValue.AddRange(queueChanges.Values);
				queueChanges.Clear();
				return returnValue;
			}
		}
	}
}
