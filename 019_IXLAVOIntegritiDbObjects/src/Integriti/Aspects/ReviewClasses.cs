/*
 * Maps a shared review schema onto the "Review" table and its partitions, and defines the objects
 * built around review records. RecentCardBadgeCacheItem holds the details of one card read and is
 * keyed by the reader module and head number. Review turns its five stored entity ids into entity
 * objects each time a property is read; a failed lookup gives null rather than an exception.
 * ReviewID gives each review an identity by Guid and an ordering by generation time, then database
 * id, then Guid.
 */
using System;
using System.Collections.Generic;
using System.Data;
using IXLAVO.ORM.Mapping;
using IXLAVO.Util;
using IXLAVO.Util.Translation;
using IXLAVO.ORM;
using System.Xml.Serialization;
using System.ComponentModel;
using static IXLAVO.Integriti.DbObjects.ReviewBase;

namespace Integriti.Aspects
{
	/// <summary>
	/// Both classes add no members; the attributes alone bind the same ReviewBase columns to the
	/// parent "Review" table, with DDL checking turned off.
	/// </summary>
	[Table(NoDDLChecking = true, Name = "Review")]
	class ReviewTable : IXLAVO.Integriti.DbObjects.ReviewBase { }

	/// <summary>
	/// Partition tables hang off the "Review" parent, and ReviewTablePartitionNameSelector supplies
	/// their name prefixes.
	/// </summary>
	[PartitionTable(NoDDLChecking = true, ParentTable = "Review", PartitionPrefixProvider = typeof(IXLAVO.Integriti.DbObjects.ReviewTablePartitionNameSelector))]
	class ReviewPartitionTable : IXLAVO.Integriti.DbObjects.ReviewBase { }
}


namespace IXLAVO.Integriti.DbObjects
{

	/// <summary>
	/// Details of one card read at one reader head, plus text for reports; Key makes one cache slot
	/// per module and head pair.
	/// </summary>
	public class RecentCardBadgeCacheItem
	{
		/// <summary>
		/// Explicit values 0 to 2 keep the numbers stable if the members are reordered.
		/// </summary>
		public enum InactiveCardReviewStates
		{
			NotRequired = 0,
			Required = 1,
			Written = 2,
		}

		public bool m_usedInAccessResult;
		// Text other plug-ins attach to this read; the access review adds it to the entry's text.
		public string m_realtimeData;

		#region Properties
		long m_readerModuleNK;
		public long ReaderModuleNK
		{
			get
			{
				return m_readerModuleNK;
			}
			set
			{
				m_readerModuleNK = value;
			}
		}

		long m_readerHeadNumber;
		public long ReaderHeadNumber
		{
			get
			{
				return m_readerHeadNumber;
			}
			set
			{
				m_readerHeadNumber = value;
			}
		}

		Card m_foundCard;
		public Card FoundCard
		{
			get
			{
				return m_foundCard;
			}
			set
			{
				m_foundCard = value;
			}
		}


		string m_cardDetailDescription;
		public string CardDetailedDescription
		{
			get
			{
				return m_cardDetailDescription;
			}
			set
			{
				m_cardDetailDescription = value;
			}
		}

		string m_cardShortDescription;
		public string CardShortDescription
		{
			get
			{
				return m_cardShortDescription;
			}
			set
			{
				m_cardShortDescription = value;
			}
		}

		long m_cardNumber;
		public long CardNumber
		{
			get
			{
				return m_cardNumber;
			}
			set
			{
				m_cardNumber = value;
			}
		}

		long m_siteCode;
		public long SiteCode
		{
			get
			{
				return m_siteCode;
			}
			set
			{
				m_siteCode = value;
			}
		}

		long m_issueNumber;
		public long IssueNumber
		{
			get
			{
				return m_issueNumber;
			}
			set
			{
				m_issueNumber = value;
			}
		}


		string m_cardNumberString;
		public string CardNumberString
		{
			get
			{
				return m_cardNumberString;
			}
			set
			{
				m_cardNumberString = value;
			}
		}

		byte[] m_cardData;
		public byte[] CardData
		{
			get
			{
				return m_cardData;
			}
			set
			{
				m_cardData = value;
			}
		}

		InactiveCardReviewStates m_inactiveCardReviewState;
		public InactiveCardReviewStates InactiveCardReviewState
		{
			get
			{
				return m_inactiveCardReviewState;
			}
			set
			{
				m_inactiveCardReviewState = value;
			}
		}
		#endregion

		/// <summary>
		/// Derived on every read from the two reader fields, so changing either field moves the
		/// item to a different key.
		/// </summary>
		public string Key
		{
			get
			{
				return MakeKey(ReaderModuleNK, ReaderHeadNumber);
			}
		}

		/// <summary>
		/// Static, so callers can build a lookup key without an item; module 42 and head 3 give
		/// "42+3".
		/// </summary>
		public static string MakeKey(long moduleNK, long readerHeadNum)
		{
			return string.Format("{0}+{1}", moduleNK, readerHeadNum);
		}

		#region Reporting

		/// <summary>
		/// Raw card data wins over the number; a card number of 0 counts as absent. With no data
		/// and number 1234 this yields "1234", and with neither it yields null.
		/// </summary>
		public object rev_NumberOrData
		{
			get
			{
				if (this.CardData != null)
				{
					return this.CardData;
				}
				else if (this.CardNumber != 0L)
				{
					return this.CardNumber.ToString();
				}
				else
				{
					return null;
				}
			}
		}

		/// <summary>
		/// A site code of 0 counts as absent and gives null instead of "0".
		/// </summary>
		public object rev_SiteCode
		{
			get
			{
				if (this.SiteCode != 0L)
				{
					return this.SiteCode.ToString();
				}
				else
				{
					return null;
				}
			}
		}

		DateTime m_badgeTimeUTC;
		public DateTime BadgeTimeUTC
		{
			get
			{
				return m_badgeTimeUTC;
			}
			set
			{
				m_badgeTimeUTC = value;
			}
		}

		Entity m_subject;
		public Entity Subject
		{
			get
			{
				return m_subject;
			}
			set
			{
				m_subject = value;
			}
		}

		#endregion

	}

	[Serializable]
	[InterceptCriteria(typeof(global::Integriti.Aspects.ReviewInterceptCriteria), ApplyToSubclasses = false)]
	[EntityDisplayName("Review Record (Fast - No Entities)", "Review Records (Fast - No Entities)")]
	[Table(Name = "VReview", NoDDLChecking = true)]
	public partial class Review : ReviewBase, IDBPartitionedObject
	{
		public Review()
			: base()
		{

		}

		/// <summary>
		/// Passes every value to ReviewBase unchanged; the controller may be left null.
		/// </summary>
		public Review(DateTimeOffset timeGenerated, Actor actor, Transitions transition, Levels level, string reviewMessage, ControllerBase controller = null)
			: base(timeGenerated, actor, transition, level, reviewMessage, controller)
		{
		}

		/// <summary>
		/// The format string goes through translation with the transition's enum description and
		/// the local generation date, e.g. "&lt;description&gt; on &lt;short date&gt;".
		/// </summary>
		public override string ToString()
		{
			return TS.TranslateFS("{0} on {1}", EnumDescriptionTypeConverter.GetEnumDescription(Transition), this.LocalTimeGenerated.ToShortDateString());
		}

		[IRDescription("The entities associated with this 'Review' record")]
		[IRCategory("Entities")]
		[IRDisplayName("Entities")]
		[ReadOnly(true)]
		public List<Entity> Entities
		{
			// Reads slots 1 to 5 in order and skips nulls, so list positions do not match slot
			// numbers when a middle slot is empty. Each read resolves all five ids again.
			get
			{
				var entities = new List<Entity>();
				var entity1 = Entity_1;
				if (entity1 != null)
				{
					entities.Add(entity1);
				}
				var entity2 = Entity_2;
				if (entity2 != null)
				{
					entities.Add(entity2);
				}
				var entity3 = Entity_3;
				if (entity3 != null)
				{
					entities.Add(entity3);
				}

				var entity4 = Entity_4;
				if (entity4 != null)
				{
					entities.Add(entity4);
				}

				var entity5 = Entity_5;
				if (entity5 != null)
				{
					entities.Add(entity5);
				}

				return entities;
			}
		}

		/// <summary>
		/// Each of the five numbered properties resolves its stored id through buildEntity on every
		/// get, so an id of 0 or a failed lookup reads as null.
		/// </summary>
		[IRDescription("The primary entity associated with this 'Review' record")]
		[IRCategory("Entities")]
		[IRDisplayName("1st Entity")]
		[ReadOnly(true)]
		[TypeFilter(new []{typeof(User), typeof(Door), typeof(Area), typeof(Location), typeof(LANModuleBase), typeof(Input), typeof(Auxiliary)})]
		public Entity Entity_1
		{
			get
			{
				return buildEntity(this.Entity_1_ID);
			}
		}

		[IRDescription("The second entity associated with this 'Review' record (If present)")]
		[IRCategory("Entities")]
		[IRDisplayName("2nd Entity")]
		[ReadOnly(true)]
		[TypeFilter(new []{typeof(User), typeof(Door), typeof(Area), typeof(Location), typeof(LANModuleBase), typeof(Input), typeof(Auxiliary)})]
		public Entity Entity_2
		{
			get
			{
				return buildEntity(this.Entity_2_ID);
			}
		}

		[IRDescription("The third entity associated with this 'Review' record (If present)")]
		[ReadOnly(true)]
		[IRCategory("Entities")]
		[IRDisplayName("3rd Entity")]
		[TypeFilter(new []{typeof(User), typeof(Door), typeof(Area), typeof(Location), typeof(LANModuleBase), typeof(Input), typeof(Auxiliary)})]
		public Entity Entity_3
		{
			get
			{
				return buildEntity(this.Entity_3_ID);
			}
		}

		[IRDescription("The fourth entity associated with this 'Review' record (If present)")]
		[ReadOnly(true)]
		[IRCategory("Entities")]
		[IRDisplayName("4th Entity")]
		[TypeFilter(new []{typeof(User), typeof(Door), typeof(Area), typeof(Location), typeof(LANModuleBase), typeof(Input), typeof(Auxiliary)})]
		public Entity Entity_4
		{
			get
			{
				return buildEntity(this.Entity_4_ID);
			}
		}

		[IRDescription("The fifth entity associated with this 'Review' record (If present)")]
		[ReadOnly(true)]
		[IRCategory("Entities")]
		[IRDisplayName("5th Entity")]
		[TypeFilter(new []{typeof(User), typeof(Door), typeof(Area), typeof(Location), typeof(LANModuleBase), typeof(Input), typeof(Auxiliary)})]
		public Entity Entity_5
		{
			get
			{
				return buildEntity(this.Entity_5_ID);
			}
		}

		/// <summary>
		/// An id of 0 marks an empty slot and skips the lookup. The entity's Name is set from its
		/// ToString for display. Any exception, from the lookup or from ToString, becomes null, so
		/// callers cannot tell a broken id from an empty slot.
		/// </summary>
		Entity buildEntity(long ID)
		{
			try
			{
				var entity = (ID == 0)
					? null
					: EntityManager.CreateInstance(ID)
					;

				if (entity != null)
				{
					entity.Name = entity.ToString();
				}

				return entity;
			}
			catch (Exception)
			{
				return null;
			}
		}

		/// <summary>
		/// Checks slots in order 1 to 5 and returns the first id whose natural-key type matches, so
		/// when two slots share a type the lower slot wins. Returns 0 when none match, which
		/// buildEntity turns into null.
		/// </summary>
		public long GetEntityIdOfType(EntityType entityType)
		{
			if (NaturalKey.GetEntityType(this.Entity_1_ID) == entityType)
			{
				return Entity_1_ID;
			}

			if (NaturalKey.GetEntityType(this.Entity_2_ID) == entityType)
			{
				return Entity_2_ID;
			}

			if (NaturalKey.GetEntityType(this.Entity_3_ID) == entityType)
			{
				return Entity_3_ID;
			}

			if (NaturalKey.GetEntityType(this.Entity_4_ID) == entityType)
			{
				return Entity_4_ID;
			}

			if (NaturalKey.GetEntityType(this.Entity_5_ID) == entityType)
			{
				return Entity_5_ID;
			}

			return 0;
		}
		#region Friendly Fields
		/// <summary>
		/// Each friendly field chains GetEntityIdOfType, then buildEntity, then an as-cast. It is
		/// null when no slot holds that type or the built object is not of the expected class.
		/// </summary>
		[IRCategory("Entities")]
		[IRDisplayName("Area")]
		[XmlIgnore, ReadOnly(true)]
		[Visibility(VisLevel.InEditors)]
		public Area Area
		{
			get
			{
				return (buildEntity(GetEntityIdOfType(EntityType.Area))) as Area;
			}
		}

		[IRCategory("Entities")]
		[IRDisplayName("Door")]
		[XmlIgnore, ReadOnly(true)]
		[Visibility(VisLevel.InEditors)]
		public Door Door
		{
			get
			{
				return (buildEntity(GetEntityIdOfType(EntityType.Door))) as Door;
			}
		}

		[IRCategory("Entities")]
		[IRDisplayName("User")]
		[XmlIgnore, ReadOnly(true)]
		[Visibility(VisLevel.InEditors)]
		public User User
		{
			get
			{
				return (buildEntity(GetEntityIdOfType(EntityType.User))) as User;
			}
		}

		[IRCategory("Entities")]
		[IRDisplayName("Location")]
		[XmlIgnore, ReadOnly(true)]
		[Visibility(VisLevel.InEditors)]
		public Location Location
		{
			get
			{
				return (buildEntity(GetEntityIdOfType(EntityType.Location))) as Location;
			}
		}

		[IRCategory("Entities")]
		[IRDisplayName("Intercom Point")]
		[XmlIgnore, ReadOnly(true)]
		[Visibility(VisLevel.InPropertyGrid_Hidden)]
		public IntercomPointDevice IntercomPoint
		{
			// This property and the next two read only Object_1 and pass the transitions of one
			// review category, with no review-type list.
			get
			{
				return this.CreateIfMatching<IntercomPointDevice>(this.Object_1, TransitionMetadataOracle.GetTransitionsFromCategory(ReviewBase.Categories.Intercom), null);
			}
		}

		[IRCategory("Entities")]
		[IRDisplayName("Camera")]
		[XmlIgnore, ReadOnly(true)]
		[Visibility(VisLevel.InPropertyGrid_Hidden)]
		public CCTVCamera Camera
		{
			get
			{
				return this.CreateIfMatching<CCTVCamera>(this.Object_1, TransitionMetadataOracle.GetTransitionsFromCategory(ReviewBase.Categories.CCTV), null);
			}
		}

		[IRCategory("Entities")]
		[IRDisplayName("RTLS Asset")]
		[XmlIgnore, ReadOnly(true)]
		[Visibility(VisLevel.InPropertyGrid_Hidden)]
		public RTLSAsset Asset
		{
			get
			{
				return this.CreateIfMatching<RTLSAsset>(this.Object_1, TransitionMetadataOracle.GetTransitionsFromCategory(ReviewBase.Categories.RTLSEvent), null);
			}
		}

		[IRCategory("Entities"), IRDisplayName("Card")]
		[XmlIgnore, ReadOnly(true)]
		[Visibility(VisLevel.InEditors)]
		public Card Card
		{
			// Unlike the three properties above, this one also passes a UserAccess review-type
			// list along with the inactive-credential transitions.
			get
			{
				return this.CreateIfMatching<Card>(this.Object_1, TransitionMetadataOracle.GetTransitionsFromCategory(ReviewBase.Categories.InactiveCredentialUse), new ReviewBase.ReviewTypes[] { ReviewBase.ReviewTypes.UserAccess });
			}
		}

		#endregion



	}

	/// <summary>
	/// AllowMultiple plus params lets one field carry several categories, through one attribute or
	/// through repeated ones.
	/// </summary>
	[AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
	public class ReviewCategoryAttribute : Attribute
	{
		public ReviewCategoryAttribute(params Categories[] c)
		{
			Category = c;
		}

		public Categories[] Category { get; private set; }
	}
	/// <summary>
	/// Holds exactly one review type, set once in the constructor and read-only afterwards.
	/// </summary>
	public class ReviewTypeAttribute : Attribute
	{
		public ReviewTypeAttribute(ReviewTypes type)
		{
			Type = type;
		}

		public ReviewTypes Type { get; private set; }
	}

	/// <summary>
	/// Equality and hash code use only the Guid, while ordering uses time and database id first.
	/// Two ids with the same Guid are equal even when their times differ.
	/// </summary>
	public class ReviewID : IComparable<ReviewID>
	{
		public ReviewID(Guid guid, DateTime utcTimeGenerated, long databaseId)
		{
			ID = guid;
			UTCTimeGenerated = utcTimeGenerated;
			ReviewDBId = databaseId;
		}

		DateTime m_utcTimeGenerated;
		public DateTime UTCTimeGenerated
		{
			get
			{
				return m_utcTimeGenerated;
			}
			set
			{
				m_utcTimeGenerated = value;
			}
		}

		long m_reviewDBId;
		public long ReviewDBId
		{
			get
			{
				return m_reviewDBId;
			}
			set
			{
				m_reviewDBId = value;
			}
		}

		Guid m_guid;
		public Guid ID
		{
			get
			{
				return m_guid;
			}
			set
			{
				m_guid = value;
			}
		}

		/// <summary>
		/// Hashes the same Guid that Equals compares, so the two stay consistent in hash-based
		/// collections.
		/// </summary>
		public override int GetHashCode()
		{
			return this.ID.GetHashCode();
		}

		public override bool Equals(object obj)
		{
			var other = obj as ReviewID;
			if (other == null) return false;
			return ID == other.ID;
		}

		#region IComparable<ReviewID> interface
		/// <summary>
		/// Orders by UTC generation time, then by database id, then by Guid. For equal times with
		/// database ids 5 and 7 the result is -1, and the Guid only decides when both of those tie.
		/// </summary>
		public int CompareTo(ReviewID other)
		{
			if (UTCTimeGenerated > other.UTCTimeGenerated)
				return 1;

			if (UTCTimeGenerated < other.UTCTimeGenerated)
				return -1;

			if (ReviewDBId > other.ReviewDBId) return 1;
			if (ReviewDBId < other.ReviewDBId) return -1;

			return ID.CompareTo(other.ID);
		}

		#endregion
	}
}
