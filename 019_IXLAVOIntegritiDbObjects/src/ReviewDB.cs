/*
 * A persisted review-database record holding name, quota, size, record date range, registration
 * status and store details, mapped to table columns through attributes. A new record starts with
 * an empty name and the UnRegistered status. TableName picks the review table from
 * IsInMainDatabase, and DisplayHint turns Status, Size and Quota into a coloured or percentage
 * hint for status properties.
 */
using System;
using IXLAVO.ORM.Mapping;
using IXLAVO.Util;
using IXLAVO.Util.Translation;
using System.ComponentModel;

namespace IXLAVO.Integriti.DbObjects

{
	[Table]
	[Serializable]
	[EntityDisplayName("Review DB", "Review DBs")]
	public class ReviewDB : IXLAVO.ORM.DBObject, IProvideDisplayHint
	{
		[PrimaryKey(GeneratorType =IdentityGeneratorType.DBAutoNumber)]
		public Int64 ID { get; set; }

		
		[ReadOnly(true)]
		[IRDisplayName("Name")]
		[Column]
		public String Name { get; set; }

		[Column]
		[ReadOnly(true)]
		[IRDisplayName("Quota")]
		public Int32 Quota { get; set; }

		[Column]
		public Boolean IsInMainDatabase { get; set; }

		[ReadOnly(true)]
		[IRDisplayName("Earliest Record")]
		[Column]
		public DateTime EarliestRecord { get; set; }

		[ReadOnly(true)]
		[Column]
		[IRDisplayName("Latest Record")]
		public DateTime LatestRecord { get; set; }

		[Column]
		[IRDisplayName("Size")]
		[ReadOnly(true)]
		public Int32 Size { get; set; }

		[ReadOnly(true)]
		[IRDisplayName("Registration Status")]
		[Column]
		public RegistrationStatus Status { get; set; }

		[Column]
		public String OptionalConnectionString { get; set; }

		/// <summary>
		/// Unlike OptionalConnectionString, this property carries no Column attribute.
		/// </summary>
		public string CachedConnectionString { get; set; }

		[IRDisplayName("Store ID")]
		[ReadOnly(true)]
		[Column]
		public string DumpsterID { get; set; }

		[Column]
		[ReadOnly(true)]
		[IRDisplayName("Store Index")]
		public int DumpsterIndex { get; set; } 

		[TypeConverter(typeof(EnumDescriptionTypeConverter))]
		public enum RegistrationStatus 
		{
			[IRDescription("Registered")]
			Registered,
			[IRDescription("Registration Pending")]
			RegistrationPending,
			[IRDescription("Un-Registered")]
			UnRegistered,
			[IRDescription("De-registration Pending")]
			DeRegistrationPending,
			[IRDescription("Disabled")]
			Disabled
		}
		public ReviewDB()
		{
			this.Name = "";
			this.Status = RegistrationStatus.UnRegistered;
		}

		/// <summary>The time's ticks, the precise form the review log lines carry.</summary>
		public static long GetPreciseTicks(ref DateTime time)
		{
			return time.Ticks;
		}

		public string TableName
		{
			get
			{
				// Records outside the main database use the "VReview" table name; the rest use
				// "Review".
				if (this.IsInMainDatabase == false)
					return "VReview";
				else
					return "Review";
			}
		}

		public StatusDisplayHint DisplayHint(string property)
		{
			// Only property names beginning with "Status" get a hint; all others get null.
			if (property.StartsWith("Status") == false)
				return null;
			var s = new StatusDisplayHint();

			
			switch(Status)
			{
				case RegistrationStatus.UnRegistered:
				case RegistrationStatus.DeRegistrationPending:
				case RegistrationStatus.Disabled:
					s.Intensity = StatusIntensity.Red;
					break;
				case RegistrationStatus.Registered:
					// A full store shows blue; for example, Size 40 and Quota 100 give 40 percent.
					// Size 0 with Quota 0 takes the blue branch, so the division only runs with a
					// positive quota.
					if (Size >= Quota)
						s.Intensity = StatusIntensity.Blue;
					else if (Quota > 0)
						s.PercentComplete = (int)(((double)Size / Quota) * 100);
					break;
				// RegistrationPending is the one named status not listed above, so it shows
				// yellow, as do undefined values.
				default:
					s.Intensity = StatusIntensity.Yellow;
					break;
			}
			return s;
		}


	}
}
