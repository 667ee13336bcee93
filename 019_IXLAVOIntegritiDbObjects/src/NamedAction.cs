/*
 * Defines a controller-owned named action that pairs an Action with an optional trigger entity, a
 * terminal interface style, a sense entity with an invert flag, a logged-off access flag and an
 * action-group set. The attributes on each property supply the editor display name, description
 * and category, and map the property either to a column or to a many-to-one reference. Every
 * property is a plain field-backed get/set with no checks. The only setup logic is in
 * Preconstructor, which gives each instance its own new ActionGroups object.
 */
using System;
using System.Linq;
using IXLAVO.ORM.Entity.Changes;
using IXLAVO.ORM.Mapping;
using PostSharp.Patterns.Model;
using IXLAVO.Util.Translation;
using IXLAVO.Util;


namespace IXLAVO.Integriti.DbObjects
{
    [EntityDisplayName("Named Action", "Named Actions"), TypeId(EntityType.NamedAction), Table]
    public partial class NamedAction : ControllerEntity
    {
        /// <summary>
        /// The converter attached here is for showing enum values in an editor; the members from
        /// Momentary on carry no IRDescription text.
        /// </summary>
        [System.ComponentModel.TypeConverter(typeof(EnumDescriptionTypeConverter))]
        public enum InterfaceStyles
        {
            /// <summary>
            /// None is 0, so it is the style of any instance whose InterfaceStyle has not been
            /// assigned.
            /// </summary>
            [IRDescription("(None)")]
            None = 0,
            [IRDescription("On / Off")]
            OnOff = 1,
            [IRDescription("Open / Close")]
            OpenClose = 2,
            [IRDescription("Air Conditioning")]
            Aircon = 3,
            [IRDescription("Auxiliary Control")]
            Aux = 4,
            [IRDescription("Trigger")]
            Trigger = 5,
            [IRDescription("Secure")]
            Secure = 6,

            // Styles the smart phone XML service (020) acts on; no editor sets them yet
            Momentary = 7,
            Timed = 8,
            Pulse = 9,
            Toggle = 10
        }


        #region Construction
        /// <summary>
        /// Passes the owning controller and entity number to the base constructor and adds nothing
        /// itself.
        /// </summary>
        public NamedAction(Controller controller, int number) : base(controller, number)
        {
        }

        public NamedAction()
        {
        }
        #endregion

        /// <summary>
        /// Returns the same type id as the TypeId attribute on the class, so both must stay in
        /// step.
        /// </summary>
        protected override EntityType EntityType
        {
            get { return IXLAVO.Integriti.DbObjects.EntityType.NamedAction; }
        }

        /// <summary>
        /// 65535 is the largest value an unsigned 16-bit number can hold.
        /// </summary>
        public override int MaxAddressSize
        {
            get { return 65535; }
        }


        #region Action
        private Action action;
        /// <summary>
        /// Composition marks the Action as a child owned by this named action, unlike the trigger
        /// and sense entities, which are plain references.
        /// </summary>
        [ManyToOne, Composition, IRDescription("Select the Action associated with this named action. \r\nOnce an Action is selected, additional fields are displayed to program the Action details."),
         IRDisplayName("Action to Take"), IRCategory("Action")]
        public Action Action
        {
            get
            {
                return action;
            }
            set
            {
                action = value;
            }
        }
        #endregion

        #region TriggerEntity
        private Entity triggerEntity;
        /// <summary>
        /// TypeFilter limits which entity kinds may be chosen as the trigger, and the reference is
        /// stored in the TriggerEntity column. Null means no trigger.
        /// </summary>
        [ManyToOne(ColumnName = "TriggerEntity"), IRDescription("Optionally select an entity that will trigger this action."), TypeFilter(typeof(Area),
         typeof(Input), typeof(TimePeriod), typeof(Schedule), typeof(Holiday), typeof(Auxiliary), typeof(Door), typeof (PermissionGroup), typeof(CompoundEntity)),
         IRDisplayName("Optional Trigger"), IRCategory("Action")]
        public Entity TriggerEntity
        {
            get
            {
                return triggerEntity;
            }
            set
            {
                triggerEntity = value;
            }
        }
        #endregion

        #region InterfaceStyle
        private InterfaceStyles interfaceStyle;
        [IRDescription("Select user interface style when this named action is used manually via a Terminal."), IRDisplayName("Interface Style"), 
        Column, IRCategory("User Interface")]
        public InterfaceStyles InterfaceStyle
        {
            get
            {
                return interfaceStyle;
            }
            set
            {
                interfaceStyle = value;
            }
        }
        #endregion

        #region SenseEntity1
        private Entity senseEntity1;
        /// <summary>
        /// The allowed types differ from the trigger list: GeneralVariable, GeneralTimer, DoorList,
        /// AreaList and MenuGroup are accepted here, but PermissionGroup and CompoundEntity are
        /// not.
        /// </summary>
        [ManyToOne(ColumnName = "SenseEntity1"), IRDisplayName("Sense Entity"), TypeFilter(typeof(TimePeriod), typeof(Schedule), typeof(Area), typeof(Input),
         typeof(Auxiliary), typeof(Holiday), typeof(GeneralVariable), typeof(GeneralTimer), typeof(Door), typeof(DoorList),
         typeof(AreaList), typeof(MenuGroup)),
         IRDescription("Select the entity to display the state of this named action."), IRCategory("User Interface")]
        public Entity SenseEntity1
        {
            get
            {
                return senseEntity1;
            }
            set
            {
                senseEntity1 = value;
            }
        }
        #endregion

        #region InvertSenseEntity1
        private bool invertSenseEntity1;
        /// <summary>
        /// This flag is a separate column that pairs with SenseEntity1, and it is false unless set.
        /// </summary>
        [IRCategory("User Interface"), Column, IRDisplayName("Invert Sense Entity")]
        public bool InvertSenseEntity1
        {
            get
            {
                return invertSenseEntity1;
            }
            set
            {
                invertSenseEntity1 = value;
            }
        }
        #endregion

        #region AllowLoggedOff
        private bool allowLoggedOff;
        /// <summary>
        /// This is false by default, so logged-off control is off until it is enabled.
        /// </summary>
        [Column, IRDescription("The Named Action can be controlled from a Terminal without the User logging on."), 
         IRDisplayName("Allow Logged Off Access"), IRCategory("User Interface")]
        public bool AllowLoggedOff
        {
            get
            {
                return allowLoggedOff;
            }
            set
            {
                allowLoggedOff = value;
            }
        }
        #endregion

        #region ActionGroup
        private IXLAVO.Integriti.DbObjects.ActionGroups actionGroup;
        /// <summary>
        /// The base setup runs first. A fresh ActionGroups is then assigned so that each named
        /// action owns its own group object rather than a null reference.
        /// </summary>
        protected override void Preconstructor()
        {
            base.Preconstructor();

            ActionGroup = new ActionGroups();
        }
        /// <summary>
        /// Like Action, this is a composed child. Its reference is stored in the Action_Groups
        /// column, and the setter accepts any value, including null.
        /// </summary>
        [ManyToOne(ColumnName = "Action_Groups"), Composition, IRDescription("Optionally categorize this named action to limit user access"),
         IRCategory("User Access"), IRDisplayName("Action Groups")]
        public IXLAVO.Integriti.DbObjects.ActionGroups ActionGroup
        {
            get
            {
                return actionGroup;
            }
            set
            {
                actionGroup = value;
            }
        }
        #endregion
    }
}
