/*
 * Maps one macro statement row to a database table and turns it into display text and editor
 * rules. The statement's Type decides which other columns matter. Description builds a translated
 * one-line summary from Action, Label and ExpressionDescription. IsPropertyVisible tells a
 * property editor which fields to show for that Type. Entity is a second name for Entity1, so both
 * read and write the same column, and ExpressionDescription falls back to the raw Expression when
 * no description text is stored.
 */
using System.Data;
using IXLAVO.ORM.Mapping;
using IXLAVO.ORM;
using IXLAVO.ORM.Entity.Changes;
using System.ComponentModel;
using IXLAVO.Util;
using IXLAVO.Util.Translation;
using System.Xml.XPath;
using System;

namespace IXLAVO.Integriti.DbObjects
{
    [Table]
    public class MacroStatement : DBObject, IDynamicPropertyVisibility
    {
        /// <summary>
        /// Label and Comment start empty rather than null, while Type keeps its default of zero,
        /// which is Action, the first enum member.
        /// </summary>
        public MacroStatement()
        {
            Label = "";
            Comment = "";

        }

        /// <summary>
        /// The database assigns this key on insert, as set by the DBAutoNumber generator type.
        /// </summary>
        [PrimaryKey(GeneratorType = IdentityGeneratorType.DBAutoNumber)]
        public int ID { get; set; }

        protected override void Preconstructor()
        {
            base.Preconstructor();
        }

        public string Description
        {
            get
            {
                // Types with no case below (MacroSet, WaitForCondition, ModifyAction and
                // MacroStop) keep this enum name as their description.
                string description = Type.ToString();
                
                switch (Type)
                {
                    case StatementType.Action:
                        description = string.Format(IXLAVO.Util.TS.Translate("Execute Action --> {0}"), Action == null ? "<none>" : Action.GetActionDescription(ActionEdgeType.Assert));
                        break;
                    case StatementType.ActionIf:
                        description = string.Format(IXLAVO.Util.TS.Translate("Execute Action --> {0} when {1} changes."), Action == null ? IXLAVO.Util.TS.Translate("<none>") : Action.GetActionDescription(ActionEdgeType.Assert), ExpressionDescription);
                        break;
                    case StatementType.Goto:
                        // Example with untranslated text: Label "loop" and Expression "x>1" give
                        // "Go To --> loop if x>1". With Expression null and no stored description,
                        // "if " and the condition are both empty, leaving "Go To --> loop"
                        // followed by two spaces.
                        description = string.Format(IXLAVO.Util.TS.Translate("Go To --> {0} {1} {2}"), string.IsNullOrWhiteSpace(Label)?IXLAVO.Util.TS.Translate("<nowhere>"):Label, Expression == null ? "" : IXLAVO.Util.TS.Translate("if "), ExpressionDescription);
                        break;
                    case StatementType.Pause:
                        // The text presents the expression as a count of 100 ms units, so an
                        // expression of 5 reads "Wait For ... (5) * 100ms".
                        description = string.Format(IXLAVO.Util.TS.Translate("Wait For ... ({0}) * 100ms"), ExpressionDescription);
                        break;
                    case StatementType.Label:
                        description = string.Format(IXLAVO.Util.TS.Translate("Label: {0} "), Label);
                        break;
                }

                return description;
            }
        }


        /// <summary>
        /// Answers whether an editor should show the named property for the statement's current
        /// Type. propertyName must not be null, since Equals is called on it.
        /// </summary>
        public bool IsPropertyVisible(string propertyName)
        {
            if (propertyName.Equals("Action"))
            {
                return (Type == StatementType.Action || Type == StatementType.ActionIf || Type == StatementType.ModifyAction);
            }
            else if (propertyName.Equals("Expression"))
            {
                return Type == StatementType.Pause
                    || Type == StatementType.ActionIf
                    || Type == StatementType.Goto
                    || Type == StatementType.WaitForCondition
                    || Type == StatementType.MacroSet;

            }
            else if (propertyName.Equals("Label"))
            {
                return Type == StatementType.Goto || Type == StatementType.Label;
            }
            else if (propertyName.Equals("EntityValueType"))
            {
                // The value-type choice appears only for MacroSet when the target entity is an
                // Input; any other entity, or null, hides it.
                return Type == StatementType.MacroSet && this.Entity is Input;
            }
            else if (propertyName.Equals("Entity"))
            {
                return Type == StatementType.MacroSet;
            }
            else
            {
                // Example: Entity2 returns true only for ModifyAction. Comment or LineNumber
                // return true for every Type, because their names do not start with "Entity".
                return propertyName.Equals("Entity") || !propertyName.StartsWith("Entity") || Type == StatementType.ModifyAction;
            }
        }

        [Column]
        [IRDisplayName("Type")]
        public StatementType Type { get; set; }
        [TypeConverter(typeof(EnumDescriptionTypeConverter))]
        public enum StatementType
        {
            [IRDescription("Do an Action")]
            Action,
            [IRDescription("Do an Action when the Expression Changes...")]
            ActionIf,
            [IRDescription("Goto <label> if...")]
            Goto,
            [IRDescription("Pause for Time...")]
            Pause,
            [IRDescription("Define a Label")]
            Label,
            [IRDescription("Set Entity To Expression...")]
            MacroSet,
            [IRDescription("Wait for Condition...")]
            WaitForCondition,
            [IRDescription("Execute Modified Action...")]
            ModifyAction,
            [IRDescription("End Current Macro")]
            MacroStop,

            // 031's names (macro read/write): Placeholder keeps a slot for a record with no statement data; no caller pins its kind, it is taken as the data-less MacroStop
            GoTo = Goto,
            IfAction = ActionIf,
            Set = MacroSet,
            Wait = WaitForCondition,
            WaitFor = WaitForCondition,
            Placeholder = MacroStop
        }

        [Column]
        public int LineNumber { get; set; }

        [ManyToOne(ColumnName = "Action_ID")]
        [Composition]
        [IRDisplayName("Action")]
        public Action Action { get; set; }

        [Column( ColumnName = "Expression" )]
        [IRDisplayName("Expression")]
        public string Expression { get; set; }

        /// <summary>
        /// Has no column of its own: it reads and writes Entity1, so setting Entity also changes
        /// the Entity 1 value stored in the Entity1 column.
        /// </summary>
        [IRDisplayName("Entity to Set")]
        public Entity Entity
        {
            get { return this.Entity1; }
            set
            {
                Entity1 = value;
            }
        }

        [IRDisplayName("Input Value Type")]
        [Column]
        public EntityValueAccessType EntityValueType { get; set; }

        [ManyToOne(ColumnName = "Entity1")]
        [IRDisplayName("Entity 1")]
        public Entity Entity1 { get; set; }

        [IRDisplayName("Entity 2")]
        [ManyToOne(ColumnName = "Entity2")]
        public Entity Entity2 { get; set; }

        [IRDisplayName("Entity 3")]
        [ManyToOne(ColumnName = "Entity3")]
        public Entity Entity3 { get; set; }

        [ManyToOne(ColumnName = "Entity4")]
        [IRDisplayName("Entity 4")]
        public Entity Entity4 { get; set; }

        /// <summary>
        /// Stored text behind ExpressionDescription; null or empty means no description was
        /// entered.
        /// </summary>
        [Column]
        public string expressionDescription { get; set; }

        /// <summary>
        /// Description of this statement's expression or the expression's description if not set.
        /// </summary>
        public string ExpressionDescription
        {
            get
            {
                // Example: stored "" with Expression "a+b" gives "a+b"; stored "sum" gives "sum";
                // if both are unset, the result is "".
                return string.IsNullOrEmpty(expressionDescription)?(Expression == null?"":Expression.ToString()):expressionDescription;
            }
            // Setting null or "" here makes the getter fall back to Expression again.
            set { expressionDescription = value; }
        }

        [IRDisplayName("Label")]
        [Column]
        public string Label { get; set; }

        [Column]
        [IRDisplayName("Comment")]
        public string Comment { get; set; }
    }
}
