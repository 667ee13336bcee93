/*
 * Converts late-bound expression properties into models that pair a field schema with the
 * expression's current argument values, for a client to edit. AddLateBoundProperties calls
 * GetModel once per input and keeps only non-null results. Anything GetModel cannot handle is
 * logged and dropped, and the rest of the result is still built. GetModel picks the schema from
 * the target property's type and the expression's operator. For object references it queries the
 * session to turn the stored keys into display references.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime;
using ActionCommands;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.DbObjects.CustomFieldDescriptors;
using IXLAVO.Integriti.DbObjects.CustomFieldDescriptors.PropertyDescriptors;
using IXLAVO.Integriti.DbObjects.Reports;
using IXLAVO.Logging;
using IXLAVO.ORM;
using IXLAVO.ORM.Criteria;
using IXLAVO.Util;
using IXLAVO.Util.Translation;

namespace IXLAVO.Integriti.WebInterface.Models
{
    /// <summary>
    /// One editable condition. ParentPropertyName names the owning property descriptor and
    /// PropertyName the property being compared. Schema says how to edit it, and Values holds its
    /// arguments, either MdlDBObjectRef entries or one raw scalar.
    /// </summary>
    public class MdlLateBoundProperty
    {
        public string ParentPropertyName;
        public string EntityType;
        public string PropertyName;
        public BaseSchema Schema;
        public List<object> Values;
        public MdlLateBoundProperty()
        {
            Values = new List<object>();
        }
    }
    public class MdlGetLateBoundPropertiesResult : MdlBaseResult
    {
        public List<MdlLateBoundProperty> LateBoundProperties;
        /// <summary>
        /// Error fields come from MdlBaseResult. The list starts empty, so input with no supported
        /// properties gives an empty list while HasError stays false.
        /// </summary>
        public MdlGetLateBoundPropertiesResult()
        {
            LateBoundProperties = new List<MdlLateBoundProperty>();
        }

        /// <summary>
        /// Surviving models keep the order of the input. The session must be usable, because
        /// reference values are loaded through it.
        /// </summary>
        public void AddLateBoundProperties(List<LateBoundExpressionProperty> properties, ISession session)
        {
            foreach (var e in properties)
            {
                var m = GetModel(e, session);
                if (m != null)
                    LateBoundProperties.Add(m);
            }
        }
        /// <summary>
        /// Logs and returns null when the expression kind, entity type, property or operator is not
        /// handled; otherwise returns a model with PropertyName, Schema and Values filled.
        /// </summary>
        private MdlLateBoundProperty GetModel(LateBoundExpressionProperty lBEProperty, ISession session)
        {
            var lbe = lBEProperty.LateBoundExpression;
            // Only single property comparisons are handled; any other kind of expression is
            // rejected here.
            var pe = lbe.DefaultExpression as PropertyExpression;
            if (pe == null)
            {
                Log.WriteNamed(LogLevel.Error, WebHelpers.DefaultCookieName, "LateBindingProperty not a PropertyExpression, we don't support that.");
                return null;
            }
            var m = new MdlLateBoundProperty();
            m.ParentPropertyName = lBEProperty.PropertyDescriptor.Name;
            var typeInfo = DBObjectTypeInfo.Get(lbe.EntityType);
            if (typeInfo == null)
            {
                Log.WriteNamed(LogLevel.Error, WebHelpers.DefaultCookieName, "LateBindingProperty {0} type is unknown", lbe.EntityType);
                return null;
            }

            m.EntityType = lBEProperty.LateBoundExpression.EntityType.Type.Name;
            string promptText = lBEProperty.LateBoundExpression.PromptText;
            // With no explicit prompt, one is built from the entity type's display name and the
            // parent property's display name. That name comes from IRDisplayNameAttribute when
            // present and from the descriptor name otherwise; type "Door" and property "Target"
            // give "Choose Door Target" before translation.
            if (string.IsNullOrEmpty(promptText))
            {
                var displayName = lBEProperty.PropertyDescriptor.Name;
                var displayNameAttribute = lBEProperty.PropertyDescriptor.GetCustomAttributes(typeof(IRDisplayNameAttribute), false).OfType<IRDisplayNameAttribute>().FirstOrDefault();
                if (displayNameAttribute != null)
                    displayName = displayNameAttribute.DisplayName;
                promptText = TS.TranslateFS("Choose {0} {1}", DBObjectTypeInfo.Get(lbe.EntityType).DisplayName, displayName);
            }

            // A property name the type does not know is accepted only for NavigationGroup.Parent,
            // which becomes a pick list of navigation groups themselves.
            var dotpd = typeInfo.GetPropertyDescriptor(pe.PropertyName);
            if (dotpd == null)
            {
                if (typeInfo.Type == typeof(NavigationGroup))
                {
                    if (pe.PropertyName == nameof(NavigationGroup.Parent))
                    {
                        var s = new RefListSchema(typeInfo.Type.Name, promptText);
                        s.FilterTypes.Add(new FilterType(typeInfo.Type.Name, typeInfo.DisplayName, typeInfo.PluralDisplayName));
                        m.Schema = s;
                        m.PropertyName = nameof(NavigationGroup.Parent);
                        // The arguments are read as primary keys of the entity type; a key that
                        // matches no row adds no value.
                        foreach (DBObject o in session.CreateQuery(typeInfo.Type).Where(Filter.AnyOf(typeInfo.ORMTypeInfo.PrimaryKey.PropertyName, pe.Args)).List())
                        {
                            m.Values.Add(new MdlDBObjectRef(o));
                        }

                        return m;
                    }
                }

                Log.WriteNamed(LogLevel.Error, WebHelpers.DefaultCookieName, "{0} is not a property on type {1}", pe.PropertyName, typeInfo.Type);
                return null;
            }

            // Matched by descriptor name before any type check. The choice list uses the entity
            // type itself, not the property's type, and the arguments are looked up as that type's
            // keys.
            if (dotpd.Name == nameof(Schedule))
            {
                var s = new RefListSchema(typeInfo.Type.Name, promptText);
                s.FilterTypes.Add(new FilterType(typeInfo.Type.Name, typeInfo.DisplayName, typeInfo.PluralDisplayName));
                m.PropertyName = nameof(Schedule);
                m.Schema = s;
                foreach (DBObject o in session.CreateQuery(typeInfo.Type).Where(Filter.AnyOf(typeInfo.ORMTypeInfo.PrimaryKey.PropertyName, pe.Args)).List())
                {
                    m.Values.Add(new MdlDBObjectRef(o));
                }

                return m;
            }

            // The type checks below use IsAssignableFrom with exact types. Nullable properties
            // such as int? or DateTime? match no branch and reach the final rejection.
            if (typeof(DBObject).IsAssignableFrom(dotpd.PropertyType))
            {
                switch (pe.OperatorType)
                {
                    // A single-value comparison becomes a required single reference. AnyOf and
                    // NoneOf become a reference list with IsRequired left false.
                    case OperatorType.Equals:
                    case OperatorType.DoesNotEqual:
                        {
                            m.Schema = new RefSchema(dotpd.Name, promptText)
                            { FilterTypes = SchemaBuilder.GetFilterTypes(dotpd) };
                            m.Schema.IsRequired = true;
                        }
                        break;
                    case OperatorType.AnyOf:
                    case OperatorType.NoneOf:
                        {
                            m.Schema = new RefListSchema(dotpd.Name, promptText)
                            { FilterTypes = SchemaBuilder.GetFilterTypes(dotpd) };
                        }
                        break;
                    default:
                        Log.WriteNamed(LogLevel.Error, WebHelpers.DefaultCookieName, "Only equals/not equals are implemented currently for ObjectRef type late bindings {0} {1}", dotpd.Name, pe.OperatorType.Description());
                        return null;
                }

                m.PropertyName = dotpd.Name;
                // Arguments are looked up as primary keys of the property's own type, and each
                // object found is added to Values as a MdlDBObjectRef.
                foreach (DBObject o in session.CreateQuery(dotpd.PropertyType).Where(Filter.AnyOf(ORM.Engine.ORMTypeInfo.Get(dotpd.PropertyType).PrimaryKey.PropertyName, pe.Args)).List())
                {
                    m.Values.Add(new MdlDBObjectRef(o));
                }
            }
            else if (typeof(string).IsAssignableFrom(dotpd.PropertyType))
            {
                switch (pe.OperatorType)
                {
                    case OperatorType.Equals:
                    case OperatorType.DoesNotEqual:
                    case OperatorType.Like:
                    case OperatorType.NotLike:
                        {
                            m.Schema = new TextSchema(dotpd.Name, promptText);
                            // For custom fields, the editor kind refines the schema. Text gives
                            // multi-line input, and the two combo kinds replace the schema with a
                            // SelectSchema; other kinds keep single-line text.
                            if (dotpd is CustomFieldPropertyDescriptor cf)
                                switch (cf.CachedCustomFieldDefinition.FieldType)
                                {
                                    case CustomFieldEditorType.Text:
                                        ((TextSchema)m.Schema).InputType = TextSchema.InputTypes.MultiLine;
                                        break;
                                    case CustomFieldEditorType.ComboTextList:
                                    case CustomFieldEditorType.ComboTextEdit:
                                        var ss = new SelectSchema(dotpd.Name, promptText);
                                        foreach (var preset in cf.CachedCustomFieldDefinition.Presets)
                                            ss.Options.Add(new SelectSchema.Option(!string.IsNullOrEmpty(preset.DisplayText) ? preset.DisplayText : preset.Value, preset.Value));
                                        // Only ComboTextEdit allows entries outside the presets;
                                        // ComboTextList stays limited to them.
                                        ss.CanAddNew = cf.CachedCustomFieldDefinition.FieldType == CustomFieldEditorType.ComboTextEdit;
                                        m.Schema = ss;
                                        break;
                                }

                        }
                        break;
                    default:
                        Log.WriteNamed(LogLevel.Error, WebHelpers.DefaultCookieName, "Only equals/not equals are implemented currently for ObjectRef type late bindings {0} {1}", dotpd.Name, pe.OperatorType.Description());
                        return null;

                }

                m.PropertyName = dotpd.Name;
                // Scalar branches store only the first argument, so Args must hold at least one
                // element.
                m.Values.Add(pe.Args[0]);
            }
            else if (typeof(bool).IsAssignableFrom(dotpd.PropertyType))
            {
                // Booleans support only Equals; DoesNotEqual is rejected like any other operator.
                if (pe.OperatorType == OperatorType.Equals)
                {
                    m.Schema = new CheckBoxSchema(dotpd.Name, promptText);
                }
                else
                {
                    Log.WriteNamed(LogLevel.Error, WebHelpers.DefaultCookieName, "Only equals/not equals are implemented currently for ObjectRef type late bindings {0} {1}", dotpd.Name, pe.OperatorType.Description());
                    return null;
                }

                m.PropertyName = dotpd.Name;
                m.Values.Add(pe.Args[0]);
            }
            else if (typeof(DateTime).IsAssignableFrom(dotpd.PropertyType) || typeof(DateTimeOffset).IsAssignableFrom(dotpd.PropertyType))
            {
                switch (pe.OperatorType)
                {
                    case OperatorType.Equals:
                    case OperatorType.DoesNotEqual:
                    case OperatorType.Greater:
                    case OperatorType.GreaterOrEqual:
                    case OperatorType.Less:
                    case OperatorType.LessOrEqual:
                        {
                            // Starts as date and time, then switches to DateTimeOffset for
                            // offset-typed properties. A custom field's Date or Time editor kind
                            // then overrides either, because it is applied last.
                            m.Schema = new DateTimeSchema(dotpd.Name, promptText, DateTimeSchema.InputTypes.DateTime);
                            if (typeof(DateTimeOffset).IsAssignableFrom(dotpd.PropertyType))
                                ((DateTimeSchema)m.Schema).InputType = DateTimeSchema.InputTypes.DateTimeOffset;
                            if (dotpd is CustomFieldPropertyDescriptor cf)
                                switch (cf.CachedCustomFieldDefinition.FieldType)
                                {
                                    case CustomFieldEditorType.Date:
                                        ((DateTimeSchema)m.Schema).InputType = DateTimeSchema.InputTypes.Date;
                                        break;
                                    case CustomFieldEditorType.Time:
                                        ((DateTimeSchema)m.Schema).InputType = DateTimeSchema.InputTypes.Time;
                                        break;
                                }

                        }
                        break;
                    case OperatorType.RecentTime:
                    case OperatorType.PreviousTime:
                        // Relative time filters are edited as a decimal count of the expression's
                        // period, and the prompt is extended to name that period. The break leaves
                        // the switch. A non-dynamic expression with these operators falls through
                        // to rejection.
                        if (pe is DynamicTimePropertyExpression dynamicTimeExpression)
                        {
                            var promptText2 = promptText + " offset from current date and time in " + dynamicTimeExpression.Period.Description() + " units";
                            m.Schema = new TextSchema(dotpd.Name, promptText2) { InputType = TextSchema.InputTypes.Decimal };
                            break;
                        }

                        Log.WriteNamed(LogLevel.Error, WebHelpers.DefaultCookieName, "Only equals/not equals are implemented currently for ObjectRef type late bindings {0} {1}", dotpd.Name, pe.OperatorType.Description());
                        return null;
                    default:
                        Log.WriteNamed(LogLevel.Error, WebHelpers.DefaultCookieName, "Only equals/not equals are implemented currently for ObjectRef type late bindings {0} {1}", dotpd.Name, pe.OperatorType.Description());
                        return null;
                }

                m.PropertyName = dotpd.Name;
                m.Values.Add(pe.Args[0]);
            }
            else if (typeof(int).IsAssignableFrom(dotpd.PropertyType))
            {
                switch (pe.OperatorType)
                {
                    case OperatorType.Equals:
                    case OperatorType.DoesNotEqual:
                    case OperatorType.Greater:
                    case OperatorType.GreaterOrEqual:
                    case OperatorType.Less:
                    case OperatorType.LessOrEqual:
                        {
                            // Whole numbers use the Number input; the double branch below allows
                            // the same operators with Decimal input.
                            m.Schema = new TextSchema(dotpd.Name, promptText) { InputType = TextSchema.InputTypes.Number };

                        }
                        break;
                    default:
                        Log.WriteNamed(LogLevel.Error, WebHelpers.DefaultCookieName, "Only equals/not equals are implemented currently for ObjectRef type late bindings {0} {1}", dotpd.Name, pe.OperatorType.Description());
                        return null;

                }

                m.PropertyName = dotpd.Name;
                m.Values.Add(pe.Args[0]);
            }
            else if (typeof(double).IsAssignableFrom(dotpd.PropertyType))
            {
                switch (pe.OperatorType)
                {
                    case OperatorType.Equals:
                    case OperatorType.DoesNotEqual:
                    case OperatorType.Greater:
                    case OperatorType.GreaterOrEqual:
                    case OperatorType.Less:
                    case OperatorType.LessOrEqual:
                        {
                            m.Schema = new TextSchema(dotpd.Name, promptText) { InputType = TextSchema.InputTypes.Decimal };

                        }
                        break;
                    default:
                        Log.WriteNamed(LogLevel.Error, WebHelpers.DefaultCookieName, "Only equals/not equals are implemented currently for ObjectRef type late bindings {0} {1}", dotpd.Name, pe.OperatorType.Description());
                        return null;

                }

                m.PropertyName = dotpd.Name;
                m.Values.Add(pe.Args[0]);
            }
            else
            {
                // Any property type not matched above, such as long, an enum or a nullable type,
                // is rejected here.
                Log.WriteNamed(LogLevel.Error, WebHelpers.DefaultCookieName, "Late Binding not supported for property type {0} {1}.", dotpd.Name, dotpd.PropertyType.Name);
                return null;
            }

            return m;
        }
    }

}
