/*
 * Declares the column-mapped properties of the Review record base class, and each accessor hands
 * control to a per-property interception aspect instead of reading a field directly. A getter
 * builds fresh args, attaches that property's static location and singleton storage binding, calls
 * OnGetValue and returns whatever TypedValue then holds. A setter does the same, but first fills
 * in the property name and the incoming value, then calls OnSetValue. The aspects, locations and
 * bindings are static members of ReviewBaseInterceptors, so every ReviewBase instance routes
 * through the same aspect objects. GeneratedDateTimeOffset is the only computed property, and it
 * combines the two generation timestamps.
 */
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
		/// Paired with UTCTimeGenerated: GeneratedDateTimeOffset derives the zone offset from the
		/// difference between the two, so both must be stored as a consistent pair.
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
				// The returned value is whatever the aspect leaves in TypedValue after OnGetValue,
				// whether or not it reads through the binding.
				// Each access builds fresh interception args with no arguments. The Location and
				// TypedBinding set next tell the aspect which member and which storage accessor it
				// is handling.
				var args = new LocationInterceptionArgsImpl<System.DateTime>(this, Arguments.Empty);
				args.Location = ReviewBaseInterceptors.LocalTimeGeneratedLocation;
				args.TypedBinding = LocalTimeBinding.Instance;
				ReviewBaseInterceptors.LocalTimeGeneratedAspect.OnGetValue(args);
				return args.TypedValue;
			}
			// Whether and how the value reaches storage is decided inside OnSetValue; the setter
			// itself writes nothing.
			set
			{
				var args = new LocationInterceptionArgsImpl<System.DateTime>(this, Arguments.Empty);
				args.Location = ReviewBaseInterceptors.LocalTimeGeneratedLocation;
				args.TypedBinding = LocalTimeBinding.Instance;
				// This literal repeats the property name, and only the set path supplies it; if
				// the property is renamed without updating the literal, the aspect keeps seeing
				// the old name.
				args.LocationName = "LocalTimeGenerated";
				args.TypedValue = value;
				ReviewBaseInterceptors.LocalTimeGeneratedAspect.OnSetValue(args);
			}
		}
		/// <summary>
		/// Has no Column attribute and no setter, so nothing is stored for it; it is rebuilt from
		/// the two mapped timestamps on every read.
		/// </summary>
		[IRDisplayName("Generated DateTimeOffset")]
		[Visibility(VisLevel.InGrid | VisLevel.InPropertyGrid | VisLevel.InWebInterface | VisLevel.InMultiSelect)]
		public System.DateTimeOffset GeneratedDateTimeOffset
		{
			get
			{
				// The offset is local minus UTC, e.g. local 14:00 and UTC 04:00 give +10:00,
				// producing 14:00 +10:00. LocalTimeGenerated is read twice and UTCTimeGenerated
				// once, so three aspect calls run per read. The DateTimeOffset constructor throws
				// if the difference is not a whole number of minutes or exceeds fourteen hours
				// either way, and if LocalTimeGenerated has Kind Utc or Local the offset must also
				// agree with that kind.
				return new System.DateTimeOffset(LocalTimeGenerated, LocalTimeGenerated - UTCTimeGenerated);
			}
		}
		/// <summary>
		/// The only property in this set marked PartitionColumn.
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
				var args = new LocationInterceptionArgsImpl<System.DateTime>(this, Arguments.Empty);
				args.Location = ReviewBaseInterceptors.UtcTimeGeneratedLocation;
				// Each property pairs its own Location with its own binding singleton; pairing one
				// property's location with another's binding would make the aspect report one
				// member while touching another's storage.
				args.TypedBinding = UtcTimeBinding.Instance;
				ReviewBaseInterceptors.UtcTimeGeneratedAspect.OnGetValue(args);
				return args.TypedValue;
			}
			set
			{
				var args = new LocationInterceptionArgsImpl<System.DateTime>(this, Arguments.Empty);
				args.Location = ReviewBaseInterceptors.UtcTimeGeneratedLocation;
				args.TypedBinding = UtcTimeBinding.Instance;
				args.LocationName = "UTCTimeGenerated";
				args.TypedValue = value;
				ReviewBaseInterceptors.UtcTimeGeneratedAspect.OnSetValue(args);
			}
		}
		/// <summary>
		/// Distinct from UTCTimeGenerated: this one has its own location, aspect and binding, so
		/// the two timestamps are stored and intercepted independently.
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
				var args = new LocationInterceptionArgsImpl<System.DateTime>(this, Arguments.Empty);
				args.Location = ReviewBaseInterceptors.UtcTimeInsertedLocation;
				args.TypedBinding = UtcInsertedBinding.Instance;
				ReviewBaseInterceptors.UtcTimeInsertedAspect.OnGetValue(args);
				return args.TypedValue;
			}
			set
			{
				var args = new LocationInterceptionArgsImpl<System.DateTime>(this, Arguments.Empty);
				args.Location = ReviewBaseInterceptors.UtcTimeInsertedLocation;
				args.TypedBinding = UtcInsertedBinding.Instance;
				args.LocationName = "UTCTimeInserted";
				args.TypedValue = value;
				ReviewBaseInterceptors.UtcTimeInsertedAspect.OnSetValue(args);
			}
		}
		[Column]
		[ReadOnly(true)]
		[IRDisplayName("Classification")]
		[IRCategory("Other Details")]
		[IRDescription("A way of classifying 'Review' records based on what event caused the record to be generated.")]
		public ClassificationFlags Classification
		{
			get
			{
				// The generic argument names the nested ReviewBase type in full and must be the
				// property's own type, or the TypedValue assignments on either side would not
				// compile.
				var args = new LocationInterceptionArgsImpl<Integriti.DbObjects.ReviewBase.ClassificationFlags>(this, Arguments.Empty);
				args.Location = ReviewBaseInterceptors.ClassificationLocation;
				args.TypedBinding = ClassificationBinding.Instance;
				ReviewBaseInterceptors.ClassificationAspect.OnGetValue(args);
				return args.TypedValue;
			}
			set
			{
				var args = new LocationInterceptionArgsImpl<Integriti.DbObjects.ReviewBase.ClassificationFlags>(this, Arguments.Empty);
				args.Location = ReviewBaseInterceptors.ClassificationLocation;
				args.TypedBinding = ClassificationBinding.Instance;
				args.LocationName = "Classification";
				args.TypedValue = value;
				ReviewBaseInterceptors.ClassificationAspect.OnSetValue(args);
			}
		}
		[ReadOnly(true)]
		[IRDescription("A way of classifying 'Review' records based on how technical the record is.")]
		[IRCategory("Other Details")]
		[IRDisplayName("Level")]
		[Column]
		public Levels Level
		{
			// Same get pattern as the timestamp properties, typed to the nested Levels type.
			get
			{
				var args = new LocationInterceptionArgsImpl<Integriti.DbObjects.ReviewBase.Levels>(this, Arguments.Empty);
				args.Location = ReviewBaseInterceptors.LevelLocation;
				args.TypedBinding = LevelBinding.Instance;
				ReviewBaseInterceptors.LevelAspect.OnGetValue(args);
				return args.TypedValue;
			}
			set
			{
				var args = new LocationInterceptionArgsImpl<Integriti.DbObjects.ReviewBase.Levels>(this, Arguments.Empty);
				args.Location = ReviewBaseInterceptors.LevelLocation;
				args.TypedBinding = LevelBinding.Instance;
				args.LocationName = "Level";
				args.TypedValue = value;
				ReviewBaseInterceptors.LevelAspect.OnSetValue(args);
			}
		}
		[ReadOnly(true)]
		[IRCategory("Other Details")]
		[IRDisplayName("Priority")]
		[Column]
		[IRDescription("How important this 'Review' record is")]
		public Priorities Priority
		{
			get
			{
				// Typed to the nested Priorities type; the aspect sees this property only through
				// PriorityLocation and PriorityBinding.
				var args = new LocationInterceptionArgsImpl<Integriti.DbObjects.ReviewBase.Priorities>(this, Arguments.Empty);
				args.Location = ReviewBaseInterceptors.PriorityLocation;
				args.TypedBinding = PriorityBinding.Instance;
				ReviewBaseInterceptors.PriorityAspect.OnGetValue(args);
				return args.TypedValue;
			}
			set
			{
				var args = new LocationInterceptionArgsImpl<Integriti.DbObjects.ReviewBase.Priorities>(this, Arguments.Empty);
				args.Location = ReviewBaseInterceptors.PriorityLocation;
				args.TypedBinding = PriorityBinding.Instance;
				args.LocationName = "Priority";
				args.TypedValue = value;
				ReviewBaseInterceptors.PriorityAspect.OnSetValue(args);
			}
		}
		[ReadOnly(true)]
		[IRDescription("A way of classifying 'Review' records based on what type of event caused the record to be generated.")]
		[IRCategory("Other Details")]
		[IRDisplayName("Type")]
		[Column]
		public ReviewTypes Type
		{
			// Because this property is named Type, a bare Type inside ReviewBase resolves to it,
			// so System.Type must be written in full here.
			get
			{
				var args = new LocationInterceptionArgsImpl<Integriti.DbObjects.ReviewBase.ReviewTypes>(this, Arguments.Empty);
				args.Location = ReviewBaseInterceptors.TypeLocation;
				args.TypedBinding = TypeBinding.Instance;
				ReviewBaseInterceptors.TypeAspect.OnGetValue(args);
				return args.TypedValue;
			}
			set
			{
				var args = new LocationInterceptionArgsImpl<Integriti.DbObjects.ReviewBase.ReviewTypes>(this, Arguments.Empty);
				args.Location = ReviewBaseInterceptors.TypeLocation;
				args.TypedBinding = TypeBinding.Instance;
				args.LocationName = "Type";
				args.TypedValue = value;
				ReviewBaseInterceptors.TypeAspect.OnSetValue(args);
			}
		}
		/// <summary>
		/// Unlike the properties above, the four entity ID columns carry no display, category or
		/// ReadOnly attributes, only Column.
		/// </summary>
		[Column]
		public long Entity_1_ID
		{
			get
			{
				var args = new LocationInterceptionArgsImpl<long>(this, Arguments.Empty);
				args.Location = ReviewBaseInterceptors.Entity1IdLocation;
				// Entity1IdBinding is specific to this column; each of the four ID properties has
				// its own location, binding and aspect.
				args.TypedBinding = Entity1IdBinding.Instance;
				ReviewBaseInterceptors.Entity1IdAspect.OnGetValue(args);
				return args.TypedValue;
			}
			set
			{
				var args = new LocationInterceptionArgsImpl<long>(this, Arguments.Empty);
				args.Location = ReviewBaseInterceptors.Entity1IdLocation;
				args.TypedBinding = Entity1IdBinding.Instance;
				args.LocationName = "Entity_1_ID";
				args.TypedValue = value;
				ReviewBaseInterceptors.Entity1IdAspect.OnSetValue(args);
			}
		}
		[Column]
		public long Entity_2_ID
		{
			get
			{
				// Same pattern as Entity_1_ID, wired to the Entity2Id location, binding and
				// aspect.
				var args = new LocationInterceptionArgsImpl<long>(this, Arguments.Empty);
				args.Location = ReviewBaseInterceptors.Entity2IdLocation;
				args.TypedBinding = Entity2IdBinding.Instance;
				ReviewBaseInterceptors.Entity2IdAspect.OnGetValue(args);
				return args.TypedValue;
			}
			set
			{
				var args = new LocationInterceptionArgsImpl<long>(this, Arguments.Empty);
				args.Location = ReviewBaseInterceptors.Entity2IdLocation;
				args.TypedBinding = Entity2IdBinding.Instance;
				args.LocationName = "Entity_2_ID";
				args.TypedValue = value;
				ReviewBaseInterceptors.Entity2IdAspect.OnSetValue(args);
			}
		}
		[Column]
		public long Entity_3_ID
		{
			get
			{
				// Same pattern, wired to the Entity3Id location, binding and aspect.
				var args = new LocationInterceptionArgsImpl<long>(this, Arguments.Empty);
				args.Location = ReviewBaseInterceptors.Entity3IdLocation;
				args.TypedBinding = Entity3IdBinding.Instance;
				ReviewBaseInterceptors.Entity3IdAspect.OnGetValue(args);
				return args.TypedValue;
			}
			set
			{
				var args = new LocationInterceptionArgsImpl<long>(this, Arguments.Empty);
				args.Location = ReviewBaseInterceptors.Entity3IdLocation;
				args.TypedBinding = Entity3IdBinding.Instance;
				args.LocationName = "Entity_3_ID";
				args.TypedValue = value;
				ReviewBaseInterceptors.Entity3IdAspect.OnSetValue(args);
			}
		}
		[Column]
		public long Entity_4_ID
		{
			get
			{
				// Same pattern, wired to the Entity4Id location, binding and aspect.
				var args = new LocationInterceptionArgsImpl<long>(this, Arguments.Empty);
				args.Location = ReviewBaseInterceptors.Entity4IdLocation;
				args.TypedBinding = Entity4IdBinding.Instance;
				ReviewBaseInterceptors.Entity4IdAspect.OnGetValue(args);
				return args.TypedValue;
			}
			set
			{
				var args = new LocationInterceptionArgsImpl<long>(this, Arguments.Empty);
				args.Location = ReviewBaseInterceptors.Entity4IdLocation;
				args.TypedBinding = Entity4IdBinding.Instance;
				// As in every setter, this name literal must track the property name, since only
				// the set path passes it to the aspect.
				args.LocationName = "Entity_4_ID";
				args.TypedValue = value;
				ReviewBaseInterceptors.Entity4IdAspect.OnSetValue(args);
			}
		}
	}
}
