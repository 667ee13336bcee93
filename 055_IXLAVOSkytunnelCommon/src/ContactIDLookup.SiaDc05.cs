/*
 * Maps numeric Contact ID event codes to fixed description records and to group-of-ten category
 * records, and turns a transition class plus an event qualifier into ALARM/RESTORE or OPEN/CLOSE
 * text. A static constructor fills two private dictionaries once, and the public methods only read
 * them after that. The methods do not call each other, but their results fit together: the
 * transition class held by the category that GetCategory returns is the kind of value
 * GetTransitionDescription takes. Failed lookups do not throw; they return shared fallback records
 * or the text UNKNOWN.
 */
using System.Collections.Generic;
using IXLAVO.Skytunnel.Common.Messages;

namespace IXLAVO.Skytunnel.Common
{
    /// <summary>
    /// Lookup table for Contact ID event codes per SIA DC-05 standard.
    /// Each event code is a 3-digit value that identifies the type of
    /// security event reported by the panel (e.g., zone alarm, tamper, trouble).
    ///
    /// Event codes are grouped into categories of ten (the code rounded down to
    /// the nearest multiple of 10), which determine the transition class.
    /// </summary>
    public static class ContactIDLookup
    {
        // Full event code lookup: event code (3-digit) -> (data type, description)
        private static readonly Dictionary<ushort, CIDEventCode> s_EventCodes = new Dictionary<ushort, CIDEventCode>();

        // Category lookup: event code rounded down to a multiple of 10 -> (transition class, description)
        private static readonly Dictionary<ushort, CIDEventCategory> s_Categories = new Dictionary<ushort, CIDEventCategory>();

        // Default for unknown event codes
        private static readonly CIDEventCode s_UnknownEvent = new CIDEventCode(0, CIDDataType.Unknown, "UNKNOWN EVENT");

        // Default for unknown categories
        private static readonly CIDEventCategory s_UnknownCategory = new CIDEventCategory(0, CIDTransitionClass.AlarmRestore, "UNKNOWN");

        /// <summary>
        /// Runs once, before the first use of any static member. The field initializers above run
        /// before this body, so both dictionaries already exist when AddEvent and AddCategory write
        /// into them. No method writes the tables after this, so every later call only reads them.
        /// A repeated key in either table would make Dictionary.Add throw here, and the type would
        /// then fail to initialise.
        /// </summary>
        static ContactIDLookup()
        {
            // Event codes are keys in s_EventCodes and must be unique. Descriptions need not be:
            // 114 and 115 share one text, and several texts appear under two codes, such as 143
            // and 333. The CIDDataType recorded with each entry is handed back unchanged inside
            // the record that GetEvent returns.
            AddEvent(100, CIDDataType.Unknown, "MEDICAL");
            AddEvent(101, CIDDataType.Input, "MEDICAL ALERT");
            AddEvent(102, CIDDataType.Unknown, "END OF MEDICAL ALERT");
            AddEvent(110, CIDDataType.Input, "FIRE");
            AddEvent(111, CIDDataType.Unknown, "FIRE SMOKE");
            AddEvent(112, CIDDataType.Input, "FIRE COMBUSTION");
            AddEvent(113, CIDDataType.Unknown, "FIRE HEAT");
            AddEvent(114, CIDDataType.Input, "FIRE SPRINKLER");
            AddEvent(115, CIDDataType.Unknown, "FIRE SPRINKLER");
            AddEvent(116, CIDDataType.Unknown, "FIRE RATEOFRISE");
            AddEvent(117, CIDDataType.Unknown, "FIRE DUCT");
            AddEvent(118, CIDDataType.Unknown, "FIRE OVERHEAT");
            AddEvent(120, CIDDataType.Unknown, "FIRE PULL");
            AddEvent(121, CIDDataType.User, "EXTRA PERSON DURESS");
            AddEvent(122, CIDDataType.Unknown, "SILENT PANIC");
            AddEvent(123, CIDDataType.Unknown, "AUDIBLE PANIC");
            AddEvent(124, CIDDataType.Unknown, "DURESS");
            AddEvent(125, CIDDataType.Input, "DURESS ACCESS GRANT");
            AddEvent(130, CIDDataType.Unknown, "BURGLARY");
            AddEvent(131, CIDDataType.Unknown, "BURGLARY PERIMETER");
            AddEvent(132, CIDDataType.Input, "BURGLARY INTERIOR");
            AddEvent(133, CIDDataType.Input, "BURGLARY 24H");
            AddEvent(134, CIDDataType.Unknown, "BURGLARY ENTRY EXIT");
            AddEvent(135, CIDDataType.Unknown, "BURGLARY DAYNITE");
            AddEvent(136, CIDDataType.Unknown, "BURGLARY OUTDOOR");
            AddEvent(137, CIDDataType.Unknown, "BURGLARY TAMPER");
            AddEvent(138, CIDDataType.Unknown, "BURGLARY NEAR ALARM");
            AddEvent(139, CIDDataType.Unknown, "BURGLARY VERIFIED");
            AddEvent(140, CIDDataType.Unknown, "GENERAL ALARM");
            AddEvent(141, CIDDataType.Input, "GENERAL ALARM POLLING LOOP OPEN");
            AddEvent(142, CIDDataType.Unknown, "GENERAL ALARM POLLING LOOP SHORT");
            AddEvent(143, CIDDataType.Unknown, "GENERAL ALARM EXPANSION MODULE FAILURE");
            AddEvent(144, CIDDataType.Unknown, "GENERAL ALARM SENSOR TAMPER");
            AddEvent(145, CIDDataType.Unknown, "GENERAL ALARM EXPANSION MODULE TAMPER");
            AddEvent(146, CIDDataType.Unknown, "GENERAL ALARM SILENT BURGLARY");
            AddEvent(147, CIDDataType.Input, "GENERAL ALARM UNKNOWN SENSOR");
            AddEvent(150, CIDDataType.Unknown, "DELAY BURGLARY 24H");
            AddEvent(151, CIDDataType.Unknown, "ALARM GAS DETECTED");
            AddEvent(152, CIDDataType.Unknown, "ALARM REFRIGERATION");
            AddEvent(153, CIDDataType.Unknown, "ALARM LOSS OF HEAT");
            AddEvent(154, CIDDataType.Unknown, "ALARM WATER LEAKAGE");
            AddEvent(155, CIDDataType.Unknown, "ALARM FOIL BREAK");
            AddEvent(156, CIDDataType.Input, "ALARM DAY TROUBLE");
            AddEvent(157, CIDDataType.Unknown, "ALARM LOW BOTTLED GAS LEVEL");
            AddEvent(158, CIDDataType.Unknown, "ALARM HIGH TEMPERATURE");
            AddEvent(159, CIDDataType.Unknown, "ALARM LOW TEMPERATURE");
            // Codes 161 to 163 get their category from the 160 entry registered further down, not
            // from 150, because GetCategory groups codes by their tens digit.
            AddEvent(161, CIDDataType.Unknown, "ALARM LOSS OF AIR FLOW");
            AddEvent(162, CIDDataType.Input, "BURGLARY CARBON MONOXIDE DETECTED");
            AddEvent(163, CIDDataType.Unknown, "BURGLARY TANK LEVEL");
            // The 200 block has no category entries for 220 and above. Every code registered here
            // lies between 200 and 206, so each one falls in the 200 category.
            AddEvent(200, CIDDataType.Unknown, "FIRE ALARM SUPERVISORY");
            AddEvent(201, CIDDataType.Unknown, "LOW WATER PRESSURE");
            AddEvent(202, CIDDataType.Unknown, "LOW CO2");
            AddEvent(203, CIDDataType.Unknown, "GATE VALVE SENSOR");
            AddEvent(204, CIDDataType.Unknown, "LOW WATER LEVEL");
            AddEvent(205, CIDDataType.Unknown, "PUMP ACTIVATED");
            AddEvent(206, CIDDataType.Unknown, "PUMP FAILURE");
            // Codes 300 to 313 span two groups of ten. Both 300 and 310 are registered below as
            // SYSTEM TROUBLES, so 313 (ARM USER) still gets an AlarmRestore category even though
            // its data type is User.
            AddEvent(300, CIDDataType.Unknown, "SYSTEM TROUBLE");
            AddEvent(301, CIDDataType.Unknown, "AC LOSS");
            AddEvent(302, CIDDataType.Input, "WEB BASED TROUBLE");
            AddEvent(303, CIDDataType.Unknown, "LOW SYSTEM BATTERY");
            AddEvent(304, CIDDataType.Unknown, "LOW BATTERY TROUBLE");
            AddEvent(305, CIDDataType.Unknown, "SYSTEM RESET");
            AddEvent(306, CIDDataType.Unknown, "PROGRAM MODE ENTRY");
            AddEvent(307, CIDDataType.Unknown, "OVERTEMPERATURE CORRECTED");
            AddEvent(308, CIDDataType.Unknown, "PROGRAM MODE EXIT");
            AddEvent(309, CIDDataType.Unknown, "DEALER PROGRAM MODE ENTRY");
            AddEvent(310, CIDDataType.Unknown, "DEALER PROGRAM MODE EXIT");
            AddEvent(311, CIDDataType.Unknown, "BATTERY DISCONNECT");
            AddEvent(312, CIDDataType.Unknown, "SYSTEM SOUNDER OVERCURRENT");
            AddEvent(313, CIDDataType.User, "ARM USER");
            AddEvent(320, CIDDataType.Input, "SOUNDER TROUBLE");
            AddEvent(321, CIDDataType.Input, "BELL TROUBLE");
            AddEvent(322, CIDDataType.Unknown, "ALARM BELL DISCONNECT");
            AddEvent(323, CIDDataType.Unknown, "SOUNDER RELAY DRIVER DISCONNECT");
            AddEvent(324, CIDDataType.Unknown, "BUZZER TROUBLE");
            AddEvent(325, CIDDataType.Unknown, "ALARM I/O EXPANSION 1 DISCONNECT");
            AddEvent(326, CIDDataType.Unknown, "ALARM I/O EXPANSION 2 DISCONNECT");
            AddEvent(327, CIDDataType.Unknown, "ALARM I/O EXPANSION 3 DISCONNECT");
            AddEvent(330, CIDDataType.Unknown, "SYSTEM PERIPHERAL TROUBLE");
            AddEvent(331, CIDDataType.Unknown, "GENERAL ALARM POLLING LOOP OPEN");
            AddEvent(332, CIDDataType.Unknown, "GENERAL ALARM POLLING LOOP SHORT");
            AddEvent(333, CIDDataType.Unknown, "GENERAL ALARM EXPANSION MODULE FAILURE");
            AddEvent(334, CIDDataType.Unknown, "ALARM REPEATER FAILURE");
            AddEvent(335, CIDDataType.Unknown, "ALARM LOCAL PRINTER OUT OF PAPER");
            AddEvent(336, CIDDataType.Input, "ALARM LOCAL PRINTER FAILURE");
            AddEvent(337, CIDDataType.Input, "ALARM EXPANSION MODULE DC LOSS");
            AddEvent(338, CIDDataType.Unknown, "ALARM EXPANSION MODULE LOW BATTERY");
            AddEvent(339, CIDDataType.Unknown, "ALARM EXPANSION MODULE RESET");
            AddEvent(341, CIDDataType.Unknown, "ALARM EXPANSION MODULE TAMPER");
            AddEvent(342, CIDDataType.Unknown, "ALARM EXPANSION MODULE ACLOSS");
            AddEvent(343, CIDDataType.Unknown, "ALARM EXPANSION MODULE SELF TEST FAIL");
            AddEvent(344, CIDDataType.Input, "RF/REVIVER JAMMING ALARM");
            AddEvent(350, CIDDataType.Input, "ALARM COMMUNICATION TROUBLE");
            AddEvent(351, CIDDataType.Unknown, "TELCO 1 FAULT");
            AddEvent(352, CIDDataType.Unknown, "TELCO 2 FAULT");
            AddEvent(353, CIDDataType.Unknown, "LONG RANGE RADIO XMITTER FAULT");
            AddEvent(354, CIDDataType.Unknown, "NO FAILURE TO COMMUNICATE");
            AddEvent(355, CIDDataType.Unknown, "LOSS OF REMOTE RADIO SUPERVISION");
            AddEvent(356, CIDDataType.Unknown, "LOSS OF CENTRAL POLLING");
            AddEvent(357, CIDDataType.Unknown, "LONG RANGE RADIO VSWR PROBLEM");
            AddEvent(370, CIDDataType.Input, "PROTECTION LOOP");
            AddEvent(371, CIDDataType.Input, "PROTECTION LOOP OPEN");
            AddEvent(372, CIDDataType.Unknown, "PROTECTION LOOP SHORT");
            AddEvent(373, CIDDataType.Unknown, "FIRE TROUBLE");
            AddEvent(374, CIDDataType.Unknown, "EXIT ERROR ALARM");
            AddEvent(375, CIDDataType.Unknown, "PANIC ZONE TROUBLE");
            AddEvent(376, CIDDataType.Input, "HOLD UP ZONE TROUBLE");
            AddEvent(377, CIDDataType.Unknown, "SWINGER TROUBLE");
            AddEvent(378, CIDDataType.Unknown, "CROSS ZONE TROUBLE");
            AddEvent(380, CIDDataType.Unknown, "SENSOR TROUBLE");
            AddEvent(381, CIDDataType.Unknown, "LOSS OF SUPERVISION - RF");
            AddEvent(382, CIDDataType.Unknown, "LOSS OF SUPERVISION - RPM");
            AddEvent(383, CIDDataType.Unknown, "GENERAL ALARM SENSOR TAMPER");
            AddEvent(384, CIDDataType.Unknown, "RF LOW BATTERY");
            AddEvent(385, CIDDataType.Input, "SMOKE DETECTOR HIGH SENSITIVITY");
            AddEvent(386, CIDDataType.Unknown, "SMOKE DETECTOR LOW SENSITIVITY");
            AddEvent(387, CIDDataType.Unknown, "INTRUSION DETECTOR HIGH SENSITIVITY");
            AddEvent(388, CIDDataType.Unknown, "INTRUSION DETECTOR LOW SENSITIVITY");
            AddEvent(389, CIDDataType.Unknown, "SENSOR SELF TEST FAILURE");
            // Codes 391 to 393 round down to 390. No category is registered for 390, so
            // GetCategory returns the UNKNOWN fallback for them, and that fallback also uses
            // AlarmRestore.
            AddEvent(391, CIDDataType.Unknown, "DRIFT COMPENSATION ERROR");
            AddEvent(392, CIDDataType.Unknown, "MAINTENANCE ALERT");
            AddEvent(393, CIDDataType.Unknown, "CLEAN ME");

            // Almost every code in the 400 block is recorded as User data. The transition class
            // still comes from the category table, so 401 maps to OpenClose while 411 to 415 map
            // to the AlarmRestore REMOTE ACCESS category.
            AddEvent(400, CIDDataType.User, "OPEN CLOSE");
            AddEvent(401, CIDDataType.User, "OPEN CLOSE BY USER");
            AddEvent(402, CIDDataType.User, "GROUP OPEN CLOSE");
            AddEvent(403, CIDDataType.User, "AUTOMATIC OPEN CLOSE");
            AddEvent(404, CIDDataType.User, "LATE TO OPEN");
            AddEvent(405, CIDDataType.User, "DEFERRED OPENING");
            AddEvent(406, CIDDataType.User, "CANCEL");
            AddEvent(407, CIDDataType.User, "REMOTE ARM DISARM");
            AddEvent(408, CIDDataType.User, "QUICK ARM");
            AddEvent(409, CIDDataType.User, "KEYS WITCH ARM DISARM");
            AddEvent(411, CIDDataType.User, "CALLBACK REQUESTED");
            AddEvent(412, CIDDataType.User, "SUCCESSFUL DOWNLOAD ACCESS");
            AddEvent(413, CIDDataType.User, "UNSUCCESSFUL ACCESS");
            AddEvent(414, CIDDataType.User, "SYSTEM SHUTDOWN");
            AddEvent(415, CIDDataType.User, "DIALER SHUTDOWN");
            AddEvent(416, CIDDataType.Unknown, "SUCCESSFUL UPLOAD");
            AddEvent(421, CIDDataType.User, "ACCESS DENIED");
            AddEvent(422, CIDDataType.User, "ACCESS GRANTED");
            AddEvent(423, CIDDataType.Input, "FORCED ACCESS");
            AddEvent(424, CIDDataType.User, "EGRESS DENIED");
            AddEvent(425, CIDDataType.User, "EGRESS GRANTED");
            AddEvent(426, CIDDataType.Unknown, "ACCESS DOOR PROPPED OPEN");
            AddEvent(427, CIDDataType.Unknown, "PERSONAL ENTRY TERMINAL");
            AddEvent(428, CIDDataType.Unknown, "PERSONAL ENTRY TERMINAL");
            AddEvent(429, CIDDataType.User, "ACCESS PROGRAM MODE ENTRY");
            AddEvent(430, CIDDataType.User, "ACCESS PROGRAM MODE EXIT");
            AddEvent(431, CIDDataType.User, "ACCESS SCHEDULE CHANGED");
            AddEvent(432, CIDDataType.Unknown, "ACCESS REQUEST TO EXIT");
            AddEvent(433, CIDDataType.Unknown, "ACCESS SCHEDULE OVERRIDE");
            AddEvent(434, CIDDataType.Unknown, "ACCESS RELOCK");
            AddEvent(441, CIDDataType.User, "ARM PARTIAL");
            AddEvent(442, CIDDataType.User, "TAKEOVER ARM");
            AddEvent(450, CIDDataType.User, "EXCEPTION OPEN CLOSE");
            AddEvent(451, CIDDataType.User, "EARLY OPEN CLOSE");
            AddEvent(452, CIDDataType.User, "LATE OPEN CLOSE");
            AddEvent(453, CIDDataType.User, "FAILED TO OPEN CLOSE");
            AddEvent(454, CIDDataType.User, "FAILED TO CLOSE");
            AddEvent(455, CIDDataType.User, "AUTO ARM FAILED");
            AddEvent(456, CIDDataType.User, "PARTIAL ARM");
            AddEvent(457, CIDDataType.User, "EXIT ERROR");
            AddEvent(458, CIDDataType.User, "USER ON PREMISES");
            AddEvent(459, CIDDataType.User, "RECENT CLOSE");
            // Codes 461 to 466 round down to 460. No category exists for 460, so they fall back to
            // the UNKNOWN AlarmRestore category and do not get the OpenClose class used for 450 to
            // 459.
            AddEvent(461, CIDDataType.Unknown, "WRONG CODE ENTRY");
            AddEvent(462, CIDDataType.User, "LEGAL CODE ENTRY");
            AddEvent(463, CIDDataType.User, "REARM AFTER ALARM");
            AddEvent(464, CIDDataType.User, "AUTO ARM TIME EXTENDED");
            AddEvent(465, CIDDataType.Unknown, "PANIC ALARM RESET");
            AddEvent(466, CIDDataType.User, "SERVICE ON - OFF PREMISES");
            // Code 501 uses the 500 category, SYSTEM DISABLES. The 520s use SOUNDER RELAY
            // DISABLES, the 530s use the module added/removed category, the 550s use COMMUNICATION
            // DISABLES and the 570s use BYPASSES.
            AddEvent(501, CIDDataType.Unknown, "ACCESS REDRAW PRINT FAILED");
            AddEvent(520, CIDDataType.Unknown, "SOUNDER RELAY DISCONNECTED");
            AddEvent(521, CIDDataType.Input, "BELL 1 DISCONNECTED");
            AddEvent(522, CIDDataType.Unknown, "BELL 2 DISCONNECTED");
            AddEvent(523, CIDDataType.Input, "ALARM OUTPUT DISCONNECTED");
            AddEvent(524, CIDDataType.Unknown, "ALARM OUTPUT RELAY DISCONNECTED");
            AddEvent(525, CIDDataType.Unknown, "BUZZER DISCONNECTED");
            AddEvent(526, CIDDataType.Input, "AC INHIBITED");
            AddEvent(527, CIDDataType.Input, "SELF TEST INHIBITED");
            AddEvent(531, CIDDataType.Unknown, "ALARM MODULE ADDED");
            AddEvent(532, CIDDataType.Unknown, "ALARM MODULE REMOVED");
            AddEvent(551, CIDDataType.Unknown, "DIALER FULL CALL SUCCESS");
            AddEvent(552, CIDDataType.Unknown, "DIALER CALL NO ANSWER");
            AddEvent(553, CIDDataType.Unknown, "MESSAGE DELIVERY FAILURE");
            AddEvent(570, CIDDataType.Unknown, "ZONE BYPASSED");
            AddEvent(571, CIDDataType.Unknown, "FIRE BYPASS");
            AddEvent(572, CIDDataType.Unknown, "24H ZONE BYPASSED");
            AddEvent(573, CIDDataType.Unknown, "BURGLARY BYPASSED");
            AddEvent(574, CIDDataType.User, "GROUP BYPASS");
            AddEvent(575, CIDDataType.Unknown, "SWINGER BYPASS");
            AddEvent(576, CIDDataType.Unknown, "ACCESS ZONE SHUNT");
            AddEvent(577, CIDDataType.Unknown, "ACCESS POINT BYPASSED");
            // Codes 601 to 654 are spread over the categories 600 to 650 registered below. Each of
            // those categories uses AlarmRestore, so every code in this block is described as
            // ALARM, RESTORE or PREVIOUS.
            AddEvent(601, CIDDataType.Input, "ACCESS MANUAL TRIGGER TEST");
            AddEvent(602, CIDDataType.Unknown, "ACCESS MANUAL PERIODIC TEST");
            AddEvent(603, CIDDataType.Unknown, "PERIODIC TEST");
            AddEvent(604, CIDDataType.User, "FIRE TEST");
            AddEvent(605, CIDDataType.Unknown, "STATUS REPORT TO FOLLOW");
            AddEvent(606, CIDDataType.Input, "LISTEN IN TO FOLLOW");
            AddEvent(607, CIDDataType.User, "WALK TEST MODE");
            AddEvent(608, CIDDataType.Unknown, "SYSTEM TROUBLE OVERRIDE");
            AddEvent(609, CIDDataType.Input, "VIDEO XMITTER ACTIVE");
            AddEvent(611, CIDDataType.Unknown, "POINT TESTED OK");
            AddEvent(612, CIDDataType.Input, "POINT RESTORED");
            AddEvent(613, CIDDataType.Unknown, "ZONE TEST IN");
            AddEvent(614, CIDDataType.Input, "ZONE TEST OUT");
            AddEvent(615, CIDDataType.Unknown, "PANIC TEST");
            AddEvent(616, CIDDataType.Unknown, "SERVICE REQUIRED");
            AddEvent(621, CIDDataType.Unknown, "EVENT LOG RESET");
            AddEvent(622, CIDDataType.Unknown, "EVENT LOG 50% FULL");
            AddEvent(623, CIDDataType.Input, "EVENT LOG 90% FULL");
            AddEvent(624, CIDDataType.Unknown, "EVENT LOG OVERFLOW");
            AddEvent(625, CIDDataType.User, "TIME DATE RESET");
            AddEvent(626, CIDDataType.Unknown, "TIME DATE INVALID");
            AddEvent(627, CIDDataType.Unknown, "PROGRAM MODE ENTRY");
            AddEvent(628, CIDDataType.Input, "PROGRAM MODE EXIT");
            AddEvent(629, CIDDataType.Unknown, "32 HOUR EVENT LOG MARKER");
            AddEvent(630, CIDDataType.Unknown, "SCHEDULE CHANGE");
            AddEvent(631, CIDDataType.Unknown, "EXCEPTION SCHEDULE CHANGE");
            AddEvent(632, CIDDataType.Input, "ACCESS SCHEDULE CHANGE");
            AddEvent(641, CIDDataType.Unknown, "SENIOR WATCH TROUBLE");
            AddEvent(642, CIDDataType.User, "LATCHKEY SUPERVISION");
            // 654 rounds down to 650, MISCELLANEOUS, the highest category key registered. Any code
            // of 660 or more misses in both tables.
            AddEvent(654, CIDDataType.Input, "SYSTEM INACTIVITY");

            // Category keys are always multiples of ten, because GetCategory only ever looks up
            // keys it has rounded down. A key that is not a multiple of ten could be stored here
            // but could never be found. Two adjacent keys with the same description, such as 150
            // and 160, make the category cover both groups of ten.
            AddCategory(100, CIDTransitionClass.AlarmRestore, "MEDICAL");
            AddCategory(110, CIDTransitionClass.AlarmRestore, "FIRE");
            AddCategory(120, CIDTransitionClass.AlarmRestore, "FIRE PULL");
            AddCategory(130, CIDTransitionClass.AlarmRestore, "BURGLAR");
            AddCategory(140, CIDTransitionClass.AlarmRestore, "GENERAL");
            AddCategory(150, CIDTransitionClass.AlarmRestore, "DELAY BURGLARY 24H");
            AddCategory(160, CIDTransitionClass.AlarmRestore, "DELAY BURGLARY 24H");
            AddCategory(200, CIDTransitionClass.AlarmRestore, "FIRE ALARM SUPERVISORY");
            AddCategory(210, CIDTransitionClass.AlarmRestore, "FIRE ALARM SUPERVISORY");
            AddCategory(300, CIDTransitionClass.AlarmRestore, "SYSTEM TROUBLES");
            AddCategory(310, CIDTransitionClass.AlarmRestore, "SYSTEM TROUBLES");
            AddCategory(330, CIDTransitionClass.AlarmRestore, "SYSTEM PERIPHERAL TROUBLES");
            AddCategory(340, CIDTransitionClass.AlarmRestore, "SYSTEM PERIPHERAL TROUBLES");
            // Insertion order does not matter for a Dictionary lookup, so 320 can follow 330 and
            // 340 here without changing any result.
            AddCategory(320, CIDTransitionClass.AlarmRestore, "SOUNDER RELAY TROUBLES");
            AddCategory(350, CIDTransitionClass.AlarmRestore, "COMMUNICATION TROUBLES");
            AddCategory(360, CIDTransitionClass.AlarmRestore, "COMMUNICATION TROUBLES");
            AddCategory(370, CIDTransitionClass.AlarmRestore, "PROTECTION LOOP");
            AddCategory(380, CIDTransitionClass.AlarmRestore, "SENSOR TROUBLES");
            // Only the 400, 440 and 450 groups use OpenClose; every other registered category uses
            // AlarmRestore. 440 must be registered for codes 441 and 442 to be reported as OPEN or
            // CLOSE rather than through a fallback.
            AddCategory(400, CIDTransitionClass.OpenClose, "OPEN CLOSE");
            AddCategory(440, CIDTransitionClass.OpenClose, "OPEN CLOSE");
            AddCategory(450, CIDTransitionClass.OpenClose, "OPEN CLOSE");
            // The 410, 420 and 430 groups use AlarmRestore even though the 400 groups on either
            // side use OpenClose, so a 422 ACCESS GRANTED with a new-event qualifier is described
            // as ALARM.
            AddCategory(410, CIDTransitionClass.AlarmRestore, "REMOTE ACCESS");
            AddCategory(420, CIDTransitionClass.AlarmRestore, "ACCESS CONTROL");
            AddCategory(430, CIDTransitionClass.AlarmRestore, "ACCESS CONTROL");
            AddCategory(500, CIDTransitionClass.AlarmRestore, "SYSTEM DISABLES");
            AddCategory(510, CIDTransitionClass.AlarmRestore, "SYSTEM DISABLES");
            AddCategory(530, CIDTransitionClass.AlarmRestore, "SYSTEM MODULE ADDED REMOVED");
            AddCategory(540, CIDTransitionClass.AlarmRestore, "SYSTEM MODULE ADDED REMOVED");
            AddCategory(520, CIDTransitionClass.AlarmRestore, "SOUNDER RELAY DISABLES");
            AddCategory(550, CIDTransitionClass.AlarmRestore, "COMMUNICATION DISABLES");
            AddCategory(560, CIDTransitionClass.AlarmRestore, "COMMUNICATION DISABLES");
            AddCategory(570, CIDTransitionClass.AlarmRestore, "BYPASSES");
            AddCategory(600, CIDTransitionClass.AlarmRestore, "TEST MISC");
            AddCategory(610, CIDTransitionClass.AlarmRestore, "TEST MISC");
            AddCategory(620, CIDTransitionClass.AlarmRestore, "EVENT LOG");
            AddCategory(630, CIDTransitionClass.AlarmRestore, "SCHEDULING");
            AddCategory(640, CIDTransitionClass.AlarmRestore, "PERSONNEL MONITORING");
            AddCategory(650, CIDTransitionClass.AlarmRestore, "MISCELLANEOUS");
        }

        /// <summary>
        /// Looks up the event code details for the given event code number.
        /// </summary>
        /// <param name="eventCode">The 3-digit event code (e.g., 130, 137, 401)</param>
        /// <returns>The event code details, or an unknown event if not found</returns>
        public static CIDEventCode GetEvent(ushort eventCode)
        {
            // TryGetValue does a single hash lookup and sets eventDetails to the stored record
            // when it finds one.
            CIDEventCode eventDetails;
            if (!s_EventCodes.TryGetValue(eventCode, out eventDetails))
            {
                // On a miss the shared fallback is returned. Its code field is 0, not the
                // requested code, so a caller that needs the code it asked about must keep its own
                // copy. For example, GetEvent(999) yields code 0, type Unknown, "UNKNOWN EVENT".
                eventDetails = s_UnknownEvent;
            }
            // Every input gives a non-null result, because every registered entry and the fallback
            // are created in this class.
            return eventDetails;
        }

        /// <summary>
        /// Gets the transition category for an event code based on its group of ten.
        /// This determines whether the event is an alarm, restore, etc.
        /// </summary>
        /// <param name="eventCode">The 3-digit event code</param>
        /// <returns>The event category for this event type</returns>
        public static CIDEventCategory GetCategory(ushort eventCode)
        {
            // Round the event code down to a multiple of 10 to get the category key
            ushort categoryKey = (ushort)((eventCode / 10) * 10);

            // The rounding above is done in int arithmetic, so even 65535 becomes 65530 with no
            // overflow before the cast back to ushort. Worked example: 137 / 10 = 13, and 13 * 10
            // = 130, which gives BURGLAR with AlarmRestore; 401 gives 400, OPEN CLOSE with
            // OpenClose.
            CIDEventCategory category;
            if (!s_Categories.TryGetValue(categoryKey, out category))
            {
                // Codes whose group has no entry, such as 0, 93, 175 or 391, get this shared
                // record, whose key is 0 and whose class is AlarmRestore. An unknown category is
                // therefore still described as ALARM, RESTORE or PREVIOUS, never as OPEN or CLOSE.
                category = s_UnknownCategory;
            }
            return category;
        }

        /// <summary>
        /// Gets the human-readable name for a transition class based on the qualifier.
        /// Some categories have different names depending on whether it's an alarm or restore context:
        ///   Alarm context: ALARM/RESTORE
        ///   Open/Close context: OPEN/CLOSE
        /// </summary>
        /// <param name="transitionType">The transition class</param>
        /// <param name="qualCode">The event qualifier</param>
        /// <returns>Human-readable transition description</returns>
        public static string GetTransitionDescription(CIDTransitionClass transitionType, ContactIDMessage.EventQualCode qualCode)
        {
            // The transition class chooses the word set and the qualifier chooses the word within
            // it. Any CIDTransitionClass value other than the two tested here skips both switches
            // and returns UNKNOWN.
            if (transitionType == CIDTransitionClass.AlarmRestore)
            {
                // A qualifier value not listed in this switch leaves it without returning and
                // falls through to the final UNKNOWN, not to the OpenClose branch.
                switch (qualCode)
                {
                    // With AlarmRestore, a new-event qualifier reads as ALARM. For example, event
                    // 130 with NewEventOrOpening yields "ALARM".
                    case ContactIDMessage.EventQualCode.NewEventOrOpening:
                        return "ALARM";
                    case ContactIDMessage.EventQualCode.NewRestoreOrClose:
                        return "RESTORE";
                    case ContactIDMessage.EventQualCode.PreviousCondition:
                        return "PREVIOUS";
                }
            }
            else if (transitionType == CIDTransitionClass.OpenClose)
            {
                // Same three qualifiers as the AlarmRestore branch, read as a door or arming state
                // instead of a fault state. PreviousCondition gives the same word in both
                // branches.
                switch (qualCode)
                {
                    // For example, event 401 maps to category 400 with OpenClose, so a
                    // NewEventOrOpening qualifier yields "OPEN" and NewRestoreOrClose yields
                    // "CLOSE".
                    case ContactIDMessage.EventQualCode.NewEventOrOpening:
                        return "OPEN";
                    case ContactIDMessage.EventQualCode.NewRestoreOrClose:
                        return "CLOSE";
                    case ContactIDMessage.EventQualCode.PreviousCondition:
                        return "PREVIOUS";
                }
            }
            // Reached for an unhandled transition class or for a qualifier that neither switch
            // lists. The method therefore always returns a non-null string.
            return "UNKNOWN";
        }

        /// <summary>
        /// Wraps the code, data type and text in a record keyed by the same code, so the record's
        /// own code always equals its dictionary key. It is only called from the static
        /// constructor.
        /// </summary>
        private static void AddEvent(ushort eventCode, CIDDataType dataType, string description)
        {
            // Dictionary.Add throws ArgumentException on a duplicate key instead of overwriting
            // the earlier entry. Adding the same code twice would stop the type from initialising,
            // rather than letting one entry quietly replace another.
            s_EventCodes.Add(eventCode, new CIDEventCode(eventCode, dataType, description));
        }

        /// <summary>
        /// Stores a category under its root, which is the multiple of ten that GetCategory computes
        /// from any code in that group. It is only called from the static constructor.
        /// </summary>
        private static void AddCategory(ushort eventCodeRoot, CIDTransitionClass transitionClass, string description)
        {
            // As with AddEvent, a repeated root makes Add throw during initialisation. Each group
            // of ten can therefore have at most one category, and two groups share a description
            // only by being registered separately, as 150 and 160 are.
            s_Categories.Add(eventCodeRoot, new CIDEventCategory(eventCodeRoot, transitionClass, description));
        }
    }
}
