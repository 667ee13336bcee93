/*
 * Helpers for Windows Forms and DevExpress editors: they refresh focus, unwrap nested binding
 * sources, fill image and checked combo boxes from enum values or registered entity types, and
 * work out which types a property allows. Several enum fillers share the same pipeline: they take
 * values in CustomEnumSortAttribute order if that attribute is present, otherwise in declaration
 * order. When the enum uses an EnumDescriptionTypeConverter, they drop values that have no
 * description. Dispatch helpers send a command to one of two binding paths by its runtime type,
 * and each path runs Execute once per bound entity or once per collection.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.DbObjects.Alert;
using IXLAVO.ORM;
using IXLAVO.Util;

namespace App.Schematics
{
    public static partial class ActionHelpers
    {
        private static WaitFormScope cachedState;

        #region Application Helpers
        /// <summary>
        /// Activate the focused control of the parent MDI form.
        /// Needed to properly hide tooltips and application state messages
        /// of the windows opened in non-modal mode.
        /// The purpose of this function is to hide ugly tool tip windows.
        /// </summary>
        /// <param name="Parent"></param>
        public static void ResetActiveControl(System.Windows.Forms.ContainerControl Parent)
        {
            // Nothing happens when no control holds focus; otherwise focus is cleared and then
            // given back, so the control goes through a leave and re-enter cycle.
            if (Parent.ActiveControl != null)
            {
                var activeControl = Parent.ActiveControl;
                Parent.ActiveControl = null;
                // Exceptions while restoring focus are swallowed, so a control that refuses focus
                // does not break the caller.
                try
                {
                    Parent.ActiveControl = activeControl;
                }
                catch (Exception)
                {
                }

                while (Parent.ActiveControl != null)
                {
                    if (Parent.ActiveControl is System.Windows.Forms.ContainerControl //MDI form?
                        && ((System.Windows.Forms.ContainerControl)Parent.ActiveControl).ActiveControl != null)
                        Parent = (System.Windows.Forms.ContainerControl)Parent.ActiveControl;
                    else
                        break;
                }
            }
        }

        /// <summary>
        /// Obtains the current source, deep unwrapping any BindingSources
        /// </summary>
        /// <param name="dataSource">The current DataSource</param>
        /// <returns>The deep unwrapped source</returns>
        public static object UnwrapBindingSource(object dataSource)
        {
            // Recurses through chains of BindingSource: a BindingSource wrapping another
            // BindingSource that wraps a DataTable returns the DataTable. Any other value, null
            // included, comes back unchanged.
            var bindingSource = dataSource as BindingSource;
            return bindingSource != null ? UnwrapBindingSource(bindingSource.DataSource) : dataSource;
        }

        #endregion

        #region Property Initialization
        /// <summary>
        /// Initialize any UI component of type T that supports sorting
        /// </summary>
        /// <param name="ImageComboBoxEdit"></param>
        /// <param name="type"></param>
        public static void PopulateEnumItems(ImageComboBoxEdit ImageComboBoxEdit, Type type)
        {
            // Forwards to the repository-item overload, so the editor and its repository share one
            // population path.
            PopulateEnumItems(ImageComboBoxEdit.Properties, type);
        }

        public static void PopulateEnumItems(RepositoryItemImageComboBox ImageComboBoxEdit, Type type)
        {
            var customEnumSortAttribute = AttributeHelper.GetFirstCustomAttribute<CustomEnumSortAttribute>(type, true);
            var enumerable = customEnumSortAttribute != null ? customEnumSortAttribute.GetValues(type).Cast<Enum>() : Enum.GetValues(type).Cast<Enum>();
            var enumDescriptionAttribute = AttributeHelper.GetFirstCustomAttribute<TypeConverterAttribute>(type, true);
            // Values are filtered by description only when the enum's TypeConverter resolves to
            // EnumDescriptionTypeConverter or a subclass of it.
            if (enumDescriptionAttribute != null && typeof(EnumDescriptionTypeConverter).IsAssignableFrom(Type.GetType(enumDescriptionAttribute.ConverterTypeName)))
            {
                enumerable = enumerable.Where(new EnumDescriptionFilter { EnumType = type }.HasDescription);
            }
            foreach (var item in enumerable)
            {
                // Each item shows the enum description and stores the boxed enum value. Items are
                // appended, so calling this twice lists every value twice.
                ImageComboBoxEdit.Items.Add(new ImageComboBoxItem(EnumDescriptionTypeConverter.GetEnumDescription(item), item));
            }
            // Sorting by display text is turned on only when no custom order is declared and at
            // least 10 items ended up in the list after filtering. With 9 items the declaration
            // order is kept.
            if (customEnumSortAttribute == null && ImageComboBoxEdit.Items.Count >= 10)
                ImageComboBoxEdit.Sorted = true;
        }

        /// <summary>
        /// Initialize any UI component of type T that supports sorting
        /// </summary>
        /// <typeparam name="T">The target enum</typeparam>
        /// <param name="ImageComboBoxEdit">The control to be initialized</param>
        /// <param name="filter">The filter</param>
        public static void PopulateEnumItems<T>(RepositoryItemImageComboBox ImageComboBoxEdit, Func<T, bool> filter)
        {
            var customEnumSortAttribute = AttributeHelper.GetFirstCustomAttribute<CustomEnumSortAttribute>(typeof (T), true);
            var enumerable = customEnumSortAttribute != null ? customEnumSortAttribute.GetValues(typeof(T)).Cast<T>() : Enum.GetValues(typeof(T)).Cast<T>();
            var enumDescriptionAttribute = AttributeHelper.GetFirstCustomAttribute<TypeConverterAttribute>(typeof(T), true);
            if (enumDescriptionAttribute != null && typeof(EnumDescriptionTypeConverter).IsAssignableFrom(Type.GetType(enumDescriptionAttribute.ConverterTypeName)))
            {
                // Casting through object lets a generic T be treated as Enum. A T that is not an
                // enum fails at this cast or in the Cast before it.
                enumerable = enumerable.Where(x => new EnumDescriptionFilter { EnumType = typeof(T) }.HasDescription((Enum)(object)x));
            }
            // The caller's filter runs after the description filter, so it only sees values that
            // already passed that filter.
            foreach (T item in enumerable.Cast<T>().Where(filter))
            {
                ImageComboBoxEdit.Items.Add(new ImageComboBoxItem(EnumDescriptionTypeConverter.GetEnumDescription((Enum)(object)item), item));
            }
            if (customEnumSortAttribute == null && ImageComboBoxEdit.Items.Count >= 10)
                ImageComboBoxEdit.Sorted = true;
        }

        /// <summary>
        /// Initialize any UI component of type T that supports sorting
        /// </summary>
        /// <param name="checkedComboBoxEdit"></param>
        /// <param name="type"></param>
        public static void PopulateCheckedEnumItems(RepositoryItemCheckedComboBoxEdit checkedComboBoxEdit, Type type)
        {
            var customEnumSortAttribute = AttributeHelper.GetFirstCustomAttribute<CustomEnumSortAttribute>(type, true);
            var enumerable = customEnumSortAttribute != null ? customEnumSortAttribute.GetValues(type).Cast<Enum>() : Enum.GetValues(type).Cast<Enum>();
            // This version orders by description itself rather than setting Sorted. The 10-item
            // threshold counts every enum value before any filtering. Example: an enum has 12
            // values and 3 lack descriptions; the 9 items that remain are still sorted.
            if (customEnumSortAttribute == null && enumerable.Count() >= 10)
                enumerable = enumerable.OrderBy(EnumDescriptionTypeConverter.GetEnumDescription);
            var enumDescriptionAttribute = AttributeHelper.GetFirstCustomAttribute<TypeConverterAttribute>(type, true);
            if (enumDescriptionAttribute != null && typeof(EnumDescriptionTypeConverter).IsAssignableFrom(Type.GetType(enumDescriptionAttribute.ConverterTypeName)))
            {
                // The Where here uses CheckedEnumTypeHolder.HasDescription, not
                // EnumDescriptionFilter as in the image combo fillers.
                enumerable = enumerable.Where(new CheckedEnumTypeHolder { EnumType = type }.HasDescription);
            }
            foreach (var item in enumerable)
            {
                checkedComboBoxEdit.Items.Add(item, EnumDescriptionTypeConverter.GetEnumDescription(item));
            }
        }

        /// <summary>
        /// Initialize any UI component of type T that supports sorting
        /// </summary>
        /// <typeparam name="T">The target enum</typeparam>
        /// <param name="checkedComboBoxEdit">The control to be initialized</param>
        /// <param name="filter">The filter</param>
        public static void PopulateCheckedEnumItems<T>(RepositoryItemCheckedComboBoxEdit checkedComboBoxEdit, Func<T, bool> filter)
        {
            var customEnumSortAttribute = AttributeHelper.GetFirstCustomAttribute<CustomEnumSortAttribute>(typeof (T), true);
            var enumerable = customEnumSortAttribute != null ? customEnumSortAttribute.GetValues(typeof(T)).Cast<T>() : Enum.GetValues(typeof(T)).Cast<T>();
            // The count includes values that the description filter and the caller's filter later
            // remove.
            if (customEnumSortAttribute == null && enumerable.Count() >= 10)
                enumerable = enumerable.OrderBy(x => EnumDescriptionTypeConverter.GetEnumDescription((Enum)(object)x));
            var enumDescriptionAttribute = AttributeHelper.GetFirstCustomAttribute<TypeConverterAttribute>(typeof(T), true);
            if (enumDescriptionAttribute != null && typeof(EnumDescriptionTypeConverter).IsAssignableFrom(Type.GetType(enumDescriptionAttribute.ConverterTypeName)))
            {
                enumerable = enumerable.Where(x => new CheckedEnumTypeHolder { EnumType = typeof(T) }.HasDescription((Enum)(object)x));
            }
            foreach (var item in enumerable.Cast<T>().Where(filter))
            {
                checkedComboBoxEdit.Items.Add(item, EnumDescriptionTypeConverter.GetEnumDescription((Enum)(object)item));
            }
        }
        #endregion

        internal static T ShowEnumInputBox<T>(String Title, String Prompt, T Default, Func<T, bool> filter)
            where T : struct
        {
            // The struct constraint cannot require an enum, so the check happens at runtime before
            // any editor is built.
            if (typeof(T).IsEnum == false)
                throw new ArgumentException("Invalid Type Selected: The selected type is not an Enum");

            DevExpress.XtraEditors.ImageComboBoxEdit comboBox = new DevExpress.XtraEditors.ImageComboBoxEdit();
            // This goes through the generic PopulateEnumItems, so the caller's filter limits which
            // values can be picked.
            ActionHelpers.PopulateEnumItems(comboBox.Properties, filter);

            // The box is parented to the main form and asks for a nullable T. If it yields null,
            // GetValueOrDefault returns default(T), the enum's zero value, not Default.
            return XtraInputBox.Show<T?>(new XtraInputBoxArgs(ClientMetadataHolder.Instance.MainForm, Title, Prompt, Default) { Editor = comboBox }).GetValueOrDefault();
        }
        /// <summary>
        /// Checks if the value is the given type
        /// </summary>
        /// <param name="type"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        public static bool IsValidEnumValue(Type type, object value)
        {
            // if the value is an enum
            if (value == null)
                return false;
            // An enum instance is valid only if its type is exactly the requested enum type. A
            // value of another enum with the same number is rejected.
            if (value.GetType().IsEnum)
                return value.GetType().Equals(type);

            // if the value is string or numeric
            return (typeof(string).Equals(value.GetType())
                    || type.GetEnumUnderlyingType().IsAssignableFrom(value.GetType()))
                   && Enum.IsDefined(type, value);
        }

        public static bool IsObsoleteMember(Type type, string optionName)
        {
            // Only the first member with that name is inspected, and inherited attributes are
            // ignored.
            return AttributeHelper.HasCustomAttribute<ObsoleteAttribute>(type.GetMember(optionName)[0], false);
        }
        public static ImageComboBoxItemCollection CreateAlertIconItems()
        {
            // The collection is owned by a new, standalone repository item rather than by any
            // editor on screen.
            ImageComboBoxItemCollection icons = new ImageComboBoxItemCollection(new RepositoryItemImageComboBox());

            foreach (var item in Enum.GetValues(typeof(AlertDefinition.IconType)))
            {
                var iconType = (AlertDefinition.IconType)item;
                // The image index is the position of the boxed value in the registry's AlertImages
                // list. A value missing from that list gets IndexOf's -1.
                icons.Add(new ImageComboBoxItem(item.ToString(), iconType,
                    EntityInfo.Registry.AlertImages.IndexOf(item)));
            }

            return icons;
        }

        public static void PopulateEntityItems(RepositoryItemImageComboBox comboBox, ModifyItemEnum canModifyItem, List<Type> blackList, bool showAbstract = true)
        {
            // Without a registry the combo box is left exactly as it was, existing items included.
            if (!EntityInfo.HasRegistry)
                return;

            comboBox.SmallImages = EntityInfo.Registry.Images16x16;
            comboBox.LargeImages = EntityInfo.Registry.Images32x32;
            // Items are cleared first, so calling this again rebuilds the list rather than adding
            // duplicates.
            comboBox.Items.Clear();
            foreach (var metadata in EntityInfo.Registry.Entities.OrderBy(x => x.DisplayName))
            {
                if (blackList != null && blackList.Contains(metadata.EntityType))
                    continue;
                if (showAbstract == false && metadata.EntityType.IsAbstract)
                    continue;
                // An entity is listed when its CanModifyItem flags do not include all bits of
                // canModifyItem. SystemWarning is listed regardless of its flags. Blacklisted
                // types and, when showAbstract is false, abstract types are skipped before this
                // test.
                if (!metadata.CanModifyItem.HasFlag(canModifyItem)
                    || metadata.EntityType == typeof(SystemWarning))
                    comboBox.Items.Add(new ImageComboBoxItem(metadata.DisplayName, metadata.EntityType, metadata.ImageIndex));
            }
        }

        public static bool IsEntityEditable(Type entityType)
        {
            var entityTypePermissions = EntityInfo.Registry.GetTypeInfo(entityType);
            
            // A type with no registry info, or whose flags contain Modify, returns false without
            // the integration check.
            if (entityTypePermissions == null || entityTypePermissions.CanModifyItem.HasFlag(ModifyItemEnum.Modify))
                return false;

            // Only the remaining types reach the integration check, and its result is returned as
            // is.
            return IsIntegrationLoaded(entityType);

        }

        /// <summary>
        /// Gets the array of Allowed Types from the TypeFilterAttribute or the PropertyType if no attribute specified
        /// </summary>
        /// <param name="propertyInformation">The PropertyDescriptor of the property, typically passed in constructs such as the GridView.ColumnDisplayTextCached</param>
        /// <param name="getDerived">Whether or not a fallback derived type should be included if the filter is empty or non-existant, otherwise simply fallback on the PropertyType</param>
        /// <returns>An array of the allowed types</returns>
        public static Type[] GetAllowedTypes(System.ComponentModel.PropertyDescriptor propertyInformation, bool getDerived = true)
        {
            if (propertyInformation == null)
            {
                return new Type[0];
            }

            // A TypeFilterAttribute with at least one type takes precedence over the property
            // type. An attribute with an empty list is treated as if it were absent.
            var typeFilter = propertyInformation.Attributes.OfType<TypeFilterAttribute>().FirstOrDefault();
            if (typeFilter != null && typeFilter.AllowedTypes.Length > 0)
                return typeFilter.AllowedTypes;
            if (getDerived)
            {
                // A concrete generic property type yields its type arguments, so a List<Foo>
                // property gives [Foo]. A concrete non-generic type yields itself, and an abstract
                // type yields its derived types.
                if (propertyInformation.PropertyType.IsAbstract == false)
                {
                    if (propertyInformation.PropertyType.IsGenericType)
                        return propertyInformation.PropertyType.GetGenericArguments();
                    return new[] { propertyInformation.PropertyType };
                }
                return ReflectionHelper.GetDerivedTypes(propertyInformation.PropertyType).ToArray();
            }

            return new Type[0];
        }

        public static Type[] GetFilteredAllowedTypes(System.ComponentModel.PropertyDescriptor propertyInformation)
        {
            if (propertyInformation == null)
            {
                return new Type[0];
            }

            // Unlike GetAllowedTypes there is no fallback to the property type. Only attribute
            // types that can be assigned to PropertySpecificDBObject are kept, so the result may
            // be empty.
            var typeFilter = propertyInformation.Attributes.OfType<TypeFilterAttribute>().FirstOrDefault();
            if (typeFilter != null && typeFilter.AllowedTypes.Length > 0)
                return typeFilter.AllowedTypes
                    .Where(a => typeof(PropertySpecificDBObject).IsAssignableFrom(a))
                    .ToArray();


            return new Type[0];
        }

        public static void DispatchCommand(EntityTarget command, object target, List<DBObject> entities)
        {
            // The checks run in order and the first match wins. A command of none of the three
            // kinds is silently ignored.
            if (command is EntityBaseItem baseItem)
            {
                BindEntities(baseItem, target, entities);
                return;
            }
            if (command is EntityCollectionBase collection)
            {
                BindEntities(collection, target, entities);
                return;
            }
            var conditionalCommand = command as ConditionalCommand;
            if (conditionalCommand != null)
                conditionalCommand.Execute();
        }

        public static void BindEntities(EntityBaseItem item, object template, List<DBObject> entities)
        {
            // In single-item mode the template itself is bound and executed once, and the entity
            // list is ignored. A template that is not a DBObject binds null.
            if (item.SingleItemOnly)
            {
                item.Entity = template as DBObject;
                item.Execute();
                return;
            }
            // Execute runs once per entity whose runtime type equals the template's exactly, so
            // subclasses are excluded. A null template matches nothing, and nothing runs.
            foreach (var entity in entities.Where(x => x.GetType() == template?.GetType()))
            {
                item.Entity = entity;
                item.Execute();
            }
        }

        public static void BindEntities(EntityCollectionBase collection, object reference, List<DBObject> entities)
        {
            collection.Entity = reference as DBObject;
            // Entitys receives a deferred LINQ query over the list. It is evaluated whenever the
            // collection enumerates it, so changes made to the list before that are seen.
            collection.Entitys = entities.Where(x => x.GetType() == reference?.GetType());
            collection.Execute();
        }

        public static bool CanViewAnySystemWarning()
        {
            // Returns true at the first SystemWarning subtype that the current session may view,
            // and false if there is none or none is viewable.
            foreach (var warningType in ReflectionHelper.GetDerivedTypes(typeof(SystemWarning)))
            {
                if (ClientContext.ClientSession.Permissions.TypePermissionsSummary.ForType(warningType).View)
                    return true;
            }
            return false;
        }

        public static void ResetGridView(DevExpress.XtraGrid.GridControl gridControl, UserLookAndFeel userLookAndFeel, String title)
        {
            // The default view's document is cleared before printing, so output from an earlier
            // print does not carry over. The same look and feel and title are then passed to
            // PrintWithHeaderFooter.
            gridControl.DefaultView.ClearDocument();
            PrintWithHeaderFooter(gridControl, userLookAndFeel, title);
        }
    }
}
