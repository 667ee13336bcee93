/*
 * Turns user-defined custom field definitions into runtime property descriptors and maps each
 * editor type to a storage type, a DataAnnotations DataType and a SQL column type. For each
 * definition, MakePropertyDescriptors calls ConvertToType and ConvertToDataType, then a switch on
 * the editor type picks the descriptor subclass. Every descriptor built in one call shares the
 * same component type and property bag, and is keyed by the definition's KeyIdentifier.
 * ConvertToSQLDataType stands alone and is not called by the other methods here.
 */
using IXLAVO.Integriti.DbObjects.CustomFieldDescriptors.PropertyDescriptors;
using IXLAVO.Logging;
using IXLAVO.ORM;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Linq;

namespace IXLAVO.Integriti.DbObjects.CustomFieldDescriptors
{
    public static class CustomFieldDescriptorFactory
    {
        /// <summary>
        /// The result keeps the input order with one descriptor per definition, with two
        /// exceptions: EntityLink definitions whose linked type resolves to null are dropped, and
        /// editor types missing from the switch add nothing. Empty input gives an empty list.
        /// </summary>
        public static List<CustomFieldPropertyDescriptor> MakePropertyDescriptors(Type componentType, PropertyDescriptor propertyBag, IEnumerable<CustomFieldDefinition> fields)
        {
            var list = new List<CustomFieldPropertyDescriptor>();

            foreach (var customFieldDef in fields)
            {

                var displayNameAttribute = new DisplayNameAttribute(customFieldDef.Name);

                var descriptionAttribute = new DescriptionAttribute(customFieldDef.Notes);

                var categoryAttribute = new CategoryAttribute(customFieldDef.Category);

                // One visibility set is built per field, but only the default, EntityLink,
                // UniqueIdentifier, list and Notes descriptors receive it. The DateTime, Time,
                // Currency and Image descriptors are built without it.
                var visibilityAttribute = new VisibilityAttribute(VisLevel.InGrid | VisLevel.InPropertyGrid | VisLevel.InWebInterface | VisLevel.InMultiSelect | VisLevel.ImportExport | VisLevel.Filter | VisLevel.ImportKey);

                // Both conversions run before the switch, so an EntityLink definition triggers its
                // entity lookup here even if it is later skipped.
                var propertyType = ConvertToType(customFieldDef);
                var dataType = ConvertToDataType(customFieldDef.FieldType);

                switch (customFieldDef.FieldType)
                {
                    case CustomFieldEditorType.Text:
                    case CustomFieldEditorType.Integer:
                    case CustomFieldEditorType.Decimal:
                    case CustomFieldEditorType.Boolean:
                    case CustomFieldEditorType.EmailAddress:
                    case CustomFieldEditorType.TelephoneNumber:
                    case CustomFieldEditorType.IndexedText:
                        list.Add(new CustomFieldPropertyDescriptor(componentType, propertyType, propertyBag, customFieldDef.KeyIdentifier, displayNameAttribute, descriptionAttribute, categoryAttribute, new DataTypeAttribute(dataType), visibilityAttribute));
                        break;

                    case CustomFieldEditorType.EntityLink:

                        // A null type means the linked entity type did not resolve. The definition
                        // is logged and skipped instead of producing a descriptor with no property
                        // type.
                        if (propertyType == null)
                        {
                            Log.Write(LogLevel.ERROR, "Invalid Custom Field Definition ({0}) Skipped: Invalid Entity Type selected", customFieldDef.Name);
                            // continue moves straight to the next definition, so nothing is added
                            // for this one and the loop keeps going.
                            continue;
                        }

                        list.Add(new CustomFieldPropertyDescriptor(componentType, propertyType, propertyBag, customFieldDef.KeyIdentifier, displayNameAttribute, descriptionAttribute, categoryAttribute, new DataTypeAttribute(dataType), visibilityAttribute));
                        break;
                    case CustomFieldEditorType.UniqueIdentifier:

                        list.Add(new GuidPropertyDescriptor(componentType, propertyType, propertyBag, customFieldDef.KeyIdentifier, displayNameAttribute, descriptionAttribute, categoryAttribute, new DataTypeAttribute(dataType), visibilityAttribute));
                        break;
                    case CustomFieldEditorType.DateTime:
                    case CustomFieldEditorType.Date:
                        // Date and DateTime share the DateTimeOffset storage type and this
                        // descriptor class. Only EditTime separates them: it is true for DateTime
                        // and false for Date.
                        list.Add(new DateTimePropertyDescriptor(componentType, propertyType, propertyBag, customFieldDef.KeyIdentifier, displayNameAttribute, descriptionAttribute, categoryAttribute, new DataTypeAttribute(dataType))
                        {
                            EditTime = customFieldDef.FieldType == CustomFieldEditorType.DateTime
                        });
                        break;

                    case CustomFieldEditorType.Time:
                        list.Add(new TimePropertyDescriptor(componentType, propertyType, propertyBag, customFieldDef.KeyIdentifier, displayNameAttribute, descriptionAttribute, categoryAttribute, new DataTypeAttribute(dataType)));
                        break;

                    case CustomFieldEditorType.ComboTextEdit:
                    case CustomFieldEditorType.ComboTextList:
                        // Each preset becomes a (value, display text) pair, and a null or empty
                        // DisplayText falls back to the value. For example, Value "A" with
                        // DisplayText "" gives ("A", "A"). Editable is true only for
                        // ComboTextEdit, so ComboTextList gets a non-editable list. This
                        // descriptor gets no DataTypeAttribute.
                        list.Add(new ListPropertyDescriptor(componentType, propertyType, propertyBag, customFieldDef.KeyIdentifier, displayNameAttribute, descriptionAttribute, categoryAttribute, visibilityAttribute)
                        {
                            PresetValues = customFieldDef.Presets.Select(x => (x.Value, string.IsNullOrEmpty(x.DisplayText) ? x.Value : x.DisplayText)).ToList(),
                            Editable = customFieldDef.FieldType == CustomFieldEditorType.ComboTextEdit
                        });
                        break;

                    case CustomFieldEditorType.Notes:
                        list.Add(new MemoPropertyDescriptor(componentType, propertyType, propertyBag, customFieldDef.KeyIdentifier, displayNameAttribute, descriptionAttribute, categoryAttribute, new DataTypeAttribute(dataType), visibilityAttribute));
                        break;

                    case CustomFieldEditorType.Currency:
                        list.Add(new CurrencyPropertyDescriptor(componentType, propertyType, propertyBag, customFieldDef.KeyIdentifier, displayNameAttribute, descriptionAttribute, categoryAttribute, new DataTypeAttribute(dataType)));
                        break;
                    case CustomFieldEditorType.Image:
                        // The image descriptor is the only one built with neither a
                        // DataTypeAttribute nor a visibility attribute.
                        list.Add(new ImagePropertyDescriptor(componentType, propertyType, propertyBag, customFieldDef.KeyIdentifier, displayNameAttribute, descriptionAttribute, categoryAttribute));
                        break;
                }
            }

            return list;
        }

        /// <summary>
        /// Returns the <see cref="Type"/> the specified <paramref name="customFieldDef"/> stores its data with.
        /// </summary>
        /// <param name="customFieldDef"></param>
        /// <returns></returns>
        public static Type ConvertToType(CustomFieldDefinition customFieldDef)
        {
            // string is the fallback for any editor type not listed below, so unknown types are
            // stored as text.
            Type propertyType = typeof(string);
            switch (customFieldDef.FieldType)
            {
                case CustomFieldEditorType.Text:
                case CustomFieldEditorType.Notes:
                case CustomFieldEditorType.ComboTextEdit:
                case CustomFieldEditorType.ComboTextList:
                case CustomFieldEditorType.EmailAddress:
                case CustomFieldEditorType.TelephoneNumber:
                case CustomFieldEditorType.IndexedText:
                    propertyType = typeof(string);
                    break;
                case CustomFieldEditorType.Integer:
                    propertyType = typeof(int);
                    break;
                case CustomFieldEditorType.Decimal:
                case CustomFieldEditorType.Currency:
                    // Decimal and Currency both map to double here, while ConvertToSQLDataType
                    // gives them the SQL type "decimal".
                    propertyType = typeof(double);
                    break;
                case CustomFieldEditorType.Boolean:
                    propertyType = typeof(bool);
                    break;
                case CustomFieldEditorType.DateTime:
                case CustomFieldEditorType.Date:
                    // Date and DateTime are stored as DateTimeOffset, matching "datetimeoffset" in
                    // ConvertToSQLDataType. Time is stored as DateTime, matching "datetime2".
                    propertyType = typeof(DateTimeOffset);
                    break;
                case CustomFieldEditorType.Time:
                    propertyType = typeof(DateTime);
                    break;
                case CustomFieldEditorType.Image:
                    propertyType = typeof(object);
                    break;
                case CustomFieldEditorType.UniqueIdentifier:
                    propertyType = typeof(Guid);
                    break;
                case CustomFieldEditorType.EntityLink:
                    // The link target is resolved through EntityManager from LinkedEntityType. A
                    // null Type from here is what makes MakePropertyDescriptors skip the
                    // definition.
                    propertyType = EntityManager.GetEntityInfo(customFieldDef.LinkedEntityType).Type;
                    break;
            }

            return propertyType;
        }

        /// <summary>
        /// Any editor type not listed falls back to DataType.Custom. UniqueIdentifier is reported
        /// as DataType.Text even though its storage type is Guid.
        /// </summary>
        private static DataType ConvertToDataType(CustomFieldEditorType editorType)
        {
            var dataType = DataType.Custom;
            switch (editorType)
            {
                case CustomFieldEditorType.Text:
                case CustomFieldEditorType.EmailAddress:
                case CustomFieldEditorType.TelephoneNumber:
                case CustomFieldEditorType.IndexedText:
                    dataType = DataType.Text;
                    break;
                case CustomFieldEditorType.Integer:
                case CustomFieldEditorType.Decimal:
                case CustomFieldEditorType.Image:
                case CustomFieldEditorType.Boolean:
                case CustomFieldEditorType.ComboTextEdit:
                case CustomFieldEditorType.ComboTextList:
                    dataType = DataType.Custom;
                    break;
                case CustomFieldEditorType.Notes:
                    dataType = DataType.MultilineText;
                    break;
                case CustomFieldEditorType.Currency:
                    dataType = DataType.Currency;
                    break;
                case CustomFieldEditorType.DateTime:
                    dataType = DataType.DateTime;
                    break;
                case CustomFieldEditorType.Date:
                    dataType = DataType.Date;
                    break;
                case CustomFieldEditorType.Time:
                    dataType = DataType.Time;
                    break;
                case CustomFieldEditorType.UniqueIdentifier:
                    dataType = DataType.Text;
                    break;
                case CustomFieldEditorType.EntityLink:
                    dataType = DataType.Custom;
                    break;
            }
            return dataType;
        }

        /// <summary>
        /// Gives the SQL column type for a custom field's editor type. Only Time, Date, DateTime,
        /// Decimal and Currency get their own types. Everything else, including Integer, Boolean,
        /// UniqueIdentifier, Image and EntityLink, falls to "nVarChar(max)"; for example, Integer
        /// returns "nVarChar(max)".
        /// </summary>
        public static string ConvertToSQLDataType(CustomFieldEditorType customFieldEditorType)
        {
            switch (customFieldEditorType)
            {
                case CustomFieldEditorType.Time:
                    // Time uses datetime2, which lines up with the DateTime storage type from
                    // ConvertToType.
                    return "datetime2";
                case CustomFieldEditorType.DateTime:
                case CustomFieldEditorType.Date:
                    // Date and DateTime share datetimeoffset, so both keep their offset in
                    // storage, in line with their DateTimeOffset storage type.
                    return "datetimeoffset";
                case CustomFieldEditorType.Decimal:
                case CustomFieldEditorType.Currency:
                    return "decimal";
                default:
                    // The default branch keeps any editor type added later storable as text,
                    // without a matching case here.
                    return "nVarChar(max)";
            }
        }
    }
}
