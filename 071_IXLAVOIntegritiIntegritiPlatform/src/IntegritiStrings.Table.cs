namespace IXLAVO.Integriti.IntegritiPlatformDefinitions
{
    public partial class IntegritiStrings
    {
        /// <summary>
        /// Ids of the controller's hardware strings (the ids its callers name; LookupHardwareString reads
        /// runs of consecutive ids). The texts are hidden strings and are not shipped.
        /// </summary>
        public enum string_ids
        {
            IDS_ACCESS_DENIED_BY_E,
            IDS_ACCESS_DENIED_BY_H,
            IDS_ACCESS_GRANTED_BY_A,
            IDS_ACCESS_GRANTED_BY_B,
            IDS_ACCESS_GRANTED_BY_D,
            IDS_ACCESS_GRANTED_BY_F,
            IDS_ACCESS_GRANTED_BY_G,
            IDS_ACCESS_GRANTED_BY_I,
            IDS_ACCESS_GRANTED_BY_J,
            IDS_ACCESS_GRANTED_BY_K,
            IDS_ACCESS_GRANTED_WITH_ID,
            IDS_ESCORT_REQUIRED,
            IDS_FIRST_CREDENTIAL,
            IDS_OPERATE_LIFT_A,
            IDS_OPERATE_LIFT_B,
            IDS_SECOND_CREDENTIAL,
            IDS_VERIFICATION_TO_ARM,
            IDS_VERIFICATION_TO_DISARM,
            IR200_RELAY1,
            Input_messages_Arg_1In,
            Input_messages_Arg_1Tamper,
            READER_AUX1,
            STRING_ID_10200,
            STRING_ID_10201,
            STRING_ID_10202,
            STRING_ID_10203,
            STRING_ID_10204,
            STRING_ID_10210,
            STRING_ID_10211,
            STRING_ID_10212,
            STRING_ID_10213,
            STRING_ID_10214,
            STRING_ID_10215,
            STRING_ID_10422,
            STRING_ID_10423,
            STRING_ID_10467,
            STRING_ID_10468,
            STRING_ID_10469,
            STRING_ID_602,
            STRING_ID_BIT0_DOOR_IO_CHANGE,
            STR_ID_AREA_CHANGED,
            STR_ID_AREA_STATS_DECREASED,
            STR_ID_AREA_STATS_INCREASED,
            STR_ID_ARM,
            STR_ID_ARM_NON_24,
            STR_ID_AUXILIARY_CONTROL,
            STR_ID_BORROW,
            STR_ID_COMMAND_MODULE_OUTPUT,
            STR_ID_DEFER_ARM,
            STR_ID_DISARM,
            STR_ID_EXPANDER_OUTPUTS,
            STR_ID_FORCE_SECURE,
            STR_ID_FORCE_UNSECURE,
            STR_ID_NEW_DAY,
            STR_ID_PART_SET,
            STR_ID_QUIET_ALARM,
            STR_ID_READY,
            STR_ID_SET,
            STR_ID_SET_OVERRIDE,
            STR_ID_SET_PART_SET,
            STR_ID_TIMED_REVIEW_RESULT,
            STR_ID_TIMER_CLEAR,
            STR_ID_TIMER_INC,
            STR_ID_TIMER_REVIEW_RESULT,
            STR_ID_UNSET,
        }

        /// <summary>
        /// One hardware string: its id, text and position in the table.
        /// </summary>
        public class StringEntry
        {
            public StringEntry(string_ids id, string text, int position)
            {
                Id = id;
                Text = text;
                Position = position;
            }

            public string_ids Id { get; }

            public string Text { get; }

            public int Position { get; }
        }
    }
}
