/*
 * Holds a card-information review as properties over the card-info member of the shared review
 * data. These cover the card data, the module type and record, the reader record and the card type
 * table entry. It adds no text or state logic of its own.
 */
using IXLAVO.Integriti.IntegritiPlatformDefinitions;

namespace IntegritiControllerEmulator.review
{
    public class CardInfoReview : ReviewParent
    {
        /// <summary>
        /// Review type REVIEW_CINFO and level RLEVEL_NORM are fixed, and the caller supplies only
        /// the class flag.
        /// </summary>
        public CardInfoReview(REV_CLASS_FLAGS_T classFlag) : base(REVIEW_TYPE_T.REVIEW_CINFO, classFlag, RLEVEL_T.RLEVEL_NORM)
        {
            
        }

        /// <summary>
        /// Read-only view used by the getters. The setters write through m_reviewData directly.
        /// </summary>
        protected CINFO_REV_T CarInfoStruct 
        { 
            get { return m_reviewData.m_cinfo_rev; } 
        }

        public CARD_DATA_T CardData
        {
            get { return this.CarInfoStruct.m_card; }
            set { this.m_reviewData.m_cinfo_rev.m_card = value; }
        }

        public MOD_TYPES_T CardModType
        {
            get { return this.CarInfoStruct.m_mod_type; }
            set { this.m_reviewData.m_cinfo_rev.m_mod_type = value; }
        }

        public MOD_RECORD_T CardModRecord
        {
            get { return this.CarInfoStruct.m_mod_num; }
            set { this.m_reviewData.m_cinfo_rev.m_mod_num = value; }
        }

        public RDRHEAD_RECORD_T CardReaderRecord
        {
            get { return this.CarInfoStruct.m_rdr_num; }
            set { this.m_reviewData.m_cinfo_rev.m_rdr_num = value; }
        }

        public CTYPE_REV_TABLE_T CardType
        {
            get { return this.CarInfoStruct.m_type; }
            set { this.m_reviewData.m_cinfo_rev.m_type = value; }
        }
    }
}
