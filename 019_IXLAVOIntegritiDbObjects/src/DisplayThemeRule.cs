/*
 * Defines a persisted display theme rule, which pairs a condition on one property of an ORM entity
 * with the formatting (colours, font, size, flashing) to apply when the condition holds.
 * ToFilterExpression turns the condition into a FilterExpression: a deserialized
 * AggregateExpression, an empty Or for the always-true name, or an operator-specific comparison of
 * PropertyName against PropertyValue. PropertyValue is the stored form, and PropertyValueUI
 * converts it to and from an editable form, so PropertyName, Operator and PropertyType should be
 * set before PropertyValueUI is read or written. Colours and font families live in int and string
 * columns, with Color and FontFamily wrappers converting on every access. IsPropertyVisible and
 * the static operator lists let an editor show only the fields and operators that apply.
 */
using IXLAVO.Logging;
using IXLAVO.ORM;
using IXLAVO.ORM.Criteria;
using IXLAVO.ORM.Mapping;
using IXLAVO.Util;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Drawing;
using System.Linq;
using System.Reflection;

namespace IXLAVO.Integriti.DbObjects
{
    [Serializable]
    [IXLAVO.Util.Translation.EntityDisplayName("Display Theme Rule", "Display Theme Rules")]
    [Table]
    public class DisplayThemeRule : DBObject, IDynamicPropertyVisibility
    {
        public DisplayThemeRule()
        {
            // Every new instance gets a fresh random Guid as its primary key, and that includes
            // each copy made by CreateCopy.
            ID = Guid.NewGuid();
        }

        [PrimaryKey]
        public Guid ID
        {
            get;
            set;
        }

        /// <summary>
        /// A priority of 0 is very high, and gets evaluated first.
        /// </summary>
        [Column]
        public uint Preference
        {
            get;
            set;
        }


        /// <summary>
        /// This is either a property name (eg. <see cref="ReviewIncident.IncidentStateAsString"/>) or the string "<ALWAYS_TRUE>" to always run the rule until blocked by rules with lower preference, 
        /// or "<CUSTOM_FILTER>" to specify filtering in the <see cref="PropertyValue"/>/<see cref="PropertyValueUI"/> as an <see cref="AggregateExpression"/>
        /// </summary>
        [Column]
        [Util.Translation.IRDisplayName("Property Name")]
        [Visibility(VisLevel.Hidden)]
        public string PropertyName
        {
            get; 
            set;
        }

        /// <summary>
        /// Derived from the object being viewed if possible. If <see cref="PropertyName"/> is "<CUSTOM_FILTER>" then this should match an object class name.
        /// </summary>
        [Column]
        public string PropertyTypeName
        {
            get;
            set;
        }


        /// <summary>
        /// Derived from <see cref="PropertyTypeName"/>.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public Type PropertyType
        {
            get
            {
                // The resolved Type is cached. When Type.GetType cannot resolve the name it
                // returns null, nothing is cached, and the lookup runs again on the next get.
                if (propertyType == null && !string.IsNullOrEmpty(PropertyTypeName))
                {
                    propertyType = Type.GetType(PropertyTypeName);
                }
                return propertyType;
            }
            set
            {
                // Setting the type keeps the cache and PropertyTypeName in step: a Type stores its
                // FullName (namespace plus name, without assembly), and null clears both.
                propertyType = value;
                if (value != null)
                {
                    PropertyTypeName = value.FullName;
                }
                else
                    PropertyTypeName = null;
            }
        }
        /// <summary>
        /// Type objects are not serializable, so the cache is left out of serialization and rebuilt
        /// on demand from PropertyTypeName after the object is read back.
        /// </summary>
        [NonSerialized()]
        Type propertyType;

        /// <summary>
        /// This is the comparison value. It will generally be a serialized .NET type (eg. Something that .ToString() can be called on, serializationstring). For enums this will be a comma separated string.
        /// Unless the <see cref="PropertyName"/> is "<CUSTOM_FILTER>" in which case this is an <see cref="AggregateExpression"/>
        /// </summary>
        [Column]
        public object PropertyValue
        {
            get;
            set;
        }


        /// <summary>
        /// This will convert the <see cref="PropertyValue"/> to a specialized value for display.
        /// For custom filters this is the <see cref="AggregateExpression"/>.
        /// For enum <see cref="PropertyValue"/>'s this is returns a list of individual enum values not the comma separated string.
        /// Else returns <see cref="PropertyValue"/>.
        /// </summary>
        [Visibility(VisLevel.Hidden)]
        [Util.Translation.IRDisplayName("Property Value")]
        public object PropertyValueUI
        {
            get
            {
                try
                {
                    // The branch order matters: the custom filter name takes precedence over
                    // Operator, so a custom filter rule is always treated as a serialized
                    // expression whatever operator it carries.
                    if (PropertyName == CUSTOM_FILTER_PROPERTY_NAME)
                    {
                        try
                        {
                            // PropertyValue holds the expression in SerializeHelper's string form,
                            // and a non-string value reaches the helper as null through the as
                            // cast. Any failure here returns null rather than falling into the
                            // outer catch.
                            return SerializeHelper.DeserializeItem<AggregateExpression>(this.PropertyValue as string);
                        }
                        catch (Exception)
                        {
                            return null;
                        }
                    }
                    else if (Operator == DisplayThemeOperator.AnyOf || Operator == DisplayThemeOperator.NotAnyOf)
                    {
                        // For AnyOf and NotAnyOf on an enum property, the stored comma separated
                        // string is expanded into an enumerable of enum values, and a null
                        // PropertyValue yields every value of the enum. When the type is not an
                        // enum or parsing throws, the raw stored value is shown instead.
                        if (TryParseEnumValue(PropertyType, out System.Collections.IEnumerable list))
                        {
                            return list;
                        }
                        else
                        {
                            return this.PropertyValue;
                        }
                    }
                    else
                        return this.PropertyValue;
                }
                catch (Exception e)
                {
                    // Other failures, such as one raised while resolving PropertyType, are logged,
                    // and the raw stored value is returned so the editor still has something to
                    // display.
                    Log.WriteException(Logging.LogLevel.ERROR, e, "Error getting Display Theme Rule property value");
                    return PropertyValue;
                }
            }
            set
            {
                try
                {
                    if (PropertyName == CUSTOM_FILTER_PROPERTY_NAME)
                    {
                        // The editor hands back an AggregateExpression, which is stored as its
                        // serialized string. That string is what ToFilterExpression later
                        // deserializes.
                        this.PropertyValue = SerializeHelper.SerializeItem<AggregateExpression>(value as AggregateExpression);
                    }
                    else if (Operator == DisplayThemeOperator.AnyOf || Operator == DisplayThemeOperator.NotAnyOf)
                    {
                        if (PropertyType != null && PropertyType.IsEnum && value is System.Collections.IEnumerable enumList)
                        {
                            // Enum selections are stored as their underlying numbers rather than
                            // names. For example, two selected members whose underlying int values
                            // are 1 and 4 store "1,4", and items in the list that are not Enum are
                            // dropped by OfType.
                            this.PropertyValue = string.Join(",", enumList.OfType<Enum>().Select(e => Convert.ChangeType(e, this.PropertyType.GetEnumUnderlyingType())));
                        }
                        else
                            this.PropertyValue = value;
                    }
                    else
                        this.PropertyValue = value;
                }
                catch (Exception e)
                {
                    // Errors are logged and swallowed. Each branch assigns PropertyValue only
                    // after its conversion succeeds, so a failed set leaves the stored value
                    // unchanged.
                    Log.WriteException(Logging.LogLevel.ERROR, e, "Error setting Display Theme Rule property value");
                }
            }
        }

        [Visibility(VisLevel.Hidden)]
        [Util.Translation.IRDisplayName("Properties to Highlight")]
        /// <summary>
        /// List of properties to which the formatting should be applied. Comma separated. <see cref="PropertiesToHighlight"/>
        /// </summary>
        [Column]
        public string PropertyToHighlight
        {
            get;
            set;
        }


        /// <summary>
        /// List of properties to which the formatting should be applied.
        /// </summary>
        public List<string> PropertiesToHighlight
        {
            get
            {
                if (string.IsNullOrWhiteSpace(PropertyToHighlight)) return new List<string>();

                // Spaces are removed before splitting, so "State, Owner" gives ["State", "Owner"].
                // Split keeps empty entries, so "A,,B" yields an empty middle name. A blank string
                // gives an empty list.
                return PropertyToHighlight.Replace(" ", "").Split(',').ToList();
            }
        }

        [Column]
        [Visibility(VisLevel.Hidden)]
        [Util.Translation.IRDisplayName("Operator")]
        public DisplayThemeOperator Operator
        {
            get;
            set;
        }


        /// <summary>
        /// The color to change the selected properties to
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        [Util.Translation.IRDisplayName("Background Colour")]
        [Util.Translation.IRDescription("Choose a 'Transparent' colour if you don't want to change the default colour when this rule is active.")]
        [Util.Translation.IRCategory("Appearance")]
        public Color BackgroundColour
        {
            // Color.FromArgb(int) unpacks the stored ARGB value. A new rule's column is 0, which
            // has alpha 0, so every colour starts out Transparent, and ToString and
            // IsPropertyVisible read that as "not set".
            get { return Color.FromArgb(BackgroundColourInt); }
            set { BackgroundColourInt = value.ToArgb(); }
        }
        /// <summary>
        /// The colour is persisted as one packed ARGB int with alpha in the top byte, so opaque
        /// colours are negative. For example, Color.Red packs to 0xFFFF0000, which is stored as
        /// -65536.
        /// </summary>
        [Column()]
        public int BackgroundColourInt
        {
            get;
            set;
        }


        /// <summary>
        /// The color to change the selected properties to
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        [Util.Translation.IRDisplayName("Background Colour Gradient End")]
        [Util.Translation.IRDescription("Choose a 'Transparent' colour if you don't want to change the default colour when this rule is active.")]
        [Util.Translation.IRCategory("Appearance")]
        public Color BackgroundColour2
        {
            // This works the same way as BackgroundColour. IsPropertyVisible shows this field only
            // while BackgroundColour has a nonzero alpha.
            get { return Color.FromArgb(BackgroundColour2Int); }
            set { BackgroundColour2Int = value.ToArgb(); }
        }
        [Column()]
        public int BackgroundColour2Int
        {
            get;
            set;
        }


        [System.Xml.Serialization.XmlIgnore]
        [Util.Translation.IRDisplayName("Font Colour")]
        [Util.Translation.IRDescription("Choose a 'Transparent' colour if you don't want to change the default colour when this rule is active.")]
        [Util.Translation.IRCategory("Appearance")]
        public Color FontColour
        {
            // Alpha 0 in the stored int means the font colour is left unchanged. ToString reports
            // only colours whose alpha is nonzero.
            get { return Color.FromArgb(FontColourInt); }
            set { FontColourInt = value.ToArgb(); }
        }
        [Column()]
        public int FontColourInt
        {
            get;
            set;
        }


        [Util.Translation.IRDisplayName("Font Family")]
        [Util.Translation.IRCategory("Appearance")]
        public FontFamily FontFamily
        {
            get
            {
                try
                {
                    // A blank name means no font change. Constructing a System.Drawing FontFamily
                    // throws when the name is not an installed family, and that case also returns
                    // null, so the stored string can name a font that this getter never produces.
                    if (string.IsNullOrWhiteSpace(FontFamilyString)) return null;
                    return new FontFamily(FontFamilyString);
                }
                catch (Exception)
                {
                }
                return null;
            }
            set
            {
                // Only the family name is persisted, and assigning null clears it.
                FontFamilyString = value?.Name;
            }
        }
        [Column()]
        public string FontFamilyString
        {
            get;
            set;
        }


        /// <summary>
        /// Range(0, 1000) bounds the value for validation. The default of 100 means the normal
        /// size, and ToString treats 0 the same as 100 by not reporting a size.
        /// </summary>
        [Range(0, 1000)]
        [Util.Translation.IRDescription("When set to '100' the default font size will be used.\r\nThis setting is only available when 'Property to Highlight' is set to '<All>'")]
        [Util.Translation.IRDisplayName("Font Size Percentage")]
        [Util.Translation.IRCategory("Appearance")]
        [Column()]
        public int FontSizePercentage
        {
            get;
            set;
        } = 100;

        [Column()]
        [Util.Translation.IRDisplayName("Font Style")]
        [Util.Translation.IRCategory("Appearance")]
        public FontStyleDT FontStyle
        {
            get;
            set;
        }

        #region Flashing

        /// <summary>
        /// This flag also controls whether the five Flash* appearance fields are shown at all; see
        /// IsPropertyVisible.
        /// </summary>
        [Util.Translation.IRDisplayName("Enable Flashing")]
        [Util.Translation.IRCategory("Flashing")]
        [Column]
        public bool EnableFlashing
        {
            get;
            set;
        }


        /// <summary>
        /// The color to change the selected properties to when flashing
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        [Util.Translation.IRDisplayName("Flash Background Colour")]
        [Util.Translation.IRDescription("Choose a 'Transparent' colour if you don't want to change the default colour when this rule is active.")]
        [Util.Translation.IRCategory("Flashing")]
        public Color FlashBackgroundColour
        {
            // This uses the same packed ARGB storage and alpha-0-means-unchanged convention as
            // BackgroundColour.
            get { return Color.FromArgb(FlashBackgroundColourInt); }
            set { FlashBackgroundColourInt = value.ToArgb(); }
        }
        [Column()]
        public int FlashBackgroundColourInt
        {
            get;
            set;
        }


        /// <summary>
        /// The color to change the selected properties to when flashing on the gradient part.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        [Util.Translation.IRDisplayName("Flash Background Colour Gradient End")]
        [Util.Translation.IRDescription("Choose a 'Transparent' colour if you don't want to change the default colour when this rule is active.")]
        [Util.Translation.IRCategory("Flashing")]
        public Color FlashBackgroundColour2
        {
            // This is the flashing counterpart of BackgroundColour2.
            get { return Color.FromArgb(FlashBackgroundColour2Int); }
            set { FlashBackgroundColour2Int = value.ToArgb(); }
        }
        [Column()]
        public int FlashBackgroundColour2Int
        {
            get;
            set;
        }


        [System.Xml.Serialization.XmlIgnore]
        [Util.Translation.IRDisplayName("Flash Font Colour")]
        [Util.Translation.IRDescription("Choose a 'Transparent' colour if you don't want to change the default colour when this rule is active.")]
        [Util.Translation.IRCategory("Flashing")]
        public Color FlashFontColour
        {
            // This is the flashing counterpart of FontColour, stored as a packed ARGB int.
            get { return Color.FromArgb(FlashFontColourInt); }
            set { FlashFontColourInt = value.ToArgb(); }
        }
        [Column()]
        public int FlashFontColourInt
        {
            get;
            set;
        }


        [Util.Translation.IRDisplayName("Flash Font Family")]
        [Util.Translation.IRCategory("Flashing")]
        public FontFamily FlashFontFamily
        {
            get
            {
                try
                {
                    // As with FontFamily, a blank name or one that cannot form a FontFamily means
                    // no font change.
                    if (string.IsNullOrWhiteSpace(FlashFontFamilyString)) return null;
                    return new FontFamily(FlashFontFamilyString);
                }
                catch (Exception)
                {
                }
                return null;
            }
            set
            {
                // Only the family name is stored, and null clears it.
                FlashFontFamilyString = value?.Name;
            }
        }        
        [Column()]
        public string FlashFontFamilyString
        {
            get;
            set;
        }


        [Util.Translation.IRDisplayName("Pulse Font Style")]
        [Util.Translation.IRCategory("Flashing")]
        [Column()]
        public FontStyleDT FlashFontStyle
        {
            get;
            set;
        }
        #endregion

        /// <summary>
        /// Default visible string representation for debugging purposes.
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            // This builds a short, translated, comma separated summary of the formatting only; the
            // condition itself is not included.
            List<string> fmatting = new List<string>();
            if (EnableFlashing)
            {
                fmatting.Add(Util.TS.Translate("Flashing"));
            }
            // A colour counts as set when its alpha is nonzero. If both are set, one combined
            // entry replaces the two separate ones, and BackgroundColour2 and all flash colours
            // are never reported.
            if (this.BackgroundColour.A != 0 && this.FontColour.A != 0)
            {
                fmatting.Add(Util.TS.Translate("Text & Back Colour"));
            }
            else if (this.FontColour.A != 0)
            {
                fmatting.Add(Util.TS.Translate("Text Colour"));
            }
            else if (this.BackgroundColour.A != 0)
            {
                fmatting.Add(Util.TS.Translate("Back Colour"));
            }
            if (this.FontFamily != null)
            {
                // A named font produces an entry like "Font=<name> (<style description>)", where
                // the style part is present only when FontStyle is not UseDefault. With no font, a
                // non-default style is listed by its enum name instead.
                fmatting.Add(Util.TS.TranslateFS("Font={0}{1}", this.FontFamily.Name, FontStyle != FontStyleDT.UseDefault ? " (" + Util.EnumDescriptionTypeConverter.GetEnumDescription(this.FontStyle) + ")" : ""));
            }
            else if (FontStyle != FontStyleDT.UseDefault)
            {
                fmatting.Add(this.FontStyle.ToString());
            }
            // Both 100 and 0 are skipped, so only a real size change appears, for example
            // "Size=150%".
            if (this.FontSizePercentage != 100 && this.FontSizePercentage != 0)
            {
                fmatting.Add(Util.TS.TranslateFS("Size={0}%", this.FontSizePercentage));
            }
            if (fmatting.Any())
            {
                // The pieces are joined in a fixed order: flashing, colours, font, size. A rule
                // with flashing and a font colour reads "Flashing, Text Colour".
                return string.Join(", ", fmatting);
            }
            else
                return Util.TS.Translate("<No formatting changes>");
        }

        [Util.Translation.IRDisplayName("Overview")]
        [Visibility(VisLevel.Hidden)]
        /// <summary>
        /// Summary representation of the rule.
        /// </summary>
        public string Overview
        {
            // Overview is a bindable, read-only alias of ToString, recomputed on every read.
            get { return ToString(); }
        }


        /// <summary>
        /// Binding helper for available operators on strings
        /// </summary>
        public static List<DisplayThemeOperator> StringOperators => new List<DisplayThemeOperator>() { DisplayThemeOperator.Equals, DisplayThemeOperator.DoesNotEqual, DisplayThemeOperator.Contains, DisplayThemeOperator.DoesNotContain };

        /// <summary>
        /// Binding helper for available operators on number types
        /// </summary>
        public static List<DisplayThemeOperator> NumberOperators => new List<DisplayThemeOperator>() { DisplayThemeOperator.Equals, DisplayThemeOperator.DoesNotEqual, DisplayThemeOperator.GreaterThan, DisplayThemeOperator.GreaterThanEqual, DisplayThemeOperator.LessThan, DisplayThemeOperator.LessThanEqual };

        /// <summary>
        /// Binding helper for available operators on generic types, class types (class instances) or non implemented types
        /// </summary>
        public static List<DisplayThemeOperator> GenericOperators => new List<DisplayThemeOperator>() { DisplayThemeOperator.Equals, DisplayThemeOperator.DoesNotEqual };

        /// <summary>
        /// Binding helper for available operators on Datetime objects
        /// </summary>
        public static List<DisplayThemeOperator> DateTimeOperators => new List<DisplayThemeOperator>() { DisplayThemeOperator.Equals, DisplayThemeOperator.DoesNotEqual, DisplayThemeOperator.LessThanDays, DisplayThemeOperator.MoreThanDays };

        /// <summary>
        /// Binding helper for available operators on enum objects
        /// </summary>
        public static List<DisplayThemeOperator> EnumOperators => new List<DisplayThemeOperator>() { DisplayThemeOperator.Equals, DisplayThemeOperator.DoesNotEqual, DisplayThemeOperator.AnyOf, DisplayThemeOperator.NotAnyOf };


        /// <summary>
        /// Determines if an object type is supported by this object. Supported types are <see cref="any string, <see cref="Enum/>, <see cref="bool"/>, number or datetime types"/>.
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        public static bool IsSupportedType(Type type)
        {
            // A type is accepted when it is string, any enum, bool, or one of the numeric or
            // date/time types recognised by the Util.Misc helpers. Other types, such as classes,
            // are rejected.
            return type.Equals(typeof(string)) || type.IsEnum || type.Equals(typeof(bool)) || Util.Misc.IsNumericType(type) || Util.Misc.IsAnyDateTimeType(type);
        }


        /// <summary>
        /// Name for the special <see cref="PropertyName"/>.
        /// </summary>
        public const string ALWAYS_TRUE_PROPERTY_NAME = "<ALWAYS_TRUE>";

        /// <summary>
        /// Name for the special <see cref="PropertyName"/>.
        /// </summary>
        public const string CUSTOM_FILTER_PROPERTY_NAME = "<CUSTOM_FILTER>";

        /// <summary>
        /// Converts this object to a filter expression
        /// </summary>
        /// <returns></returns>
        public IXLAVO.ORM.Criteria.FilterExpression ToFilterExpression(IXLAVO.ORM.DBObject toCheck)
        {
            // The condition is resolved in order: the custom filter name, then the always-true
            // name, then Operator. The toCheck entity is used only by the day-based operators and
            // by the enum operators when PropertyType is unset.
            if (PropertyName == CUSTOM_FILTER_PROPERTY_NAME)
            {
                return SerializeHelper.DeserializeItem<AggregateExpression>(PropertyValue as string);
            }
            else if (PropertyName == ALWAYS_TRUE_PROPERTY_NAME)
            {
                // use special property name. will always be true.
                return Filter.Or();
            }
            else
                switch (Operator)
                {
                    // Each plain comparison passes PropertyValue through unchanged, so it must
                    // already be in a form the Filter comparison can use for the target property.
                    case DisplayThemeOperator.Equals:
                        return Filter.Equal(PropertyName, PropertyValue);
                    case DisplayThemeOperator.DoesNotEqual:
                        return Filter.DoesNotEqual(PropertyName, PropertyValue);
                    case DisplayThemeOperator.Contains:
                        return Filter.Contains(PropertyName, PropertyValue);
                    case DisplayThemeOperator.DoesNotContain:
                        return Filter.DoesNotContain(PropertyName, PropertyValue);
                    case DisplayThemeOperator.GreaterThan:
                        return Filter.Greater(PropertyName, PropertyValue);
                    case DisplayThemeOperator.GreaterThanEqual:
                        return Filter.GreaterOrEqual(PropertyName, PropertyValue);
                    case DisplayThemeOperator.LessThan:
                        return Filter.Less(PropertyName, PropertyValue);
                    case DisplayThemeOperator.LessThanEqual:
                        return Filter.LessOrEqual(PropertyName, PropertyValue);
                    case DisplayThemeOperator.LessThanDays:
                        // "Less than N days" means the date is after now minus N days. For
                        // example, with PropertyValue "3" this matches dates later than three days
                        // ago. An unusable PropertyValue falls back to the same empty Or used for
                        // always-true rules.
                        if (CalculateDateTimeComparisonValue(toCheck, out object res))
                        {
                            return Filter.Greater(PropertyName, res);
                        }
                        else
                            return Filter.Or();
                    case DisplayThemeOperator.MoreThanDays:
                        // "More than N days" means the date is before now minus N days, so "3"
                        // matches dates older than three days. The cut-off is taken from the clock
                        // when the filter is built, not when it is evaluated.
                        if (CalculateDateTimeComparisonValue(toCheck, out res))
                        {
                            return Filter.Less(PropertyName, res);
                        }
                        else
                            return Filter.Or();
                    case DisplayThemeOperator.AnyOf:
                        {
                            // When no type was stored with the rule, the type is read by
                            // reflection from the checked entity's property of that name. If no
                            // such property exists, the type is null and the rule becomes the
                            // empty Or.
                            var type = PropertyType ?? toCheck.GetType().GetProperty(PropertyName)?.PropertyType;
                            if (TryParseEnumValue(type, out System.Collections.IEnumerable anyValueMatches))
                            {
                                // The match set comes from TryParseEnumValue, so a null
                                // PropertyValue makes AnyOf include every enum value.
                                return Filter.AnyOf(PropertyName, anyValueMatches);
                            }
                            else
                                return Filter.Or();
                        }
                    case DisplayThemeOperator.NotAnyOf:
                        {
                            var type = PropertyType ?? toCheck.GetType().GetProperty(PropertyName)?.PropertyType;
                            if (TryParseEnumValue(type, out System.Collections.IEnumerable anyValueMatches))
                            {
                                // NoneOf uses the same parsed set, so a null PropertyValue
                                // excludes every enum value.
                                return Filter.NoneOf(PropertyName, anyValueMatches);
                            }
                            else
                                return Filter.Or();
                        }
                    default:
                        // Any operator not handled above produces the same empty Or as an
                        // always-true rule.
                        return Filter.Or();
                }

        }

        /// <summary>
        /// This parses PropertyValue as a comma separated list of values of enumType. It returns
        /// false only when the type is missing or is not an enum, or when the conversion throws;
        /// callers then fall back to the raw value or the empty Or.
        /// </summary>
        private bool TryParseEnumValue(Type enumType, out System.Collections.IEnumerable list)
        {
            list = null;
            if (enumType == null || !enumType.IsEnum) return false;

            if (PropertyValue == null)
            {
                // A rule with no stored value selects every member of the enum.
                list = Enum.GetValues(enumType);
                return true;
            }
            try
            {
                list = Util.Misc.ConvertCommaSeparatedStringToEnumList(enumType, PropertyValue as string);
                if (enumType.Equals(typeof(ReviewBase.Transitions)))
                {
                    // For ReviewBase.Transitions, the parsed values are turned into a typed List
                    // of that enum. A null result from the converter is replaced by all of its
                    // values.
                    list = ((list ?? Enum.GetValues(typeof(ReviewBase.Transitions))).OfType<ReviewBase.Transitions>()).ToList();
                }
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        private bool CalculateDateTimeComparisonValue(IXLAVO.ORM.DBObject entity, out object datetimeComparisonValue)
        {
            datetimeComparisonValue = null;
            // PropertyValue must parse as a number of days, and fractions are allowed: "1.5" means
            // 36 hours. Anything else returns false.
            if (PropertyValue == null || !double.TryParse(PropertyValue.ToString(), out double val))
                return false;

            var prop = entity.GetType().GetProperty(PropertyName);
            if (prop != null && PropertyValue != null && IXLAVO.Util.Misc.IsDateTimeOffsetType(prop.PropertyType))
            {
                // The comparison value's type follows the entity's property. DateTimeOffset
                // properties get DateTimeOffset.Now minus the days, and everything else, including
                // an unknown property, gets local DateTime.Now minus the days.
                datetimeComparisonValue = DateTimeOffset.Now.AddDays(-val);
            }
            else
            {
                datetimeComparisonValue = DateTime.Now.AddDays(-val);
            }
            return true;
        }


        /// <summary>
        /// Copies the ui properties
        /// </summary>
        /// <returns></returns>
        public DisplayThemeRule CreateCopy()
        {
            // The copy gets a fresh ID from the constructor. Preference is not among the assigned
            // members, so it keeps its default of 0. FontFamily goes through its property, so the
            // copy holds the Name of a newly built family, or null if none can be built. The flash
            // font name is copied as its raw string.
            return new DisplayThemeRule()
            {
                PropertyName = this.PropertyName,
                PropertyTypeName = this.PropertyTypeName,
                Operator = this.Operator,
                PropertyValue = this.PropertyValue,
                PropertyToHighlight = this.PropertyToHighlight,
                BackgroundColour = this.BackgroundColour,
                BackgroundColour2 = this.BackgroundColour2,
                FontColour = this.FontColour,
                FontFamily = this.FontFamily,
                FontSizePercentage = this.FontSizePercentage,
                FontStyle = this.FontStyle,
                EnableFlashing = this.EnableFlashing,
                FlashBackgroundColour = this.FlashBackgroundColour,
                FlashBackgroundColour2 = this.FlashBackgroundColour2,
                FlashFontColour = this.FlashFontColour,
                FlashFontFamilyString = this.FlashFontFamilyString,
                FlashFontStyle = this.FlashFontStyle
            };
        }

        /// <summary>
        /// This answers per-property visibility for the editor by name. Any name not listed is
        /// visible.
        /// </summary>
        public bool IsPropertyVisible(string propertyName)
        {
            switch (propertyName)
            {
                case nameof(FontSizePercentage):
                    // Font size is editable only when the highlight list is empty, that is, when
                    // the formatting applies to the whole item rather than to named properties.
                    return !PropertiesToHighlight.Any();
                case (nameof(BackgroundColour2)):
                    // The gradient end colour is offered only once a non-transparent starting
                    // background colour exists.
                    return this.BackgroundColour.A != 0;
                case (nameof(FlashBackgroundColour)):
                case (nameof(FlashBackgroundColour2)):
                case (nameof(FlashFontColour)):
                case (nameof(FlashFontFamily)):
                case (nameof(FlashFontStyle)):
                    // All flash appearance fields are hidden until flashing is turned on.
                    return EnableFlashing;
                default:
                    return true;
            }
        }
    }



}
