/*
 * Shows a browsable tree of the properties of a type, or of a supplied set of property
 * descriptors, in a DevExpress TreeList whose rows are TreeObject instances held in TreeObjectList
 * collections. Child rows are built on demand by TreeObject.GetChildren. Each PropertyObject
 * carries a dotted path name such as "Owner.Address", which FindNode and the TreeObjectList string
 * indexer use to walk down the tree. Row visibility comes from TreeObject.IsVisible through the
 * CustomRowFilter hook, combining the optional property filter, display attributes and the cast
 * type chosen in the second column. Focusing a valid row's name cell updates FocusedProperty and
 * raises SelectedPropertyChanged.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.ORM.Mapping;
using IXLAVO.Util;
using IXLAVO.Util.Translation;

namespace App.Schematics {
	public class PropertyTreeList : TreeList {
		public PropertyTreeList() {
			Initialize();
		}

		private Predicate<PropertyDescriptor> propertyFilter;
		[System.ComponentModel.DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Predicate<PropertyDescriptor> PropertyFilter {
			get { return this.propertyFilter; }
			set { this.propertyFilter = value; }
		}

		private IEnumerable<PropertyDescriptor> customRows;
		[System.ComponentModel.DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public IEnumerable<PropertyDescriptor> CustomRows {
			get { return this.customRows; }
			set { this.customRows = value; }
		}

		/// <summary>
		/// Last valid PropertyObject whose name cell was focused; it is set only by
		/// UpdateFocusedProperty and is not cleared when focus moves to a row or column that does
		/// not qualify.
		/// </summary>
		public PropertyObject FocusedProperty;

		public event EventHandler<PropertyObject> SelectedPropertyChanged;

		private void OnSelectedPropertyChanged() {
			SelectedPropertyChanged?.Invoke(this, this.FocusedProperty);
		}

		/// <summary>
		/// Wires both event handlers and builds the fixed columns once, at construction; data
		/// arrives later through SetRootObject or BindObjects.
		/// </summary>
		private void Initialize() {
			base.CustomRowFilter += this.OnCustomRowFilter;
			Settings();
			Columns();
		}

		private void Settings() {
			OptionsFind.ExpandNodesOnIncrementalSearch = true;
			OptionsBehavior.AllowExpandOnDblClick = false;
			// Columns are never generated from the data source, so only the three columns built in
			// Columns appear.
			OptionsBehavior.AutoPopulateColumns = false;
			OptionsCustomization.AllowColumnMoving = false;
			OptionsCustomization.AllowQuickHideColumns = false;
			OptionsFilter.AllowAutoFilterConditionChange = DefaultBoolean.False;
			OptionsFilter.ExpandNodesOnFiltering = false;
			OptionsFind.AllowIncrementalSearch = true;
			OptionsFind.ExpandNodesOnIncrementalSearch = true;
			OptionsView.BestFitMode = TreeListBestFitMode.Smart;
			OptionsView.ShowAutoFilterRow = true;
			// Headers are hidden, but the auto-filter row still lets the user type a filter into
			// the name column.
			OptionsView.ShowColumns = false;
			OptionsView.ShowFilterPanelMode = ShowFilterPanelMode.Never;
			OptionsView.ShowIndicator = false;

			this.CustomNodeCellEdit += this.OnCustomNodeCellEdit;
		}

		private void Columns() {
			// The name column is read-only and sorted ascending, so rows appear alphabetically by
			// display name whatever order their descriptors came in.
			this.colDisplayName = new TreeListColumn {
				FieldName = "DisplayName",
				FilterMode = ColumnFilterMode.DisplayText,
				MinWidth = 70,
				Name = "colDisplayName",
				SortIndex = 0,
				SortOrder = System.Windows.Forms.SortOrder.Ascending,
				Visible = true,
				VisibleIndex = 0,
				Width = 205,
			};
			this.colDisplayName.OptionsColumn.AllowEdit = false;
			this.colDisplayName.OptionsColumn.ReadOnly = true;
			this.colDisplayName.OptionsFilter.AutoFilterCondition = AutoFilterCondition.Contains;
			base.Columns.Add(this.colDisplayName);

			// The cast column stays editable; OnCustomNodeCellEdit gives it a combo only for rows
			// that have cast types.
			this.colSelectedCastType = new TreeListColumn {
				FieldName = "SelectedCastType",
				Name = "colSelectedCastType",
				Visible = true,
				VisibleIndex = 1,
				Width = 96,
			};
			this.colSelectedCastType.OptionsFilter.AllowAutoFilter = false;
			base.Columns.Add(this.colSelectedCastType);

			// Hidden column exposing each PropertyObject's dotted path, which FindNode reads
			// through FindNodeByFieldValue and GetValue.
			this.colPropName = new TreeListColumn {
				FieldName = "PropName",
				Name = "colPropName",
				Visible = false,
			};
			base.Columns.Add(this.colPropName);
		}

		private TreeListColumn colDisplayName;
		private TreeListColumn colSelectedCastType;
		private TreeListColumn colPropName;

		/// <summary>
		/// Custom rows go ahead of the root and get a null filter, so IsValid passes them;
		/// InsertItem drops a custom row whose name repeats an earlier one.
		/// </summary>
		public void SetRootObject(TreeObject rootObject) {
			var list = new PropertyTreeList.TreeObjectList();

			if (this.CustomRows != null) {
				foreach (System.ComponentModel.PropertyDescriptor item in this.CustomRows) {
					list.Add(new PropertyObject(item, null, null));
				}
			}

			list.Add(rootObject);
			BindObjects(list);
		}

		/// <summary>
		/// Replaces the data source, forces the tree to build its nodes, then expands the top
		/// level.
		/// </summary>
		public void BindObjects(PropertyTreeList.TreeObjectList objects) {
			this.DataSource = objects;
			this.ForceInitialize();
			this.ExpandToLevel(0);
		}

		/// <summary>
		/// Accepts a path string or a descriptor, whose Name is used as the path. Returns null for
		/// any other argument, for a path with no node, or when that node already has focus, so a
		/// result means focus actually moved.
		/// </summary>
		public PropertyObject FocusProperty(object property) {

			string path;
			switch (property) {
				case string name:
					path = name;
					break;
				case System.ComponentModel.PropertyDescriptor descriptor:
					path = descriptor.Name;
					break;
				default:
					return null;
			}

			var node = this.FindNode(path);
			if (node == null || node.Equals(this.FocusedNode))
				return null;

			node.Expanded = true;
			this.SetFocusedNode(node);
			return this.GetDataRecordByNode(node) as PropertyObject;
		}

		private TreeListNode FindNode(string path) {
			// Fast path: a node with exactly this PropName already exists in the built tree.
			var node = FindNodeByFieldValue("PropName", path);

			if (node != null) {
				return node;
			}
			else {
				// Otherwise walks down from the first top-level node that has children, matching
				// one growing prefix per step; for "A.B.C" the prefixes are "A", "A.B", then
				// "A.B.C", and the loop ends once index reaches the path length.
				node = base.Nodes.FirstOrDefault(n => n.HasChildren);
				var index = 0;

				while (index < path.Length) {
					var pathPrefix = path;
					if (node == null) {
						return null;
					}

					// Searching from index + 1 finds the next dot; when none remains, the whole
					// path becomes the last prefix.
					index = path.IndexOf('.', index + 1);

					if (index < 0) {
						index = path.Length;
					}

					pathPrefix = path.Substring(0, index);

					var childNode = node.Nodes.FirstOrDefault(n => pathPrefix.Equals(n.GetValue("PropName")));

					// When no child node matches, the prefix is looked up in the record's
					// generated children. If it is found, the parent's cast is set to the type
					// declaring that property, which is the type IsVisible compares against, and
					// the child nodes are searched once more.
					if (childNode == null) {
						var obj = this.GetDataRecordByNode(node) as TreeObject;
						if (obj != null) {
							var childObj = obj.GetChildren()?[pathPrefix] as PropertyObject;
							if (childObj != null) {
								node.SetValue("SelectedCastType", childObj.PropertyDesc.ComponentType);
								childNode = node?.Nodes?.FirstOrDefault(n => pathPrefix.Equals(n.GetValue("PropName")));
							}
						}
					}

					if (childNode == null) {
						return null;
					}

					node = childNode;
					// Each matched step is expanded, so the path down to the result is open.
					node.Expanded = true;
				}

				return node;
			}
		}

		/// <summary>
		/// Unlike FocusProperty, this neither moves focus nor skips the focused node; everything up
		/// to and including the last '&gt;' is dropped first, so "X&gt;A.B" is looked up as "A.B".
		/// </summary>
		public PropertyObject GetPropertyObject(object property) {
			string path;
			switch (property) {
				case string name:
					path = name;
					break;
				case System.ComponentModel.PropertyDescriptor descriptor:
					path = descriptor.Name;
					break;
				default:
					return null;
			}

			var index = path.LastIndexOf(">");
			if (index >= 0) {
				path = path.Substring(index + 1);
			}

			var node = this.FindNode(path);
			return this.GetDataRecordByNode(node) as PropertyObject;
		}

		/// <summary>
		/// FocusedProperty is updated and SelectedPropertyChanged raised before FocusedNodeChanged
		/// subscribers run.
		/// </summary>
		protected override void RaiseFocusedNodeChanged(TreeListNode oldNode, TreeListNode newNode) {
			this.UpdateFocusedProperty();
			base.RaiseFocusedNodeChanged(oldNode, newNode);
		}

		protected override void RaiseFocusedColumnChanged(int newVisibleIndex, int oldVisibleIndex) {

			// When you call SetFocusedNode, if this was being called
			// the WinForms/DevExpress focus level node was being forcibly set.
			if (oldVisibleIndex >= 0) {
				// A negative old index means no column had focus before, and that change leaves
				// FocusedProperty alone.
				this.UpdateFocusedProperty();
			}

			base.RaiseFocusedColumnChanged(newVisibleIndex, oldVisibleIndex);
		}

		/// <summary>
		/// Only a PropertyObject row with the name column focused and passing the filter qualifies;
		/// focusing the cast cell or a type or manual-properties row changes nothing.
		/// </summary>
		private void UpdateFocusedProperty() {
			var row = base.GetFocusedRow() as PropertyObject;
			if (row == null || (base.FocusedColumn?.FieldName != "DisplayName") || !row.IsValid())
				return;

			this.FocusedProperty = row;
			OnSelectedPropertyChanged();
		}

		/// <summary>
		/// This handler only hides rows. Visible TreeObjects and non-TreeObject rows are left
		/// unhandled, so the name column's Contains auto-filter still decides them.
		/// </summary>
		private void OnCustomRowFilter(object sender, CustomRowFilterEventArgs e) {
			var row = e.Row as PropertyTreeList.TreeObject;
			if (row == null) {
				return;
			}

			if (!row.IsVisible()) {
				e.Visible = row.IsVisible();
				e.Handled = true;
			}
		}

		/// <summary>
		/// Builds a fresh editor for each cast cell. Rows with a missing or non-abstract type have
		/// no cast list and get a read-only item. Other rows get a combo showing "as" plus the
		/// registry display name or type name, with the Type as the value.
		/// </summary>
		private void OnCustomNodeCellEdit(object sender, GetCustomNodeCellEditEventArgs e) {

			if (!e.Column.FieldName.Equals("SelectedCastType")) {
				return;
			}

			var value = this.GetDataRecordByNode(e.Node) as TreeObject;
			if (value?.CastTypes == null) {
				e.RepositoryItem = new RepositoryItem {
					ReadOnly = true,
				};
			}
			else {
				var combo = new RepositoryItemImageComboBox();
				foreach (System.Type casts in value.CastTypes) {
					combo.Items.Add(new ImageComboBoxItem(string.Format("as {0}", EntityInfo.Registry.GetTypeInfo(casts)?.DisplayName ?? casts.Name), casts));
				}

				combo.SelectedValueChanged += this.OnCastTypeChanged;
				e.RepositoryItem = combo;
			}
		}

		/// <summary>
		/// Closing the editor posts the chosen Type through VirtualTreeSetCellValue; refiltering
		/// then re-runs IsVisible, so children whose declaring type is not assignable from the new
		/// cast drop out.
		/// </summary>
		private void OnCastTypeChanged(object sender, EventArgs e) {
			base.CloseEditor();
			base.FilterNodes();
		}

		/// <summary>
		/// Base of every row: holds the optional filter shared down the tree, the cast choices for
		/// abstract types and the lazily built child list.
		/// </summary>
		public abstract class TreeObject {
			protected Predicate<PropertyDescriptor> m_propertyFilter;

			public TreeObject(Type type, Predicate<PropertyDescriptor> propertyFilter) {
				this.m_propertyFilter = propertyFilter;

				// For an abstract type, the cast list is the type itself followed by its derived
				// types in name order, and the type starts selected. For any other type, or none,
				// both stay null.
				if (type != null && type.IsAbstract) {
					this.CastTypes = ReflectionHelper.GetDerivedTypes(type).OrderBy(t => t.Name).ToList();
					this.CastTypes.Insert(0, type);
					this.SelectedCastType = type;
				}
			}

			public PropertyTreeList.TreeObject ParentObject { get; set; }

			public List<Type> CastTypes { get; set; }

			[IRDisplayName("Cast")]
			public Type SelectedCastType { get; set; }

			[IRDisplayName("Property")]
			public abstract string DisplayName { get; }
			public abstract Type BaseType { get; }

			public PropertyTreeList.TreeObjectList ChildProperties { get; set; }

			public PropertyTreeList.TreeObjectList GetChildren(bool forceRegenerate = false) {
				// Generate children lazily - only when required (e.g. expanded) to save time when opening
				if (this.ChildProperties != null && !forceRegenerate)
					return this.ChildProperties;

				// Every descriptor becomes a child here, and visibility is judged later by
				// IsVisible, so hidden children are still created; a repeated PropName within one
				// list is dropped by InsertItem.
				var newChildren = new TreeObjectList();
				foreach (PropertyDescriptor descriptor in this.GetPropertyDescriptors()) {
					newChildren.Add(CreateChildFromPropDesc(descriptor));
				}

				this.ChildProperties = newChildren;
				return this.ChildProperties;
			}

			/// <summary>
			/// Create a child from the given propertyDescriptor.
			/// </summary>
			protected abstract TreeObject CreateChildFromPropDesc(PropertyDescriptor propDesc);

			/// <summary>
			/// No children for a missing type, under a hidden parent, or for simple and generic
			/// list types. DBObject types use mapping metadata, and a MappingException falls back
			/// to reflection-based descriptors.
			/// </summary>
			protected virtual IEnumerable<PropertyDescriptor> GetPropertyDescriptors() {
				if (this.BaseType == null || (this.ParentObject != null && !this.ParentObject.IsVisible())
					|| Misc.IsSimpleType(this.BaseType) || Misc.IsGenericList(this.BaseType)) {

					return Enumerable.Empty<PropertyDescriptor>();
				}

				try {
					if (typeof(IXLAVO.ORM.DBObject).IsAssignableFrom(this.BaseType)) {
						return GetDbObjectProperties();
					}
				}
				catch (MappingException) {
				}

				return GetNonDbOBjectProperties();
			}

			/// <summary>
			/// Returns the declared properties followed by GetDerivedProperties, both taken from
			/// BaseType's type info without consulting CastTypes; unknown type info yields no
			/// children.
			/// </summary>
			IEnumerable<PropertyDescriptor> GetDbObjectProperties() {
				var objectTypeInfo = DBObjectTypeInfo.Get(this.BaseType);
				if (objectTypeInfo == null) {
					return new List<DBObjectPropertyDescriptor>();
				}
				else {
					var properties = objectTypeInfo.Properties;
					var derivedProperties = objectTypeInfo.GetDerivedProperties();

					return properties.Concat(derivedProperties); ;
				}
			}

			/// <summary>
			/// Unions the descriptors of every cast type, or of BaseType alone when there are none.
			/// The HashSet keeps a single copy of a descriptor reported by several types.
			/// </summary>
			IEnumerable<PropertyDescriptor> GetNonDbOBjectProperties() {
				var descriptors = new HashSet<PropertyDescriptor>();

				var types = this.CastTypes;
				if (types == null) {
					types = new List<Type>();
					types.Add(this.BaseType);
				}
				foreach (var type in types) {
					if (type == null || Misc.IsSimpleType(type) || Misc.IsGenericList(type)) {
						continue;
					}

					IList properties;
					// Custom GetPropertyDescriptors
					var method = type.GetMethod("GetPropertyDescriptors", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Static);
					// A public static parameterless GetPropertyDescriptors replaces
					// TypeDescriptor, and its result must be a List<PropertyDescriptor> for the
					// cast to succeed.
					if (method == null) {
						properties = TypeDescriptor.GetProperties(type);
					}
					else {
						properties = (List<PropertyDescriptor>)method.Invoke(null, null);
					}

					foreach (var descriptor in properties.OfType<PropertyDescriptor>()) {
						descriptors.Add(descriptor);
					}
				}

				return descriptors;
			}

			public virtual bool IsVisible() {
				return true;
			}

			public override string ToString() {
				return this.DisplayName;
			}
		}

		/// <summary>
		/// A property row whose descriptor name is the full dotted path from the nearest type or
		/// manual-properties root.
		/// </summary>
		public class PropertyObject : TreeObject {
			public PropertyObject(System.ComponentModel.PropertyDescriptor descriptor, PropertyDescriptor parentProperty, Predicate<PropertyDescriptor> propertyFilter) : base(descriptor.PropertyType, propertyFilter) {
				if (parentProperty == null) {
					this.PropertyDesc = descriptor;
				}
				else {
					// Nested descriptors are rewrapped with the parent's already dotted name as
					// prefix, so names build up: "Owner", then "Owner.Address", then
					// "Owner.Address.City". Type, declaring type and attributes are copied.
					this.PropertyDesc = new DynamicPropertyDescriptor(parentProperty.Name + "." + descriptor.Name,
						descriptor.PropertyType, descriptor.ComponentType, descriptor.Attributes.OfType<Attribute>().ToArray(), false);
				}
			}

			public string PropName { get { return this.PropertyDesc.Name; } }

			public override string DisplayName { get { return this.PropertyDesc.DisplayName; } }

			public string Description { get { return this.PropertyDesc.Description; } }

			public PropertyDescriptor PropertyDesc { get; set; }

			public override Type BaseType { get { return this.PropertyDesc?.PropertyType; } }

			protected override IEnumerable<PropertyDescriptor> GetPropertyDescriptors() {
				// Caps the depth: "A.B.C" still gets children, but "A.B.C.D" has four segments and
				// gets none, so even a type that refers to itself gives a finite tree.
				if (this.PropName.Split('.').Length >= 4) {
					return Enumerable.Empty<PropertyDescriptor>();
				}
				return base.GetPropertyDescriptors();
			}

			/// <summary>
			/// Passing this row's descriptor as the parent makes the child's name an extension of
			/// this path.
			/// </summary>
			protected override TreeObject CreateChildFromPropDesc(PropertyDescriptor propDesc) {
				return new PropertyObject(propDesc, this.PropertyDesc, this.m_propertyFilter) {
					ParentObject = this,
				};
			}

			/// <summary>
			/// Checks run in order: hidden parent, missing DisplayNameAttribute,
			/// VisibilityAttribute at Hide, then parent cast. With the parent cast set to derived
			/// type B, a property declared on sibling type C is hidden while one declared on their
			/// shared base stays. For a filtered-out row, any generated child keeps it visible, and
			/// calling GetChildren builds the child list.
			/// </summary>
			public override bool IsVisible() {
				if (this.ParentObject != null && !this.ParentObject.IsVisible()) {
					return false;
				}

				if (!this.PropertyDesc.Attributes.OfType<DisplayNameAttribute>().Any()) {
					return false;
				}

				var attr = this.PropertyDesc.Attributes.OfType<VisibilityAttribute>().FirstOrDefault();
				if (attr != null && attr.Level == VisLevel.Hide) {
					return false;
				}

				if (this.ParentObject?.SelectedCastType != null && !this.PropertyDesc.ComponentType.IsAssignableFrom(this.ParentObject.SelectedCastType)) {
					return false;
				}

				// If this property was filtered out, only include it if it has children
				if (!this.IsValid() && !this.GetChildren().Any()) {
					return false;
				}

				return base.IsVisible();
			}

			/// <summary>
			/// A null filter accepts every descriptor.
			/// </summary>
			public bool IsValid() {
				return this.m_propertyFilter == null || m_propertyFilter(this.PropertyDesc);
			}

			/// <summary>
			/// Equality and hashing use the dotted path only, so two objects for the same path are
			/// equal even when built from different descriptors.
			/// </summary>
			public override bool Equals(object obj) {
				var po = obj as PropertyObject;
				if (po == null)
					return false;

				return this.PropName.Equals(po.PropName);
			}

			public override int GetHashCode() {
				return this.PropName.GetHashCode();
			}
		}

		/// <summary>
		/// Root row for a CLR type; its children get undotted names because no parent descriptor is
		/// passed.
		/// </summary>
		public class TypeObject : TreeObject {
			public TypeObject(Type type, Predicate<PropertyDescriptor> propertyFilter) : base(type, propertyFilter) {
				this.BaseType = type;
			}

			public override Type BaseType { get; }

			/// <summary>
			/// Gets the name of the property
			/// </summary>
			public override string DisplayName {
				get {
					// Falls back to the CLR type name when the registry has no display name.
					return EntityInfo.Registry.GetTypeInfo(this.BaseType)?.DisplayName ?? this.BaseType.Name;
				}
			}

			protected override TreeObject CreateChildFromPropDesc(PropertyDescriptor propDesc) {
				return new PropertyObject(propDesc, null, m_propertyFilter) {
					ParentObject = this,
				};
			}

			/// <summary>
			/// Two type rows are equal when they wrap the same type.
			/// </summary>
			public override bool Equals(object obj) {
				var other = obj as TypeObject;
				if (other == null)
					return false;

				return BaseType.Equals(other.BaseType);
			}

			public override int GetHashCode() {
				return this.BaseType.GetHashCode();
			}
		}

		/// <summary>
		/// A specific TreeObject type which holds a reference to a list
		/// of custom PropertyDescriptors.
		/// </summary>
		public class ManualPropertiesObject : TreeObject {
			public ManualPropertiesObject(IEnumerable<PropertyDescriptor> descriptors, Predicate<PropertyDescriptor> propertyFilter) : base(null, propertyFilter) {
				Descriptors = descriptors;
			}

			/// <summary>
			/// With no type there is no cast list; GetPropertyDescriptors is overridden so the null
			/// type does not empty the children.
			/// </summary>
			public override Type BaseType { get { return null; } }

			public IEnumerable<PropertyDescriptor> Descriptors { get; set; }

			/// <summary>
			/// Gets the name of the property
			/// </summary>
			public override string DisplayName {
				get {
					return IXLAVO.Util.TS.Translate("Properties");
				}
			}

			/// <summary>
			/// Descriptors are returned as given, bypassing the type and parent checks of the base.
			/// </summary>
			protected override IEnumerable<PropertyDescriptor> GetPropertyDescriptors() {
				return this.Descriptors;
			}

			protected override TreeObject CreateChildFromPropDesc(PropertyDescriptor propDesc) {
				return new PropertyObject(propDesc, null, m_propertyFilter) {
					ParentObject = this,
				};
			}
		}

		/// <summary>
		/// Dummy Collection class to populate the TreeList
		/// </summary>
		public class TreeObjectList : BindingList<PropertyTreeList.TreeObject>, IVirtualTreeListData {
			/// <summary>
			/// Path-to-object map for this list, filled by InsertItem and by child lookups; it also
			/// drives the duplicate check in InsertItem.
			/// </summary>
			private readonly Dictionary<string, TreeObject> propertyCache = new Dictionary<string, TreeObject>();

			public TreeObjectList() {
			}

			/// <summary>
			/// Reads the three column fields from the TreeObject in info.Node; PropName is left
			/// unset for rows that are not PropertyObjects.
			/// </summary>
			public void VirtualTreeGetCellValue(VirtualTreeGetCellValueInfo info) {
				var node = info.Node as TreeObject;
				if (info.Column.FieldName.Equals("DisplayName")) {
					info.CellData = node.DisplayName;
				}
				else if (info.Column.FieldName.Equals("SelectedCastType")) {
					info.CellData = node.SelectedCastType;
				}
				else if (info.Column.FieldName.Equals("PropName")) {
					if (node is PropertyObject) {
						info.CellData = (node as PropertyObject).PropName;
					}
				}
			}

			/// <summary>
			/// Builds the children on first request and records them in this list's cache, so later
			/// path lookups on this list can find them.
			/// </summary>
			public void VirtualTreeGetChildNodes(VirtualTreeGetChildNodesInfo info) {
				var node = info.Node as TreeObject;
				info.Children = node.GetChildren();

				// Cache the property objects as they're accessed
				this.CacheChildren(node.ChildProperties);
			}

			private void CacheChildren(PropertyTreeList.TreeObjectList children) {
				foreach (var child in children.OfType<PropertyObject>()) {
					this.propertyCache[child.PropName] = child;
				}
			}

			/// <summary>
			/// Only Type values for the cast column are stored, and an unchanged type is ignored.
			/// </summary>
			public void VirtualTreeSetCellValue(VirtualTreeSetCellValueInfo info) {
				if (!info.Column.FieldName.Equals("SelectedCastType"))
					return;

				var type = info.NewCellData as Type;
				if (type == null)
					return;

				var treeObject = info.Node as TreeObject;
				if (treeObject == null || treeObject.SelectedCastType == type)
					return;

				treeObject.SelectedCastType = type;
			}

			/// <summary>
			/// A PropertyObject whose path is already cached is not added, so the first one wins.
			/// Adding a TypeObject builds and caches its first level of children at once; other
			/// rows are added without caching.
			/// </summary>
			protected override void InsertItem(int index, TreeObject item) {
				var pobj = item as PropertyObject;
				if (pobj != null) {
					if (this.propertyCache.ContainsKey(pobj.PropName))
						return;

					this.propertyCache[pobj.PropName] = pobj;
				}
				else if (item is TypeObject tobj) {
					this.CacheChildren(tobj.GetChildren());
				}

				base.InsertItem(index, item);
			}

			/// <summary>
			/// A cache hit returns at once. Otherwise prefixes are walked: for "A.B.C", "A" must
			/// already be cached or the result is null, and a missing "A.B" makes A's children be
			/// built, cached and retried. A prefix that still fails ends the walk and returns the
			/// deepest object found so far.
			/// </summary>
			public TreeObject this[string path] {
				get {
					TreeObject childObj;
					if (this.propertyCache.TryGetValue(path, out childObj)) {
						return childObj;
					}

					// If we haven't found the child, it could be buried within
					// the hierarchy. Start down the accessor chain until we get everything we need.
					var index = 0;
					PropertyObject lastFoundObject = null;

					while (index < path.Length) {
						index = path.IndexOf('.', index + 1);

						if (index < 0) {
							index = path.Length;
						}

						var pathPrefix = path.Substring(0, index);

						if (!this.propertyCache.TryGetValue(pathPrefix, out childObj)) {
							if (lastFoundObject == null) {
								break;
							}

							this.CacheChildren(lastFoundObject.GetChildren());
							if (!this.propertyCache.TryGetValue(pathPrefix, out childObj)) {
								break;
							}
						}
						lastFoundObject = childObj as PropertyObject;
					}

					return lastFoundObject;
				}
			}
		}
	}
}
