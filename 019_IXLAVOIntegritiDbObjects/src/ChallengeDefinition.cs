/*
 * Defines a persisted challenge rule: a mapped entity whose columns hold its size, door and user
 * filters stored as XML, show and operator-input modes, random-selection settings, automatic
 * actions and timeouts. A raw mode byte or a review transition maps to a DoorDirection through one
 * of the two static DecodeDirection overloads. IsDirectionAccepted then says whether the rule's
 * ShowChallenge mode covers that direction, and ShouldBeShown says whether it fires given the
 * outcome of a random pick. Both checks read only ShowChallenge, so they share no other state and
 * can be called in either order.
 */
using System;
using System.ComponentModel;
using IXLAVO.ORM.Criteria;
using IXLAVO.ORM.Mapping;
using IXLAVO.Util;
using IXLAVO.Util.Translation;
using System.Linq;


namespace IXLAVO.Integriti.DbObjects
{
    [TableAttribute()]
    [EntityDisplayName("Challenge Definition", "Challenge Definitions")]
    public class ChallengeDefinition : DbObjects.IntegritiObject, IWidgetHost
    {
        /// <summary>
        /// Each new instance gets a fresh Guid key and the Always mode, so a definition saved
        /// without edits passes both IsDirectionAccepted and ShouldBeShown for every input.
        /// </summary>
        public ChallengeDefinition()
            : base()
        {
            ID = Guid.NewGuid();

            this.ShowChallenge = ShowChallengeOptions.Always;
        }

        [TypeConverter(typeof(EnumDescriptionTypeConverter))]
        public enum ReqiresOperatorInputOptions
        {
            [IRDescription("Never")]
            Never,
            [IRDescription("Always")]
            Always,
            [IRDescription("Only on Random Selection")]
            OnlyOnRandomSelection
        }
        /// <summary>
        /// The paired modes combine a direction with a random condition: IsDirectionAccepted
        /// handles the entry or exit half and ShouldBeShown the random half.
        /// </summary>
        [TypeConverter(typeof(EnumDescriptionTypeConverter))]
        public enum ShowChallengeOptions
        {
            [IRDescription("Never")]
            Never,
            [IRDescription("Always")]
            Always,
            [IRDescription("Only on Random Selection")]
            OnlyOnRandomSelection,
            [IRDescription("All Entry Requests")]
            AllEntry,
            [IRDescription("All Exit Requests")]
            AllExit,
            [IRDescription("Randomly selected Entry Requests")]
            RandomEntry,
            [IRDescription("Randomly selected Exit Requests")]
            RandomExit
        };

        [TypeConverter(typeof(EnumDescriptionTypeConverter))]
        public enum DoorDirection
        {
            [IRDescription("entering")]
            Entering,
            [IRDescription("exiting")]
            Exiting,
            [IRDescription("using")]
            Unknown
        };

        /// <summary>
        /// Only 1 and 0 are recognised; any other byte, for example 2 or 255, gives Unknown, whose
        /// description reads "using".
        /// </summary>
        public static ChallengeDefinition.DoorDirection DecodeDirection(byte emode)
        {
            if (emode == 1)
            {
                return DoorDirection.Entering;
            }

            if (emode == 0)
            {
                return DoorDirection.Exiting;
            }


            return DoorDirection.Unknown;
        }
        /// <summary>
        /// Entering is checked first, so a transition present in both sets decodes as Entering; one
        /// in neither set gives Unknown.
        /// </summary>
        public static ChallengeDefinition.DoorDirection DecodeDirection(ReviewBase.Transitions t)
        {
            if (ReviewBase.EnteringTransitions.Contains(t))
            {
                return DoorDirection.Entering;
            }
            if (ReviewBase.ExitingTransitions.Contains(t))
            {
                return DoorDirection.Exiting;
            }

            return DoorDirection.Unknown;

        }

        /// <summary>
        /// Only direction-specific modes reject anything: entry modes reject just Exiting and exit
        /// modes just Entering, so Unknown passes every mode except Never. For example, RandomExit
        /// returns false for Entering and true for Unknown. Modes without a case, such as Always
        /// and OnlyOnRandomSelection, accept every direction.
        /// </summary>
        public bool IsDirectionAccepted(DoorDirection direction)
        {
            switch (this.ShowChallenge)
            {
                case ShowChallengeOptions.Never:
                    return false;
                case ShowChallengeOptions.AllEntry:
                case ShowChallengeOptions.RandomEntry:
                    if (direction == DoorDirection.Exiting)
                        return false;
                    break;
                case ShowChallengeOptions.AllExit:
                case ShowChallengeOptions.RandomExit:
                    if (direction == DoorDirection.Entering)
                        return false;
                    break;
                default:
                    break;
            }
            return true;
        }

        /// <summary>
        /// Only OnlyOnRandomSelection, RandomEntry and RandomExit depend on the random pick; the
        /// other options except Never fall to the default and return true.
        /// </summary>
        public bool ShouldBeShown(bool bIsRandomSelection)
        {

            // Used together with IsDirectionAccepted, RandomEntry shows an entering request only
            // when bIsRandomSelection is true, while AllEntry shows it regardless.
            switch (this.ShowChallenge)
            {
                case ShowChallengeOptions.Never:
                    return false;
                case ShowChallengeOptions.OnlyOnRandomSelection:
                case ShowChallengeOptions.RandomEntry:
                case ShowChallengeOptions.RandomExit:
                    return bIsRandomSelection;

                default:
                    return true;

            }
        }

        /// <summary>
        /// Assigned in the constructor, and shown read-only and hidden in the property grid.
        /// </summary>
        [PrimaryKey()]
        [ReadOnly(true)]
        [IRDescription("The ID of this object in the database.")]
        [IRDisplayName("Database ID")]
        [Visibility(VisLevel.InPropertyGrid_Hidden)]
        public System.Guid ID { get; set; }

        [ColumnAttribute]
        public int Width { get; set; }

        [ColumnAttribute]
        public int Height { get; set; }

        [ColumnAttribute(FieldType = System.Data.DbType.Xml)]
        public string XmlDoorFilterExpression { get; set; }

        /// <summary>
        /// The getter calls DeserializeItem on every read, and only the setter writes
        /// XmlDoorFilterExpression, so changes to a returned filter are stored only once it is
        /// assigned back.
        /// </summary>
        public FilterExpression DoorFilter
        {
            get { return SerializeHelper.DeserializeItem<IXLAVO.ORM.Criteria.FilterExpression>(XmlDoorFilterExpression); }
            set { XmlDoorFilterExpression = SerializeHelper.SerializeItem<ORM.Criteria.FilterExpression>(value); }
        }



  [ColumnAttribute(FieldType = System.Data.DbType.Xml)]
public string XmlUserFilterExpression { get; set; }
		
/// <summary>
/// Works like DoorFilter, backed by XmlUserFilterExpression: changes persist only through the
/// setter.
/// </summary>
public FilterExpression UserFilter 
		{
			get { return SerializeHelper.DeserializeItem<IXLAVO.ORM.Criteria.FilterExpression>(XmlUserFilterExpression); }
			set { XmlUserFilterExpression = SerializeHelper.SerializeItem<ORM.Criteria.FilterExpression>(value); }
		}



  /// <summary>
  /// This is the only field read by IsDirectionAccepted and ShouldBeShown. A new
  /// ShowChallengeOptions value needs a decision in both switches, because unlisted values fall
  /// through to their defaults, which return true.
  /// </summary>
  [ColumnAttribute()]
public ShowChallengeOptions ShowChallenge { get; set; }

  /// <summary>
  /// Nothing in this class reads this value; it is only stored and loaded as a column.
  /// </summary>
  [ColumnAttribute()]
public ReqiresOperatorInputOptions RequireOperatorIntervention { get; set; }

  [ColumnAttribute()]
public int RandomSelectionOccurrances { get; set; }

  [ColumnAttribute()]
public int RandomSelectionTotal { get; set; }

  [ColumnAttribute()]
public string RandomSelectionMessage { get; set; }

  [ColumnAttribute(FieldType = System.Data.DbType.Xml)]
public string AutomaticActionsUponRandomSelection { get; set; }

  [ColumnAttribute(FieldType = System.Data.DbType.Xml)]
public string AutomaticActionsUponChallenge { get; set; }

  [ColumnAttribute(FieldType = System.Data.DbType.Xml)]
public string AutomaticActionsUponAllowed { get; set; }

  [ColumnAttribute(FieldType = System.Data.DbType.Xml)]
public string AutomaticActionsUponDenied { get; set; }

  [ColumnAttribute(FieldType = System.Data.DbType.Xml)]
public string PlanItemsXml { get; set; }

  [ColumnAttribute(FieldType = System.Data.DbType.Xml)]
public string PlanLayout { get; set; }

  [ColumnAttribute()]
public string ChallengeMessageProfile { get; set; }

  [ManyToOne(ColumnName = "ApplyToDoorKeywords_ID", NotEnforced = true)]
public LabelKeyword ApplyToDoorKeywords { get; set; }

  [ColumnAttribute()]
public bool RequireOperatorInterventionOnTimeout { get; set; }

  [ColumnAttribute()]
public int ChallengeResponseTimeout { get; set; }

  [ColumnAttribute()]
public int ChallengeForcedOperatorResponseTimeout { get; set; }
}
}
