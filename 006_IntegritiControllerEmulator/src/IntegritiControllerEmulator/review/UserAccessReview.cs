/*
 * Describes one access granted or denied event and renders it as readable text. The properties
 * read and write the access part of the review payload inherited from ReviewParent, so setting
 * User, InputDevice or AccessItem changes the data that a builder later copies into the packet.
 * Unlike the base class, the review level is supplied by the caller instead of being fixed.
 * GetText picks a string template from the access result, the access type and the direction flag,
 * then substitutes the formatted names of the user, the input device and the access item into its
 * placeholders.
 */
using System;
using Emulator;
using IXLAVO.Integriti.IntegritiPlatformDefinitions;


namespace IntegritiControllerEmulator.review
{
    /// <summary>
    /// Review class that holds information to create an Access Granted / Denied review record
    /// </summary>
    public class UserAccessReview : ReviewParent
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="classFlag">Classification flag</param>
        /// <param name="level">Review level</param>
        public UserAccessReview(REV_CLASS_FLAGS_T classFlag, RLEVEL_T level)
            : base(REVIEW_TYPE_T.IRT_USER_ACCESS_REV, classFlag, level)
        { }


        /// <summary>
        /// Convenience property to get the user access structure from the base class payload structure
        /// </summary>
        protected ACCESS_REV_T UserAccess { get { return m_reviewData.m_access_rev; } }

        /// <summary>
        /// The user ID
        /// </summary>
        public USERID_T User { get { return UserAccess.m_user; } set { m_reviewData.m_access_rev.m_user = value; } }

        /// <summary>
        /// The user access type structure, read the enumeration
        /// </summary>
        public UACCESS_TYPE_T AccessType { get { return UserAccess.m_access_type; } set { m_reviewData.m_access_rev.m_access_type = value; } }

        /// <summary>
        /// The access result structure, read the enumeration
        /// </summary>
        public UACCESS_RESULT_T AccessResult { get { return UserAccess.m_access_result; } set { m_reviewData.m_access_rev.m_access_result = value; } }

        /// <summary>
        /// The inpit device that has been presetend with a credential, example a credential reader
        /// </summary>
        public ENTITY_T InputDevice { get { return UserAccess.m_input_device; } set { m_reviewData.m_access_rev.m_input_device = value; } }

        /// <summary>
        /// The access item (door or lift) that was requested access to by the input device
        /// </summary>
        public ENTITY_T AccessItem { get { return UserAccess.m_access_item; } set { m_reviewData.m_access_rev.m_access_item = value; } }

        /// <summary>
        /// The direction facing the access item, true means entering false means leaving (door)
        /// </summary>
        public byte Entering { get { return UserAccess.m_emode; } set { m_reviewData.m_access_rev.m_emode = value; } }

        /// <summary>
        /// Builds the review text in two steps: choose a template from the hardware string table,
        /// then replace up to three name placeholders with entity names formatted by the given
        /// controller.
        /// </summary>
        public override string GetText(ControllerBase c)
        {
            string text = "";

            // A granted-with-ID result takes priority, so AccessType and Entering are ignored in
            // that case.
            if (AccessResult == UACCESS_RESULT_T.IRA_REASON_ACCESS_GRANTED_WITH_ID)
            {
                text = IntegritiStrings.LookupHardwareString(IntegritiStrings.string_ids.IDS_ACCESS_GRANTED_WITH_ID, 0);
            }
            else
            {
                // Any access type not listed below leaves text empty, and the placeholder
                // replacements then return an empty string.
                switch (AccessType)
                {
                    case UACCESS_TYPE_T.IRA_EXIT_GRANT:
                        // Only an Entering value of exactly 1 selects the first template; 0 or any
                        // other byte value selects the second.
                        if (Entering == 1)
                        {
                            text = IntegritiStrings.LookupHardwareString(IntegritiStrings.string_ids.IDS_ACCESS_GRANTED_BY_A, 0);
                        }
                        else
                        {
                            text = IntegritiStrings.LookupHardwareString(IntegritiStrings.string_ids.IDS_ACCESS_GRANTED_BY_B, 0);
                        }
                        break;
                    case UACCESS_TYPE_T.IRA_GRANTED:
                        if (Entering == 1)
                        {
                            text = IntegritiStrings.LookupHardwareString(IntegritiStrings.string_ids.IDS_ACCESS_GRANTED_BY_F, 0);
                        }
                        else
                        {
                            text = IntegritiStrings.LookupHardwareString(IntegritiStrings.string_ids.IDS_ACCESS_GRANTED_BY_I, 0);
                        }
                        break;
                    // Denied and timed-out requests fall through to the same pair of templates.
                    case UACCESS_TYPE_T.IRA_DENIED:
                    case UACCESS_TYPE_T.IRA_TIMED_OUT:
                        if (Entering == 1)
                        {
                            text = IntegritiStrings.LookupHardwareString(IntegritiStrings.string_ids.IDS_ACCESS_DENIED_BY_E, 0);
                        }
                        else
                        {
                            text = IntegritiStrings.LookupHardwareString(IntegritiStrings.string_ids.IDS_ACCESS_DENIED_BY_H, 0);
                        }
                        break;
                    // Duress uses granted templates, paired by the same direction test as the
                    // other cases.
                    case UACCESS_TYPE_T.IRA_DURESS:
                        if (Entering == 1)
                        {
                            text = IntegritiStrings.LookupHardwareString(IntegritiStrings.string_ids.IDS_ACCESS_GRANTED_BY_D, 0);
                        }
                        else
                        {
                            text = IntegritiStrings.LookupHardwareString(IntegritiStrings.string_ids.IDS_ACCESS_GRANTED_BY_G, 0);
                        }
                        break;
                    // Arming and disarming verification, both credential steps and escort required
                    // each use a single template, with no direction test.
                    case UACCESS_TYPE_T.IRA_USER_ARMING_VERIFIED:
                        text = IntegritiStrings.LookupHardwareString(IntegritiStrings.string_ids.IDS_VERIFICATION_TO_ARM, 0);
                        break;
                    case UACCESS_TYPE_T.IRA_USER_DISARMING_VERIFIED:
                        text = IntegritiStrings.LookupHardwareString(IntegritiStrings.string_ids.IDS_VERIFICATION_TO_DISARM, 0);
                        break;
                    case UACCESS_TYPE_T.IRA_FIRST_CREDENTIAL:
                        text = IntegritiStrings.LookupHardwareString(IntegritiStrings.string_ids.IDS_FIRST_CREDENTIAL, 0);
                        break;
                    case UACCESS_TYPE_T.IRA_SECOND_CREDENTIAL:
                        text = IntegritiStrings.LookupHardwareString(IntegritiStrings.string_ids.IDS_SECOND_CREDENTIAL, 0);
                        break;
                    case UACCESS_TYPE_T.IRA_ESCORT_REQUIRED:
                        text = IntegritiStrings.LookupHardwareString(IntegritiStrings.string_ids.IDS_ESCORT_REQUIRED, 0);
                        break;
                    // All four lift step and floor operate types share one pair of lift templates.
                    case UACCESS_TYPE_T.IRA_OPERATE_STEP_STATIC:
                    case UACCESS_TYPE_T.IRA_OPERATE_STEP_DYNAMIC:
                    case UACCESS_TYPE_T.IRA_OPERATE_FLOOR_STATIC:
                    case UACCESS_TYPE_T.IRA_OPERATE_FLOOR_DYNAMIC:
                        if (Entering == 1)
                        {
                            text = IntegritiStrings.LookupHardwareString(IntegritiStrings.string_ids.IDS_OPERATE_LIFT_A, 0);
                        }
                        else
                        {
                            text = IntegritiStrings.LookupHardwareString(IntegritiStrings.string_ids.IDS_OPERATE_LIFT_B, 0);
                        }
                        break;
                    case UACCESS_TYPE_T.IRA_PASSBACK:
                        if (Entering == 1)
                        {
                            text = IntegritiStrings.LookupHardwareString(IntegritiStrings.string_ids.IDS_ACCESS_GRANTED_BY_K, 0);
                        }
                        else
                        {
                            text = IntegritiStrings.LookupHardwareString(IntegritiStrings.string_ids.IDS_ACCESS_GRANTED_BY_J, 0);
                        }
                        break;
                }
            }

            // The review handles 3 entities, the user, the device and the output
            ENTITY_T user = new ENTITY_T();
            // Wraps the user ID in an entity so it goes through the same FormatEntityName path as
            // the input device and the access item.
            user.Set(User);
            // Replace swaps every occurrence and leaves text unchanged when a template lacks the
            // placeholder; for example, if the controller formats the input device as Reader 1,
            // [NAME_LONG_1] becomes <Reader 1>.
            text = text.Replace("[NAME_LONG_0]", GetBracketEntityName(user, c));
            text = text.Replace("[NAME_LONG_1]", GetBracketEntityName(InputDevice, c));
            text = text.Replace("[NAME_LONG_2]", GetBracketEntityName(AccessItem, c));

            // The wording depends only on the review's own fields; the controller affects just the
            // substituted names.
            return text;
        }
    }


}
