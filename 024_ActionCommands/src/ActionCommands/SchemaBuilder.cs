/*
 * Builds a RootSchema that describes the edit form for a named database object type by walking
 * that type's property descriptors and turning each one it accepts into a field schema.
 * BuildRootSchema looks up the type info and starts a new root, storing both in fields.
 * ProcessProps then filters the properties through the visibility check and ShowProp, and passes
 * each one kept to AddProperty. AddProperty calls CreateSchema, which picks a schema class from
 * the descriptor kind or property type and applies the shared settings, then adjusts tab and
 * category for particular object types before adding the field to the root. The private methods
 * read objectType and schema, so they only work after BuildRootSchema has set them, and a second
 * call on the same instance replaces that state. The static GetFilterTypes and GetAllowedTypes
 * derive which object types a reference field may point to.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.DbObjects.CustomFieldDescriptors;
using IXLAVO.Integriti.DbObjects.CustomFieldDescriptors.PropertyDescriptors;
using IXLAVO.Integriti.WebInterface.Models;
using IXLAVO.ORM;
using IXLAVO.Util;

namespace ActionCommands
{
    /// <summary>
    /// The builder keeps the current type and root between calls, and uses the controller only to
    /// open sessions when a property is a custom field.
    /// </summary>
    public class SchemaBuilder
    {
        /// <summary>
        /// AddProperty renames this category to "Logic". The photo override runs after that rename
        /// and writes the literal "Details" back, so only that field keeps the Details category.
        /// </summary>
        private const string DetailsCatagory = "Details";

        /// <summary>
        /// Set by BuildRootSchema. ShowProp, AddProperty and CreateSchema compare its Type against
        /// specific classes to apply per-type rules.
        /// </summary>
        private DBObjectTypeInfo objectType;
        /// <summary>
        /// The root being filled for the current build. AddProperty appends each finished field to
        /// it.
        /// </summary>
        private RootSchema schema;
        private WebInterfaceControllerBase controller;

        /// <summary>
        /// The controller is needed only by CreateSchema, which opens a session from it for custom
        /// field lookups.
        /// </summary>
        public SchemaBuilder(WebInterfaceControllerBase controller)
        {
            this.controller = controller;
        }

        //This function is a generator for generic schemas. 
        //it query's the object using reflection then matches up the properties to suitable to schemas to return.
        //It auto determines the input type and title based off the property information.
        public RootSchema BuildRootSchema(string typeName)
        {
            //Get the type from the specified name.
            objectType = DBObjectTypeInfo.Get(typeName);
            // An unknown type name yields null rather than an empty root, so callers must check
            // for null before using the result.
            if (objectType == null)
                return null;

            //Create a new schema
            schema = new RootSchema(objectType.Type.Name, objectType.DisplayName, objectType.PluralDisplayName);

            // Fills the schema field through side effects. Nothing is returned from ProcessProps.
            ProcessProps();

            return schema;
        }

        //Once we have the type we need to examine the properties to get their info.
        private void ProcessProps()
        {
            // Each property of the type is looked at once. A property is dropped either here or by
            // AddProperty when CreateSchema returns null.
            foreach (DBObjectPropertyDescriptor prop in objectType.Properties)
            {
                //if the prop has Visibility Attribute, and the flag is set to none, then ignore the property.
                VisibilityAttribute visibility = prop.Attributes.OfType<VisibilityAttribute>().FirstOrDefault();

                // The null-conditional makes properties with no VisibilityAttribute pass. Only a
                // Level exactly equal to Hidden is skipped, because this is an equality test
                // rather than a flag test.
                if (visibility?.Level == VisLevel.Hidden)
                    continue;

                // ShowProp holds the per-type whitelists and the display-name rule.
                if (ShowProp(prop))
                {
                    //ADD THE PROPERTY
                    AddProperty(prop);
                }
            }
        }

        /// <summary>
        /// This Function can be used to define criteria to specify which properties are exposed.
        /// </summary>
        /// <param name="prop"></param>
        /// <returns></returns>
        private bool ShowProp(DBObjectPropertyDescriptor prop)
        {
            // For Card only these four names are shown. The switch returns before the display-name
            // check, so these four appear even without a DisplayNameAttribute, and every other
            // Card property is excluded.
            if (objectType.Type == typeof(Card))
            {
                switch (prop.Name)
                {
                    case nameof(Card.StartDateTime):
                    case nameof(Card.ExpiryDateTime):
                    case nameof(Card.State):
                    case nameof(Card.FacilityCode):
                        return true;
                    default:
                        return false;
                }
            }
            else if (objectType.Type == typeof(RfRemote))
            {
                // For RfRemote three names are accepted through two case groups that both return
                // true. Everything else is rejected without reaching the display-name check.
                switch (prop.Name)
                {
                    case nameof(RfRemote.FacilityCode):
                    case nameof(RfRemote.FobDataHex):
                        return true;
                    case nameof(RfRemote.StartDateTime):
                        return true;
                    default:
                        return false;
                }
            }
            else if (objectType.Type == typeof(User))
            {
                // For User, Name and SecurityPin are always shown, and a property named like
                // Card.FacilityCode is always hidden. Any other User property falls through to the
                // display-name rule below.
                if (prop.Name == nameof(User.Name) || prop.Name == nameof(User.SecurityPin))
                    return true;
                else if (prop.Name == nameof(Card.FacilityCode))
                    return false;
            }


            //Property must have a display name to show.
            if (!prop.Attributes.OfType<DisplayNameAttribute>().Any())
            {
                // Outside the whitelists, a property is shown only if its descriptor carries a
                // DisplayNameAttribute.
                return false;
            }

            return true;
        }

        //This function Contructs the objects, it has alot of overrides to account for the system complexity.
        private void AddProperty(DBObjectPropertyDescriptor prop)
        {
            // This flag is passed to AddSchema and is separate from the IsRequired that
            // CreateSchema sets on the field. Here only the User photo override turns it on.
            bool required = false;

            //Try with property Info
            BaseSchema fieldSchema = CreateSchema(prop);
            // If this is NULL then we would skip any control that we can't properly render.
            if (fieldSchema == null)
                return;

            // The rename happens before the per-type overrides, so those overrides see "Logic"
            // rather than "Details".
            if (fieldSchema.Catagory == DetailsCatagory)
                fieldSchema.Catagory = "Logic";

            //Users Override
            if (objectType.Type == typeof(User))
            {
                // On User, fields whose category is Roles or Groups go to a tab of the same name.
                // This includes the PIN fields, whose category CreateSchema forces to "Groups".
                switch (fieldSchema.Catagory)
                {
                    case "Roles":
                        fieldSchema.Tab = "Roles";
                        break;
                    case "Groups":
                        fieldSchema.Tab = "Groups";
                        break;
                    default:
                        break;
                }

                //Overwrite Photo
                if (typeof(Photograph).IsAssignableFrom(prop.PropertyType))
                {
                    // A User photograph rendered as an image field is passed to AddSchema as
                    // required, and its category is moved back to Details after the earlier
                    // rename.
                    if (fieldSchema.SchemaType == SchemaTypes.ImageField)
                    {
                        required = true;
                        fieldSchema.Catagory = "Details";
                    }
                }

                // The User Roles inline list allows adding, deleting, reordering and choosing
                // columns, with search turned off.
                if (fieldSchema is RefInlineListSchema inlineList && inlineList.FieldName == "Roles")
                {
                    inlineList.CanAdd = true;
                    inlineList.CanDelete = true;
                    inlineList.ShowColumnChooser = true;
                    inlineList.CanOrder = true;
                    inlineList.CanSearch = false;
                }

                // A reference field whose name matches this stored string gets its header text
                // displayed.
                if (fieldSchema is RefSchema refSchema && refSchema.FieldName == EmbeddedStrings.ReadInternedString(3093))
                {
                    refSchema.DisplayHeaderText = true;
                }
            }
            else if (objectType.Type == typeof(PermissionGroup))
            {
                // For PermissionGroup, the Roles category goes to the Roles tab, matching the User
                // rule.
                if (fieldSchema.Catagory == "Roles")
                {
                    fieldSchema.Tab = "Roles";
                }

            }
            else if (objectType.Type == typeof(TimePeriod))
            {
                string propName = prop.Name;
                // For TimePeriod, these five stored property names are grouped on one tab. That
                // tab is named with the same stored string as the first of the names.
                if (propName == EmbeddedStrings.ReadInternedString(3138)
                    || propName == EmbeddedStrings.ReadInternedString(3153)
                    || propName == EmbeddedStrings.ReadInternedString(3172)
                    || propName == EmbeddedStrings.ReadInternedString(3183)
                    || propName == EmbeddedStrings.ReadInternedString(3212))
                {
                    fieldSchema.Tab = EmbeddedStrings.ReadInternedString(3138);
                }
            }
            else if (objectType.Type == typeof(AreaList) && prop.Name == EmbeddedStrings.ReadInternedString(3229))
            {
                // For AreaList, one stored property name is moved to its own tab.
                fieldSchema.Tab = EmbeddedStrings.ReadInternedString(3240);
            }
            else if (objectType.Type == typeof(DoorList) && prop.Name == EmbeddedStrings.ReadInternedString(3259))
            {
                // For DoorList, one stored property name is moved to its own tab in the same way.
                fieldSchema.Tab = EmbeddedStrings.ReadInternedString(3270);
            }

            //Add the schema to the root.
            schema.AddSchema(fieldSchema, required);
        }

        /// <summary>
        /// The branches are tried in order and the first match wins: custom field, list descriptor,
        /// enum, string, bool, generic list of DBObject, DBObject, numeric, TimeSpan,
        /// DateTimeOffset, nullable DateTimeOffset, DateTime, nullable DateTime. A property that
        /// matches none of them, or a branch that leaves fieldSchema null, returns null and is
        /// skipped by AddProperty. All paths that build a schema end at addSchema, where the shared
        /// settings are written.
        /// </summary>
        private BaseSchema CreateSchema(DBObjectPropertyDescriptor prop)
        {
            BaseSchema fieldSchema = null;

            string name = prop.Name;

            string displayNm = prop.DisplayName;

            bool required = false;

            string category = prop.Category;

            string description = prop.Description;

            bool readOnly = prop.IsReadOnly;

            // Whether the field appears in the web editor comes from the descriptor's visibility
            // flags. The PIN branches below override it to true.
            bool InEditor = prop.Visibility.HasFlag(VisLevel.InWebInterface);

            //Pull what we can from the property Info attributes first.
            if (prop.PropertyInfo != null)
            {
                // RequiredAttribute is searched with inheritance. For custom fields, the
                // definition's Mandatory flag overwrites this result later.
                if (AttributeHelper.HasCustomAttribute<RequiredAttribute>(prop.PropertyInfo, true))
                    required = true;
            }

            //Try Attribute Version
            if (prop.Attributes[typeof(ReadOnlyAttribute)].Equals(ReadOnlyAttribute.Yes))
            {
                // The attribute can only raise readOnly to true. Otherwise the descriptor's
                // IsReadOnly value is kept.
                readOnly = true;
            }

            // Custom field descriptors are handled before any type-based checks, so their property
            // type is never consulted.
            if (prop is CustomFieldPropertyDescriptor cfProp)
            {
                CustomFieldDefinition cachedDef;
                // Loads the custom field definitions and picks the one whose ID matches the cached
                // definition. The null-conditionals turn a null query or list into a null result,
                // and the session is disposed once the lookup ends.
                using (ISession s = controller.CreateSession())
                    cachedDef = s.CreateQuery<CustomFieldDefinition>()?.List()?.FirstOrDefault(item => item.ID == cfProp.CachedCustomFieldDefinition.ID);

                // This condition is a necessary precaution because of situations where the user has cof entries but they don't
                // correspond to any custom field definitions. 
                if (cachedDef == null)
                {
                    InEditor = false;
                    // No matching definition means the property is skipped entirely.
                    return null;
                }
                
                // The editor type, presets, default value and mandatory flag are all read from the
                // descriptor's cached definition. The freshly loaded definition only confirms that
                // it still exists.
                CustomFieldEditorType type = cfProp.CachedCustomFieldDefinition.FieldType;
                string defaultValue = cfProp.CachedCustomFieldDefinition.DefaultValue?.ToString();

                // Editor types not listed in this switch leave fieldSchema null, so the property
                // is dropped at addSchema.
                switch(type)
                {
                    case CustomFieldEditorType.Text:
                    case CustomFieldEditorType.EmailAddress:
                    case CustomFieldEditorType.TelephoneNumber:
                    case CustomFieldEditorType.UniqueIdentifier:
                    case CustomFieldEditorType.IndexedText:
                        fieldSchema = new TextSchema(name, displayNm)
                        {
                            InputType = TextSchema.InputTypes.SingleLine
                        };
                        break;

                    case CustomFieldEditorType.Notes:
                        fieldSchema = new TextSchema(name, displayNm)
                        {
                            InputType = TextSchema.InputTypes.MultiLine
                        };
                        break;

                    case CustomFieldEditorType.ComboTextEdit:
                    case CustomFieldEditorType.ComboTextList:
                        var selectSchema = new SelectSchema(name, displayNm);
                        foreach (CustomFieldTextPreset preset in cfProp.CachedCustomFieldDefinition.Presets)
                        {
                            // A preset with an empty DisplayText shows its Value instead. For
                            // example, DisplayText "" with Value "Red" is shown as "Red".
                            string displayText = !String.IsNullOrEmpty(preset.DisplayText) ? preset.DisplayText : preset.Value;
                            selectSchema.Options.Add(new SelectSchema.Option(
                                displayText, preset.Value));
                        }
                        // Only ComboTextEdit lets the user type a value outside the presets.
                        // ComboTextList restricts the choice to the presets.
                        selectSchema.CanAddNew = type == CustomFieldEditorType.ComboTextEdit;
                        fieldSchema = selectSchema;
                        break;

                    case CustomFieldEditorType.Integer:
                        fieldSchema = new TextSchema(name, displayNm)
                        {
                            InputType = TextSchema.InputTypes.Number
                        };
                        break;

                    case CustomFieldEditorType.Decimal:
                        fieldSchema = new TextSchema(name, displayNm)
                        {
                            InputType = TextSchema.InputTypes.Decimal
                        };

                        break;

                    case CustomFieldEditorType.Currency:
                        fieldSchema = new TextSchema(name, displayNm)
                        {
                            InputType = TextSchema.InputTypes.Currency
                        };
                        break;

                    case CustomFieldEditorType.Boolean:
                        fieldSchema = new CheckBoxSchema(name, displayNm);
                        break;

                    case CustomFieldEditorType.DateTime:
                        fieldSchema = new DateTimeSchema(name, displayNm, DateTimeSchema.InputTypes.DateTime);
                        break;
                    case CustomFieldEditorType.Date:
                        fieldSchema = new DateTimeSchema(name, displayNm, DateTimeSchema.InputTypes.Date);
                        break;
                    case CustomFieldEditorType.Time:
                        fieldSchema = new DateTimeSchema(name, displayNm, DateTimeSchema.InputTypes.Time);
                        break;

                    case CustomFieldEditorType.EntityLink:
                        fieldSchema = new RefSchema(name, displayNm);
                        break;
                }

                // The custom field's default value and Mandatory flag are copied onto the field.
                // Mandatory replaces any required value found from attributes earlier.
                if (fieldSchema != null)
                {
                    fieldSchema.DefaultValue = cfProp.CachedCustomFieldDefinition.DefaultValue;
                    required = cfProp.CachedCustomFieldDefinition.Mandatory;
                }

            }
            else if(prop is ListPropertyDescriptor listProp)
            {
                var selectSchema = new SelectSchema(name, displayNm);
                // Each preset tuple is mapped with Item2 as the option label and Item1 as the
                // stored value, matching the label-then-value order used for the custom field
                // presets.
                foreach((string, string) p in listProp.PresetValues)
                    selectSchema.Options.Add(new SelectSchema.Option(p.Item2, p.Item1));

                fieldSchema = selectSchema;

            }
            else if (prop.PropertyType.IsEnum)
            {
                SelectSchema Enumeration = new SelectSchema(name, displayNm);

                //Override the values usings the EnumValuesAttribute.
                EnumValuesAttribute valuesAttr = prop.Attributes.OfType<EnumValuesAttribute>().FirstOrDefault();

                // With an EnumValuesAttribute only its entries that are Enum values are offered,
                // and any other entries are dropped. Without the attribute, every value of the
                // enum type is listed.
                IEnumerable<Enum> allowedValues = valuesAttr?.Values.OfType<Enum>() ?? Enum.GetValues(prop.PropertyType).OfType<Enum>();

                foreach (Enum enumval in allowedValues)
                {
                    string enumDesc = EnumDescriptionTypeConverter.GetEnumDescription(enumval);
                    // The label comes from the enum description, while the stored value is the
                    // member name from ToString.
                    Enumeration.Options.Add(new SelectSchema.Option(enumDesc, enumval.ToString()));
                }

                fieldSchema = Enumeration;
            }
            else if (typeof(string).IsAssignableFrom(prop.PropertyType))
            {
                //Determine Data Type from the DataTypeAttribute
                DataTypeAttribute dType = prop.Attributes.OfType<DataTypeAttribute>().FirstOrDefault();

                // A DataType other than MultilineText, Text or Password leaves fieldSchema null,
                // unless a PasswordPropertyTextAttribute is also present; otherwise the string
                // property is dropped.
                if (dType != null)
                {
                    if (dType.DataType == DataType.MultilineText)
                    {
                        fieldSchema = new TextSchema(name, displayNm)
                        {
                            InputType = TextSchema.InputTypes.MultiLine
                        };
                    }
                    else if (dType.DataType == DataType.Text)
                    {
                        fieldSchema = new TextSchema(name, displayNm)
                        {
                            InputType = TextSchema.InputTypes.SingleLine
                        };
                    }
                    else if (dType.DataType == DataType.Password || prop.Attributes.OfType<PasswordPropertyTextAttribute>().Any())
                    {
                        fieldSchema = new TextSchema(name, displayNm)
                        {
                            InputType = TextSchema.InputTypes.Password
                        };
                    }
                }
                else
                {
                    //if they have a password attribute then overwrite
                    if (prop.Attributes.OfType<PasswordPropertyTextAttribute>().FirstOrDefault() != null)
                    {
                        // A password-marked string without a DataType becomes a PIN field only for
                        // Name and SecurityPin, each with a fixed label. It is forced into the
                        // editor and placed in the "Groups" category. Any other password-marked
                        // string is left null and dropped.
                        if (name == nameof(User.Name))
                        {
                            fieldSchema = new PinSchema(name, "PIN");
                            InEditor = true;
                            category = "Groups";
                        }
                        else if (name == nameof(User.SecurityPin))
                        {
                            fieldSchema = new PinSchema(name, "Password");
                            InEditor = true;
                            category = "Groups";
                        }
                    }
                    else
                    {
                        //If nothing then just plain text
                        fieldSchema = new TextSchema(name, displayNm);
                    }
                }
            }
            else if (typeof(bool).IsAssignableFrom(prop.PropertyType))
            {
                fieldSchema = new CheckBoxSchema(name, displayNm);
            }
            else if (Misc.IsGenericList(prop.PropertyType) && typeof(DBObject).IsAssignableFrom(prop.PropertyType.GetGenericArguments()[0]))
            {
                // The element type of the list, for example Card for a list of Card, names the
                // rows of the inline list.
                Type innerType = prop.PropertyType.GetGenericArguments()[0];

                if (prop.ORMPropertyInfo != null)
                {
                    // Composition lists are edited inline. Lists of either permission type use the
                    // permission-specific inline list, and any other composition uses the generic
                    // one.
                    if (prop.ORMPropertyInfo.IsComposition)
                    {
                        if (typeof(PermissionGroupPermission).IsAssignableFrom(innerType)
                            || typeof(UserPermission).IsAssignableFrom(innerType))
                        {
                            fieldSchema = new PermissionInlineListSchema(name, displayNm, innerType.Name)
                            {
                                CanAdd = true,
                                CanDelete = true,
                                CanOrder = true,
                            };
                        }
                        else
                        {
                            fieldSchema = new RefInlineListSchema(name, displayNm, innerType.Name)
                            {
                                CanAdd = true,
                                CanDelete = true,
                                CanOrder = true,
                            };
                        }

                        // Jumps past the remaining type branches straight to the shared settings.
                        goto addSchema;
                    }
                }

                //logic for overrides here
                if (objectType.Type == typeof(User))
                {
                    if (prop.Name == nameof(User.RfRemotes))
                    {
                        // For User.RfRemotes, the list only allows deletion. Its start time and
                        // fob data columns are read-only, and its facility code column is editable
                        // and required. Two of the column names are taken from Card members with
                        // the same names.
                        fieldSchema = new RefInlineListSchema(name, displayNm, innerType.Name)
                        {
                            CanDelete = true,
                            ColumnProperties =
                            {
                                new ColumnProperty(nameof(Card.StartDateTime))
                                {
                                    IsReadOnly = true
                                },
                                new ColumnProperty(nameof(RfRemote.FobDataHex))
                                {
                                    IsReadOnly = true
                                },
                                new ColumnProperty(nameof(Card.FacilityCode))
                                {
                                    IsReadOnly = false,
                                    IsRequired = true
                                }
                            }
                        };
                        goto addSchema;
                    }
                }

                if (objectType.Type == typeof(User))
                {
                    //Custom Fields
                    if (prop.Name == nameof(User.Cards))
                    {
                        // For User.Cards, the list only allows deletion. Its start and expiry
                        // columns are read-only, and its facility code column is editable and
                        // required.
                        fieldSchema = new RefInlineListSchema(name, displayNm, innerType.Name)
                        {
                            CanDelete = true,
                            ColumnProperties =
                            {
                                new ColumnProperty(nameof(Card.StartDateTime))
                                {
                                    IsReadOnly = true
                                },
                                new ColumnProperty(nameof(Card.ExpiryDateTime))
                                {
                                    IsReadOnly = true
                                },
                                new ColumnProperty(nameof(Card.FacilityCode))
                                {
                                    IsReadOnly = false,
                                    IsRequired = true
                                }
                            }
                        };
                        goto addSchema;
                    }
                }

                // Any other list of DBObject becomes a reference list. Its allowed target types
                // come from GetFilterTypes, which for a generic list returns the element type
                // unless a TypeFilterAttribute says otherwise.
                fieldSchema = new RefListSchema(name, displayNm)
                {
                    FilterTypes = GetFilterTypes(prop)
                };
                goto addSchema;
            }
            else if (typeof(DBObject).IsAssignableFrom(prop.PropertyType))
            {
                //Is it Photograph
                if (typeof(Photograph).IsAssignableFrom(prop.PropertyType))
                {
                    // Photograph references become image fields, and the image schema type is what
                    // AddProperty's User photo override tests for.
                    fieldSchema = new ImageSchema(name, displayNm);
                }
                else if (typeof(Photograph).IsAssignableFrom(prop.PropertyType))
                {
                    fieldSchema = new ImageSchema(name, displayNm);
                }
                else if (typeof(SiteKeyword).IsAssignableFrom(prop.PropertyType))
                {
                    // Site keyword references get their own site picker schema.
                    fieldSchema = new SiteSchema(name, displayNm);
                }
                else
                {
                    // Any other single DBObject reference becomes a reference picker limited to
                    // the types from GetFilterTypes.
                    fieldSchema = new RefSchema(name, displayNm)
                    {
                        FilterTypes = GetFilterTypes(prop)
                    };
                }
            }
            else if (Misc.IsNumericType(prop.PropertyType))
            {
                //use the data type attribute
                DataTypeAttribute dType = prop.Attributes.OfType<DataTypeAttribute>().FirstOrDefault();

                // For numbers, Currency gives a currency input, and Custom gives a decimal input
                // for decimal or double and an integer input for other numeric types. Any other
                // DataType leaves the field null and drops it.
                if (dType != null)
                {
                    if (dType.DataType == DataType.Currency)
                    {
                        fieldSchema = new TextSchema(name, displayNm)
                        {
                            InputType = TextSchema.InputTypes.Currency
                        };
                    }
                    else if (dType.DataType == DataType.Custom)
                    {
                        if (prop.PropertyType.Equals(typeof(decimal)) || prop.PropertyType.Equals(typeof(double)))
                        {
                            fieldSchema = new TextSchema(name, displayNm)
                            {
                                InputType = TextSchema.InputTypes.Decimal
                            };
                        }
                        else
                        {
                            fieldSchema = new TextSchema(name, displayNm)
                            {
                                InputType = TextSchema.InputTypes.Number
                            };
                        }
                    }

                }
                else
                {
                    //If none is found just default to a number text field.
                    fieldSchema = new TextSchema(name, displayNm)
                    {
                        InputType = TextSchema.InputTypes.Number
                    };
                }
            }

            else if (typeof(TimeSpan).IsAssignableFrom(prop.PropertyType))
            {
                // A TimeSpan cannot be null, so its time field is always required.
                fieldSchema = new DateTimeSchema(name, displayNm, DateTimeSchema.InputTypes.Time);
                required = true;
            }
            else if (typeof(DateTimeOffset).IsAssignableFrom(prop.PropertyType))
            {
                // DateTimeOffset is not assignable from DateTimeOffset?, so nullable properties
                // skip this branch and reach the optional one below.
                fieldSchema = new DateTimeSchema(name, displayNm, DateTimeSchema.InputTypes.DateTimeOffset);
                required = true;
            }
            else if (typeof(DateTimeOffset?).IsAssignableFrom(prop.PropertyType))
            {
                // The nullable DateTimeOffset form allows an empty value, so it is not required.
                fieldSchema = new DateTimeSchema(name, displayNm, DateTimeSchema.InputTypes.DateTimeOffset);
                required = false;
            }
            else if (typeof(DateTime).IsAssignableFrom(prop.PropertyType))
            {
                // Plain DateTime is non-nullable and therefore required, while the nullable branch
                // after it is optional.
                fieldSchema = new DateTimeSchema(name, displayNm, DateTimeSchema.InputTypes.DateTime);
                required = true;
            }
            else if (typeof(DateTime?).IsAssignableFrom(prop.PropertyType))
            {
                fieldSchema = new DateTimeSchema(name, displayNm, DateTimeSchema.InputTypes.DateTime);
                required = false;
            }

            // Reached by falling through or by goto from the list branches. The shared settings
            // below are applied to whichever schema was built.
            addSchema:

            if (fieldSchema == null)
                return null;

            // These assignments overwrite anything set on the schema by its constructor.
            // AddProperty then applies its own category and tab overrides on top of this result.
            fieldSchema.Catagory = category;
            fieldSchema.Description = description;
            fieldSchema.IsReadOnly = readOnly;
            fieldSchema.IsRequired = required;
            fieldSchema.InEditor = InEditor;

            return fieldSchema;
        }

        /// <summary>
        /// Types without DBObjectTypeInfo are skipped. For example, allowed types {Card, string}
        /// would yield a single Card filter if string has no type info. No allowed types gives an
        /// empty list.
        /// </summary>
        public static List<FilterType> GetFilterTypes(PropertyDescriptor prop)
        {
            List<FilterType> filterTypes = new List<FilterType>();

            var allowedTypes = GetAllowedTypes(prop);

            foreach (Type type in allowedTypes)
            {
                DBObjectTypeInfo info = DBObjectTypeInfo.Get(type);

                if (info != null)
                {
                    var relType = new FilterType(type.Name, info.DisplayName, info.PluralDisplayName);
                    filterTypes.Add(relType);
                }
            }

            return filterTypes;
        }

        /// <summary>
        /// A TypeFilterAttribute with at least one type takes precedence. Otherwise a non-abstract
        /// generic type gives its type arguments, so a list of Card gives {Card}, and a
        /// non-abstract plain type gives itself. A null descriptor, or an abstract type with no
        /// filter, gives an empty array.
        /// </summary>
        private static Type[] GetAllowedTypes(PropertyDescriptor prop)
        {
            if (prop == null)
                return new Type[] { };

            TypeFilterAttribute tFilter = prop.Attributes.OfType<TypeFilterAttribute>().FirstOrDefault();

            if (tFilter != null)
            {
                if (tFilter.AllowedTypes.Length > 0)
                {
                    return tFilter.AllowedTypes;
                }
            }

            if (!prop.PropertyType.IsAbstract)
            {
                if (prop.PropertyType.IsGenericType)
                {
                    return prop.PropertyType.GetGenericArguments();
                }
                else
                {
                    return new Type[] { prop.PropertyType };
                }
            }

            //No allow types could be found for DBObjects.
            return new Type[] { };
        }

        /// <summary>
        /// Private attribute, one per property, that lists which enum values a select field offers.
        /// CreateSchema reads its Values.
        /// </summary>
        [AttributeUsage(AttributeTargets.Property, AllowMultiple = false)]
        private class EnumValuesAttribute : Attribute
        {
            public EnumValuesAttribute(params object[] values)
            {
                Values = values;
            }

            public object[] Values { get; set; }

            /// <summary>
            /// Builds an array of the enum type sized to the enum's full value count and fills it
            /// from index 0 with Values in order. Slots beyond Values keep the enum's zero value.
            /// </summary>
            public Array CreateValuesArray(Type enumType)
            {
                var srcValues = Enum.GetValues(enumType);
                var dstValues = Array.CreateInstance(enumType, srcValues.Length);

                int i = 0;
                foreach (object value in Values)
                    dstValues.SetValue(value, i++);

                return dstValues;
            }
        }
    }
}
