/*
 * Models an area-count review. Its properties hold the doer, the area record and the count in the
 * shared review data, and GetText renders them. The doer's Assert flag picks between the increased
 * and decreased templates. The area name, the doer name and the count are then substituted into
 * the chosen template.
 */
using IXLAVO.Integriti.IntegritiPlatformDefinitions;
using System;
using Emulator;

namespace IntegritiControllerEmulator.review
{
    /// <summary>
    /// Review type RVT_AREA_COUNT and level RLEVEL_LOW_HIGH are fixed, and the caller supplies only
    /// the class flag.
    /// </summary>
    public class AreaCountReview : ReviewParent
    {
        public AreaCountReview(REV_CLASS_FLAGS_T classFlag):
            base(REVIEW_TYPE_T.RVT_AREA_COUNT, classFlag, RLEVEL_T.RLEVEL_LOW_HIGH)
        {
            
        }

        protected ACOUNT_REV_T AreaCountStruct
        {
            get { return m_reviewData.m_acount_rev; }
        }

        public DOER_T Doer
        {
            get { return this.AreaCountStruct.m_doer; }
            set { this.m_reviewData.m_acount_rev.m_doer = value; }
        }

        public AREA_RECORD_T AreaRecord
        {
            get { return this.AreaCountStruct.m_area_num; }
            set { this.m_reviewData.m_acount_rev.m_area_num = value; }
        }

        public uint AreaCount
        {
            get { return this.AreaCountStruct.m_count; }
            set { this.m_reviewData.m_acount_rev.m_count = value; }
        }

        public override string GetText(ControllerBase c)
        {
            string firstPart = "";
            // This is the plain decimal text of the count with no padding: for example, 42 becomes
            // 42.
            string countStr = String.Format("{0}", this.AreaCount);

            // Assert true selects the increased template and false selects the decreased one. The
            // same three placeholders are filled either way.
            if (this.Doer.m_drf.Assert)
            {
                firstPart = IntegritiStrings.LookupHardwareString(IntegritiStrings.string_ids.STR_ID_AREA_STATS_INCREASED, 0);
            }
            else
            {
                firstPart = IntegritiStrings.LookupHardwareString(IntegritiStrings.string_ids.STR_ID_AREA_STATS_DECREASED, 0);
            }

            AREA_T areaStruct = new AREA_T
            {
                m_num = this.AreaRecord
            };
            ENTITY_T areaEntity = new ENTITY_T();
            areaEntity.Set(areaStruct);

            // Unlike the area-change text, the doer is always named from its entity here, with no
            // local-cache or ENT_NONE special case.
            firstPart = firstPart.Replace("[DOER_2]", this.GetBracketEntityName(this.Doer.m_entity, c));
            firstPart = firstPart.Replace("[NAME_LONG_0]", this.GetBracketEntityName(areaEntity, c));
            firstPart = firstPart.Replace("[DECIMAL8_1]", countStr);

            return firstPart;
        }
    }
}
