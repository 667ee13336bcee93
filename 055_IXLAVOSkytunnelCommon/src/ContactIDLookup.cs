/*
 * Translates numeric Contact ID event codes into descriptive records held in two static
 * dictionaries, which the static constructor fills once before any lookup can run. GetEvent
 * resolves an exact code to a CIDEventCode with a description and data type. GetCategory rounds
 * the code down to its tens bucket and resolves that bucket to a CIDEventCategory carrying a
 * transition class. A caller can pass that transition class, with the event qualifier from a
 * ContactIDMessage, to GetTransitionDescription to get a short label such as ALARM or CLOSE.
 * Lookups that miss return shared default records instead of throwing, so every code yields a
 * result.
 */
using System;
using System.Collections.Generic;

namespace IXLAVO.Skytunnel.Common
{
    /// <summary>
    /// Holds only static state, and nothing writes to the dictionaries after the static constructor
    /// finishes. Concurrent readers therefore only ever read fully built maps, because the runtime
    /// finishes a type's static constructor before other threads can use the type.
    /// </summary>
    public static class ContactIDLookup
    {
        /// <summary>
        /// Keyed by the exact event code, so each code must appear at most once; the value is built
        /// with that same code as its first argument.
        /// </summary>
        private static Dictionary<ushort, CIDEventCode> _eventCodesAndDescriptions;
        /// <summary>
        /// Keyed by the first code of a ten-code bucket (100, 110, 120 and so on), never by an
        /// individual event code; GetCategory does the rounding before it looks up a key.
        /// </summary>
        private static Dictionary<ushort, CIDEventCategory> _eventCategoryLookup;        

        /// <summary>
        /// Returned by GetEvent for any code not in the table, so one shared instance comes back
        /// for every miss. It is built with 0 where AddCode passes the real code, so the requested
        /// code cannot be read back from it.
        /// </summary>
        private static CIDEventCode _defaultEventCode = new CIDEventCode(0, CIDDataType.System, "Unrecognised");
        /// <summary>
        /// Returned by GetCategory for any bucket not in the table. Because it carries
        /// AlarmRestore, an unknown code still gets ALARM, RESTORE or PREVIOUS from
        /// GetTransitionDescription rather than UNKNOWN.
        /// </summary>
        private static CIDEventCategory _defaultEventCategory = new CIDEventCategory(0, CIDTransitionClass.AlarmRestore, "Unrecognised");

        /// <summary>
        /// Runs once before the first use of any member. If any AddCode or AddTransitionClass call
        /// throws, the type fails to initialise and every later call to this class fails as well.
        /// </summary>
        static ContactIDLookup()
        {
            // Both dictionaries must exist before the Add calls below, because AddCode and
            // AddTransitionClass write into these fields directly and would hit a null reference
            // if they ran first.
            _eventCodesAndDescriptions = new Dictionary<ushort, CIDEventCode>();
            _eventCategoryLookup = new Dictionary<ushort, CIDEventCategory>();

            // Each call adds one exact code. Dictionary.Add throws ArgumentException on a repeated
            // key, so adding a code that is already listed would break type initialisation instead
            // of replacing the earlier entry.
            AddCode(100, CIDDataType.Input, "Emergency");
            AddCode(101, CIDDataType.System, "Fire Alarm");
            AddCode(102, CIDDataType.System, "Panic Alarm");
            AddCode(110, CIDDataType.Input, "Fire");
            AddCode(111, CIDDataType.Input, "Smoke");
            AddCode(112, CIDDataType.Input, "Combustion");
            AddCode(113, CIDDataType.System, "Water Flow");
            AddCode(114, CIDDataType.System, "Heat");
            AddCode(115, CIDDataType.Input, "Fire Pull");
            AddCode(116, CIDDataType.System, "Duct");
            AddCode(117, CIDDataType.System, "Flame");
            AddCode(118, CIDDataType.Input, "Near Alarm");
            AddCode(120, CIDDataType.Input, "Panic Pull");
            AddCode(121, CIDDataType.User, "Duress");
            AddCode(122, CIDDataType.System, "Silent Panic");
            AddCode(123, CIDDataType.System, "Audible Panic");
            AddCode(124, CIDDataType.System, "Duress-Access Garnted");
            AddCode(125, CIDDataType.System, "Duress-Egress Granted");
            // The data type stored with each code is set per code and does not follow the hundreds
            // group. For example, 130 is System, while 133 and 136 in the same group are Input.
            AddCode(130, CIDDataType.System, "Burglary");
            AddCode(131, CIDDataType.System, "Perimeter");
            AddCode(132, CIDDataType.System, "Interior");
            AddCode(133, CIDDataType.Input, "24 Hour (Sometimes)");
            AddCode(134, CIDDataType.System, "Entry/Exit");
            AddCode(135, CIDDataType.System, "Day/Night");
            AddCode(136, CIDDataType.Input, "Outdoor");
            AddCode(137, CIDDataType.System, "Tamper");
            AddCode(138, CIDDataType.Input, "Near Alarm");
            AddCode(139, CIDDataType.System, "Intrusion Verifier");
            AddCode(140, CIDDataType.System, "General Alarm");
            AddCode(141, CIDDataType.System, "Polling Loop Open");
            AddCode(142, CIDDataType.System, "Polling Loop Short");
            AddCode(143, CIDDataType.System, "Expansion Module Failure");
            AddCode(144, CIDDataType.Input, "Sensor Tamper");
            AddCode(145, CIDDataType.Input, "Expansion Module Tamper");
            AddCode(146, CIDDataType.System, "Silent Burglary");
            AddCode(147, CIDDataType.System, "Sensor Supervision Failure");
            AddCode(150, CIDDataType.System, "24 Hour Non-Burglary");
            AddCode(151, CIDDataType.System, "Gas Detected");
            AddCode(152, CIDDataType.System, "Refrigeration");
            AddCode(153, CIDDataType.System, "Loss of Heat");
            AddCode(154, CIDDataType.System, "Water Leakage");
            AddCode(155, CIDDataType.Input, "Foil Break");
            AddCode(156, CIDDataType.System, "Day Trouble");
            AddCode(157, CIDDataType.System, "Low Bottled Gas Level");
            AddCode(158, CIDDataType.Input, "High Temperature");
            AddCode(159, CIDDataType.System, "Low Temperature");
            AddCode(161, CIDDataType.Input, "Loss of Air Flow");
            AddCode(162, CIDDataType.System, "Carbon Monoxide Detected");
            AddCode(163, CIDDataType.System, "Tank Level");
            AddCode(200, CIDDataType.System, "Fire Supervisory");
            AddCode(201, CIDDataType.Input, "Low Water Pressure");
            AddCode(202, CIDDataType.System, "Low CO2");
            AddCode(203, CIDDataType.Input, "Gate Valve Sensor");
            AddCode(204, CIDDataType.System, "Low Water Level");
            AddCode(205, CIDDataType.Input, "Pump Activated");
            AddCode(206, CIDDataType.Input, "Pump Failure");
            AddCode(300, CIDDataType.System, "System Trouble");
            AddCode(301, CIDDataType.Input, "AC Loss");
            AddCode(302, CIDDataType.System, "Low System Battery");
            AddCode(303, CIDDataType.System, "RAM Checksum Bad");
            AddCode(304, CIDDataType.System, "ROM Checksum Bad");
            AddCode(305, CIDDataType.System, "System Reset");
            AddCode(306, CIDDataType.System, "Panel Programming Changed");
            AddCode(307, CIDDataType.Input, "Self-Test Failure");
            AddCode(308, CIDDataType.Input, "Shut Down");
            AddCode(309, CIDDataType.System, "Battery Test Failure");
            AddCode(310, CIDDataType.System, "Ground Fault");
            AddCode(311, CIDDataType.System, "Battery Missing/Dead");
            AddCode(312, CIDDataType.Input, "Power Supply Overcurrent");
            AddCode(313, CIDDataType.User, "Engineer Reset");
            AddCode(320, CIDDataType.System, "Sounder/Relay");
            AddCode(321, CIDDataType.Input, "Bell 1");
            AddCode(322, CIDDataType.Input, "Bell 2");
            AddCode(323, CIDDataType.System, "Alarm Relay");
            AddCode(324, CIDDataType.Input, "Trouble Relay");
            AddCode(325, CIDDataType.Input, "Reversing Relay");
            AddCode(326, CIDDataType.Input, "Notification Appliance Ckt. #3");
            AddCode(327, CIDDataType.Input, "Notification Appliance Ckt. #4");
            AddCode(330, CIDDataType.System, "System Peripheral Trouble");
            AddCode(331, CIDDataType.System, "Polling Loop Open");
            AddCode(332, CIDDataType.System, "Polling Loop Short");
            AddCode(333, CIDDataType.Input, "Expansion Module Failure");
            AddCode(334, CIDDataType.System, "Repeater Failure");
            AddCode(335, CIDDataType.System, "Local Printer paper out");
            AddCode(336, CIDDataType.System, "Local Printer Failure");
            AddCode(337, CIDDataType.System, "Exp. Module DC Loss");
            AddCode(338, CIDDataType.Input, "Exp. Module Low Battery");
            AddCode(339, CIDDataType.System, "Exp. Module Reset");
            AddCode(341, CIDDataType.System, "Exp. Module AC Loss");
            AddCode(342, CIDDataType.Input, "Exp. Module Self-test Failure");
            AddCode(343, CIDDataType.Input, "RF Receiver Jam Detect");
            AddCode(344, CIDDataType.System, "RF Receiver Jam Detect");
            AddCode(350, CIDDataType.System, "Communication Trouble");
            AddCode(351, CIDDataType.Input, "Telco/Fault");
            AddCode(352, CIDDataType.Input, "Long Range Radio Xmitter Fault");
            AddCode(353, CIDDataType.System, "Long Range Radio Trouble");
            AddCode(354, CIDDataType.Input, "Failure to Communicate Event");
            AddCode(355, CIDDataType.System, "Loss of RF Supervision");
            AddCode(356, CIDDataType.Input, "Failure to Communicate-Last Gasp");
            AddCode(357, CIDDataType.System, "Long Range Radio VSWR Problem");
            AddCode(370, CIDDataType.Input, "Protection Loop");
            AddCode(371, CIDDataType.System, "Burg (24Hr) Zone Trouble");
            AddCode(372, CIDDataType.System, "24 Hr Non -Burg Zone Trouble");
            AddCode(373, CIDDataType.Input, "Fire Trouble");
            AddCode(374, CIDDataType.System, "Exit");
            AddCode(375, CIDDataType.System, "Panic Zone Trouble");
            AddCode(376, CIDDataType.System, "Hold-up Zone Trouble");
            AddCode(377, CIDDataType.System, "Switched Loop/ TG Trouble");
            AddCode(378, CIDDataType.System, "EPAS Zone");
            AddCode(380, CIDDataType.System, "Sensor Trouble");
            AddCode(381, CIDDataType.System, "Loss of Supervision-RF");
            AddCode(382, CIDDataType.System, "Loss of Supervision-RPM");
            AddCode(383, CIDDataType.System, "Sensor Tamper");
            AddCode(384, CIDDataType.System, "RF Low Battery");
            AddCode(385, CIDDataType.System, "Smoke Detect Hi Sensitivity");
            AddCode(386, CIDDataType.System, "Smoke Detect Lo Sensitivity");
            AddCode(387, CIDDataType.System, "Intrusion Detect Hi Sensitivity");
            AddCode(388, CIDDataType.System, "Intrusion Detect Low Sensitivity");
            AddCode(389, CIDDataType.System, "Sensor Self-Test Failure");
            AddCode(391, CIDDataType.Input, "Sensor Watch Trouble");
            AddCode(392, CIDDataType.Input, "Drift Compensation Error");
            AddCode(393, CIDDataType.System, "Maintenance Alert");
            // The 400 group is mostly User, which is the one group where nearly every entry
            // carries that data type. Entries such as 461 and 465 below are still marked System.
            AddCode(400, CIDDataType.User, "Open/Close");
            AddCode(401, CIDDataType.User, "Opening by user");
            AddCode(402, CIDDataType.User, "Group Open/Close");
            AddCode(403, CIDDataType.User, "Automatic opening");
            AddCode(404, CIDDataType.User, "Late closing");
            AddCode(405, CIDDataType.User, "Deferred opening");
            AddCode(406, CIDDataType.User, "Cancel");
            AddCode(407, CIDDataType.User, "Remote Arm/Disarm");
            AddCode(408, CIDDataType.User, "Quick Arm/Disarm");
            AddCode(409, CIDDataType.User, "Keyswitch Open/Close");
            AddCode(441, CIDDataType.User, "Armed Stay");
            AddCode(442, CIDDataType.User, "Keyswitch Arm/Disarm");
            AddCode(450, CIDDataType.User, "Exception Open/Close");
            AddCode(451, CIDDataType.User, "Early Opening");
            AddCode(452, CIDDataType.User, "Late Closing");
            AddCode(453, CIDDataType.User, "Failed to Open");
            AddCode(454, CIDDataType.User, "Failed To Close");
            AddCode(455, CIDDataType.User, "Auto-Arm Failed");
            AddCode(456, CIDDataType.User, "Partial Arm");
            AddCode(457, CIDDataType.User, "Exit Error-Alarm");
            AddCode(458, CIDDataType.User, "User on Premises");
            AddCode(459, CIDDataType.User, "Recent Close");
            AddCode(461, CIDDataType.System, "Wrong Code Entry");
            AddCode(462, CIDDataType.User, "Legal Code Entry");
            AddCode(463, CIDDataType.User, "Reclose After Alarm");
            AddCode(464, CIDDataType.User, "Auto-arm Time Extended");
            AddCode(465, CIDDataType.System, "Panic Alarm Reset");
            AddCode(466, CIDDataType.User, "Service On/Off Premises");
            // These entries are added after 466 although their values are lower. Insertion order
            // has no effect on lookups by key, so the list can stay in any order as long as no key
            // repeats.
            AddCode(411, CIDDataType.User, "Callback request made");
            AddCode(412, CIDDataType.User, "Successful download/access");
            AddCode(413, CIDDataType.User, "Unsuccessful access");
            AddCode(414, CIDDataType.User, "System Shutdown Command");
            AddCode(415, CIDDataType.User, "Dialer Shut Down");
            AddCode(416, CIDDataType.System, "Successful Upload");
            AddCode(421, CIDDataType.User, "Access Denied");
            AddCode(422, CIDDataType.User, "Access Report By User");
            AddCode(423, CIDDataType.System, "Forced Access");
            AddCode(424, CIDDataType.User, "Egress Denied");
            AddCode(425, CIDDataType.User, "Egress Granted");
            AddCode(426, CIDDataType.System, "Access Door Propped Open");
            AddCode(427, CIDDataType.Input, "Access Point Status Change");
            AddCode(428, CIDDataType.System, "Door Status OPEN");
            AddCode(429, CIDDataType.User, "Access Program Mode Entry");
            AddCode(430, CIDDataType.User, "Access Point Disabled");
            AddCode(431, CIDDataType.User, "Access Scheduled Disable");
            AddCode(432, CIDDataType.System, "Access Schedule Disabled");
            AddCode(433, CIDDataType.System, "Access Menu");
            AddCode(434, CIDDataType.System, "Access - Double Badge");
            // GetEvent returns the default record for a code that is absent here, such as 500 or
            // 510. GetCategory does not depend on this table, so those codes can still fall into
            // the 500 and 510 buckets below.
            AddCode(501, CIDDataType.System, "Access Reader Open");
            AddCode(520, CIDDataType.Input, "Sounder/Rely Disabled");
            AddCode(521, CIDDataType.System, "Bell 1 disable");
            AddCode(522, CIDDataType.Input, "Bell 2 disable");
            AddCode(523, CIDDataType.Input, "Alarm Relay Disable");
            AddCode(524, CIDDataType.Input, "Trouble Relay disable");
            AddCode(525, CIDDataType.Input, "Reversing Relay Disable");
            AddCode(526, CIDDataType.Input, "Notification Appliance Disable");
            AddCode(527, CIDDataType.System, "Ckt. #4 disable");
            AddCode(531, CIDDataType.System, "Module Added");
            AddCode(532, CIDDataType.System, "Module Removed");
            AddCode(551, CIDDataType.System, "Dialer Disabled");
            AddCode(552, CIDDataType.System, "Radio Xmitter Disabled");
            AddCode(553, CIDDataType.Input, "Remote Upload/Download Disabled");
            AddCode(570, CIDDataType.System, "Zone or Sensor Bypass");
            AddCode(571, CIDDataType.System, "Fire Bypass");
            AddCode(572, CIDDataType.System, "24 hour Zone Bypass");
            AddCode(573, CIDDataType.System, "Burg. Bypass");
            AddCode(574, CIDDataType.User, "Group Bypass");
            AddCode(575, CIDDataType.System, "Swinger Bypass");
            AddCode(576, CIDDataType.System, "Access Zone Shunt");
            AddCode(577, CIDDataType.System, "Access Point Bypass");
            AddCode(601, CIDDataType.System, "Manual Trigger");
            AddCode(602, CIDDataType.System, "Periodic Test");
            AddCode(603, CIDDataType.Input, "Periodic Test-System Trouble Present");
            AddCode(604, CIDDataType.User, "Fire Test-began");
            AddCode(605, CIDDataType.System, "Fire Test -ended");
            AddCode(606, CIDDataType.System, "User Code not required");
            AddCode(607, CIDDataType.User, "Burg Test-began");
            AddCode(608, CIDDataType.System, "Burg Test -ended");
            AddCode(609, CIDDataType.System, "Video Xmitter Active");
            AddCode(611, CIDDataType.System, "Point Tested OK");
            AddCode(612, CIDDataType.Input, "Point Not Tested");
            AddCode(613, CIDDataType.System, "Intrusion Zone Walk Tested");
            AddCode(614, CIDDataType.System, "Fire Zone Walk Tested");
            AddCode(615, CIDDataType.System, "Panic Zone Walk Tested");
            AddCode(616, CIDDataType.Input, "Service Request");
            AddCode(621, CIDDataType.Input, "Event log Reset");
            AddCode(622, CIDDataType.System, "Event Log 50% Full Marker");
            AddCode(623, CIDDataType.System, "Event Log 90% Full Marker");
            AddCode(624, CIDDataType.System, "Event Log Overflow");
            AddCode(625, CIDDataType.User, "Time and Date Reset");
            AddCode(626, CIDDataType.System, "Time and Date Changed");
            AddCode(627, CIDDataType.System, "Program Mode Entry");
            AddCode(628, CIDDataType.System, "Program Mode Exit");
            AddCode(629, CIDDataType.System, "32 Hour Event Log Marker");
            AddCode(630, CIDDataType.System, "Schedule Change");
            AddCode(631, CIDDataType.System, "Exception Schedule Change");
            AddCode(632, CIDDataType.System, "Access Schedule Change");
            AddCode(641, CIDDataType.System, "Senior Watch Trouble");
            AddCode(642, CIDDataType.User, "Latchkey Supervision");
            AddCode(654, CIDDataType.Input, "System Inactivity");



            // Each entry covers the ten codes from its key up to key plus 9. For example, 110
            // covers 110 through 119, so Fire, Smoke and Flame all share this category.
            AddTransitionClass(100, CIDTransitionClass.AlarmRestore, "Emergency");
            AddTransitionClass(110, CIDTransitionClass.AlarmRestore, "Fire");
            AddTransitionClass(120, CIDTransitionClass.AlarmRestore, "Panic Pull");
            AddTransitionClass(130, CIDTransitionClass.AlarmRestore, "Burglary");
            AddTransitionClass(140, CIDTransitionClass.AlarmRestore, "General Alarm");
            AddTransitionClass(150, CIDTransitionClass.AlarmRestore, "24 Hour Non-Burglary");  
            // Separate keys are needed for neighbouring tens. Code 161 divides to bucket 160, not
            // 150, so without this entry it would fall to the default category even though its
            // description matches 150.
            AddTransitionClass(160, CIDTransitionClass.AlarmRestore, "24 Hour Non-Burglary");  
            AddTransitionClass(200, CIDTransitionClass.AlarmRestore, "Fire Supervisory");  
            AddTransitionClass(210, CIDTransitionClass.AlarmRestore, "Fire Supervisory");  
            AddTransitionClass(300, CIDTransitionClass.AlarmRestore, "AC Loss");  
            AddTransitionClass(310, CIDTransitionClass.AlarmRestore, "AC Loss");  
            AddTransitionClass(330, CIDTransitionClass.AlarmRestore, "Polling Loop Problem");
            AddTransitionClass(340, CIDTransitionClass.AlarmRestore, "Polling Loop Problem");  
            // Entries are added out of numeric order here (320 after 340). This is harmless
            // because lookups are by key only.
            AddTransitionClass(320, CIDTransitionClass.AlarmRestore, "Sounder/Rely");
            AddTransitionClass(350, CIDTransitionClass.AlarmRestore, "Failure To Communicate");  
            AddTransitionClass(360, CIDTransitionClass.AlarmRestore, "Failure To Communicate");
            AddTransitionClass(370, CIDTransitionClass.AlarmRestore, "Zone Trouble");  
            AddTransitionClass(380, CIDTransitionClass.AlarmRestore, "Sensor Hardware Problem");  
            // Only the 400, 440 and 450 buckets carry OpenClose. For example, 441 Armed Stay
            // rounds to 440 and gets OPEN/CLOSE labels, while 421 Access Denied rounds to 420 and
            // gets ALARM/RESTORE labels.
            AddTransitionClass(400, CIDTransitionClass.OpenClose, "Open/Close");
            AddTransitionClass(440, CIDTransitionClass.OpenClose, "Open/Close");  
            AddTransitionClass(450, CIDTransitionClass.OpenClose, "Open/Close");
            // Any tens bucket absent from this list, such as 390 or 470 or anything from 660
            // upward, makes GetCategory return the default category.
            AddTransitionClass(410, CIDTransitionClass.AlarmRestore, "Category 410");
            AddTransitionClass(420, CIDTransitionClass.AlarmRestore, "Category 420");
            AddTransitionClass(430, CIDTransitionClass.AlarmRestore, "Category 420");
            AddTransitionClass(460, CIDTransitionClass.AlarmRestore, "Wrong Code");
            AddTransitionClass(500, CIDTransitionClass.AlarmRestore, "Access Reader");
            AddTransitionClass(510, CIDTransitionClass.AlarmRestore, "Access Reader");
            AddTransitionClass(530, CIDTransitionClass.AlarmRestore, "Category 530");
            AddTransitionClass(540, CIDTransitionClass.AlarmRestore, "Category 530");
            AddTransitionClass(520, CIDTransitionClass.AlarmRestore, "Siren Disabled");  
            AddTransitionClass(550, CIDTransitionClass.AlarmRestore, "Dialer Not Sending");  
            AddTransitionClass(560, CIDTransitionClass.AlarmRestore, "Dialer Not Sending");  
            AddTransitionClass(570, CIDTransitionClass.AlarmRestore, "Point Bypass");  
            AddTransitionClass(600, CIDTransitionClass.AlarmRestore, "Unusual Activity");  
            AddTransitionClass(610, CIDTransitionClass.AlarmRestore, "Unusual Activity");
            AddTransitionClass(620, CIDTransitionClass.AlarmRestore, "Event Logging Problems");
            AddTransitionClass(630, CIDTransitionClass.AlarmRestore, "Schedule Change");
            AddTransitionClass(640, CIDTransitionClass.AlarmRestore, "Custom 64X");  
            // Buckets are listed here without matching entries in the code table. For example, a
            // 655 message gets this category from GetCategory but the default record from
            // GetEvent.
            AddTransitionClass(650, CIDTransitionClass.AlarmRestore, "Custom 65X");  

        }

        /// <summary>
        /// Performs one exact-key lookup with no rounding. For example, 343 finds the RF Receiver
        /// Jam Detect record, but 160 is not listed and returns the shared default record.
        /// </summary>
        public static CIDEventCode GetEvent(ushort eventCode)
        {
            CIDEventCode codeResult;
            // TryGetValue is used so that an unknown code never throws. The out variable is
            // overwritten with the default only when the key is missing.
            if (!_eventCodesAndDescriptions.TryGetValue(eventCode, out codeResult))
            {
                codeResult = _defaultEventCode;
            }

            return codeResult;
        }

        /// <summary>
        /// Finds a category from the bucket the code falls in, independently of whether GetEvent
        /// knows the exact code.
        /// </summary>
        public static CIDEventCategory GetCategory(ushort eventCode)
        {
            CIDEventCategory lookupResult;
            // Integer division drops the last digit before multiplying back. For example, 157
            // becomes 15 and then 150, the 24 Hour Non-Burglary bucket. The arithmetic is done in
            // int, and the result is never larger than the input, so casting back to ushort cannot
            // overflow; 65535 becomes 65530, which is not a key and returns the default.
            if (!_eventCategoryLookup.TryGetValue((ushort)((eventCode / 10) * 10), out lookupResult))
            {
                // The default category is shared by all misses, so callers receive the same
                // instance each time.
                lookupResult = _defaultEventCategory;
            }
            return lookupResult;
        }

        /// <summary>
        /// Builds the label from two inputs: the transition class, usually taken from GetCategory,
        /// and the qualifier parsed from a ContactIDMessage. Only the three listed qualifier values
        /// produce a label. Any other qualifier, or any other transition class, falls through to
        /// UNKNOWN.
        /// </summary>
        public static string GetTransitionDescription(CIDTransitionClass transitionType, Messages.ContactIDMessage.EventQualCode qualCode)
        {
            // For AlarmRestore, a new event reads as ALARM and a restore as RESTORE. For example,
            // qualifier NewEventOrOpening with category 110 gives ALARM.
            if (transitionType == CIDTransitionClass.AlarmRestore)
            {
                // A qualifier not matched by this switch leaves the block without returning. The
                // OpenClose test below then fails, so execution reaches the final UNKNOWN.
                switch (qualCode)
                {                                        
                    case Messages.ContactIDMessage.EventQualCode.NewEventOrOpening:
                        return "ALARM";
                    case Messages.ContactIDMessage.EventQualCode.NewRestoreOrClose:
                        return "RESTORE";
                    case Messages.ContactIDMessage.EventQualCode.PreviousCondition:
                        return "PREVIOUS";
                }
            }
            
            // The same three qualifiers are mapped here to OPEN and CLOSE instead.
            // PreviousCondition reads PREVIOUS for both classes.
            if (transitionType == CIDTransitionClass.OpenClose)
            {
                switch (qualCode)
                {
                    case Messages.ContactIDMessage.EventQualCode.NewEventOrOpening:
                        return "OPEN";
                    case Messages.ContactIDMessage.EventQualCode.NewRestoreOrClose:
                        return "CLOSE";
                    case Messages.ContactIDMessage.EventQualCode.PreviousCondition:
                        return "PREVIOUS";
                }
            }

            // Reached for any transition class other than AlarmRestore or OpenClose, and for any
            // unmatched qualifier under those two classes.
            return "UNKNOWN";
        }

        /// <summary>
        /// Used only during static construction. It wraps the code, data type and description in
        /// one record keyed by the same code.
        /// </summary>
        private static void AddCode(ushort code, CIDDataType dataType, string description)
        {
            // Add rather than the indexer setter, so a repeated code throws during initialisation
            // instead of silently overwriting the earlier description.
            _eventCodesAndDescriptions.Add(code, new CIDEventCode(code, dataType, description));
        }

        /// <summary>
        /// The key must be a multiple of ten, because GetCategory only ever looks up rounded
        /// values. A key such as 155 would be stored but could never be found.
        /// </summary>
        private static void AddTransitionClass(ushort eventCodeRangeStart, CIDTransitionClass transitionClass, string description)
        {
            // Like AddCode, uses Add, so registering the same bucket start twice throws during
            // static construction.
            _eventCategoryLookup.Add(eventCodeRangeStart,new CIDEventCategory(eventCodeRangeStart,transitionClass, description));
        }
    }
}
