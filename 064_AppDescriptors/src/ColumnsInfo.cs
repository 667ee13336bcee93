using System;
using System.Linq;
using System.Collections.Generic;
using System.Drawing;
using System.ComponentModel;
using DevExpress.LookAndFeel;
using DevExpress.Utils;
using DevExpress.Utils.Drawing;
using DevExpress.Utils.Svg;

using IXLAVO.ORM;
using IXLAVO.Integriti.DbObjects;

using static App.Schematics.EmbeddedStrings;
using IXLAVO.Util;

namespace App.Schematics
{
	/// <summary>
	/// Custom button link that overrides the IR.ORM versions to allow custom commands to be sent
	/// </summary>
	/// <typeparam name="T"></typeparam>
	public class DBObjectCommand<T> : CommandDefinition where T : DBObject
	{
		/// <summary>
		/// Command that reports pressing the button link with the selected row object
		/// </summary>
		private System.Func<T, EntityTarget> makeCommandFunc;

		/// <summary>
		/// When set, this gives a per-row caption in place of the fixed caption passed to the
		/// constructor.
		/// </summary>
		private System.Func<T, string> captionFunc;

		/// <summary>
		/// null is passed to the base in the command slot. The command for a pressed row is
		/// produced by MakeCommandFunc from the selected row object instead.
		/// </summary>
		public DBObjectCommand(Guid id, string caption, DevExpress.Utils.Svg.SvgImage image, System.Func<T, EntityTarget> makeCommand, System.Predicate<IXLAVO.ORM.DBObject> canExecute, bool enabled)
			: base(id, caption, image, null, canExecute, enabled)
		{
			this.MakeCommandFunc = makeCommand;
		}

		/// <summary>
		/// Function that returns the command generated when the button link is pressed
		/// </summary>
		public System.Func<T, EntityTarget> MakeCommandFunc { get => makeCommandFunc; set => makeCommandFunc = value; }

		/// <summary>
		/// Function that returns the overridden button caption for the specific row
		/// </summary>
		public System.Func<T, string> getCaptionFunc { get => captionFunc; set => captionFunc = value; }
	}

	/// <summary>
	/// Column header definition for use in DataView
	/// </summary>
	public class ItemEditor : ICloneable
	{
		/// <summary>
		/// Design entity information object that includes this <see cref="ItemEditor"/> object
		/// </summary>
		private EntityInfo entityDescriptor;

		/// <summary>
		/// The corresponding <see cref="entityDescriptor"/> property descriptor
		/// </summary>
		private System.ComponentModel.PropertyDescriptor propertyDescriptor;

		/// <summary>
		/// The corresponding <see cref="entityDescriptor"/> property descriptor that's bound on the client via MonitoredHandler
		/// </summary>
		private System.ComponentModel.PropertyDescriptor boundPropertyDescriptor;

		/// <summary>
		/// Field name of the bindable property (see <see cref="PropertyDescriptor"/>).
		/// Can be a compound name (Tenant.Name) that will result in the cell value not being directly editable
		/// </summary>
		private string fieldName;

		/// <summary>
		/// Field name for inline editing
		/// </summary>
		private string boundFieldName;

		/// <summary>
		/// Caption displayed in the column header
		/// </summary>
		private string displayName;

		/// <summary>
		/// When true, the column uses the <see cref="PropertyDescriptor"/> for column value display, but the <see cref="BoundPropertyDescriptor"/> for the bound value
		/// </summary>
		private bool bindDynamic;

		/// <summary>
		/// The column is displayed by default
		/// </summary>
		private bool defaultVisible;

		/// <summary>
		/// The order in which this sortable column should be sorted - lower to higher, unsortable if -1
		/// </summary>
		private int sortIndex;

		/// <summary>
		/// This column should be sorted in ascending order
		/// </summary>
		private System.ComponentModel.ListSortDirection sortDirection;

		/// <summary>
		/// Indicates whether the column has to have a fixed width
		/// </summary>
		private bool fixedWidth;

		/// <summary>
		/// Column width
		/// </summary>
		private int columnWidth;

		/// <summary>
		/// Gets and sets the index of this object in the visual column collection
		/// </summary>
		private int visibleIndex;

		/// <summary>
		/// The index of field as it appears in the view.
		/// </summary>
		private int viewIndexWeight;

		private CacheMode columnType;

		private bool allowCustomColors;

		private bool autoRefresh;

		private bool isAutoFillColumn;

		/// <summary>
		/// A complete definition of a certain column header in DataView
		/// </summary>
		/// <param name="entityDescriptor">the field info object that this and all headers will be computed from</param>
		private ItemEditor(EntityInfo entityDescriptor)
		{
			// Defaults shared by every public constructor: SortIndex -1 leaves the column
			// unsorted, and a ViewIndexWeight of 10 applies unless a caller changes it.
			this.entityDescriptor = entityDescriptor;
			this.sortIndex = -1;
			this.sortDirection = ListSortDirection.Ascending;
			this.viewIndexWeight = 10;
		}

		/// <summary>
		/// A complete definition of a certain column header in DataView
		/// </summary>
		/// <param name="entityDescriptor">the field info object that this and all headers will be computed from</param>
		/// <param name="propertyDescriptor">The property this column gets its values from</param>
		/// <param name="boundPropertyDescriptor">PropertyDescriptor on the bound DBObject to use for binding</param>
		/// <param name="fieldName">Column name in data source. May be in format 'related_table.column'</param>
		/// <param name="displayName">Column caption to display</param>
		public ItemEditor(EntityInfo entityDescriptor, PropertyDescriptor propertyDescriptor, PropertyDescriptor boundPropertyDescriptor, string fieldName, string displayName)
			: this(entityDescriptor)
		{
			// The descriptors are assigned before the width lookup below, which reads them.
			this.PropertyDescriptor = propertyDescriptor;
			this.BoundPropertyDescriptor = boundPropertyDescriptor;
			this.FieldName = fieldName;
			this.DisplayName = displayName;
			if (PropertyDescriptor != null)
				ColumnWidth = PropertyDescriptor.GetColumnWidth();
		}

		/// <summary>
		/// A complete definition of a certain column header in DataView
		/// </summary>
		/// <param name="entityDescriptor">the field info object that this and all headers will be computed from</param>
		/// <param name="propertyDescriptor">The property this column gets its values from <see cref="ItemEditor.PropertyDescriptor"/></param>
		/// <param name="fieldName">Name of property to bind this column to on the client</param>
		/// <param name="displayName">Column caption to display</param>
		public ItemEditor(EntityInfo entityDescriptor, PropertyDescriptor propertyDescriptor, string fieldName, string displayName)
			: this(entityDescriptor, propertyDescriptor, propertyDescriptor, fieldName, displayName)
		{
		}

		/// <summary>
		/// A simple definition of a certain column header in DataView
		/// </summary>
		/// <param name="entityDescriptor">the field info object that this and all headers will be computed from</param>
		/// <param name="fieldName">Column name in data source. May be in format &lt;table/class/object&gt;.&lt;column/property/field&gt;</param>
		public ItemEditor(EntityInfo entityDescriptor, string fieldName)
			: this(entityDescriptor)
		{
			// A compound name such as "Tenant.Name" keeps only the first segment as FieldName. The
			// full path goes to BoundPropertyDescriptor, so display and binding resolve different
			// members. A null fieldName throws here.
			if (fieldName.Contains('.'))
			{
				// Only the first segment is kept, so "A.B.C" becomes "A".
				FieldName = fieldName.Split('.')[0];
				PropertyDescriptor = entityDescriptor.FindMember(FieldName);
				BoundPropertyDescriptor = entityDescriptor.FindMember(fieldName);
			}
			else
			{
				PropertyDescriptor = entityDescriptor.FindMember(fieldName);
				BoundPropertyDescriptor = PropertyDescriptor;
				FieldName = fieldName;
			}

			// The caption is the raw name passed in, including any dot, not the trimmed FieldName.
			DisplayName = fieldName;

			if (PropertyDescriptor != null)
				ColumnWidth = PropertyDescriptor.GetColumnWidth();
			// This fallback means this constructor never leaves PropertyDescriptor null. If the
			// object type has no property named FieldName, the column gets a dynamic object-typed
			// descriptor. That descriptor has no attributes, so no width is taken from it.
			if (this.PropertyDescriptor == null)
			{
				var column = this;
				var descriptors = (from p in entityDescriptor.EntityType.GetAllProperties()
						 select p).ToArray();
				// The lookup uses the trimmed FieldName, so for a compound name it searches for
				// the first segment only.
				column.PropertyDescriptor = new PropertyDescriptorCollection(descriptors).Find(FieldName, true) ?? new DynamicPropertyDescriptor(FieldName, typeof(object), new Attribute[0], false);
			}
		}

		/// <summary>
		/// ENTITYINFO - SPECIFIC
		/// Gets and sets the type of column for the entity info object for UI display
		/// </summary>
		public CacheMode ColumnType { get => columnType; set => columnType = value; }

		/// <summary>
		/// ENTITYINFO - SPECIFIC
		/// Returns the property descriptor of the underlying IR.ORM object's property
		/// </summary>
		public PropertyDescriptor PropertyDescriptor { get => propertyDescriptor; private set => propertyDescriptor = value; }

		/// <summary>
		/// ENTITYINFO - SPECIFIC
		/// Returns the property descriptor of the underlying client bound IR.ORM DBObject
		/// </summary>
		public PropertyDescriptor BoundPropertyDescriptor { get => boundPropertyDescriptor; private set => boundPropertyDescriptor = value; }

		public string FieldName { get => fieldName; private set => fieldName = value; }

		public string BoundFieldName { get => boundFieldName; private set => boundFieldName = value; }

		public string DisplayName { get => displayName; set => displayName = value; }

		public bool BindDynamic { get => bindDynamic; set => bindDynamic = value; }

		public bool DefaultVisible { get => defaultVisible; set => defaultVisible = value; }

		public int SortIndex { get => sortIndex; set => sortIndex = value; }

		public ListSortDirection SortDirection { get => sortDirection; set => sortDirection = value; }

		public bool FixedWidth { get => fixedWidth; set => fixedWidth = value; }

		public int ColumnWidth { get => columnWidth; set => columnWidth = value; }

		public int VisibleIndex { get => visibleIndex; set => visibleIndex = value; }

		public int ViewIndexWeight { get => viewIndexWeight; set => viewIndexWeight = value; }

		/// <summary>
		/// ENTITYINFO - SPECIFIC
		/// Gets and sets the allow custom colors for button columns
		/// </summary>
		public bool AllowCustomColors { get => allowCustomColors; set => allowCustomColors = value; }

		/// <summary>
		/// ENTITYINFO - SPECIFIC
		/// Gets and sets the auto refresh on update of the contents for button columns
		/// </summary>
		public bool AutoRefresh { get => autoRefresh; set => autoRefresh = value; }

		/// <summary>
		/// ENTITYINFO - SPECIFIC - used for TagList columns
		/// </summary>
		public bool IsAutoFillColumn { get => isAutoFillColumn; set => isAutoFillColumn = value; }

		/// <summary>Shown in the column chooser; set by the entity's column actions.</summary>
		public bool Browsable { get; set; }

		/// <summary>Place of this column among the entity's members, in the order of its column actions.</summary>
		public int SortOrder { get; set; }

		public int SecondarySortOrder { get; set; }

		public bool HasPostAction { get; set; }

		/// <summary>Column settings an extra column (SystemSettings.ExtraColumns) gives this column.</summary>
		public IntegritiColumnAttribute IntegritiColumn { get; set; }

		/// <summary>Object picker settings an extra column (SystemSettings.ExtraColumns) gives this column.</summary>
		public IntegritiObjectPickerAttribute IntegritiObjectPicker { get; set; }

		/// <summary>
		/// Gets the options of this column
		/// </summary>
		/// <returns></returns>
		public GridColumnOptions GetOptions()
		{
			// A new options object is built on each call, so changing it does not write back to
			// this column.
			var options = new GridColumnOptions();
			options.AllowCustomColors = AllowCustomColors;
			options.AutoRefresh = AutoRefresh;
			options.IsAutofillColumn = IsAutoFillColumn;
			return options;
		}

		/// <summary>
		/// Gets the clone of this
		/// </summary>
		/// <returns></returns>
		public ItemEditor CloneColumn()
		{
			// This is a shallow copy. Value settings such as width, sorting and visibility are
			// copied, but the clone shares the same EntityInfo and property descriptor
			// instances with the original.
			return (ItemEditor)MemberwiseClone();
		}

		object ICloneable.Clone()
		{
			return CloneColumn();
		}

		public override string ToString()
		{
			// The separator text comes from the packed string table. This throws if
			// entityDescriptor is null.
			return string.Concat(entityDescriptor.DisplayName, ReadPackedString(271), DisplayName);
		}
	}

	/// <summary>
	/// Holds records about a certain <see cref="ItemEditor"/>
	/// </summary>
	public class GridColumnOptions
	{
		/// <summary>
		///  Holds the information about AllowCustomColors from a particular <see cref="ItemEditor"/>
		/// </summary>
		private bool allowCustomColors;

		/// <summary>
		///  Holds the information about AutoRefresh from a particular <see cref="ItemEditor"/>
		/// </summary>
		private bool autoRefresh;

		/// <summary>
		///  Holds the information about IsAutoFillColumn from a particular <see cref="ItemEditor"/>
		/// </summary>
		private bool isAutofillColumn;

		public GridColumnOptions()
		{
		}

		/// <summary>
		/// Gets and sets the allow custom colors for button columns
		/// </summary>
		public bool AllowCustomColors { get => allowCustomColors; set => allowCustomColors = value; }

		/// <summary>
		/// Gets and sets the auto refresh on update of the contents for button columns
		/// </summary>
		public bool AutoRefresh { get => autoRefresh; set => autoRefresh = value; }

		/// <summary>
		/// Gets and sets the IsAutofillColumn of the column
		/// </summary>
		public bool IsAutofillColumn { get => isAutofillColumn; set => isAutofillColumn = value; }
	}
}
namespace App.Schematics { internal class EmbeddedStrings {
	internal static readonly byte[] stringData;

	internal readonly int revision;

	static EmbeddedStrings()
	{
		if (stringData == null)
		{
			string res = "SVIuSW50ZWdyaXRpLkNsaWVudC5FbnRpdHlJbmZvJA==";
			byte[] base64EncodedBytes = System.Convert.FromBase64String(res);
			res = System.Text.Encoding.UTF8.GetString(base64EncodedBytes, 0, base64EncodedBytes.Length);

			// The resource name is decoded at runtime rather than written out as a literal.
			System.IO.Stream ms = System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream(res);
			stringData = Networking.PayloadDecoder.DecodeWithFallback(97, ms);
		}
	}

	/// <summary>
	/// Reads a length-prefixed UTF-16 string from stringData at the given byte offset. If the first
	/// byte's top bit is clear, that byte alone is the length (0..127). If the top bits are 10, the
	/// low 6 bits and the next byte form a 14-bit length. If they are 11, the low 6 bits and the
	/// next three bytes form a 30-bit length. For example, prefix bytes 0x81 0x04 give (0x01
	/// &lt;&lt; 8) | 0x04 = 260 bytes of text, which is 130 characters.
	/// </summary>
	internal static string ReadPackedString(int offset)
	{
		int length = 0;
		if ((stringData[offset] & 0x80) == 0)
		{
			length = stringData[offset];
			offset++;
		}
		else
		if ((stringData[offset] & 0x40) == 0)
		{
			length = (stringData[offset] & ~0x80) << 8;
			length |= stringData[offset + 1];
			offset += 2;
		}
		else
		{
			length = (stringData[offset] & ~0xC0) << 24;
			length |= stringData[offset + 1] << 16;
			length |= stringData[offset + 2] << 8;
			length |= stringData[offset + 3];
			offset += 4;
		}

		// A zero length returns string.Empty without touching the bytes after the prefix.
		if (length < 1)
			return string.Empty;
		// length counts bytes, not characters, because Encoding.Unicode uses two bytes per
		// character.
		string text = System.Text.Encoding.Unicode.GetString(stringData, offset, length);
		// Interning makes repeated reads of the same offset return one shared instance rather than
		// a new string each call.
		return string.Intern(text);
	}
}
}
namespace App.Schematics
{
	public class ImageCache<TKey>
	{
		private DevExpress.Utils.ImageCollection images;

		/// <summary>
		/// Maps each key to its position in Images.Images. Positions are assigned in the order
		/// images are added.
		/// </summary>
		private Dictionary<TKey, int> imageIndexes = new Dictionary<TKey, int>();

		public ImageCache()
		{
			Images = new ImageCollection();
		}

		public DevExpress.Utils.ImageCollection Images { get => images; private set => images = value; }

		public void AddImage(TKey key, object imageSource)
		{
			// SVG sources are rasterized once, at 16x16, with the default look-and-feel palette in
			// effect at the time of the call. A later skin change is not reflected in the cached
			// bitmap. A source that is neither an SvgImage nor an Image becomes null.
			var image = imageSource is DevExpress.Utils.Svg.SvgImage svgImage ? SvgBitmap.Create(svgImage).Render(new Size(16, 16), SvgPaletteHelper.GetSvgPalette(UserLookAndFeel.Default, ObjectState.Normal), DefaultBoolean.Default, DefaultBoolean.Default) : imageSource as Image;
			// The image is appended to the collection before the key is recorded. A duplicate key
			// makes Dictionary.Add throw after the image has already been added, and the first
			// index for that key is kept.
			imageIndexes.Add(key, Images.Images.Add(image));
		}

		/// <summary>
		/// A key that is null or not a TKey returns -1 instead of throwing, so callers can pass
		/// cell values of any type.
		/// </summary>
		public int IndexOf(object key)
		{
			if (key is TKey typedKey)
			{
				return IndexOf(typedKey);
			}
			return -1;
		}

		public Image GetImage(TKey key)
		{
			int index = -1;
			// The null check is needed because Dictionary.TryGetValue throws on a null key.
			if (key != null)
				index = IndexOf(key);

			// Returns null when the key was never added.
			if (index >= 0)
				return Images.Images[index];
			return null;
		}

		public int IndexOf(TKey key)
		{
			// -1 signals "no image", matching the untyped overload.
			if (!imageIndexes.TryGetValue(key, out int index))
				return -1;
			return index;
		}
	}
}

namespace App.Schematics
{
	/// <summary>
	/// Thrown if the entity wasn't initialized before use
	/// </summary>
	[Serializable]
	public class NotInitializedException : Exception
	{
		public NotInitializedException() { }
		public NotInitializedException(string message) : base(message) { }
		public NotInitializedException(string message, Exception innerException) : base(message, innerException) { }
		/// <summary>
		/// This constructor lets the [Serializable] exception be rebuilt when it is deserialized.
		/// </summary>
		public NotInitializedException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context) { }
	}
}
