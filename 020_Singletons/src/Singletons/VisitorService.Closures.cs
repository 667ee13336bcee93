/*
 * Small holder classes for VisitorService, each carrying values such as a card, configuration,
 * session, user list, visit, user, default properties or editor types for code elsewhere in the
 * class to use. Most only store fields. A few also act on what they hold: they check a visit
 * against a review, save a visit through the held session, test a visit's time against a cutoff,
 * or compare a property against the default properties.
 */
using IXLAVO.Integriti.DbObjects;
using IXLAVO.ORM;
using System;
using System.Collections.Generic;
using System.Reflection;

namespace Singletons
{
	public partial class VisitorService
	{
		/// <summary>
		/// Keeps a card, its id and a ReviewClosure together, so one instance reaches the review
		/// context alongside the card.
		/// </summary>
		private sealed class CardReviewState
		{
			public IXLAVO.Integriti.DbObjects.Card Card;

			public VisitorService.ReviewClosure ReviewContext;

			public System.Guid CardId;
		}

		private sealed partial class ReviewClosure
		{
			/// <summary>
			/// Returns the notifier's IsTransitionAllowed verdict for a value derived from the
			/// visit's card and one derived from Review; EntryState must be assigned first, since
			/// its Notifier is read directly.
			/// </summary>
			internal bool MatchesReview(IXLAVO.Integriti.DbObjects.VisitorManagerVisit visit)
			{
				return this.EntryState.Notifier.IsTransitionAllowed(CardIdConverter.cb0e0a2ef5edde80d05008e5d2bce0aad(VisitCardReader.cb0e0a2ef5edde80d05008e5d2bce0aad(visit)), ReviewReader.cb0e0a2ef5edde80d05008e5d2bce0aad(this.Review));
			}
		}

		private sealed class ConfigEntry
		{
			public IXLAVO.Integriti.DbObjects.VisitorManagementConfiguration Configuration;
		}

		private sealed class QueryContext
		{
			public IXLAVO.ORM.ISession Session;

			/// <summary>
			/// Session must be set before this runs; the visit is handed to VisitorRepository
			/// together with it.
			/// </summary>
			internal void PersistVisit(IXLAVO.Integriti.DbObjects.VisitorManagerVisit visit)
			{
				VisitorRepository.cb0e0a2ef5edde80d05008e5d2bce0aad(this.Session, visit);
			}
		}

		private sealed class UserListContext
		{
			public System.Collections.Generic.IEnumerable<IXLAVO.Integriti.DbObjects.User> Users;
		}

		private sealed class DefaultContext
		{
		}

		private sealed class VisitClosure
		{
			public IXLAVO.Integriti.DbObjects.VisitorManagerVisit Visit;
		}

		/// <summary>
		/// Only Since is read here; User is stored for other callers.
		/// </summary>
		private sealed class ActiveVisitFilter
		{
			public IXLAVO.Integriti.DbObjects.User User;

			public System.DateTimeOffset Since;

			/// <summary>
			/// True only for a negative comparer result, so a visit whose time compares equal to
			/// Since (result 0) yields false.
			/// </summary>
			internal bool IsBefore(IXLAVO.Integriti.DbObjects.VisitorManagerVisit visit)
			{
				return TimeComparer.c6d42727a81d8ac7743b18d76d716f596(VisitTimeReader.cb0e0a2ef5edde80d05008e5d2bce0aad(visit), this.Since) < 0;
			}
		}

		private sealed class UserContext
		{
			public IXLAVO.Integriti.DbObjects.User User;
		}

		private sealed class DefaultPropertyItem
		{
			public IXLAVO.Integriti.DbObjects.VisitorManagementDefaultProperties DefaultProperties;

			/// <summary>
			/// All three methods have the same body, so they return the same result for any
			/// property.
			/// </summary>
			internal bool IsDefaultProperty(System.Reflection.PropertyInfo property)
			{
				return NameComparer.c6d42727a81d8ac7743b18d76d716f596(PropertyNameAccessor.cb0e0a2ef5edde80d05008e5d2bce0aad(property), DefaultPropertyNames.cb0e0a2ef5edde80d05008e5d2bce0aad(this.DefaultProperties));
			}

			internal bool IsDefaultPropertyAlias(System.Reflection.PropertyInfo property)
			{
				return NameComparer.c6d42727a81d8ac7743b18d76d716f596(PropertyNameAccessor.cb0e0a2ef5edde80d05008e5d2bce0aad(property), DefaultPropertyNames.cb0e0a2ef5edde80d05008e5d2bce0aad(this.DefaultProperties));
			}

			internal bool IsDefaultPropertyMatch(System.Reflection.PropertyInfo property)
			{
				return NameComparer.c6d42727a81d8ac7743b18d76d716f596(PropertyNameAccessor.cb0e0a2ef5edde80d05008e5d2bce0aad(property), DefaultPropertyNames.cb0e0a2ef5edde80d05008e5d2bce0aad(this.DefaultProperties));
			}
		}

		private sealed class EditorTypeContext
		{
			public System.Collections.Generic.List<IXLAVO.Integriti.DbObjects.CustomFieldDescriptors.CustomFieldEditorType> EditorTypes;
		}
	}
}
