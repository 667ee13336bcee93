using System;
using System.ComponentModel;
using IXLAVO.ORM;
using IXLAVO.ORM.Mapping;
using IXLAVO.Util;
using IXLAVO.Util.Translation;
using PostSharp.Aspects;
using PostSharp.Aspects.Internals;
using Integriti.Aspects;
namespace IXLAVO.Integriti.DbObjects
{
	public abstract partial class ReviewBase : DBObject, ILocationProvider
	{
		/// <summary>
		/// ReadOnly(true) affects only how the property is shown for editing. The setter remains
		/// public and still passes through the aspect.
		/// </summary>
		[Visibility(VisLevel.Default_WithAutoExpand)]
		[IRCategory("Key Details")]
		[IRDescription("The local time of controller or server that generated this 'Review' record.")]
		[IRDisplayName("Local Time")]
		[Column]
		[ReadOnly(true)]
		public System.DateTime LocalTimeGenerated
		{
			get
			{
				// The default here is only a placeholder. The returned value is whatever the
				// aspect leaves in TypedValue after OnGetValue, whether or not it reads through
				// the binding.
				var __temp_meth_result = new System.DateTime();
				Arguments __args = Arguments.Empty;
				// Each access builds fresh interception args with no arguments. The Location and
				// TypedBinding set next tell the aspect which member and which storage accessor it
				// is handling.
				var __interceptionArgs = new LocationInterceptionArgsImpl<System.DateTime>(this, __args);
				__interceptionArgs.Location = ReviewBaseInterceptors.LocalTimeGeneratedLocation;
				// The binding is the path to the underlying storage. An aspect that does not
				// proceed through it returns TypedValue unchanged from the args.
				__interceptionArgs.TypedBinding = LocalTimeBinding.Instance;
				// Each property has its own aspect instance, and the Location, binding and aspect
				// must all belong to the same property. Pairing one property's binding with
				// another's aspect would read or write the wrong field.
				ReviewBaseInterceptors.LocalTimeGeneratedAspect.OnGetValue(__interceptionArgs);
				__temp_meth_result = __interceptionArgs.TypedValue;
				return __temp_meth_result;
			}
			set
			{
				Arguments __args = Arguments.Empty;
				var __interceptionArgs = new LocationInterceptionArgsImpl<System.DateTime>(this, __args);
				__interceptionArgs.Location = ReviewBaseInterceptors.LocalTimeGeneratedLocation;
				__interceptionArgs.TypedBinding = LocalTimeBinding.Instance;
				__interceptionArgs.LocationName = "LocalTimeGenerated";
				__interceptionArgs.TypedValue = value;
				// The value is handed over through TypedValue, and the aspect decides whether and
				// how it reaches storage via the binding.
				ReviewBaseInterceptors.LocalTimeGeneratedAspect.OnSetValue(__interceptionArgs);
			}
		}
		/// <summary>
		/// This property has no Column attribute and no setter. It is computed on each read from
		/// the two stored times and is not persisted.
		/// </summary>
		[IRDisplayName("Generated DateTimeOffset")]
		[Visibility(VisLevel.InGrid | VisLevel.InPropertyGrid | VisLevel.InWebInterface | VisLevel.InMultiSelect)]
		public System.DateTimeOffset GeneratedDateTimeOffset
		{
			get
			{
				// The offset is local time minus UTC time, so a local time of 10:00 with a UTC
				// time of 00:00 gives +10:00. DateTimeOffset throws if this difference is not a
				// whole number of minutes or is outside ±14 hours. LocalTimeGenerated is read
				// twice here, so its getter aspect runs twice for one read of this property.
				return new System.DateTimeOffset(LocalTimeGenerated, LocalTimeGenerated - UTCTimeGenerated);
			}
		}
		/// <summary>
		/// This is the partition column, so the time-based partition a record belongs to follows
		/// this value. It is also the UTC half of the offset in GeneratedDateTimeOffset.
		/// </summary>
		[PartitionColumn]
		[Visibility(VisLevel.Default_WithAutoExpand)]
		[IRCategory("Key Details")]
		[IRDescription("The UTC time that this 'Review' record was generated at.")]
		[IRDisplayName("UTC Time")]
		[Column]
		[ReadOnly(true)]
		public System.DateTime UTCTimeGenerated
		{
			get
			{
				var __temp_meth_result = new System.DateTime();
				Arguments __args = Arguments.Empty;
				var __interceptionArgs = new LocationInterceptionArgsImpl<System.DateTime>(this, __args);
				__interceptionArgs.Location = ReviewBaseInterceptors.UtcTimeGeneratedLocation;
				__interceptionArgs.TypedBinding = UtcTimeBinding.Instance;
				ReviewBaseInterceptors.UtcTimeGeneratedAspect.OnGetValue(__interceptionArgs);
				__temp_meth_result = __interceptionArgs.TypedValue;
				return __temp_meth_result;
			}
			set
			{
				Arguments __args = Arguments.Empty;
				var __interceptionArgs = new LocationInterceptionArgsImpl<System.DateTime>(this, __args);
				__interceptionArgs.Location = ReviewBaseInterceptors.UtcTimeGeneratedLocation;
				__interceptionArgs.TypedBinding = UtcTimeBinding.Instance;
				__interceptionArgs.LocationName = "UTCTimeGenerated";
				__interceptionArgs.TypedValue = value;
				ReviewBaseInterceptors.UtcTimeGeneratedAspect.OnSetValue(__interceptionArgs);
			}
		}
		/// <summary>
		/// This is the time the record was received, as distinct from UTCTimeGenerated. It is not
		/// the partition column.
		/// </summary>
		[IRCategory("Other Details")]
		[ReadOnly(true)]
		[Column]
		[IRDescription("The UTC Time that this 'Review' record was inserted into the Database.")]
		[IRDisplayName("UTC Time Received")]
		public System.DateTime UTCTimeInserted
		{
			get
			{
				var __temp_meth_result = new System.DateTime();
				Arguments __args = Arguments.Empty;
				var __interceptionArgs = new LocationInterceptionArgsImpl<System.DateTime>(this, __args);
				__interceptionArgs.Location = ReviewBaseInterceptors.UtcTimeInsertedLocation;
				__interceptionArgs.TypedBinding = UtcInsertedBinding.Instance;
				ReviewBaseInterceptors.UtcTimeInsertedAspect.OnGetValue(__interceptionArgs);
				__temp_meth_result = __interceptionArgs.TypedValue;
				return __temp_meth_result;
			}
			set
			{
				Arguments __args = Arguments.Empty;
				var __interceptionArgs = new LocationInterceptionArgsImpl<System.DateTime>(this, __args);
				__interceptionArgs.Location = ReviewBaseInterceptors.UtcTimeInsertedLocation;
				__interceptionArgs.TypedBinding = UtcInsertedBinding.Instance;
				__interceptionArgs.LocationName = "UTCTimeInserted";
				__interceptionArgs.TypedValue = value;
				ReviewBaseInterceptors.UtcTimeInsertedAspect.OnSetValue(__interceptionArgs);
			}
		}
		/// <summary>
		/// ClassificationFlags is a nested enum type. Values pass through the aspect untouched by
		/// this code, so combinations are not checked here.
		/// </summary>
		[Column]
		[ReadOnly(true)]
		[IRDisplayName("Classification")]
		[IRCategory("Other Details")]
		[IRDescription("A way of classifying 'Review' records based on what event caused the record to be generated.")]
		public ClassificationFlags Classification
		{
			get
			{
				// A new enum instance is the zero value, and it is always overwritten by
				// TypedValue below.
				var __temp_meth_result = new Integriti.DbObjects.ReviewBase.ClassificationFlags();
				Arguments __args = Arguments.Empty;
				var __interceptionArgs = new LocationInterceptionArgsImpl<Integriti.DbObjects.ReviewBase.ClassificationFlags>(this, __args);
				__interceptionArgs.Location = ReviewBaseInterceptors.ClassificationLocation;
				__interceptionArgs.TypedBinding = ClassificationBinding.Instance;
				ReviewBaseInterceptors.ClassificationAspect.OnGetValue(__interceptionArgs);
				__temp_meth_result = __interceptionArgs.TypedValue;
				return __temp_meth_result;
			}
			set
			{
				Arguments __args = Arguments.Empty;
				var __interceptionArgs = new LocationInterceptionArgsImpl<Integriti.DbObjects.ReviewBase.ClassificationFlags>(this, __args);
				__interceptionArgs.Location = ReviewBaseInterceptors.ClassificationLocation;
				__interceptionArgs.TypedBinding = ClassificationBinding.Instance;
				__interceptionArgs.LocationName = "Classification";
				__interceptionArgs.TypedValue = value;
				ReviewBaseInterceptors.ClassificationAspect.OnSetValue(__interceptionArgs);
			}
		}
		/// <summary>
		/// Level describes how technical the record is and is separate from Priority and Type.
		/// </summary>
		[ReadOnly(true)]
		[IRDescription("A way of classifying 'Review' records based on how technical the record is.")]
		[IRCategory("Other Details")]
		[IRDisplayName("Level")]
		[Column]
		public Levels Level
		{
			get
			{
				var __temp_meth_result = new Integriti.DbObjects.ReviewBase.Levels();
				Arguments __args = Arguments.Empty;
				var __interceptionArgs = new LocationInterceptionArgsImpl<Integriti.DbObjects.ReviewBase.Levels>(this, __args);
				__interceptionArgs.Location = ReviewBaseInterceptors.LevelLocation;
				__interceptionArgs.TypedBinding = LevelBinding.Instance;
				ReviewBaseInterceptors.LevelAspect.OnGetValue(__interceptionArgs);
				__temp_meth_result = __interceptionArgs.TypedValue;
				return __temp_meth_result;
			}
			set
			{
				Arguments __args = Arguments.Empty;
				var __interceptionArgs = new LocationInterceptionArgsImpl<Integriti.DbObjects.ReviewBase.Levels>(this, __args);
				__interceptionArgs.Location = ReviewBaseInterceptors.LevelLocation;
				__interceptionArgs.TypedBinding = LevelBinding.Instance;
				__interceptionArgs.LocationName = "Level";
				__interceptionArgs.TypedValue = value;
				ReviewBaseInterceptors.LevelAspect.OnSetValue(__interceptionArgs);
			}
		}
		/// <summary>
		/// Priority is stored as the nested Priorities enum. Here it is only read and written
		/// through its aspect, with no range check.
		/// </summary>
		[ReadOnly(true)]
		[IRCategory("Other Details")]
		[IRDisplayName("Priority")]
		[Column]
		[IRDescription("How important this 'Review' record is")]
		public Priorities Priority
		{
			get
			{
				var __temp_meth_result = new Integriti.DbObjects.ReviewBase.Priorities();
				Arguments __args = Arguments.Empty;
				var __interceptionArgs = new LocationInterceptionArgsImpl<Integriti.DbObjects.ReviewBase.Priorities>(this, __args);
				__interceptionArgs.Location = ReviewBaseInterceptors.PriorityLocation;
				__interceptionArgs.TypedBinding = PriorityBinding.Instance;
				ReviewBaseInterceptors.PriorityAspect.OnGetValue(__interceptionArgs);
				__temp_meth_result = __interceptionArgs.TypedValue;
				return __temp_meth_result;
			}
			set
			{
				Arguments __args = Arguments.Empty;
				var __interceptionArgs = new LocationInterceptionArgsImpl<Integriti.DbObjects.ReviewBase.Priorities>(this, __args);
				__interceptionArgs.Location = ReviewBaseInterceptors.PriorityLocation;
				__interceptionArgs.TypedBinding = PriorityBinding.Instance;
				__interceptionArgs.LocationName = "Priority";
				__interceptionArgs.TypedValue = value;
				ReviewBaseInterceptors.PriorityAspect.OnSetValue(__interceptionArgs);
			}
		}
		/// <summary>
		/// Type describes the kind of event, separate from Classification, and uses the nested
		/// ReviewTypes enum.
		/// </summary>
		[ReadOnly(true)]
		[IRDescription("A way of classifying 'Review' records based on what type of event caused the record to be generated.")]
		[IRCategory("Other Details")]
		[IRDisplayName("Type")]
		[Column]
		public ReviewTypes Type
		{
			get
			{
				var __temp_meth_result = new Integriti.DbObjects.ReviewBase.ReviewTypes();
				Arguments __args = Arguments.Empty;
				var __interceptionArgs = new LocationInterceptionArgsImpl<Integriti.DbObjects.ReviewBase.ReviewTypes>(this, __args);
				__interceptionArgs.Location = ReviewBaseInterceptors.TypeLocation;
				__interceptionArgs.TypedBinding = TypeBinding.Instance;
				ReviewBaseInterceptors.TypeAspect.OnGetValue(__interceptionArgs);
				__temp_meth_result = __interceptionArgs.TypedValue;
				return __temp_meth_result;
			}
			set
			{
				Arguments __args = Arguments.Empty;
				var __interceptionArgs = new LocationInterceptionArgsImpl<Integriti.DbObjects.ReviewBase.ReviewTypes>(this, __args);
				__interceptionArgs.Location = ReviewBaseInterceptors.TypeLocation;
				__interceptionArgs.TypedBinding = TypeBinding.Instance;
				__interceptionArgs.LocationName = "Type";
				__interceptionArgs.TypedValue = value;
				ReviewBaseInterceptors.TypeAspect.OnSetValue(__interceptionArgs);
			}
		}
		/// <summary>
		/// The four entity ids carry only a Column attribute. Unlike the other columns they are not
		/// marked ReadOnly and have no category, description or display name.
		/// </summary>
		[Column]
		public long Entity_1_ID
		{
			get
			{
				// The long starts at zero, but the returned value always comes from the aspect
				// through TypedValue.
				var __temp_meth_result = new long();
				Arguments __args = Arguments.Empty;
				var __interceptionArgs = new LocationInterceptionArgsImpl<long>(this, __args);
				__interceptionArgs.Location = ReviewBaseInterceptors.Entity1IdLocation;
				__interceptionArgs.TypedBinding = Entity1IdBinding.Instance;
				ReviewBaseInterceptors.Entity1IdAspect.OnGetValue(__interceptionArgs);
				__temp_meth_result = __interceptionArgs.TypedValue;
				return __temp_meth_result;
			}
			set
			{
				Arguments __args = Arguments.Empty;
				var __interceptionArgs = new LocationInterceptionArgsImpl<long>(this, __args);
				__interceptionArgs.Location = ReviewBaseInterceptors.Entity1IdLocation;
				__interceptionArgs.TypedBinding = Entity1IdBinding.Instance;
				__interceptionArgs.LocationName = "Entity_1_ID";
				__interceptionArgs.TypedValue = value;
				ReviewBaseInterceptors.Entity1IdAspect.OnSetValue(__interceptionArgs);
			}
		}
		/// <summary>
		/// This follows the same pattern as Entity_1_ID, with its own location, binding and aspect.
		/// </summary>
		[Column]
		public long Entity_2_ID
		{
			get
			{
				var __temp_meth_result = new long();
				Arguments __args = Arguments.Empty;
				var __interceptionArgs = new LocationInterceptionArgsImpl<long>(this, __args);
				__interceptionArgs.Location = ReviewBaseInterceptors.Entity2IdLocation;
				__interceptionArgs.TypedBinding = Entity2IdBinding.Instance;
				ReviewBaseInterceptors.Entity2IdAspect.OnGetValue(__interceptionArgs);
				__temp_meth_result = __interceptionArgs.TypedValue;
				return __temp_meth_result;
			}
			set
			{
				Arguments __args = Arguments.Empty;
				var __interceptionArgs = new LocationInterceptionArgsImpl<long>(this, __args);
				__interceptionArgs.Location = ReviewBaseInterceptors.Entity2IdLocation;
				__interceptionArgs.TypedBinding = Entity2IdBinding.Instance;
				__interceptionArgs.LocationName = "Entity_2_ID";
				__interceptionArgs.TypedValue = value;
				ReviewBaseInterceptors.Entity2IdAspect.OnSetValue(__interceptionArgs);
			}
		}
		/// <summary>
		/// This follows the same pattern as Entity_1_ID, with its own location, binding and aspect.
		/// </summary>
		[Column]
		public long Entity_3_ID
		{
			get
			{
				var __temp_meth_result = new long();
				Arguments __args = Arguments.Empty;
				var __interceptionArgs = new LocationInterceptionArgsImpl<long>(this, __args);
				__interceptionArgs.Location = ReviewBaseInterceptors.Entity3IdLocation;
				__interceptionArgs.TypedBinding = Entity3IdBinding.Instance;
				ReviewBaseInterceptors.Entity3IdAspect.OnGetValue(__interceptionArgs);
				__temp_meth_result = __interceptionArgs.TypedValue;
				return __temp_meth_result;
			}
			set
			{
				Arguments __args = Arguments.Empty;
				var __interceptionArgs = new LocationInterceptionArgsImpl<long>(this, __args);
				__interceptionArgs.Location = ReviewBaseInterceptors.Entity3IdLocation;
				__interceptionArgs.TypedBinding = Entity3IdBinding.Instance;
				__interceptionArgs.LocationName = "Entity_3_ID";
				__interceptionArgs.TypedValue = value;
				ReviewBaseInterceptors.Entity3IdAspect.OnSetValue(__interceptionArgs);
			}
		}
		/// <summary>
		/// This is the last of the four linked entity ids, following the same pattern with its own
		/// location, binding and aspect.
		/// </summary>
		[Column]
		public long Entity_4_ID
		{
			get
			{
				var __temp_meth_result = new long();
				Arguments __args = Arguments.Empty;
				var __interceptionArgs = new LocationInterceptionArgsImpl<long>(this, __args);
				__interceptionArgs.Location = ReviewBaseInterceptors.Entity4IdLocation;
				__interceptionArgs.TypedBinding = Entity4IdBinding.Instance;
				ReviewBaseInterceptors.Entity4IdAspect.OnGetValue(__interceptionArgs);
				__temp_meth_result = __interceptionArgs.TypedValue;
				return __temp_meth_result;
			}
			set
			{
				Arguments __args = Arguments.Empty;
				var __interceptionArgs = new LocationInterceptionArgsImpl<long>(this, __args);
				__interceptionArgs.Location = ReviewBaseInterceptors.Entity4IdLocation;
				__interceptionArgs.TypedBinding = Entity4IdBinding.Instance;
				__interceptionArgs.LocationName = "Entity_4_ID";
				__interceptionArgs.TypedValue = value;
				ReviewBaseInterceptors.Entity4IdAspect.OnSetValue(__interceptionArgs);
			}
		}
	}
}
