using System;
using IXLAVO.ORM.Mapping;
using IXLAVO.ORM.Query;
using IXLAVO.Util;
using IXLAVO.Util.Translation;

namespace IXLAVO.Integriti.DbObjects
{
    [EntityDisplayName("Make Area XMIT", "Make Area XMITs")]
    [Union]
    [TypeId(ActionType.MakeXMITs)]
    [Serializable]
    public partial class MakeXMITsAction : EntityAction
    {
        Input m_input;
        bool m_allInputs;
        bool m_doRestore;
        int m_enables;
        /// <summary>
        /// Working copy of the Enables bits, kept unpersisted; Enables is the stored form and this
        /// field must be written back through PrepareActionForUse.
        /// </summary>
        ZoneStates m_stateFlags;

        public MakeXMITsAction()
            : base()
        {
        }

        #region Action Details

        /// <summary>
        /// Gets the Action Type, this never changes for a particular action
        /// </summary>
        public override ActionType ActionType
        {
            get { return ActionType.MakeXMITs; }
        }

        #endregion

        #region Configuration Properties

        /// <summary>
        /// The Entity that defines which Area to make XMITs on
        /// </summary>
        [Visibility(VisLevel.Default_WithAutoExpand)]
        [IRDisplayName("Area")]
        [IRDescription("Select the Area to make XMITs for.")]
        [IRCategory("Configuration")]
        [TypeFilter(typeof(Area))]
        public new Entity Entity
        {
            // Re-declared only to restrict selection to Areas and expose it as the Area setting;
            // the value lives in the base Entity.
            get { return base.Entity; }
            set { base.Entity = value; }
        }

        /// <summary>
        /// Optionally defines a particular Input to make XMITs on
        /// </summary>
        [IRDisplayName("Input")]
        [IRDescription("Optional input to use")]
        [IRCategory("Configuration")]
        [ManyToOne(ColumnName = "MakeXmitInput_ID")]
        public Input Input
        {
            get { return m_input; }
            set { m_input = value; }
        }

        /// <summary>
        /// Defines whether to make XMITs on all Inputs or not
        /// </summary>
        [IRDisplayName("All Inputs")]
        [IRCategory("Configuration")]
        [Column()]
        public bool AllInputs
        {
            get { return m_allInputs; }
            set { m_allInputs = value; }
        }

        /// <summary>
        /// Defines whether to do a restore
        /// </summary>
        [IRDisplayName("Do Restore")]
        [IRCategory("Configuration")]
        [Column()]
        public bool DoRestore
        {
            get { return m_doRestore; }
            set { m_doRestore = value; }
        }

        /// <summary>
        /// Defines the set of XMIT States to change
        /// </summary>
        [Column()]
        public int Enables
        {
            // Bit set of states, persisted as a column and hidden from configuration; edit it
            // through StateFlags instead.
            get { return m_enables; }
            set { m_enables = value; }
        }

        /// <summary>
        /// The set of XMIT States to change
        /// </summary>
        [IRCategory("Configuration")]
        [IRDisplayName("States to Save")]
        public ZoneStates StateFlags
        {
            get
            {
                // Built lazily from the persisted Enables value on first access, so any edit to
                // Enables after that point is not reflected here until the field is cleared.
                if (m_stateFlags == null)
                {
                    m_stateFlags = new ZoneStates();
                    m_stateFlags.SetStatesFromInt(Enables);
                }

                return m_stateFlags;
            }
            set
            {
                m_stateFlags = value;
            }
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// Gets a description for the Action for a particular edge type
        /// </summary>
        /// <param name="edgeType">The type of the edge</param>
        /// <returns>A string describing the Action to take on a particular edge</returns>
        public override string GetActionDescription(ActionEdgeType edgeType)
        {
            var retVal = new System.Text.StringBuilder();
            // The edge type is not used; the text is the same for every edge and starts from the
            // base description.
            retVal.Append(base.ToString());

            // Input and AllInputs are appended independently, so both can appear when both are
            // set.
            if (Input != null)
            {
                retVal.Append(" " + Input.ToString());
            }

            if (AllInputs)
            {
                // The leading space is part of the translated text, so translations must keep it
                // for the output to read correctly.
                retVal.Append(TS.Translate(" All Inputs"));
            }

            if (DoRestore)
            {
                retVal.Append(TS.Translate(" [Restore]"));
            }

            return retVal.ToString();
        }

        /// <summary>
        /// Derived Actions can override this method to prepare themselves for use upon upload
        /// </summary>
        public override void PrepareActionForUse()
        {
            // The base preparation runs first, and then Enables is refreshed from the state flags.
            base.PrepareActionForUse();

            if(m_stateFlags != null)
            {
                // Copies edited state flags back into the persisted Enables integer before upload;
                // when StateFlags was never read, Enables keeps its loaded value.
                Enables = m_stateFlags.GetStatesFromInt();
            }
        }
        #endregion
    }
}
