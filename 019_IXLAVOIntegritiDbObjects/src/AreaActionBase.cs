/*
 * Adds the area control settings shared by AreaAction and AreaListAction, and extends the
 * inherited action description with them. The override starts from the base text, then appends
 * translated notes for NoEnable and the chosen control type inside a bracketed suffix.
 */
using IXLAVO.ORM.Mapping;
using IXLAVO.Util;
using IXLAVO.Util.Translation;
using System;
using System.Linq;
using System.Text;
using System.ComponentModel.DataAnnotations;

namespace IXLAVO.Integriti.DbObjects
{
    [EntityDisplayName("Area Action", "Area Actions")]
    public abstract partial class AreaActionBase : EntityAction
    {
        protected AreaActionBase()
        {

        }

        /// <summary>
        /// Mapped column with no display attributes, unlike AreaActionType. When true, it adds a
        /// "No Enable" note to the description.
        /// </summary>
        [Column]
        public bool NoEnable { get; set; }

        [ColumnAttribute]
        [IRCategory("Configuration")]
        [IRDisplayName("Control Type")]
        [IRDescription("Select the type of control to be performed.")]
        public AreaActionTypes AreaActionType { get; set; }

        /// <summary>
        /// Example: with NoEnable true and Defer, the result is "desc (No Enable, Defer)". With
        /// Defer alone, it is "desc (Defer)".
        /// </summary>
        public override string GetActionDescription(ActionEdgeType edgeType)
        {
            string desc = base.GetActionDescription(edgeType);

            StringBuilder sb = new StringBuilder();

            if(NoEnable)
            {
                sb.Append(TS.Translate("No Enable"));
            }

            // Only Defer and TwentyFourHour add text; any other value adds nothing.
            switch(AreaActionType)
            {
                case AreaActionTypes.Defer:

                    // A separator is needed only when the "No Enable" note is already present.
                    if(sb.Length > 0)
                    {
                        sb.Append(", ");
                    }

                    sb.Append(TS.Translate("Defer"));

                    break;
                case AreaActionTypes.TwentyFourHour:

                    if (sb.Length > 0)
                    {
                        sb.Append(", ");
                    }

                    sb.Append(TS.Translate("24 Hour"));

                    break;
            }

            // With no notes, the base description comes back unchanged rather than followed by
            // empty brackets.
            if(sb.Length > 0)
            {
                return string.Format("{0} ({1})", desc, sb);
            }

            return desc;
        }
    }
}
