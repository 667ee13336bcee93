/*
 * Hosts a communication service that connects to a remote tunnel and forwards web traffic, user
 * synchronisation, status and push notifications over it. Start loads or creates the persisted
 * service data and gives it a fresh client secret. TryStart then resets any earlier run and builds
 * a forwarding session plus a manager, and registers each worker with that manager. Changes to the
 * service data are serialised and raised as notifications, so the stored copy follows m_Data.
 * ReleaseResources tears the session and manager down once.
 */
using IXLAVO.Integriti.Common.Communication;
using IXLAVO.Integriti.Common.Licensing;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.DbObjects.Communication;
using IXLAVO.Logging;
using IXLAVO.ORM;
using IXLAVO.Skytunnel.Common;
using IXLAVO.Skytunnel.Common.Messages;
using IXLAVO.Util;
using System;
using System.Collections.Generic;
using System.Security.Cryptography;

namespace Singletons
{
	public class SkycommandshipCommunicationService : CommunicationServiceBase, IHandlerRegistry, IMessageSubscriber, INotifier, IMessageGateway, ICommunicationService, IDisposable
	{
		private SkycommandServiceMonitor m_ServiceMonitor;
		private SkytunnelWebForwarder m_WebForwarder;
		private UserSyncService m_UserSyncService;
		private ForwardingSession m_ForwardingSession;
		private PushNotificationSender m_PushNotificationSender;
		private ForwarderManager m_ForwarderManager;
		private ServiceStatusReporter m_StatusReporter;

		/// <summary>
		/// Shared, serialisable state that the workers receive. Any change to it is re-raised as a
		/// ServiceDataEventArgs notification.
		/// </summary>
		private SkycommandshipServiceData m_Data;
		private bool hasBeenStopped;

		/// <summary>
		/// Casts the base settings on every call. Settings of any other type would throw an
		/// InvalidCastException here.
		/// </summary>
		private SkycommandshipServiceSettings m_DataSettings()
		{
			return (SkycommandshipServiceSettings) settings;
		}

		public override bool IsEnabled => false;

		public event EventHandler<MessageStatusEventArgs> MessageReceived;

		public override FeatureType[] Features => new FeatureType[0];

		/// <summary>
		/// The callback mutates m_Data in place. The whole object is then serialised and raised, so
		/// the persisted copy includes the change.
		/// </summary>
		void IHandlerRegistry.RegisterHandler(Action<App.Mqtt.IUserLinkAudit> settingsFileFunction)
		{
			settingsFileFunction(m_Data);

			RaiseNotification(new ServiceDataEventArgs(m_DataSettings().ID, SerializeHelper.SerializeItem<SkycommandshipServiceData>(m_Data)));
		}

		void IMessageSubscriber.RegisterHandler(Action<App.Mqtt.ISkyConnectionSettings> settingsFileFunction)
		{
			settingsFileFunction(m_Data);

			RaiseNotification(new ServiceDataEventArgs(m_DataSettings().ID, SerializeHelper.SerializeItem<SkycommandshipServiceData>(m_Data)));
		}

		public override void Reset()
		{
			// A state still at its default value means the service was never started, so there is
			// nothing to stop or report.
			if (currentState2 == default(Level2)) return;

			currentState2 = Level2.Off;

			m_ForwarderManager?.Stop();
			RaiseStateChanged(new ServiceStateEventArgs(settings.ID, RunningStates.Terminating, null), true);
		}

		/// <summary>
		/// The settings check runs before the run-mode check, so a settings failure is reported
		/// without the database being queried.
		/// </summary>
		protected override bool IsStartAllowed()
		{
			if (!CheckDatabaseIsPresent())
			{
				RaiseStateChanged(new ServiceStateEventArgs(settings.ID, RunningStates.Failed, "Unable to load database"), true);
				return false;
			}

			if (!CheckInternetIsConnected())
			{
				RaiseStateChanged(new ServiceStateEventArgs(settings.ID, RunningStates.Failed, "No internet connection."), true);
				return false;
			}

			return true;
		}

		public override SystemSecurityWarning GetSecurityWarning()
		{
			return base.GetSecurityWarning();
		}

		/// <summary>
		/// The result depends only on the stored RunMode, not on any network probe. Disabled adds a
		/// high-priority warning; any other mode clears warnings for this handler and type.
		/// </summary>
		private bool CheckInternetIsConnected()
		{
			using (ISession session = context.GetSession())
			{
				CommunicationService communicationService = session.GetObject<CommunicationService>(settings.ID);
				switch (communicationService.RunMode)
				{
					case CommsServiceRunMode.Disabled:
						SystemSecurityWarning warning = new SystemSecurityWarning();
						warning.Priority = WarningPriority.High;
						warning.AffectedCommunicationHandler = communicationService;
						warning.WarningType = WarningType.CommunicationService;
						warning.Text = ResourceStrings.FromMilliseconds(185180);
						WarningCache.Instance.AddOrUpdateWarning(warning);
						return false;
					default:
						SystemSecurityWarning clearedWarning = new SystemSecurityWarning();
						clearedWarning.AffectedCommunicationHandler = communicationService;
						clearedWarning.WarningType = WarningType.CommunicationService;
						WarningCache.Instance.ClearWarnings(clearedWarning);
						return true;
				}
			}
		}

		private bool CheckDatabaseIsPresent()
		{
			int channel = 0;
			// The check passes only when DainChannel parses as an integer. For example, "12"
			// passes, while "" or "abc" fail. The parsed value is not kept.
			if (string.IsNullOrEmpty(m_DataSettings().DainChannel) || !int.TryParse(m_DataSettings().DainChannel, out channel))
			{
				return false;
			}
			return true;
		}

		protected override bool TryStart()
		{
			try
			{
				// Reset stops any manager left from an earlier run before new managers replace the
				// fields.
				Reset();
				currentState2 = Level2.On;

				SetupManagers();
				m_ForwarderManager.Start();

				RaiseStateChanged(new ServiceStateEventArgs(settings.ID, RunningStates.Running, null), true);
				return true;
			}
			catch (Exception ex)
			{
				// Any failure during setup leaves the state at Maximum rather than On, and reports
				// Failed with the exception message.
				currentState2 = Level2.Maximum;
				Log.WriteException(LogLevel.Error, ex, "Failed to setup Skycommandship service");
				RaiseStateChanged(new ServiceStateEventArgs(settings.ID, RunningStates.Failed, ex.Message), true);
				return false;
			}
		}

		private void SetupManagers()
		{
			// The server name is computed once here. The factory below reads the settings and
			// session fields each time it is invoked.
			string serverName = LicenseFormatter.Format(LicenseManager2.Instance.GetSystemInfoBlob());
			var integritiSkyConnectionRequestFunc = new Func<ISkyWebForwardingServiceConnectionRequest>(() => new IntegritiSkyConnectionRequest()
			{
				DestinationAddress = "{93647D41-A791-42B1-8238-4C32EC10B908}",
				ConnectionType = NewConnectionRequest.ConnectionTypes.HttpWebForward,
				IntegritiSkyAccountGuid = m_DataSettings().ID,
				IntegritiSkyAccountName = m_DataSettings().Name,
				ServerName = serverName,
				SkyAccountSecurityPassword = m_DataSettings().SkyAccountSecurityPassword,
				IntegritiId = LicenseManager2.Instance.GetIntegritiId(),
				HasPermission = PermissionChecker.HasPermission(),
				ProtocolVersion = IXLAVO.Skytunnel.Common.SkyUtil.CurrentSkyTunnelProtocolVersion.ToString(ResourceStrings.FromMilliseconds(186181)),
				IsClient = true,
				ClientType = ResourceStrings.FromMilliseconds(288859),
				SkyAccountPublicKey = m_ForwardingSession.SkySerialNumber
			});

			// The session receives the request factory and takes m_Data before the manager is
			// built around it.
			m_ForwardingSession = new ForwardingSession(this, integritiSkyConnectionRequestFunc, IXLAVO.Skytunnel.Client.LogProvider.Instance);
			m_ForwardingSession.SendMessage(m_Data);
			m_ForwarderManager = new ForwarderManager(this, m_ForwardingSession);

			// The status reporter is created before the monitor because the monitor is configured
			// with it. Every worker is registered with the manager, which TryStart starts
			// afterwards.
			m_StatusReporter = new ServiceStatusReporter();
			m_ForwarderManager.Register(m_StatusReporter);

			m_ServiceMonitor = new SkycommandServiceMonitor();
			m_ServiceMonitor.Configure(m_DataSettings(), m_Data, context, m_StatusReporter);
			m_ForwarderManager.Register(m_ServiceMonitor);

			m_WebForwarder = new SkytunnelWebForwarder(context, CreateWebForwarderSettings());
			m_WebForwarder.SetClientProvider(m_ForwardingSession);
			m_ForwarderManager.Register(m_WebForwarder);

			m_UserSyncService = new UserSyncService(m_ForwardingSession, this, context, m_DataSettings());
			m_UserSyncService.SetSyncTarget(m_Data);
			m_ForwarderManager.Register(m_UserSyncService);

			m_PushNotificationSender = new PushNotificationSender(m_ForwardingSession, m_DataSettings());
			// Status changes from the sender are relayed through MessageReceived. ReleaseResources
			// removes this subscription.
			m_PushNotificationSender.OnMessageStatusChanged += OnMessageStatusChanged;
			m_ForwarderManager.Register(m_PushNotificationSender);
		}

		private SkytunnelWebRequestForwarderSettings CreateWebForwarderSettings()
		{
			// The same PortNumber is used for both HTTP and HTTPS targets. UseHttps picks which
			// one applies.
			var options = new SkytunnelWebRequestForwarderSettings()
			{
				ID = m_DataSettings().ID,
				TargetDomainName = m_DataSettings().HostURL,
				TargetHttpPort = m_DataSettings().PortNumber,
				TargetHttpsPort = m_DataSettings().PortNumber,
				UseHttps = m_DataSettings().UseHttps,
				TargetServicePath = m_DataSettings().ApplicationPath,
				SkipCertificateCheck = m_DataSettings().SkipCertificateCheck,
				Name = m_DataSettings().Name,
				ExtraHttpHeaders = new List<App.Mqtt.HttpHeaderEntry>()
				{
					new App.Mqtt.HttpHeaderEntry()
					{
						// The extra header carries the secret that Start generated, so forwarded
						// requests present the value held in m_Data.
						Name = ResourceStrings.FromMilliseconds(185451),
						RawValue = m_Data.ClientAgentSecret
					}
				}
			};

			return options;
		}

		private void OnMessageStatusChanged(MessageStatusEventArgs e)
		{
			MessageReceived?.Invoke(this, e);
		}

		public override void Start(CommunicationServiceSettings communicationServiceSettings, DatabaseManager databaseManager)
		{
			base.Start(communicationServiceSettings, databaseManager);

			using (ISession session = context.GetSession())
			{
				CommunicationService communicationService = session.GetObject<CommunicationService>(m_DataSettings().ID);
				// Missing or empty stored data yields a fresh object. Data that fails to
				// deserialise also falls back to a fresh object and logs a warning instead of
				// failing Start.
				if (string.IsNullOrEmpty(communicationService.Status?.ServiceData))
				{
					m_Data = new SkycommandshipServiceData();
				}
				else
				{
					try
					{
						m_Data = SerializeHelper.DeserializeItem<SkycommandshipServiceData>(communicationService.Status?.ServiceData);
					}
					catch (Exception ex)
					{
						m_Data = new SkycommandshipServiceData();
						Log.WriteException(LogLevel.Warning, ex, string.Format(ResourceStrings.FromMilliseconds(185488), ResourceStrings.FromMilliseconds(185662), m_DataSettings().Name, m_DataSettings().ID));
					}
				}

				// A new 32-byte random secret is made on every Start, replacing any stored value.
				// Base64 turns the 32 bytes into a 44-character string.
				using (var random = new RNGCryptoServiceProvider())
				{
					byte[] tokenBytes = new byte[32];
					random.GetBytes(tokenBytes);
					m_Data.ClientAgentSecret = Convert.ToBase64String(tokenBytes);
				}

				// Raising the data here persists the new secret along with the loaded state.
				RaiseNotification(new ServiceDataEventArgs(m_DataSettings().ID, SerializeHelper.SerializeItem<SkycommandshipServiceData>(m_Data)));
			}
		}

		void INotifier.Initialize()
		{
			// Moves the service into a Warning state with a fixed message. Release below returns
			// it to Running.
			RaiseStateChanged(new ServiceStateEventArgs(settings.ID, RunningStates.Warning, ResourceStrings.FromMilliseconds(185713)), true);
		}

		void INotifier.Release()
		{
			// Release reports Running with the manager's summary. It depends on TryStart having
			// created m_ForwarderManager.
			RaiseStateChanged(new ServiceStateEventArgs(settings.ID, RunningStates.Running, m_ForwarderManager.StatusSummary), true);
		}

		public void SendMessage(CommunicationMessage message)
		{
			// Only push notification messages are queued for sending. Any other message type is
			// logged at Critical level and dropped.
			var pushNotificationMessage = message as PushNotificationMessage;
			if (pushNotificationMessage == null)
			{
				Log.Write(LogLevel.Critical, $"Unhandled {nameof(SendMessage)} event type {message.MessageType}");
				return;
			}

			m_PushNotificationSender.Enqueue(pushNotificationMessage);
		}

		public CommonMessageServiceSettings GetSettings()
		{
			return m_DataSettings().PushNotificationSenderSettings;
		}

		protected override void ReleaseResources(bool isStillIntended)
		{
			// The flag makes teardown run only once, even when disposal and finalisation both call
			// in.
			if (hasBeenStopped) return;

			if (isStillIntended)
			{
				// Unsubscribing before the manager is disposed stops status events from reaching
				// MessageReceived during teardown.
				if (m_PushNotificationSender != null)
				{
					m_PushNotificationSender.OnMessageStatusChanged -= OnMessageStatusChanged;
				}

				if (m_ForwarderManager != null)
				{
					m_ForwarderManager.Dispose();
				}

				if (m_ForwardingSession != null)
				{
					m_ForwardingSession.Dispose();
				}
			}

			hasBeenStopped = true;
			base.ReleaseResources(isStillIntended);
		}
	}
}
