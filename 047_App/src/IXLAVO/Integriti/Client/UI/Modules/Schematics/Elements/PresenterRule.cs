/*
 * Holds one conditional formatting rule for a schematic element and fills in its defaults. The
 * version-upgrade and default-creation methods take either a single entity type or a list of
 * multi-item entities. They create the label format and build placeholder strings such as
 * {Object.Name}; the multi-item forms repeat the single-type work once per entity with a key-name
 * prefix and join the results line by line. UpdateDefualtAnimationProperties turns a property
 * condition into readable text, and for four alert-like conditions it writes a preset flashing
 * animation into whichever format objects already exist. Clone copies a rule by serializing and
 * then deserializing it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Text;
using App.Schematics;
using IXLAVO.Integriti.Client.UI.Modules.Schematics.StateManagement;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.ORM.Criteria;
using IXLAVO.Util;
using IXLAVO.Util.Translation;
using Newtonsoft.Json;

namespace IXLAVO.Integriti.Client.UI.Modules.Schematics.Elements
{
    /// <summary>
    /// Defines a visual effect applied to a Schematic element when an underlying rule is met.
    /// </summary>
    public class PresenterRule
    {
        #region ctor
        /// <summary>
        /// Default constructor required for serialization.
        /// </summary>
        public PresenterRule()
        {

        }
        #endregion

        /// <summary>
        /// Gets or sets the criteria used to activate this rule.
        /// </summary>
        public FilterExpression RuleCondition { get; set; }

        /// <summary>
        /// Gets or sets the formatting assigned for a shape when the rule is activated.
        /// </summary>
        public ShapeFormat ShapeFormatData { get; set; }

        /// <summary>
        /// Gets or sets the formatting assigned for an image when the rule is activated.
        /// </summary>
        public ImageFormat ImageFormatData { get; set; }

        /// <summary>
        /// Gets or sets the formatting assigned for a label when the rule is activated.
        /// </summary>
        public LabelFormat LabelFormatData { get; set; }

        /// <summary>
        /// Gets or sets the order of the rule, rules will be run in ascending order by index
        /// </summary>
        public int RuleIndex { get; set; }

        /// <summary>
        /// Performs any steps required to upgrade from format version 0 to format version 1.
        /// </summary>
        internal void PerformVersionUpgradeTo1(Type entityType)
        {
            // A null type leaves the rule untouched, since nothing below can build a format string
            // without it.
            if (entityType == null)
                return;

            // Only the first rule (index 0) gets a label format created here; later rules without
            // label data are left as they are by the return that follows.
            if (RuleIndex == 0 && LabelFormatData == null)
                LabelFormatData = new LabelFormat();

            if (LabelFormatData == null)
                return;

            // For rule 0 the status format is rebuilt even when a label format already existed.
            // This runs before the format-string check, so the status format is replaced even when
            // the early return below is taken.
            if (RuleIndex == 0)
                LabelFormatData.StatusFormatString = GetDefaultStatusFormat(entityType);

            // An existing non-blank format string is kept, so running the upgrade again does not
            // overwrite text the user entered.
            if (!string.IsNullOrWhiteSpace(LabelFormatData.FormatString))
                return;

            //create initial format string for this item presenter
            LabelFormatData.FormatString = GetFormatString(entityType);
        }

        /// <summary>
        /// Performs any steps required to upgrade from format version 0 to format version 1 for
        /// Icon Groups
        /// </summary>
        internal void PerformVersionUpgradeTo1(List<SchematicMapMultiItemEntity> multiItemEntities)
        {
            // Same steps as the single-type upgrade, but each string is built per entity and the
            // results are joined.
            if (multiItemEntities == null)
                return;

            if (RuleIndex == 0 && LabelFormatData == null)
                LabelFormatData = new LabelFormat();

            if (LabelFormatData == null)
                return;

            if (RuleIndex == 0)
                LabelFormatData.StatusFormatString = GetDefaultStatusFormat(multiItemEntities);

            if (!string.IsNullOrWhiteSpace(LabelFormatData.FormatString))
                return;

            //create initial format string for this item presenter
            var formatString = new StringBuilder();
            // Each entity adds one line, and entities whose flags give an empty string add
            // nothing. With two entities keyed A and B and only the name flag set, the result is
            // "{A.Object.Name}" and "{B.Object.Name}" on separate lines, each ending in a newline.
            multiItemEntities.ForEach(entity =>
            {
                // The trailing dot turns the key into a path prefix, so "{Object.Name}" becomes
                // "{A.Object.Name}" for key A.
                var keyName = $"{entity.KeyName}.";


                var fs = GetFormatString(entity.EntityType, keyName);

                if (!string.IsNullOrEmpty(fs))
                    formatString.AppendLine(fs);
            });

            LabelFormatData.FormatString = formatString.ToString();
        }

        /// <summary>
        /// Builds a label placeholder string from the LabelFormatData flags in a fixed order (name,
        /// state, alarm count, additional text), joined with " - ". Callers must set
        /// LabelFormatData first. Example: with an empty key, name and state on, alarm count off
        /// and an entity type deriving from Entity, the result is "{Object.Name} -
        /// {State.Summary}".
        /// </summary>
        private string GetFormatString(Type entityType, string keyName = "")
        {
            string retVal = "";
            // Each flag is compared with true, so a null flag counts as off.
            if (LabelFormatData.UseNameForLabel == true)
                retVal += string.Format("{{{0}{1}.Name}}", keyName, "Object");

            if (LabelFormatData.UseStateForLabel == true)
            {
                string stateString = "";
                // The state placeholder depends on the type family. A type matching none of the
                // three gives an empty state string, and then no separator is added.
                if (typeof(Entity).IsAssignableFrom(entityType))
                    stateString = string.Format("{{{0}{1}.{2}}}", keyName, "State", "Summary");
                else if (typeof(IntegratedDevice).IsAssignableFrom(entityType))
                    stateString = string.Format("{{{0}{1}.{2}}}", keyName, "IntegratedStatus", "Status");
                else if (typeof(CustomItemInstance).IsAssignableFrom(entityType))
                    stateString = string.Format("{{{0}{1}.{2}}}", keyName, "Object", "StateSummary");

                if (!string.IsNullOrEmpty(retVal) && !string.IsNullOrEmpty(stateString))
                    retVal += " - ";
                retVal += stateString;
            }
            if (LabelFormatData.UseAlarmCountForLabel == true)
            {
                if (!string.IsNullOrEmpty(retVal))
                    retVal += " - ";
                // Example with key "A.": "{A.Alarm.AlarmCount} alerts".
                retVal += string.Format("{{{0}{1}.{2}}} alerts", keyName, "Alarm", "AlarmCount");
            }
            if (!string.IsNullOrWhiteSpace(LabelFormatData.AdditionalText))
            {
                if (!string.IsNullOrEmpty(retVal))
                    retVal += " - ";
                // Additional text is appended literally, not as a placeholder.
                retVal += LabelFormatData.AdditionalText;
            }

            return retVal;
        }

        /// <summary>
        /// Ensure we have default values for defaultable properties
        /// when the presenter rule is first created
        /// </summary>
        public void CreateDefaults(Type entityType)
        {
            // Unlike the upgrade, this creates a label format for any rule index, but it leaves an
            // existing one untouched.
            if (entityType == null)
                return;

            if (LabelFormatData == null)
            {
                LabelFormatData = new LabelFormat();
                LabelFormatData.StatusFormatString = GetDefaultStatusFormat(entityType);
            }
        }

        /// <summary>
        /// Ensure we have default values for defaultable properties
        /// when the presenter rule is first created
        /// </summary>
        public void CreateDefaults(List<SchematicMapMultiItemEntity> multiItemEntities)
        {
            if (multiItemEntities == null)
                return;

            if (LabelFormatData == null)
            {
                LabelFormatData = new LabelFormat();
                LabelFormatData.StatusFormatString = GetDefaultStatusFormat(multiItemEntities);
            }
        }

        /// <summary>
        /// Gets a default status format string that can be set on label and image formats.
        /// This is the state string as shown in the Item Presenter dialog
        /// </summary>
        private string GetDefaultStatusFormat(Type entityType, string keyName = "")
        {
            // Delegates to the state model and passes keyName through, so multi-item callers get
            // prefixed paths.
            return SchematicStateModel.GetDefaultStatusFormat(entityType, keyName);
        }

        private string GetDefaultStatusFormat(List<SchematicMapMultiItemEntity> multiItemEntities)
        {
            var statusFormat = new StringBuilder();
            // Uses the same per-entity prefixing and line joining as the multi-item format string.
            // Empty results are skipped, and the text ends with a newline whenever any entity
            // contributed.
            multiItemEntities.ForEach(entity =>
            {
                var keyName = $"{entity.KeyName}.";

                var fs = GetDefaultStatusFormat(entity.EntityType, keyName);

                if (!string.IsNullOrEmpty(fs))
                    statusFormat.AppendLine(fs);
            });

            return statusFormat.ToString();
        }

        /// <summary>
        /// Acts only on a PropertyExpression condition; any other condition kind, a null condition
        /// or a null provider leaves the formats unchanged. The matching property's display name,
        /// the operator's description and the argument text form a sentence such as "Alarm Equals
        /// True", which is then compared with four fixed sentences.
        /// </summary>
        public void UpdateDefualtAnimationProperties(TypeDescriptorBase itemProvider)
        {
            if (RuleCondition == null || itemProvider == null || !(RuleCondition is PropertyExpression propertyExpression))
                return;

            var effectString = "";
            foreach (var propertyDescriptor in itemProvider.GetProperties(null))
            {
                // Only a descriptor whose Name equals the expression's property name is used. If
                // none matches, effectString stays empty and the method returns below.
                if (!propertyDescriptor.Name.Equals(propertyExpression.PropertyName))
                {
                    continue;
                }

                //Support multiple args for selecting mutliple enum values
                if (propertyDescriptor.PropertyType.IsEnum && propertyExpression.Args != null)
                {
                    // Args is read as an ArrayList here. An argument becomes an enum description
                    // when it is an int that is a defined value of the property's enum, or when it
                    // is an enum value; otherwise its ToString text is used. Multiple arguments
                    // are joined with ", ".
                    foreach (var arg in (System.Collections.ArrayList)propertyExpression.Args)
                    {
                        if (effectString.Length > 0)
                            effectString += ", ";

                        if (arg is int && Enum.IsDefined(propertyDescriptor.PropertyType, arg))
                        {
                            effectString +=
                                EnumDescriptionTypeConverter.GetEnumDescription(
                                    (Enum)Enum.ToObject(propertyDescriptor.PropertyType, arg));
                        }
                        else if (arg is Enum enumArg)
                            effectString += EnumDescriptionTypeConverter.GetEnumDescription(enumArg);
                        else
                            effectString += arg?.ToString();
                    }
                }
                else
                {
                    // For non-enum properties the raw argument values are joined with ", ", so a
                    // true argument yields "True".
                    effectString = propertyExpression.Args != null
                    ? string.Join(", ",
                        ((System.Collections.IEnumerable)propertyExpression.Args).OfType<object>())
                    : "";
                }

                // Example: display name "Online", operator description "Equals" and argument false
                // give "Online Equals False".
                effectString = $"{propertyDescriptor.DisplayName} {EnumDescriptionTypeConverter.GetEnumDescription(propertyExpression.OperatorType)} {effectString}";
            }

            if (string.IsNullOrEmpty(effectString))
                return;

            // The comparison is exact and case-sensitive on the displayed text, so different
            // display-name or description wording for the same condition does not trigger the
            // preset.
            if (effectString == "Alarm Equals True" ||
                effectString == "Has Alerts Equals True" ||
                effectString == "State Equals Offline" ||
                effectString == "Online Equals False")
            {
                #region AfectStates
                // Each format block is set only when that format object already exists; none is
                // created here.
                if (ImageFormatData != null)
                {
                    ImageFormatData.AnimationMode = AnimationModes.Loop;
                    ImageFormatData.AnimationTransitionMode = AnimationTransitionModes.Gradual;
                    ImageFormatData.BackgroundAnimationShape = BackgroundAnimationShapes.Ellipse;

                    // Image preset: an ellipse behind the image starts opaque red at size 100,
                    // then over 1000 ms grows to 200 while fading to opacity 0, and loops.
                    ImageFormatData.AnimationDuration1 = 0;
                    ImageFormatData.AnimationOpacity1 = 255;
                    ImageFormatData.AnimationFillColor1 = Color.FromArgb(255, 255, 0, 0);
                    ImageFormatData.AnimationSize1 = 100;

                    ImageFormatData.AnimationDuration2 = 1000;
                    ImageFormatData.AnimationOpacity2 = 0;
                    ImageFormatData.AnimationFillColor2 = null;
                    ImageFormatData.AnimationSize2 = 200;
                }
                if (ShapeFormatData != null)
                {
                    ShapeFormatData.AnimationMode = AnimationModes.Loop;
                    ShapeFormatData.AnimationTransitionMode = AnimationTransitionModes.Gradual;

                    // Shape preset: the fill alternates every 500 ms between opaque red and a
                    // lighter red (255, 100, 100), with opacity and outline left unset.
                    ShapeFormatData.AnimationDuration1 = 500;
                    ShapeFormatData.AnimationOpacity1 = null;
                    ShapeFormatData.AnimationFillColor1 = Color.FromArgb(255, 255, 0, 0);
                    ShapeFormatData.AnimationStrokeColor1 = null;
                    ShapeFormatData.AnimationStrokeWidth1 = null;

                    ShapeFormatData.AnimationDuration2 = 500;
                    ShapeFormatData.AnimationOpacity2 = null;
                    ShapeFormatData.AnimationFillColor2 = Color.FromArgb(255, 255, 100, 100);
                    ShapeFormatData.AnimationStrokeColor2 = null;
                    ShapeFormatData.AnimationStrokeWidth2 = null;
                }
                if (LabelFormatData != null)
                {
                    // Label preset: the text colour switches in steps between red and black every
                    // 500 ms, with the size unchanged.
                    LabelFormatData.AnimationMode = AnimationModes.Loop;
                    LabelFormatData.AnimationTransitionMode = AnimationTransitionModes.Stepped;

                    LabelFormatData.AnimationDuration1 = 500;
                    LabelFormatData.AnimationTextOpacity1 = null;
                    LabelFormatData.AnimationTextColor1 = Color.FromArgb(255, 255, 0, 0);
                    LabelFormatData.AnimationSize1 = 100;

                    LabelFormatData.AnimationDuration2 = 500;
                    LabelFormatData.AnimationTextOpacity2 = null;
                    LabelFormatData.AnimationTextColor2 = Color.FromArgb(255, 0, 0, 0);
                    LabelFormatData.AnimationSize2 = 100;
                }
                #endregion
            }
        }

        /// <summary>
        /// Forces copying of images
        /// </summary>
        public PresenterRule Clone()
        {
            // The serialize-then-deserialize round trip yields a rule that shares no objects with
            // this one, for every member the serializer writes.
            return SerializeHelper.DeserializeItem<PresenterRule>(SerializeHelper.SerializeItem(this));
        }
    }
}

namespace App.Schematics
{
    /// <summary>
    /// Adapts a plain Type to TypeDescriptorBase by returning the state model's property
    /// descriptors for that type. The argument to GetProperties is ignored, so every call describes
    /// the type given to the constructor.
    /// </summary>
    public class TypePropertyProvider : TypeDescriptorBase
    {
        private readonly Type entityType;

        public TypePropertyProvider(Type entityType)
        {
            this.entityType = entityType;
        }

        public IEnumerable<PropertyDescriptor> GetProperties(Type _)
        {
            return SchematicStateModel.GetPropertyDescriptors(entityType);
        }

        public Type ComponentType => entityType;
    }
}
