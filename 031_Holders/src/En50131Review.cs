/*
 * Handles an EN50131 review record, which sets no entities. Its only output is the transition that
 * MapEnstuffTransition chooses from the message in the record's m_type1 part.
 */
using IXLAVO.Integriti.IntegritiPlatformDefinitions;
using IXLAVO.Integriti.DbObjects;

namespace Holders
{
    public sealed class En50131Review : ReviewProcessor
    {
        #region Constructor / private members
        private ReviewContext m_context;
        private EN50131_REV_T m_data;

        public En50131Review(ReviewContext context)
        {
            m_context = context;
            m_data = context.Record.m_rdata.m_enstuff_rev;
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
                return MapEnstuffTransition(m_data.m_type1.m_msg);
            }
        }

        /// <summary>
        /// Four messages map one-to-one onto transitions of the same name. Any other message value,
        /// including one not defined in the enum, falls through to EN_UNKNOWN. Being internal
        /// static, it can be used without an instance.
        /// </summary>
        internal static ReviewBase.Transitions MapEnstuffTransition(EN_REVIEW_MSG_T message)
        {
            switch (message)
            {
                case EN_REVIEW_MSG_T.EN_ATTACK_ALERT:
                    return ReviewBase.Transitions.EN_ATTACK_ALERT;
                case EN_REVIEW_MSG_T.EN_TAMPER_ALERT:
                    return ReviewBase.Transitions.EN_TAMPER_ALERT;
                case EN_REVIEW_MSG_T.EN_TAMPER_CLEAR:
                    return ReviewBase.Transitions.EN_TAMPER_CLEAR;
                case EN_REVIEW_MSG_T.EN_CONFIRMED_ALARM:
                    return ReviewBase.Transitions.EN_CONFIRMED_ALARM;
            }
            return ReviewBase.Transitions.EN_UNKNOWN;
        }

        #endregion
    }
}
