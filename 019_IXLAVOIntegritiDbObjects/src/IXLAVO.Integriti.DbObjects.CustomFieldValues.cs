/*
 * Stores a custom field's value in one of several typed forms (string, long, boolean, double,
 * Guid), each a subclass of CustomFieldValue that exposes the same untyped Value property and a
 * fixed ValueType. Every Value setter turns the incoming object into the subclass's own type, then
 * assigns the typed property. Each typed property does not touch its field directly: its getter
 * and setter build PostSharp LocationInterceptionArgs and hand them to a shared aspect instance. A
 * private nested binding gives that aspect the read and write path back to the private field.
 */
using System;
using Integriti.Aspects;
using IXLAVO.ORM.Mapping;
using PostSharp.Aspects;
using PostSharp.Aspects.Internals;
using PostSharp.Reflection;

namespace IXLAVO.Integriti.DbObjects
{
	/// <summary>
	/// String-valued custom field whose IndexedStringValue column is listed in the
	/// IX_IndexedStringValue index after FieldDefinitionID.
	/// </summary>
	[Index("IX_IndexedStringValue", false, new String[]
	{
		"FieldDefinitionID",
		"IndexedStringValue",
		"^Entity_ID"
	})]
	[Union]
	[TypeId(CustomValueType.IndexedString)]
	public class IndexedStringCustomFieldValue : IXLAVO.Integriti.DbObjects.CustomFieldValue
	{
		// Backing store for IndexedStringValue, reached only through the binding's GetValue and
		// SetValue.
		private String indexedStringValue;

		public override CustomValueType ValueType
		{
			get
			{
				return CustomValueType.IndexedString;
			}
		}

		public override Object Value
		{
			get
			{
				return IndexedStringValue;
			}
			set
			{
				// The "as" cast means any non-string input, such as the integer 5, stores null
				// rather than its text.
				IndexedStringValue = value as String;
			}
		}

		// The column is declared with a length of 250.
		[Column(FieldLength = 250)]
		public String IndexedStringValue
		{
			get
			{
				// The getter returns whatever the aspect leaves in TypedValue after OnGetValue, so
				// the field is read only if the aspect goes through the binding.
				LocationInterceptionArgsImpl<String> args = new LocationInterceptionArgsImpl<String>(this, Arguments.Empty);
				args.Location = IndexedStringCustomFieldValueAspects.IndexedStringValueLocation;
				args.TypedBinding = IndexedStringValueBinding.Instance;
				IndexedStringCustomFieldValueAspects.IndexedStringValueAspect.OnGetValue(args);
				return args.TypedValue;
			}
			set
			{
				// Unlike the getter, the setter also fills LocationName, and the new value reaches
				// the field only through the aspect's OnSetValue.
				LocationInterceptionArgsImpl<String> args = new LocationInterceptionArgsImpl<String>(this, Arguments.Empty);
				args.Location = IndexedStringCustomFieldValueAspects.IndexedStringValueLocation;
				args.TypedBinding = IndexedStringValueBinding.Instance;
				args.LocationName = "IndexedStringValue";
				args.TypedValue = value;
				IndexedStringCustomFieldValueAspects.IndexedStringValueAspect.OnSetValue(args);
			}
		}

		// Private field accessors called by IndexedStringValueBinding, giving the aspect a way to
		// reach the field.
		private String GetIndexedStringValueField()
		{
			return indexedStringValue;
		}

		private void SetIndexedStringValueField(String value)
		{
			indexedStringValue = value;
		}

		// Singleton binding that lets the aspect read and write indexedStringValue for a given
		// instance.
		[DebuggerAspectGeneratedCode]
		private sealed class IndexedStringValueBinding : LocationBinding<String>
		{
			public static IndexedStringValueBinding Instance;

			private static LocationInfo locationInfo;

			private IndexedStringValueBinding()
			{
			}

			static IndexedStringValueBinding()
			{
				// Looks up the property's getter and setter by name through reflection; renaming
				// IndexedStringValue or changing its type would make these lookups miss.
				locationInfo = ReflectionHelper.GetLocation(typeof(IndexedStringCustomFieldValue), typeof(IndexedStringCustomFieldValue).GetMethod("get_IndexedStringValue", new Type[]
				{
				}), typeof(IndexedStringCustomFieldValue).GetMethod("set_IndexedStringValue", new Type[]
				{
					typeof(String)
				}));
				Instance = new IndexedStringValueBinding();
			}

			public override DeclarationIdentifier DeclarationIdentifier
			{
				get
				{
					return new DeclarationIdentifier(6772784124363735042L);
				}
			}

			public override LocationInfo LocationInfo
			{
				get
				{
					return locationInfo;
				}
			}

			/// <summary>
			/// The instance is cast to IndexedStringCustomFieldValue, so the binding works only
			/// with objects of this class or a subclass.
			/// </summary>
			public override String GetValue(ref Object instance, Arguments index, Object aspectArgs)
			{
				return ((IndexedStringCustomFieldValue)instance).GetIndexedStringValueField();
			}

			public override void SetValue(ref Object instance, Arguments index, String value, Object aspectArgs)
			{
				((IndexedStringCustomFieldValue)instance).SetIndexedStringValueField(value);
			}
		}
	}

	/// <summary>
	/// Boolean field kept in the inherited LongValue column, so it shares LongCustomFieldValue's
	/// storage and its IX_LongValue index.
	/// </summary>
	[TypeId(CustomValueType.Boolean)]
	[Union]
	public class BoolCustomFieldValue : IXLAVO.Integriti.DbObjects.LongCustomFieldValue
	{
		public override CustomValueType ValueType
		{
			get
			{
				return CustomValueType.Boolean;
			}
		}

		public override Object Value
		{
			get
			{
				// Any non-zero long reads as true, so a stored 5 or -1 both come back as true.
				return LongValue != 0L;
			}
			set
			{
				// Reuses the long conversion: true gives 1, "7" gives 7 (read back as true), and
				// input that fails to convert gives 0 (false).
				LongValue = ConvertToLong(value);
			}
		}
	}

	/// <summary>
	/// 64-bit integer custom field, and base class for BoolCustomFieldValue.
	/// </summary>
	[TypeId(CustomValueType.Long)]
	[Union]
	[Index("IX_LongValue", false, new String[]
	{
		"FieldDefinitionID",
		"LongValue",
		"^Entity_ID"
	})]
	public class LongCustomFieldValue : IXLAVO.Integriti.DbObjects.CustomFieldValue
	{
		private Int64 longValue;

		public override CustomValueType ValueType
		{
			get
			{
				return CustomValueType.Long;
			}
		}

		public override Object Value
		{
			get
			{
				return LongValue;
			}
			set
			{
				LongValue = ConvertToLong(value);
			}
		}

		// Converts an untyped input to Int64, used by both this class and BoolCustomFieldValue.
		// Int64 passes through, Int32 widens, and Boolean maps to 1 or 0. Any other type goes to
		// Convert.ChangeType.
		internal Int64 ConvertToLong(Object value)
		{
			if (value is Int64)
			{
				Int64 result;
				result = (Int64)value;
				return result;
			}
			if (value is Int32)
			{
				Int32 result;
				result = (Int32)value;
				return result;
			}
			if (value is Boolean)
			{
				Boolean flag;
				Int64 result;
				flag = (Boolean)value;
				result = flag != false ? 1 : 0;
				return result;
			}
			// Convert.ChangeType rounds doubles to the nearest integer with ties to even (2.5
			// gives 2, 3.7 gives 4). It parses strings such as "42" to 42, and it throws on null,
			// on non-numeric text and on out-of-range values like 1e20.
			try
			{
				return (Int64)Convert.ChangeType(value, typeof(Int64));
			}
			catch (Exception)
			{
			}
			// Every failed conversion, including null input, ends here as 0, so bad input cannot
			// be told apart from a real zero.
			return 0;
		}

		// The getter and setter follow the same aspect pattern as IndexedStringValue, with
		// LongValueBinding reaching longValue.
		[Column]
		public Int64 LongValue
		{
			get
			{
				LocationInterceptionArgsImpl<Int64> args = new LocationInterceptionArgsImpl<Int64>(this, Arguments.Empty);
				args.Location = LongCustomFieldValueAspects.LongValueLocation;
				args.TypedBinding = LongValueBinding.Instance;
				LongCustomFieldValueAspects.LongValueAspect.OnGetValue(args);
				return args.TypedValue;
			}
			set
			{
				LocationInterceptionArgsImpl<Int64> args = new LocationInterceptionArgsImpl<Int64>(this, Arguments.Empty);
				args.Location = LongCustomFieldValueAspects.LongValueLocation;
				args.TypedBinding = LongValueBinding.Instance;
				args.LocationName = "LongValue";
				args.TypedValue = value;
				LongCustomFieldValueAspects.LongValueAspect.OnSetValue(args);
			}
		}

		private Int64 GetLongValueField()
		{
			return longValue;
		}

		private void SetLongValueField(Int64 value)
		{
			longValue = value;
		}

		// Singleton binding that exposes longValue to the aspect. Its static constructor finds
		// get_LongValue and set_LongValue(Int64) by name.
		[DebuggerAspectGeneratedCode]
		private sealed class LongValueBinding : LocationBinding<Int64>
		{
			public static LongValueBinding Instance;

			private static LocationInfo locationInfo;

			private LongValueBinding()
			{
			}

			static LongValueBinding()
			{
				locationInfo = ReflectionHelper.GetLocation(typeof(LongCustomFieldValue), typeof(LongCustomFieldValue).GetMethod("get_LongValue", new Type[]
				{
				}), typeof(LongCustomFieldValue).GetMethod("set_LongValue", new Type[]
				{
					typeof(Int64)
				}));
				Instance = new LongValueBinding();
			}

			public override DeclarationIdentifier DeclarationIdentifier
			{
				get
				{
					return new DeclarationIdentifier(6772784124363931650L);
				}
			}

			public override LocationInfo LocationInfo
			{
				get
				{
					return locationInfo;
				}
			}

			public override Int64 GetValue(ref Object instance, Arguments index, Object aspectArgs)
			{
				return ((LongCustomFieldValue)instance).GetLongValueField();
			}

			public override void SetValue(ref Object instance, Arguments index, Int64 value, Object aspectArgs)
			{
				((LongCustomFieldValue)instance).SetLongValueField(value);
			}
		}
	}

	/// <summary>
	/// Double-precision custom field with its own IX_DoubleValue index.
	/// </summary>
	[TypeId(CustomValueType.Double)]
	[Index("IX_DoubleValue", false, new String[]
	{
		"FieldDefinitionID",
		"DoubleValue",
		"^Entity_ID"
	})]
	[Union]
	public class DoubleCustomFieldValue : IXLAVO.Integriti.DbObjects.CustomFieldValue
	{
		private Double doubleValue;

		public override CustomValueType ValueType
		{
			get
			{
				return CustomValueType.Double;
			}
		}

		public override Object Value
		{
			get
			{
				return DoubleValue;
			}
			set
			{
				DoubleValue = ConvertToDouble(value);
			}
		}

		// Converts an untyped input to Double. Double passes through, while Single and Int32 are
		// widened. Other inputs, such as Int64, decimal or text, go to Convert.ChangeType.
		private Double ConvertToDouble(Object value)
		{
			if (value is Double)
			{
				Double result;
				result = (Double)value;
				return result;
			}
			if (value is Single)
			{
				Single single;
				Double result;
				single = (Single)value;
				// Widening keeps the float's binary value rather than its decimal text, so 0.1f
				// becomes about 0.100000001490116.
				result = single;
				return result;
			}
			if (value is Int32)
			{
				Int32 result;
				result = (Int32)value;
				return result;
			}
			// Strings are parsed with the current culture, so "1.5" may fail where the decimal
			// separator is a comma.
			try
			{
				return (Double)Convert.ChangeType(value, typeof(Double));
			}
			catch (Exception)
			{
			}
			// Null, unparsable or non-convertible input yields 0.
			return 0;
		}

		// The aspect pattern matches the other typed properties, with DoubleValueBinding reaching
		// doubleValue.
		[Column]
		public Double DoubleValue
		{
			get
			{
				LocationInterceptionArgsImpl<Double> args = new LocationInterceptionArgsImpl<Double>(this, Arguments.Empty);
				args.Location = DoubleCustomFieldValueAspects.DoubleValueLocation;
				args.TypedBinding = DoubleValueBinding.Instance;
				DoubleCustomFieldValueAspects.DoubleValueAspect.OnGetValue(args);
				return args.TypedValue;
			}
			set
			{
				LocationInterceptionArgsImpl<Double> args = new LocationInterceptionArgsImpl<Double>(this, Arguments.Empty);
				args.Location = DoubleCustomFieldValueAspects.DoubleValueLocation;
				args.TypedBinding = DoubleValueBinding.Instance;
				args.LocationName = "DoubleValue";
				args.TypedValue = value;
				DoubleCustomFieldValueAspects.DoubleValueAspect.OnSetValue(args);
			}
		}

		private Double GetDoubleValueField()
		{
			return doubleValue;
		}

		private void SetDoubleValueField(Double value)
		{
			doubleValue = value;
		}

		[DebuggerAspectGeneratedCode]
		private sealed class DoubleValueBinding : LocationBinding<Double>
		{
			public static DoubleValueBinding Instance;

			private static LocationInfo locationInfo;

			private DoubleValueBinding()
			{
			}

			static DoubleValueBinding()
			{
				locationInfo = ReflectionHelper.GetLocation(typeof(DoubleCustomFieldValue), typeof(DoubleCustomFieldValue).GetMethod("get_DoubleValue", new Type[]
				{
				}), typeof(DoubleCustomFieldValue).GetMethod("set_DoubleValue", new Type[]
				{
					typeof(Double)
				}));
				Instance = new DoubleValueBinding();
			}

			public override DeclarationIdentifier DeclarationIdentifier
			{
				get
				{
					return new DeclarationIdentifier(6772784124363866114L);
				}
			}

			public override LocationInfo LocationInfo
			{
				get
				{
					return locationInfo;
				}
			}

			public override Double GetValue(ref Object instance, Arguments index, Object aspectArgs)
			{
				return ((DoubleCustomFieldValue)instance).GetDoubleValueField();
			}

			public override void SetValue(ref Object instance, Arguments index, Double value, Object aspectArgs)
			{
				((DoubleCustomFieldValue)instance).SetDoubleValueField(value);
			}
		}
	}

	/// <summary>
	/// Guid custom field; it carries no Index attribute, unlike the other value classes.
	/// </summary>
	[UnionAttribute]
	[ORM.Mapping.TypeId(CustomValueType.Guid)]
	public class GuidCustomFieldValue : IXLAVO.Integriti.DbObjects.CustomFieldValue
	{
		private Guid guidValue;

		public GuidCustomFieldValue()
		{
			// Each new instance starts with a fresh random Guid, assigned through the property and
			// therefore through the aspect's OnSetValue.
			GuidValue = Guid.NewGuid();
		}

		public override CustomValueType ValueType
		{
			get
			{
				return CustomValueType.Guid;
			}
		}

		public override Object Value
		{
			get
			{
				return GuidValue;
			}
			set
			{
				// A failed conversion stores Guid.Empty, which replaces the Guid set in the
				// constructor.
				GuidValue = ConvertToGuid(value);
			}
		}

		/// <summary>
		/// Accepts a Guid, or a string that Guid.TryParse accepts, such as the hyphenated
		/// 32-hex-digit form. Any other input gives Guid.Empty.
		/// </summary>
		private Guid ConvertToGuid(Object value)
		{
			if (value is Guid)
			{
				return (Guid)value;
			}
			String text = value as String;
			Guid parsed;
			// The null check keeps non-string objects and null out of TryParse, and they fall
			// through to Guid.Empty.
			if (text != null && Guid.TryParse(text, out parsed))
			{
				return parsed;
			}
			return Guid.Empty;
		}

		[Column]
		public Guid GuidValue
		{
			// The getter and setter follow the same aspect pattern, with GuidValueBinding reaching
			// guidValue.
			get
			{
				LocationInterceptionArgsImpl<Guid> args = new LocationInterceptionArgsImpl<Guid>(this, Arguments.Empty);
				args.Location = GuidCustomFieldValueAspects.GuidValueLocation;
				args.TypedBinding = GuidValueBinding.Instance;
				GuidCustomFieldValueAspects.GuidValueAspect.OnGetValue(args);
				return args.TypedValue;
			}
			set
			{
				LocationInterceptionArgsImpl<Guid> args = new LocationInterceptionArgsImpl<Guid>(this, Arguments.Empty);
				args.Location = GuidCustomFieldValueAspects.GuidValueLocation;
				args.TypedBinding = GuidValueBinding.Instance;
				args.LocationName = "GuidValue";
				args.TypedValue = value;
				GuidCustomFieldValueAspects.GuidValueAspect.OnSetValue(args);
			}
		}

		private Guid GetGuidValueField()
		{
			return guidValue;
		}

		private void SetGuidValueField(Guid value)
		{
			guidValue = value;
		}

		/// <summary>
		/// Singleton binding that exposes guidValue to the aspect. Its static constructor finds
		/// get_GuidValue and set_GuidValue(Guid) by name.
		/// </summary>
		[DebuggerAspectGeneratedCode]
		private sealed class GuidValueBinding : LocationBinding<Guid>
		{
			public static GuidValueBinding Instance;

			private static LocationInfo locationInfo;

			private GuidValueBinding()
			{
			}

			static GuidValueBinding()
			{
				locationInfo = ReflectionHelper.GetLocation(typeof(GuidCustomFieldValue), typeof(GuidCustomFieldValue).GetMethod("get_GuidValue", new Type[]
				{
				}), typeof(GuidCustomFieldValue).GetMethod("set_GuidValue", new Type[]
				{
					typeof(Guid)
				}));
				Instance = new GuidValueBinding();
			}

			public override DeclarationIdentifier DeclarationIdentifier
			{
				get
				{
					return new DeclarationIdentifier(6772784124363997186L);
				}
			}

			public override LocationInfo LocationInfo
			{
				get
				{
					return locationInfo;
				}
			}

			public override Guid GetValue(ref Object instance, Arguments index, Object aspectArgs)
			{
				return ((GuidCustomFieldValue)instance).GetGuidValueField();
			}

			public override void SetValue(ref Object instance, Arguments index, Guid value, Object aspectArgs)
			{
				((GuidCustomFieldValue)instance).SetGuidValueField(value);
			}
		}
	}
}
