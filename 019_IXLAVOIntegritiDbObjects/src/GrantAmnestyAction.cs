using System;
using IXLAVO.ORM.Mapping;
using IXLAVO.ORM.Query;
using IXLAVO.Util.Translation;

namespace IXLAVO.Integriti.DbObjects
{
    /// <summary>
    /// Marked Serializable, so a new field here becomes part of the serialized state unless
    /// excluded.
    /// </summary>
    [EntityDisplayName("Grant Amnesty Action","Grant Amnesty Actions")]
    [TypeId(ActionType.GrantAmnesty)]
    [Union]
    [Serializable]
    public class GrantAmnestyAction : EntityAction
    {
        public GrantAmnestyAction()
            : base()
        {
        }

        #region Action Details

        /// <summary>
        /// Gets the Action Type, this never changes for a particular action
        /// </summary>
        public override ActionType ActionType
        {
            get { return ActionType.GrantAmnesty; }
        }
        #endregion

        #region Configuration Properties

        /// <summary>
        /// The Entity that defines which Control Module we are granting Amnesty on
        /// </summary>
        [Visibility(VisLevel.Default_WithAutoExpand)]
        [IRDisplayName("Controller")]
        [IRDescription("Select the Controller to provide Anti-passback Amnesty for.")]
        [IRCategory("Configuration")]
        [TypeFilter(typeof(ControlModule))]
        public new Entity Entity
        {
            // Re-declared only to attach the controller display name and the ControlModule type
            // filter; storage stays in the base Entity.
            get { return base.Entity; }
            set { base.Entity = value; }
        }

        /// <summary>
        /// Persisted through the AmnestyUser_ID column; leaving it null means the amnesty is not
        /// limited to one user.
        /// </summary>
        User m_user;
        /// <summary>
        /// Defines the User we are granting Amnesty for
        /// </summary>
        [IRDisplayName("User")]
        [IRDescription("User to grant Amnesty for")]
        [IRCategory("Configuration")]
        [ManyToOne(ColumnName="AmnestyUser_ID")]
        public User User
        {
            get { return m_user; }
            set { m_user = value; }
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Returns a description of <b>this</b> Action, including the current Action State, and the Action that will be
        /// taken based on the <paramref name="edgeType"/>
        /// </summary>
        /// <param name="edgeType">The type of the edge to return the description for</param>
        /// <returns>a string describing <b>this</b> Action for the specified <paramref name="edgeType"/></returns>
        public override string GetActionDescription(ActionEdgeType edgeType)
        {
            // A null User describes the amnesty as applying to everyone, and a null Entity as
            // applying on all Control Modules, so both fields are optional.
            return string.Format("{0} for '{1}' in {2}", ActionInfo.GetStateName(ActionType, GetActionToTake(edgeType)),
              User==null ? "Everyone" : User.ToString(), Entity == null ? "all Control Modules" :Entity.ToString());
        }
        #endregion
    }
}
