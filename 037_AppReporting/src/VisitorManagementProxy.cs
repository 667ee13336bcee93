/*
 * Exposes visitor management operations as an RPC service by forwarding each call to the current
 * server application's visitor management monitor. Calls that check a reply share one pattern: a
 * null reply becomes a TimeoutException, an unsuccessful reply becomes an Exception with
 * translated text, and otherwise any visit in the reply is returned. The constructor builds a
 * synchronous request manager over the database manager's messaging services only when the licence
 * lacks the visitor managers feature, and Dispose releases it.
 */
using System;
using IXLAVO.Integriti.Common.Licensing;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.DbObjects.Messages;
using IXLAVO.Integriti.SharedTypes.RPCInterfaces;
using IXLAVO.ORM;
using IXLAVO.RPC;
using IXLAVO.Util;

namespace App.Reporting
{
	public sealed class VisitorManagementProxy : IVisitorManagementServices, IRPCInterface, IDisposable
	{
		/// <summary>
		/// Stays null when the licence has the visitor managers feature, because the constructor
		/// returns before creating it; Dispose allows for that.
		/// </summary>
		private readonly SynchronousRequestManager requestManager;

		public VisitorManagementProxy()
		{
			if (ServerApplication.Current.LicenseManager.HasFeature(FeatureType.VisitorManagers))
			{
				return;
			}
			// The explicit cast to BaseDBManager throws InvalidCastException if the current
			// database manager is some other type.
			requestManager = new SynchronousRequestManager(((BaseDBManager)ServerApplication.Current.DbManager).MessagingServices);
		}

		public void Dispose()
		{
			requestManager?.Dispose();
		}

		public VisitorManagerVisit CreateVisit(Guid visitConfigId)
		{
			VisitorManagementVisitReply reply = ServerApplication.Current.VisitorManagementMonitor.ApplyVisitorDefaults(visitConfigId);
			// A null reply is treated as the monitor not answering in time; the success check
			// comes next, so reply.Visit is read only from a successful reply.
			if (reply == null)
			{
				throw new TimeoutException(TS.Translate(StringPool.ReadString(54)));
			}
			if (!((VisitorManagementReply)reply).Success)
			{
				// The pooled prefix and the server's error text are joined before translation, so
				// TS.Translate receives the whole message, not just the prefix.
				throw new Exception(TS.Translate(StringPool.ReadString(238) + ((VisitorManagementReply)reply).ErrorMessage));
			}
			return reply.Visit;
		}

		public VisitorManagerVisit SaveVisit(VisitorManagerVisit visit, User visitor)
		{
			VisitorManagementVisitReply reply = ServerApplication.Current.VisitorManagementMonitor.ProcessVisit(visit, visitor);
			if (reply == null)
			{
				throw new TimeoutException(TS.Translate(StringPool.ReadString(287)));
			}
			if (!((VisitorManagementReply)reply).Success)
			{
				throw new Exception(TS.Translate(StringPool.ReadString(467) + ((VisitorManagementReply)reply).ErrorMessage));
			}
			return reply.Visit;
		}

		public VisitorManagerVisit EditVisit(VisitorManagerVisit visit, User visitor)
		{
			VisitorManagementVisitReply reply = ServerApplication.Current.VisitorManagementMonitor.ProcessVisitRecord(visit, visitor);
			if (reply == null)
			{
				throw new TimeoutException(TS.Translate(StringPool.ReadString(512)));
			}
			if (!((VisitorManagementReply)reply).Success)
			{
				throw new Exception(TS.Translate(StringPool.ReadString(692) + ((VisitorManagementReply)reply).ErrorMessage));
			}
			return reply.Visit;
		}

		public void RemoveVisit(VisitorManagerVisit visit)
		{
			// Removal goes through the monitor's SaveVisit with the visit as given; only success
			// or failure comes back.
			VisitorManagementReply reply = ServerApplication.Current.VisitorManagementMonitor.SaveVisit(visit);
			if (reply == null)
			{
				throw new TimeoutException(TS.Translate(StringPool.ReadString(737)));
			}
			if (!reply.Success)
			{
				throw new Exception(TS.Translate(StringPool.ReadString(921) + reply.ErrorMessage));
			}
		}

		public void CheckIn(Guid visitId, long opId)
		{
			VisitorManagementReply reply = ServerApplication.Current.VisitorManagementMonitor.CheckInVisitor(visitId, opId);
			if (reply == null)
			{
				throw new TimeoutException(TS.Translate(StringPool.ReadString(970)));
			}
			if (!reply.Success)
			{
				throw new Exception(TS.Translate(StringPool.ReadString(1146) + reply.ErrorMessage));
			}
		}

		public void CheckOut(Guid visitId, long opId)
		{
			VisitorManagementReply reply = ServerApplication.Current.VisitorManagementMonitor.CheckOutVisitor(visitId, opId);
			if (reply == null)
			{
				throw new TimeoutException(TS.Translate(StringPool.ReadString(1187)));
			}
			if (!reply.Success)
			{
				throw new Exception(TS.Translate(StringPool.ReadString(1365) + reply.ErrorMessage));
			}
		}

		public void EndVisit(Guid configId, long doorId, VisitorManagementConfiguration.DoorDirection direction, string uniqueId)
		{
			// Packs the four arguments into one end-visit message, since the monitor's EndVisit
			// takes a single object.
			VisitorManagementEndVisit endVisit = new VisitorManagementEndVisit();
			endVisit.ConfigurationId = configId;
			endVisit.DoorId = doorId;
			endVisit.Direction = direction;
			endVisit.UniqueId = uniqueId;
			VisitorManagementReply reply = ServerApplication.Current.VisitorManagementMonitor.EndVisit(endVisit);
			if (reply == null)
			{
				throw new TimeoutException(TS.Translate(StringPool.ReadString(1408)));
			}
			if (!reply.Success)
			{
				throw new Exception(TS.Translate(StringPool.ReadString(1598) + reply.ErrorMessage));
			}
		}

		public void CloseEndVisit(string uniqueId)
		{
			VisitorManagementReply reply = ServerApplication.Current.VisitorManagementMonitor.HandleRequest(uniqueId);
			if (reply == null)
			{
				throw new TimeoutException(TS.Translate(StringPool.ReadString(1641)));
			}
			if (!reply.Success)
			{
				throw new Exception(TS.Translate(StringPool.ReadString(1831) + reply.ErrorMessage));
			}
		}

		/// <summary>
		/// Forwards without any reply check, so no timeout or failure is raised from here.
		/// </summary>
		public void CreateAutoCheckout()
		{
			ServerApplication.Current.VisitorManagementMonitor.CheckOutVisitors();
		}

		public void EndAutoCheckout()
		{
			ServerApplication.Current.VisitorManagementMonitor.CheckInVisitors();
		}

		/// <summary>
		/// Returns the Visitor of whatever the monitor finds for the key and field, without
		/// checking a reply status.
		/// </summary>
		public User GetVisitorByCustomField(string keyIdentifier, string customField)
		{
			return ServerApplication.Current.VisitorManagementMonitor.GetVisitorByCustomField(keyIdentifier, customField).Visitor;
		}

		public void UpdateCard(CredentialBase card)
		{
			ServerApplication.Current.VisitorManagementMonitor.RemoveVisitsForCredential(card);
		}
	}
}
