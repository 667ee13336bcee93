/*
 * Holds a module review record with the version, addressing and message fields for one module, at
 * type RV_MODULE and level RL_ENG_WALKTEST_ENG_MODS_4. Scalar properties read through ModuleStruct
 * and write into m_reviewData.m_mod_rev. The MAC property instead goes through the struct's
 * Clone_m_mac and Update_m_mac helpers and enforces a fixed two-byte length.
 */
using System;
using IXLAVO.Integriti.IntegritiPlatformDefinitions;
using IXLAVO.Util;

namespace IntegritiControllerEmulator.review
{
    public class ModuleReview : ReviewParent
    {
        public ModuleReview(REV_CLASS_FLAGS_T classFlag) : base(REVIEW_TYPE_T.RV_MODULE, classFlag, RLEVEL_T.RL_ENG_WALKTEST_ENG_MODS_4) { }

        protected MOD_REV_T ModuleStruct
        {
            get { return m_reviewData.m_mod_rev; }
        }

        public MOD_RECORD_T ModuleRecord
        {
            get { return ModuleStruct.m_module_num; }
            set { m_reviewData.m_mod_rev.m_module_num = value; }
        }

        public uint CurrentVersion
        {
            get { return ModuleStruct.m_current_version; }
            set { m_reviewData.m_mod_rev.m_current_version = value; }
        }

        public uint CurrentBuild
        {
            get { return ModuleStruct.m_current_build; }
            set { m_reviewData.m_mod_rev.m_current_build = value; }
        }

        public MOD_MSG_T ModMsg
        {
            get { return ModuleStruct.m_msg; }
            set { m_reviewData.m_mod_rev.m_msg = value; }
        }

        public MOD_DETAIL_T ModDetail
        {
            get { return ModuleStruct.m_detail; }
            set { m_reviewData.m_mod_rev.m_detail = value; }
        }

        public MOD_TYPES_T ModType
        {
            get { return ModuleStruct.m_mod_type; }
            set { m_reviewData.m_mod_rev.m_mod_type = value; }
        }

        public byte ModAddress
        {
            get { return ModuleStruct.m_address; }
            set { m_reviewData.m_mod_rev.m_address = value; }
        }

        public byte ModPollTime
        {
            get { return ModuleStruct.m_poll_time; }
            set { m_reviewData.m_mod_rev.m_poll_time = value; }
        }

        /// <summary>
        /// The getter returns the result of Clone_m_mac(0, 2). The setter accepts only a two-byte
        /// array and throws a plain Exception for any other length. A null array throws
        /// NullReferenceException at the Length check, before that message is reached.
        /// </summary>
        public byte[] ModMAC
        {
            get { return ModuleStruct.Clone_m_mac(0, 2); }
            set { if(value.Length == 2) { m_reviewData.m_mod_rev.Update_m_mac(value); } else { throw new Exception("Array can only be 2 bytes");} }
        }
    }
}
