/*
 * Handles a Salto review record that sets no entities. Transitions takes the type from the record
 * and maps it with MapSaltoTransition.
 */
using IXLAVO.Integriti.IntegritiPlatformDefinitions;
using IXLAVO.Integriti.DbObjects;

namespace Holders
{
    public sealed class SaltoReview : ReviewProcessor
    {
        #region Constructor / private members
        private ReviewContext m_context;
        private SALTO_REV_T m_data;

        public SaltoReview(ReviewContext context)
        {
            m_context = context;
            m_data = context.Record.m_rdata.m_salto_rev;
        }

        #endregion
        #region Base members

        public override void Execute()
        {
        }

        public override ReviewBase.Transitions Transitions
        {
            get
            {
                // The type is read from the m_system part of the record's Salto data.
                return MapSaltoTransition(m_data.m_system.m_type);
            }
        }

        /// <summary>
        /// Five types map to transitions of the same name: battery failure, jamming attempt, RF
        /// program failure, RF program success and device saved. Any other value gives
        /// SALTO_UNKNOWN. Being internal static, the mapping can be used without a record.
        /// </summary>
        internal static ReviewBase.Transitions MapSaltoTransition(SALTO_REVIEW_T reviewType)
        {
            switch (reviewType)
            {
                case SALTO_REVIEW_T.BATTERY_FAIL:
                    return ReviewBase.Transitions.BATTERY_FAIL;
                case SALTO_REVIEW_T.JAMMING_ATTEMPT:
                    return ReviewBase.Transitions.JAMMING_ATTEMPT;
                case SALTO_REVIEW_T.RF_PROGRAM_FAIL:
                    return ReviewBase.Transitions.RF_PROGRAM_FAIL;
                case SALTO_REVIEW_T.RF_PROGRAM_SUCCESS:
                    return ReviewBase.Transitions.RF_PROGRAM_SUCCESS;
                case SALTO_REVIEW_T.DEVICE_SAVED:
                    return ReviewBase.Transitions.DEVICE_SAVED;
            }
            return ReviewBase.Transitions.SALTO_UNKNOWN;
        }

        #endregion
    }
}
