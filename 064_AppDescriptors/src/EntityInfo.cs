/*
 * Describes an entity type for the UI by reading names and a description from attributes on the
 * type and turning its public, visible, display-named properties into a member list of ItemEditor
 * entries. A static registry, set through SetRegistry, maps types to these infos. Fluent calls
 * such as CreateColumn only queue named actions, and SortMembers later replays the actions of the
 * whole parent chain, root first, before it sorts the members and rebuilds the PropertyDescriptor
 * array that GetMemberDescriptors returns. A name-keyed dictionary and an ordered list are updated
 * together through AddToDictionary, and custom fields and custom items are added and removed
 * through the same list.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Reflection;
using DevExpress.Utils;
using DevExpress.XtraBars.Ribbon;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.DbObjects.CustomFieldDescriptors.PropertyDescriptors;
using IXLAVO.Integriti.DbObjects.Permissions;
using IXLAVO.ORM;
using IXLAVO.ORM.Mapping;
using IXLAVO.Util;
using IXLAVO.Util.Translation;
using DevExpress.Utils.Svg;

namespace App.Schematics
{
    public class EntityInfo
    {
        /// <summary>
        /// Shared by every instance and null until SetRegistry is called, so Registry and ForType
        /// throw until then.
        /// </summary>
        private static RegistryBase InfoTypeProvider;

        /// <summary>
        /// Snapshot built by RefreshDescriptors, so it stays null until SortMembers,
        /// AddCustomFields, ClearCustomFields or RefreshDescriptors has run.
        /// </summary>
        private PropertyDescriptor[] _propertyDescriptorsArray;
        /// <summary>
        /// Set by SetParent. GetActionTupples walks this chain so that a parent's queued actions
        /// run before this info's own.
        /// </summary>
        private EntityInfo _parentInfo;
        /// <summary>
        /// When true, SortMembers marks every member browsable after the queued actions have run,
        /// overriding anything those actions set.
        /// </summary>
        public bool IsDynamicallyCreated { get; set; }

        #region -- Static

        /// <summary>
        /// Replaces any registry set earlier, for all instances.
        /// </summary>
        public static void SetRegistry(RegistryBase instance)
        {
            InfoTypeProvider = instance;
        }

        public static bool HasRegistry => InfoTypeProvider != null;

        /// <summary>Whether client sessions obey control-workstation (puppet-master) messages.</summary>
        public static bool ClientControlFeatureEnabled { get; set; } = true;

        /// <summary>
        /// Throws NotSupportedException instead of returning null when no registry has been set.
        /// </summary>
        public static RegistryBase Registry
        {
            get
            {
                if (!HasRegistry)
                {
                    throw new NotSupportedException(@"EntityInfoTypeProvider Not Initialized");
                }

                return InfoTypeProvider;
            }
        }

        /// <summary>
        /// Goes through Registry, so it throws in the same way when no registry is set.
        /// </summary>
        public static EntityInfo ForType(Type type)
        {
            return Registry.GetTypeInfo(type);
        }

        #endregion

        public Type EntityType { get; set; }
        public Type EditorType { get; set; }
        public Type MultiSelectEditorType { get; set; }
        /// <summary>
        /// Prefers the SVG and falls back to the large bitmap, which is null when no Iconset was
        /// assigned.
        /// </summary>
        public object IconForDisplay => IconSvg ?? (object) LargeIconImage;
        public SvgImage IconSvg { get; set; }
        public IIconSet Iconset { get; set; }
        public Image SmallIconImage => Iconset?.Small;
        public Image LargeIconImage => Iconset?.Large;
        public Image Icon128 { get; set; }
        public int ImageIndex { get; set; }
        public string DisplayName { get; private set; }
        public string PluralName { get; private set; }
        public string Description { get; private set; }

        public bool ShowListWhenEditing { get; private set; }

        public ModifyItemEnum CanModifyItem { get; private set; }

        /// <summary>
        /// Keyed by ItemEditor.FieldName. AddToDictionary updates this and the list together so
        /// that each name has a single list entry.
        /// </summary>
        private readonly Dictionary<string, ItemEditor> _propertyDescriptorsDictionary =
            new Dictionary<string, ItemEditor>();

        /// <summary>
        /// Holds the member order. SortMembers replaces it with a sorted copy, and Members wraps
        /// whichever list is current when it is read.
        /// </summary>
        private List<ItemEditor> _propertyDescriptorsList = new List<ItemEditor>();

        /// <summary>
        /// Pairs of a member name and an init action, queued by CreateColumn and
        /// MakeColumnHaveChildColumns and applied only when SortMembers runs.
        /// </summary>
        private readonly List<Tuple<string, Action<ItemEditor>>> _actions =
            new List<Tuple<string, Action<ItemEditor>>>();

        // Returns all IntegritiPropertyDescriptor info for this base-class and it's sub-classes
        public IList<ItemEditor> Members => _propertyDescriptorsList.AsReadOnly();

        public CommandRegistry CommandInfo { get; private set; }
        public List<RibbonItemDescriptor> RibbonButtons { get; private set; } = new List<RibbonItemDescriptor>();

        /// <summary>
        /// Used to customize the list feature permissions behaviour.
        /// </summary>
        public Predicate<FeaturePermissions> CustomPermissionCheck { get; set; }

        /// <summary>
        /// Return property descriptor collection for all members in hierarch.
        /// </summary>
        /// <param name="properties"></param>
        /// <returns></returns>
        public PropertyDescriptorCollection GetMemberDescriptors(PropertyDescriptor[] properties)
        {
            // Returns the array built by the most recent RefreshDescriptors call.
            return new PropertyDescriptorCollection(_propertyDescriptorsArray);
        }

        internal PropertyDescriptor FindMember(string orgPropertyName)
        {
            // Searches the properties of the entity type itself rather than the member list, and
            // ignores case, so "name" matches "Name".
            return TypeDescriptor.GetProperties(EntityType).Find(orgPropertyName, true);
        }

        public EntityInfo(Type entityType, Type editorType, DevExpress.Utils.Svg.SvgImage svgIcon, bool showListWhenEditing)
            : this(entityType, editorType, showListWhenEditing)
        {
            // Without an SVG, Iconset is left unset and the small and large icon properties return
            // null.
            if (svgIcon == null)
            {
                return;
            }

            IconSvg = svgIcon;

            // Renders the SVG once at 32x32. The large icon is a copy of that bitmap and the small
            // icon is the same bitmap scaled down to 16x16.
            var icon16Svg = new SvgBitmap(IconSvg).Render(new Size(32, 32), null, DefaultBoolean.Default, DefaultBoolean.Default);

            Iconset = new IconSet { Large = new Bitmap(icon16Svg), Small = new Bitmap(icon16Svg, new Size(16, 16)) };
        }

        public EntityInfo(Type entityType, Type editorType, Bitmap icon16, Bitmap icon32, bool showListWhenEditing)
            : this(entityType, editorType, showListWhenEditing)
        {
            Iconset = new IconSet { Large = icon32, Small = icon16 };
        }

        public EntityInfo(Type entityType, Type editorType, bool showListWhenEditing)
        {
            // Set init values
            EntityType = entityType;
            EditorType = editorType;
            ShowListWhenEditing = showListWhenEditing;

            var entityNameAttribute =
                AttributeHelper.GetFirstCustomAttribute<EntityDisplayNameAttribute>(EntityType, false);

            var displayAttribute = AttributeHelper.GetFirstCustomAttribute<DisplayNameAttribute>(EntityType, false);
            // EntityDisplayNameAttribute supplies both names. DisplayNameAttribute supplies one
            // text for both, so a type marked only with DisplayName("Door") also gets the plural
            // "Door". With neither attribute, the CLR type name is used for both.
            if (entityNameAttribute != null)
            {
                DisplayName = entityNameAttribute.DisplayName;
                PluralName = entityNameAttribute.PluralName;
            }
            else if (displayAttribute != null)
            {
                DisplayName = displayAttribute.DisplayName;
                PluralName = displayAttribute.DisplayName;
            }
            else
            {
                // Missing Attribute As Well;
                DisplayName = EntityType.Name;
                PluralName = EntityType.Name;
            }

            var descriptionAttribute =
                AttributeHelper.GetFirstCustomAttribute<DescriptionAttribute>(EntityType, false);

            // Description stays null when the attribute is absent.
            if (descriptionAttribute != null)
            {
                Description = descriptionAttribute.Description;
            }

            // Adds members in discovery order. A later property with the same FieldName replaces
            // an earlier one.
            foreach (var property in GetTypeProperties(EntityType))
            {
                AddToDictionary(property);
            }

            // Create Command info
            CommandInfo = new CommandRegistry();


            // Defaults to allowing every kind of modification until SetRemoteModifyDeleteRight
            // changes it.
            CanModifyItem = ModifyItemEnum.All;

            // all things done!
        }

        private static PropertyDescriptorFactory _factory = new PropertyDescriptorFactory();

        /// <summary>
        /// Sentinel compared by reference in InitActions. A queued action that is this exact
        /// delegate removes the named member instead of configuring it.
        /// </summary>
        private static Action<ItemEditor> _defaultInitAction = (propertyDescriptor) => { };

        /// <summary>
        /// The action runs during SortMembers after Browsable has been set to true, so it can
        /// switch browsing off again or adjust the member in other ways.
        /// </summary>
        public EntityInfo CreateColumn(string name, Action<ItemEditor> initAction)
        {
            _actions.Add(new Tuple<string, Action<ItemEditor>>(name, initAction));

            return this;
        }

        public EntityInfo CreateColumn(string name)
        {
            _actions.Add(new Tuple<string, Action<ItemEditor>>(name, (bd) => bd.Browsable = true));

            return this;
        }

        /// <summary>
        /// Queues the sentinel action, so the next SortMembers removes the named member from both
        /// the dictionary and the list.
        /// </summary>
        public EntityInfo MakeColumnHaveChildColumns(string name)
        {
            _actions.Add(new Tuple<string, Action<ItemEditor>>(name, _defaultInitAction));

            return this;
        }
        
        public EntityInfo SetRemoteModifyDeleteRight(ModifyItemEnum modifyItemEnum)
        {
            CanModifyItem = modifyItemEnum;

            return this;
        }

        /// <summary>Properties that are read again after an item of this type is saved (derived values such as a user's credential description).</summary>
        public List<string> RefreshProperties { get; } = new List<string>();

        /// <summary>
        /// Appends without checking, so the same name can be listed more than once.
        /// </summary>
        public EntityInfo AddRefreshProperty(string name)
        {
            RefreshProperties.Add(name);

            return this;
        }

        /// <summary>
        /// Add a ribbon button
        /// </summary>
        /// <returns></returns>
        public EntityInfo DefineRibbonPlacement(ClientApplicationType applicationType, int order, RibbonPages subPage, RibbonGroups group = default(RibbonGroups), string image = null, RibbonItemStyles itemStyle = RibbonItemStyles.Default, Func<bool> customVisibility = null)
        {
            // Each call appends another descriptor to the list, and calls are not merged, so
            // calling twice for the same page and group yields two entries.
            var list = RibbonButtons;

            var button = new RibbonItemDescriptor(subPage, group);
            button.ClientType = applicationType;
            button.RibbonGroupOrder = order;
            button.CustomCaption = image;
            button.ButtonStyle = itemStyle;
            button.ExtraVisibilityFilter = customVisibility;

            list.Add(button);

            return this;
        }

        public EntityInfo SetMultiSelectEditor(Type type)
        {
            MultiSelectEditorType = type;

            return this;
        }

        private IEnumerable<ItemEditor> GetTypeProperties(Type entityType)
        {
            // Keeps public instance properties, including inherited ones, that carry a
            // DisplayNameAttribute. A property with no VisibilityAttribute counts as Visible, and
            // any other visibility level drops it.
            var properties = entityType.GetProperties(BindingFlags.Public | BindingFlags.Instance |
                                                      BindingFlags.FlattenHierarchy)
                .Where(ce => AttributeHelper.HasCustomAttribute<DisplayNameAttribute>(ce, true)
                             && (AttributeHelper.GetFirstCustomAttribute<VisibilityAttribute>(ce, false)?.Level ??
                                 VisLevel.Visible) == VisLevel.Visible);

            foreach (var property in properties)
            {
                // IntegritiClientFirmwareCheck Visibility 
                var requiredFirmware = AttributeHelper.GetFirstCustomAttribute<RequiredFirmwareVersionAttribute>(property, false);

                // A property skipped here is left out only when the connected firmware's minor is
                // above 1 and the required version is newer by minor, or has the same minor and a
                // higher build; the major part is not compared. With firmware 4.3.2, a requirement
                // of "4.3.5" skips the property and "4.2.9" keeps it. A requirement that does not
                // parse keeps it.
                if(requiredFirmware != null)
                { 
                    var firmwareVersion = IntegritiData.FirmwareVersion;

                    if (firmwareVersion.Minor > 1 // Added this line since IEntitySessionProvider.SoftwareVersion gets set to 1.1.0.0 in MesaData.SetConnectedState()
                        && Version.TryParse(requiredFirmware.Version, out var minVersion)
                        && (minVersion.Minor > firmwareVersion.Minor
                        || (minVersion.Minor == firmwareVersion.Minor && minVersion.Build > firmwareVersion.Build)))
                    {
                        continue;
                    }
                }

                // Properties declared on DBObject itself, when DBObject has the property named by
                // the embedded string, become name-only members with no PropertyDescriptor. Their
                // field name is the property name plus an embedded suffix.
                if (typeof(DBObject) == property.DeclaringType && property.DeclaringType.GetProperty(EmbeddedStrings.ReadPackedString(276)) != null)
                {
                    yield return new ItemEditor(this, property.Name + EmbeddedStrings.ReadPackedString(285));
                    continue;
                }

                PropertyDescriptor descriptor;
                // Only when the entity type is exactly DBObject and carries TableAttribute does
                // the descriptor come from TypeDescriptor; otherwise the shared factory builds it
                // from the reflected property.
                if (typeof(DBObject) == entityType && Attribute.IsDefined(entityType, typeof(TableAttribute)))
                {
                    descriptor = TypeDescriptor.GetProperties(entityType)[property.Name];
                }
                else
                {
                    descriptor = _factory.Create(property);
                }

                // The descriptor's Name is used for both the display name and the field name, so
                // two properties with the same name collapse into one member in AddToDictionary.
                yield return new ItemEditor(this, descriptor, descriptor.Name, descriptor.Name);
            }
        }

        private void AddToDictionary(ItemEditor propertyDescriptor)
        {
            // When a name already exists, the old entry leaves the list and the new one is
            // appended at the end. Re-adding "Name" among [Id, Name, Site] therefore gives [Id,
            // Site, Name].
            if (_propertyDescriptorsDictionary.TryGetValue(propertyDescriptor.FieldName, out var existingDescriptor))
            {
                _propertyDescriptorsList.Remove(existingDescriptor);
            }

            _propertyDescriptorsDictionary[propertyDescriptor.FieldName] = propertyDescriptor;
            _propertyDescriptorsList.Add(propertyDescriptor);
        }

        public override string ToString()
        {
            return string.Format("EntityType : {0}", EntityType.FullName);
        }

        public void SetParent(EntityInfo parentInfo)
        {
            _parentInfo = parentInfo;
        }

        /// <summary>
        /// Ensure all options are applied again
        /// </summary>
        public void SortMembers()
        {
            // The order matters. Actions must create members and assign SortOrder before sorting,
            // the array is rebuilt from the sorted list, the browsable override comes after the
            // actions, and parent commands are merged last.
            InitActions();

            // OrderBy and ThenBy are stable, so members with equal sort keys keep their current
            // list order.
            _propertyDescriptorsList = _propertyDescriptorsList.OrderBy(x => x.SortOrder).ThenBy(x => x.SecondarySortOrder).ToList();

            RefreshDescriptors();

            if (IsDynamicallyCreated)
            {
                _propertyDescriptorsList.ForEach(x => x.Browsable = true);
            }

            InitPropertyDescriptorPostAction();
        }

        /// <summary>
        /// Used to groop PropertyDescriptors
        /// </summary>
        public void RefreshDescriptors()
        {
            // The set drops repeated descriptor references. Name-only members, which have no
            // descriptor, never reach the array.
            HashSet<PropertyDescriptor> memberPaths = new HashSet<PropertyDescriptor>();

            foreach (var property in _propertyDescriptorsList)
            {
                if (property.PropertyDescriptor != null)
                {
                    memberPaths.Add(property.PropertyDescriptor);
                }
            }

            _propertyDescriptorsArray = memberPaths.ToArray();
        }

        /// <summary>
        /// Applies the actions of this and all parent infos.
        /// Add SortOrder so they are in the correct order
        /// </summary>
        private void InitActions()
        {
            var tupples = GetActionTupples();
            // One counter spans the whole chain. Root actions A and B followed by child action C
            // get SortOrder 0, 1 and 2.
            int order = 0;

            //<Name, PropertyDescriptor>
            foreach (var tupple in tupples)
            {
                var category = tupple.Item1;
                var action = tupple.Item2;

                if (action == _defaultInitAction)
                {
                    // Removes the member from both collections. A name that is not present is
                    // ignored.
                    if (_propertyDescriptorsDictionary.TryGetValue(category, out var found))
                    {
                        _propertyDescriptorsList.Remove(found);
                    }

                    _propertyDescriptorsDictionary.Remove(category);
                }
                else
                {
                    // Find Dictionary Entry for key
                    bool newEntry = false;
                    // A name with no existing member gets a fresh ItemEditor that holds only the
                    // name.
                    if (!_propertyDescriptorsDictionary.TryGetValue(category, out var entityDescriptor))
                    {
                        newEntry = true;
                        entityDescriptor = new ItemEditor(this, category);
                    }

                    // Init Property    
                    entityDescriptor.Browsable = true;
                    action(entityDescriptor);
                    // Existing members are already stored and are only updated. A new one is kept
                    // only if its action gave it a descriptor or a post action; otherwise it is
                    // discarded.
                    entityDescriptor.SortOrder = order++;

                    // Update Dictionary;
                    if (newEntry)
                    {
                        if (entityDescriptor.PropertyDescriptor != null || entityDescriptor.HasPostAction)
                        {
                            AddToDictionary(entityDescriptor);
                        }
                    }
                }
            }
        }

        private List<Tuple<string, Action<ItemEditor>>> GetActionTupples()
        {
            var infos = new List<EntityInfo>();
            // Inserting at index 0 while walking up the parent chain leaves the root first and
            // this info last.
            for (var info = this; info != null; info = info._parentInfo)
            {
                infos.Insert(0, info);
            }

            var tupples = new List<Tuple<string, Action<ItemEditor>>>();
            foreach (var info in infos)
            {
                tupples.AddRange(info._actions);
            }

            return tupples;
        }

        private void InitPropertyDescriptorPostAction()
        {
            // Only the direct parent's command registry is prepended here, and this runs on every
            // SortMembers call.
            if (_parentInfo != null)
            {
                CommandInfo.PrependStaticCommands(_parentInfo.CommandInfo);
            }
        }

        public void ClearCustomFields()
        {
            // Iterates over a copy so that entries can be removed from the list during the loop.
            // Only the list is changed here, not the dictionary.
            foreach (var propertyDescriptor in _propertyDescriptorsList.ToArray())
            {
                if (propertyDescriptor.PropertyDescriptor is CustomFieldPropertyDescriptor)
                {
                    _propertyDescriptorsList.Remove(propertyDescriptor);
                }
            }

            RefreshDescriptors();
        }

        public void AddCustomFields(IEnumerable<PropertyDescriptor> customFieldPropertyDescriptor)
        {
            foreach (var descriptor in customFieldPropertyDescriptor)
            {
                // Custom fields use the descriptor's DisplayName as the display name and its Name
                // as the field name. A custom field whose Name matches an existing member replaces
                // that member and moves to the end of the list.
                var propertyDescriptor = new ItemEditor(this, descriptor, descriptor.DisplayName, descriptor.Name);
                AddToDictionary(propertyDescriptor);
            }

            RefreshDescriptors();
        }

        public void ReloadCustomItems()
        {
            // Remove all Dynamic properties first
            foreach (var propertyDescriptor in _propertyDescriptorsList.ToArray())
            {
                if (propertyDescriptor.PropertyDescriptor is CustomItemFieldDescriptor)
                {
                    _propertyDescriptorsList.Remove(propertyDescriptor);
                }
            }

            // New custom item descriptors come from the properties of CustomItemInstance, and
            // OfType keeps only the custom item field descriptors. AddCustomFields then adds them
            // and rebuilds the descriptor array.
            var customItemPropertyDescriptors = typeof(CustomItemInstance).GetAllProperties().OfType<CustomItemFieldDescriptor>();

            AddCustomFields(customItemPropertyDescriptors);
        }
    }
}
