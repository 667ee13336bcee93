/*
 * Wraps one challenge response for a client widget, together with the host name, client ID and
 * user passed to the base context. When a newer context arrives, UpdateFromContext fills in the
 * User, Door and Controller references. PartialUpdate runs it first and then swaps in a copy of
 * the challenge that carries the incoming ID and definition ID. Equality and hashing use only the
 * challenge ID. The Extract methods hand the challenge, its door and user, and its timestamps to
 * callers.
 */
using App.Schematics;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.DbObjects.Contexts;
using IXLAVO.ORM;
using IXLAVO.Util;
using IXLAVO.Util.Translation;
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace IXLAVO.Integriti.Client.UI.Modules.Widgets.Contexts
{
	public class ChallengeWidgetContext : WidgetContextBase
	{
		/// <summary>
		/// The base context receives the response's User, while the whole response is kept as
		/// Challenge.
		/// </summary>
		public ChallengeWidgetContext(string hostName, Guid clientId, ChallengeResponse response ) : base(hostName, clientId, response.User)
		{
			Challenge = response;
		}

		public ChallengeResponse Challenge { get; set; }

		/// <summary>
		/// Lists five read-only-looking display descriptors for binding: the challenge plus four
		/// members inherited from the base context.
		/// </summary>
		public static List<PropertyDescriptor> GetPropertyDescriptors()
		{
			var descriptors = new List<PropertyDescriptor>();

			descriptors.Add(new DynamicPropertyDescriptor(nameof(Challenge), typeof(ChallengeResponse),
			 new Attribute[] { new IRDisplayNameAttribute("Challenge") }, false)
			);
			descriptors.Add(new DynamicPropertyDescriptor(nameof(User), typeof(User),
			 new Attribute[] { new IRDisplayNameAttribute("User") }, false)
			);

			descriptors.Add(new DynamicPropertyDescriptor(nameof(HostName), typeof(string),
			 new Attribute[] { new IRDisplayNameAttribute("Host Name") }, false)
			);

			descriptors.Add(new DynamicPropertyDescriptor(nameof(LocalDateTime), typeof(DateTimeOffset),
			 new Attribute[] { new IRDisplayNameAttribute("Local Date Time") }, false)
			);

			descriptors.Add(new DynamicPropertyDescriptor(nameof(UtcDateTime), typeof(DateTimeOffset),
			 new Attribute[] { new IRDisplayNameAttribute("Utc Date Time") }, false)
			);

			return descriptors;
		}

		/// <summary>
		/// Nothing changes unless the source is a challenge context with a challenge.
		/// </summary>
		public override void PartialUpdate(WidgetContextBase src)
		{
			var other = (src as ChallengeWidgetContext)?.Challenge;
			if(other is null)
			{
				return;
			}

			// References are resolved before the clone is made, so the clone carries them along
			// with the two identifiers copied below.
			UpdateFromContext(src); 

			Challenge = (ChallengeResponse)(Challenge as DBObject).Clone();
			Challenge.ID = other.ID;
			Challenge.ChallengeDefinitionID = other.ChallengeDefinitionID;

			return;
		}

		/// <summary>
		/// Only this context's status is checked; the incoming response's status is ignored.
		/// </summary>
		public override bool IsPartialMatch(ChallengeResponse response)
		{
			if (Challenge.DoorID == response.DoorID && Challenge.Status == ChallengeResponse.ChallengeStatus.Unanswered)
				return true;

			return false;
		}

		/// <summary>
		/// For each of User, Door and Controller, an object already on the source wins, and a
		/// positive ID triggers a lookup. If the source has neither, the current value is kept. For
		/// example, a null User with UserID 0 leaves Challenge.User as it was.
		/// </summary>
		public override void UpdateFromContext(WidgetContextBase baseItem)
		{
			var challengeContext = (baseItem as ChallengeWidgetContext)?.Challenge;
			if (challengeContext is null)
				return;

			// UserID is either null (omitted for privacy) or an existing user
			if (challengeContext.User != null)
			{
				Challenge.User = challengeContext.User;
			}
			else if (challengeContext.UserID > 0) // otherwise if it's the default of 0, omitted for privacy and don't use for searching
			{
				// Loads a short copy by ID when the update carries only the ID, and saves a found
				// user through RemotePersistenceContext.
				Challenge.User = ClientContext.ClientSession.DataServices.GetObjectById<User>(challengeContext.UserID);
				if (Challenge.User != null)
					Singletons.RemotePersistenceContext.ResolveReferences(new Singletons.RemotePersistenceContext(ClientContext.ClientSession.Services.DefaultPersistenceContext), Challenge.User, false);
			}
			if (challengeContext.Door != null)
			{
				Challenge.Door = challengeContext.Door;
			}
			else if (challengeContext.DoorID > 0) // otherwise if it's the default of 0, omitted for privacy and don't use for searching
			{
				Challenge.Door = ClientContext.ClientSession.DataServices.GetObjectById<Door>(challengeContext.DoorID);
			}

			if (challengeContext.Controller != null)
			{
				Challenge.Controller = challengeContext.Controller;
			}
			else if (challengeContext.ControllerID > 0)
			{
				Challenge.Controller = ClientContext.ClientSession.DataServices.GetObjectById<Controller>(challengeContext.ControllerID);
			}
		}

		/// <summary>
		/// Two contexts wrapping challenges with the same ID are equal even if their other fields
		/// differ, which matches GetHashCode.
		/// </summary>
		public override bool Equals(object obj)
		{
			ChallengeWidgetContext other = obj as ChallengeWidgetContext;

			if (other is null)
				return false;
			return Challenge.ID.Equals(other.Challenge.ID);
		}

		public override int GetHashCode()
		{
			return Challenge.ID.GetHashCode();
		}

		public override List<AbstractIntegritiObject> ExtractAssociatedEntities()
		{
			if (Challenge is null)
			{
				return new List<AbstractIntegritiObject>();
			}

			// The entries are not filtered, so an unresolved Door or User appears in the list as
			// null.
			return new List<AbstractIntegritiObject>()
			{
				Challenge.Door,
				Challenge.User,
			};
		}

		public override List<DBObject> ExtractAssociatedItems()
		{
			if (Challenge is null)
			{
				return new List<DBObject>();
			}

			return new List<DBObject>()
			{
				Challenge,
			};
		}

		public override DateTimeOffset ExtractCCTVPlaybackTime(bool lastModified)
		{
			if (Challenge is null)
				return base.ExtractCCTVPlaybackTime(lastModified);

			// When lastModified is true, the actioned time is used; otherwise the requested time.
			return lastModified ? Challenge.DateTimeActioned : Challenge.DateTimeRequested;
		}
	}
}
