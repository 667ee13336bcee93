using System;
using System.Collections.Generic;

namespace Singletons
{
    public static class MessageTable
    {
        /// <summary>
        /// Exact module type number mapped to its kind and display name. It is written only in the
        /// static constructor and read afterwards without locking.
        /// </summary>
        private static Dictionary<UInt16, AddressEntry> mRanges;
        /// <summary>
        /// Keyed by the lower bound of each group of ten module numbers, for example 340 covering
        /// 340 to 349.
        /// </summary>
        private static Dictionary<UInt16, Record> mFaultRanges;
        private static AddressEntry NoRanges;
        private static Record NoFaultRanges;

        /// <summary>
        /// Fills both tables once, before first use of the class. AddRanges and AddFaultRanges use
        /// Dictionary.Add, so a repeated module number throws ArgumentException here. That surfaces
        /// as a TypeInitializationException on every later access to MessageTable, so each key
        /// below must stay unique within its own table.
        /// </summary>
        static MessageTable()
        {
            mRanges = new Dictionary<UInt16, AddressEntry>();
            mFaultRanges = new Dictionary<UInt16, Record>();
            // The fallback entries are built before any table rows. NoRanges and NoFaultRanges
            // both carry module number 0, and no row uses 0, so 0 in a returned entry marks a
            // miss.
            NoRanges = new AddressEntry(0, StatusKind.Current, ResourceStrings.FromMilliseconds(269478));
            NoFaultRanges = new Record(0, ChannelKind.Primary, ResourceStrings.FromMilliseconds(269515));
            AddRanges(100, StatusKind.Current, ResourceStrings.FromMilliseconds(269548));
            AddRanges(101, StatusKind.Current, ResourceStrings.FromMilliseconds(269563));
            AddRanges(102, StatusKind.Current, ResourceStrings.FromMilliseconds(269600));
            AddRanges(110, StatusKind.Current, ResourceStrings.FromMilliseconds(269635));
            AddRanges(111, StatusKind.Current, ResourceStrings.FromMilliseconds(269644));
            AddRanges(112, StatusKind.Current, ResourceStrings.FromMilliseconds(269655));
            AddRanges(113, StatusKind.Current, ResourceStrings.FromMilliseconds(269676));
            AddRanges(114, StatusKind.Current, ResourceStrings.FromMilliseconds(269697));
            AddRanges(115, StatusKind.Current, ResourceStrings.FromMilliseconds(269706));
            AddRanges(116, StatusKind.Current, ResourceStrings.FromMilliseconds(269731));
            AddRanges(117, StatusKind.Current, ResourceStrings.FromMilliseconds(269740));
            AddRanges(118, StatusKind.Current, ResourceStrings.FromMilliseconds(269751));
            AddRanges(120, StatusKind.Current, ResourceStrings.FromMilliseconds(269772));
            AddRanges(121, StatusKind.Unsupported, ResourceStrings.FromMilliseconds(269783));
            AddRanges(122, StatusKind.Current, ResourceStrings.FromMilliseconds(269796));
            AddRanges(123, StatusKind.Current, ResourceStrings.FromMilliseconds(269809));
            AddRanges(124, StatusKind.Current, ResourceStrings.FromMilliseconds(269824));
            AddRanges(125, StatusKind.Current, ResourceStrings.FromMilliseconds(269871));
            AddRanges(130, StatusKind.Current, ResourceStrings.FromMilliseconds(269918));
            AddRanges(131, StatusKind.Current, ResourceStrings.FromMilliseconds(269935));
            AddRanges(132, StatusKind.Current, ResourceStrings.FromMilliseconds(269954));
            AddRanges(133, StatusKind.Current, ResourceStrings.FromMilliseconds(269971));
            AddRanges(134, StatusKind.Current, ResourceStrings.FromMilliseconds(270000));
            AddRanges(135, StatusKind.Current, ResourceStrings.FromMilliseconds(270021));
            AddRanges(136, StatusKind.Current, ResourceStrings.FromMilliseconds(270040));
            AddRanges(137, StatusKind.Current, ResourceStrings.FromMilliseconds(270055));
            AddRanges(138, StatusKind.Current, ResourceStrings.FromMilliseconds(270068));
            AddRanges(139, StatusKind.Current, ResourceStrings.FromMilliseconds(270089));
            AddRanges(140, StatusKind.Current, ResourceStrings.FromMilliseconds(270126));
            AddRanges(141, StatusKind.Current, ResourceStrings.FromMilliseconds(270153));
            AddRanges(142, StatusKind.Current, ResourceStrings.FromMilliseconds(270188));
            AddRanges(143, StatusKind.Current, ResourceStrings.FromMilliseconds(270225));
            AddRanges(144, StatusKind.Current, ResourceStrings.FromMilliseconds(270274));
            AddRanges(145, StatusKind.Current, ResourceStrings.FromMilliseconds(270301));
            AddRanges(146, StatusKind.Current, ResourceStrings.FromMilliseconds(270348));
            AddRanges(147, StatusKind.Current, ResourceStrings.FromMilliseconds(270379));
            AddRanges(150, StatusKind.Current, ResourceStrings.FromMilliseconds(270432));
            AddRanges(151, StatusKind.Current, ResourceStrings.FromMilliseconds(270473));
            AddRanges(152, StatusKind.Current, ResourceStrings.FromMilliseconds(270498));
            AddRanges(153, StatusKind.Current, ResourceStrings.FromMilliseconds(270525));
            AddRanges(154, StatusKind.Current, ResourceStrings.FromMilliseconds(270550));
            AddRanges(155, StatusKind.Current, ResourceStrings.FromMilliseconds(270577));
            AddRanges(156, StatusKind.Current, ResourceStrings.FromMilliseconds(270598));
            AddRanges(157, StatusKind.Current, ResourceStrings.FromMilliseconds(270621));
            AddRanges(158, StatusKind.Current, ResourceStrings.FromMilliseconds(270664));
            AddRanges(159, StatusKind.Current, ResourceStrings.FromMilliseconds(270683));
            AddRanges(161, StatusKind.Current, ResourceStrings.FromMilliseconds(270700));
            AddRanges(162, StatusKind.Current, ResourceStrings.FromMilliseconds(270733));
            AddRanges(163, StatusKind.Current, ResourceStrings.FromMilliseconds(270782));
            AddRanges(200, StatusKind.Current, ResourceStrings.FromMilliseconds(270803));
            AddRanges(201, StatusKind.Current, ResourceStrings.FromMilliseconds(270836));
            AddRanges(202, StatusKind.Current, ResourceStrings.FromMilliseconds(270873));
            AddRanges(203, StatusKind.Current, ResourceStrings.FromMilliseconds(270888));
            AddRanges(204, StatusKind.Current, ResourceStrings.FromMilliseconds(270923));
            AddRanges(205, StatusKind.Current, ResourceStrings.FromMilliseconds(270954));
            AddRanges(206, StatusKind.Current, ResourceStrings.FromMilliseconds(270983));
            AddRanges(300, StatusKind.Current, ResourceStrings.FromMilliseconds(271008));
            AddRanges(301, StatusKind.Current, ResourceStrings.FromMilliseconds(271037));
            AddRanges(302, StatusKind.Current, ResourceStrings.FromMilliseconds(271052));
            AddRanges(303, StatusKind.Current, ResourceStrings.FromMilliseconds(271089));
            AddRanges(304, StatusKind.Current, ResourceStrings.FromMilliseconds(271122));
            AddRanges(305, StatusKind.Current, ResourceStrings.FromMilliseconds(271155));
            AddRanges(306, StatusKind.Current, ResourceStrings.FromMilliseconds(271180));
            AddRanges(307, StatusKind.Current, ResourceStrings.FromMilliseconds(271231));
            AddRanges(308, StatusKind.Current, ResourceStrings.FromMilliseconds(271268));
            AddRanges(309, StatusKind.Current, ResourceStrings.FromMilliseconds(271299));
            AddRanges(310, StatusKind.Current, ResourceStrings.FromMilliseconds(271340));
            AddRanges(311, StatusKind.Current, ResourceStrings.FromMilliseconds(271365));
            AddRanges(312, StatusKind.Current, ResourceStrings.FromMilliseconds(271406));
            AddRanges(313, StatusKind.Unsupported, ResourceStrings.FromMilliseconds(271455));
            AddRanges(320, StatusKind.Current, ResourceStrings.FromMilliseconds(271484));
            AddRanges(321, StatusKind.Current, ResourceStrings.FromMilliseconds(271511));
            AddRanges(322, StatusKind.Current, ResourceStrings.FromMilliseconds(271524));
            AddRanges(323, StatusKind.Current, ResourceStrings.FromMilliseconds(271537));
            AddRanges(324, StatusKind.Current, ResourceStrings.FromMilliseconds(271560));
            AddRanges(325, StatusKind.Current, ResourceStrings.FromMilliseconds(271587));
            AddRanges(326, StatusKind.Current, ResourceStrings.FromMilliseconds(271618));
            AddRanges(327, StatusKind.Current, ResourceStrings.FromMilliseconds(271681));
            AddRanges(330, StatusKind.Current, ResourceStrings.FromMilliseconds(271742));
            // Modules 331 to 333 reuse the names of 141 to 143, and 383 reuses that of 144. Their
            // display names stay tied to those earlier rows.
            AddRanges(331, StatusKind.Current, ResourceStrings.FromMilliseconds(270153));
            AddRanges(332, StatusKind.Current, ResourceStrings.FromMilliseconds(270188));
            AddRanges(333, StatusKind.Current, ResourceStrings.FromMilliseconds(270225));
            AddRanges(334, StatusKind.Current, ResourceStrings.FromMilliseconds(271793));
            AddRanges(335, StatusKind.Current, ResourceStrings.FromMilliseconds(271826));
            AddRanges(336, StatusKind.Current, ResourceStrings.FromMilliseconds(271879));
            AddRanges(337, StatusKind.Current, ResourceStrings.FromMilliseconds(271922));
            AddRanges(338, StatusKind.Current, ResourceStrings.FromMilliseconds(271961));
            AddRanges(339, StatusKind.Current, ResourceStrings.FromMilliseconds(272004));
            AddRanges(341, StatusKind.Current, ResourceStrings.FromMilliseconds(272039));
            AddRanges(342, StatusKind.Current, ResourceStrings.FromMilliseconds(272076));
            AddRanges(343, StatusKind.Current, ResourceStrings.FromMilliseconds(272115));
            AddRanges(344, StatusKind.Current, ResourceStrings.FromMilliseconds(272168));
            AddRanges(350, StatusKind.Current, ResourceStrings.FromMilliseconds(272213));
            AddRanges(351, StatusKind.Current, ResourceStrings.FromMilliseconds(272256));
            AddRanges(352, StatusKind.Current, ResourceStrings.FromMilliseconds(272283));
            AddRanges(353, StatusKind.Current, ResourceStrings.FromMilliseconds(272310));
            AddRanges(354, StatusKind.Current, ResourceStrings.FromMilliseconds(272371));
            AddRanges(355, StatusKind.Current, ResourceStrings.FromMilliseconds(272428));
            AddRanges(356, StatusKind.Current, ResourceStrings.FromMilliseconds(272479));
            AddRanges(357, StatusKind.Current, ResourceStrings.FromMilliseconds(272526));
            AddRanges(370, StatusKind.Current, ResourceStrings.FromMilliseconds(272585));
            AddRanges(371, StatusKind.Current, ResourceStrings.FromMilliseconds(272616));
            AddRanges(372, StatusKind.Current, ResourceStrings.FromMilliseconds(272657));
            AddRanges(373, StatusKind.Current, ResourceStrings.FromMilliseconds(272700));
            AddRanges(374, StatusKind.Current, ResourceStrings.FromMilliseconds(272725));
            AddRanges(375, StatusKind.Current, ResourceStrings.FromMilliseconds(272772));
            AddRanges(376, StatusKind.Current, ResourceStrings.FromMilliseconds(272809));
            AddRanges(377, StatusKind.Current, ResourceStrings.FromMilliseconds(272850));
            AddRanges(378, StatusKind.Current, ResourceStrings.FromMilliseconds(272881));
            AddRanges(380, StatusKind.Current, ResourceStrings.FromMilliseconds(272918));
            AddRanges(381, StatusKind.Current, ResourceStrings.FromMilliseconds(272947));
            AddRanges(382, StatusKind.Current, ResourceStrings.FromMilliseconds(272996));
            AddRanges(383, StatusKind.Current, ResourceStrings.FromMilliseconds(270274));
            AddRanges(384, StatusKind.Current, ResourceStrings.FromMilliseconds(273047));
            AddRanges(385, StatusKind.Current, ResourceStrings.FromMilliseconds(273076));
            AddRanges(386, StatusKind.Current, ResourceStrings.FromMilliseconds(273135));
            AddRanges(387, StatusKind.Current, ResourceStrings.FromMilliseconds(273196));
            AddRanges(388, StatusKind.Current, ResourceStrings.FromMilliseconds(273263));
            AddRanges(389, StatusKind.Current, ResourceStrings.FromMilliseconds(273332));
            AddRanges(391, StatusKind.Current, ResourceStrings.FromMilliseconds(273381));
            AddRanges(392, StatusKind.Current, ResourceStrings.FromMilliseconds(273422));
            AddRanges(393, StatusKind.Current, ResourceStrings.FromMilliseconds(273471));
            AddRanges(400, StatusKind.Unsupported, ResourceStrings.FromMilliseconds(273506));
            AddRanges(401, StatusKind.Unsupported, ResourceStrings.FromMilliseconds(273527));
            AddRanges(402, StatusKind.Unsupported, ResourceStrings.FromMilliseconds(273540));
            AddRanges(403, StatusKind.Unsupported, ResourceStrings.FromMilliseconds(273559));
            AddRanges(404, StatusKind.Unsupported, ResourceStrings.FromMilliseconds(273586));
            AddRanges(405, StatusKind.Unsupported, ResourceStrings.FromMilliseconds(273609));
            AddRanges(406, StatusKind.Unsupported, ResourceStrings.FromMilliseconds(273634));
            AddRanges(407, StatusKind.Unsupported, ResourceStrings.FromMilliseconds(273647));
            AddRanges(408, StatusKind.Unsupported, ResourceStrings.FromMilliseconds(273682));
            AddRanges(409, StatusKind.Unsupported, ResourceStrings.FromMilliseconds(273701));
            AddRanges(441, StatusKind.Unsupported, ResourceStrings.FromMilliseconds(273728));
            AddRanges(442, StatusKind.Unsupported, ResourceStrings.FromMilliseconds(273749));
            AddRanges(450, StatusKind.Unsupported, ResourceStrings.FromMilliseconds(273790));
            AddRanges(451, StatusKind.Unsupported, ResourceStrings.FromMilliseconds(273817));
            AddRanges(452, StatusKind.Unsupported, ResourceStrings.FromMilliseconds(273836));
            AddRanges(453, StatusKind.Unsupported, ResourceStrings.FromMilliseconds(273853));
            AddRanges(454, StatusKind.Unsupported, ResourceStrings.FromMilliseconds(273882));
            AddRanges(455, StatusKind.Unsupported, ResourceStrings.FromMilliseconds(273913));
            AddRanges(456, StatusKind.Unsupported, ResourceStrings.FromMilliseconds(273944));
            AddRanges(457, StatusKind.Unsupported, ResourceStrings.FromMilliseconds(273967));
            AddRanges(458, StatusKind.Unsupported, ResourceStrings.FromMilliseconds(274002));
            AddRanges(459, StatusKind.Unsupported, ResourceStrings.FromMilliseconds(274035));
            AddRanges(461, StatusKind.Current, ResourceStrings.FromMilliseconds(274060));
            AddRanges(462, StatusKind.Unsupported, ResourceStrings.FromMilliseconds(274093));
            AddRanges(463, StatusKind.Unsupported, ResourceStrings.FromMilliseconds(274126));
            AddRanges(464, StatusKind.Unsupported, ResourceStrings.FromMilliseconds(274163));
            AddRanges(465, StatusKind.Current, ResourceStrings.FromMilliseconds(274208));
            AddRanges(466, StatusKind.Unsupported, ResourceStrings.FromMilliseconds(274243));
            // The 411 to 434 rows are added after the 441 to 466 rows; order does not matter for
            // the dictionary, only uniqueness does.
            AddRanges(411, StatusKind.Unsupported, ResourceStrings.FromMilliseconds(274290));
            AddRanges(412, StatusKind.Unsupported, ResourceStrings.FromMilliseconds(274333));
            AddRanges(413, StatusKind.Unsupported, ResourceStrings.FromMilliseconds(274386));
            AddRanges(414, StatusKind.Unsupported, ResourceStrings.FromMilliseconds(274425));
            AddRanges(415, StatusKind.Unsupported, ResourceStrings.FromMilliseconds(274490));
            AddRanges(416, StatusKind.Current, ResourceStrings.FromMilliseconds(274555));
            AddRanges(421, StatusKind.Unsupported, ResourceStrings.FromMilliseconds(274590));
            AddRanges(422, StatusKind.Unsupported, ResourceStrings.FromMilliseconds(274617));
            AddRanges(423, StatusKind.Current, ResourceStrings.FromMilliseconds(274650));
            AddRanges(424, StatusKind.Unsupported, ResourceStrings.FromMilliseconds(274677));
            AddRanges(425, StatusKind.Unsupported, ResourceStrings.FromMilliseconds(274704));
            AddRanges(426, StatusKind.Current, ResourceStrings.FromMilliseconds(274733));
            AddRanges(427, StatusKind.Current, ResourceStrings.FromMilliseconds(274782));
            AddRanges(428, StatusKind.Current, ResourceStrings.FromMilliseconds(274863));
            AddRanges(429, StatusKind.Unsupported, ResourceStrings.FromMilliseconds(274936));
            AddRanges(430, StatusKind.Unsupported, ResourceStrings.FromMilliseconds(274987));
            AddRanges(431, StatusKind.Unsupported, ResourceStrings.FromMilliseconds(275036));
            AddRanges(432, StatusKind.Current, ResourceStrings.FromMilliseconds(275089));
            AddRanges(433, StatusKind.Current, ResourceStrings.FromMilliseconds(275140));
            AddRanges(434, StatusKind.Current, ResourceStrings.FromMilliseconds(275173));
            AddRanges(501, StatusKind.Current, ResourceStrings.FromMilliseconds(275206));
            AddRanges(520, StatusKind.Current, ResourceStrings.FromMilliseconds(275249));
            AddRanges(521, StatusKind.Current, ResourceStrings.FromMilliseconds(275292));
            AddRanges(522, StatusKind.Current, ResourceStrings.FromMilliseconds(275321));
            AddRanges(523, StatusKind.Current, ResourceStrings.FromMilliseconds(275350));
            AddRanges(524, StatusKind.Current, ResourceStrings.FromMilliseconds(275389));
            AddRanges(525, StatusKind.Current, ResourceStrings.FromMilliseconds(275432));
            AddRanges(526, StatusKind.Current, ResourceStrings.FromMilliseconds(275479));
            AddRanges(527, StatusKind.Current, ResourceStrings.FromMilliseconds(275558));
            AddRanges(531, StatusKind.Current, ResourceStrings.FromMilliseconds(275637));
            AddRanges(532, StatusKind.Current, ResourceStrings.FromMilliseconds(275662));
            AddRanges(551, StatusKind.Current, ResourceStrings.FromMilliseconds(275691));
            AddRanges(552, StatusKind.Current, ResourceStrings.FromMilliseconds(275722));
            AddRanges(553, StatusKind.Current, ResourceStrings.FromMilliseconds(275775));
            AddRanges(570, StatusKind.Current, ResourceStrings.FromMilliseconds(275838));
            AddRanges(571, StatusKind.Current, ResourceStrings.FromMilliseconds(275875));
            AddRanges(572, StatusKind.Current, ResourceStrings.FromMilliseconds(275898));
            AddRanges(573, StatusKind.Current, ResourceStrings.FromMilliseconds(275937));
            AddRanges(574, StatusKind.Unsupported, ResourceStrings.FromMilliseconds(275962));
            AddRanges(575, StatusKind.Current, ResourceStrings.FromMilliseconds(275987));
            AddRanges(576, StatusKind.Current, ResourceStrings.FromMilliseconds(276016));
            AddRanges(577, StatusKind.Current, ResourceStrings.FromMilliseconds(276051));
            AddRanges(601, StatusKind.Current, ResourceStrings.FromMilliseconds(276090));
            AddRanges(602, StatusKind.Current, ResourceStrings.FromMilliseconds(276143));
            AddRanges(603, StatusKind.Current, ResourceStrings.FromMilliseconds(276184));
            AddRanges(604, StatusKind.Unsupported, ResourceStrings.FromMilliseconds(276233));
            AddRanges(605, StatusKind.Current, ResourceStrings.FromMilliseconds(276252));
            AddRanges(606, StatusKind.Current, ResourceStrings.FromMilliseconds(276299));
            AddRanges(607, StatusKind.Unsupported, ResourceStrings.FromMilliseconds(276340));
            AddRanges(608, StatusKind.Current, ResourceStrings.FromMilliseconds(276369));
            AddRanges(609, StatusKind.Current, ResourceStrings.FromMilliseconds(276446));
            AddRanges(611, StatusKind.Current, ResourceStrings.FromMilliseconds(276487));
            AddRanges(612, StatusKind.Current, ResourceStrings.FromMilliseconds(276518));
            AddRanges(613, StatusKind.Current, ResourceStrings.FromMilliseconds(276551));
            AddRanges(614, StatusKind.Current, ResourceStrings.FromMilliseconds(276604));
            AddRanges(615, StatusKind.Current, ResourceStrings.FromMilliseconds(276647));
            AddRanges(616, StatusKind.Current, ResourceStrings.FromMilliseconds(276692));
            AddRanges(621, StatusKind.Current, ResourceStrings.FromMilliseconds(276723));
            AddRanges(622, StatusKind.Current, ResourceStrings.FromMilliseconds(276754));
            AddRanges(623, StatusKind.Current, ResourceStrings.FromMilliseconds(276791));
            AddRanges(624, StatusKind.Current, ResourceStrings.FromMilliseconds(276828));
            AddRanges(625, StatusKind.Unsupported, ResourceStrings.FromMilliseconds(276865));
            AddRanges(626, StatusKind.Current, ResourceStrings.FromMilliseconds(276896));
            AddRanges(627, StatusKind.Current, ResourceStrings.FromMilliseconds(276937));
            AddRanges(628, StatusKind.Current, ResourceStrings.FromMilliseconds(276974));
            AddRanges(629, StatusKind.Current, ResourceStrings.FromMilliseconds(277009));
            AddRanges(630, StatusKind.Current, ResourceStrings.FromMilliseconds(277058));
            AddRanges(631, StatusKind.Current, ResourceStrings.FromMilliseconds(277089));
            AddRanges(632, StatusKind.Current, ResourceStrings.FromMilliseconds(277140));
            AddRanges(641, StatusKind.Current, ResourceStrings.FromMilliseconds(277185));
            AddRanges(642, StatusKind.Unsupported, ResourceStrings.FromMilliseconds(277226));
            AddRanges(654, StatusKind.Current, ResourceStrings.FromMilliseconds(277269));
            // Fault rows are keyed by the lower bound of a group of ten, because GetAdvisory
            // rounds down before looking up. A key here that is not a multiple of ten can never be
            // found. Several rows reuse a name from the module table above, so changing one of
            // those names affects both tables.
            AddFaultRanges(100, ChannelKind.Primary, ResourceStrings.FromMilliseconds(269548));
            AddFaultRanges(110, ChannelKind.Primary, ResourceStrings.FromMilliseconds(269635));
            AddFaultRanges(120, ChannelKind.Primary, ResourceStrings.FromMilliseconds(269772));
            AddFaultRanges(130, ChannelKind.Primary, ResourceStrings.FromMilliseconds(277304));
            AddFaultRanges(140, ChannelKind.Primary, ResourceStrings.FromMilliseconds(277319));
            AddFaultRanges(150, ChannelKind.Primary, ResourceStrings.FromMilliseconds(270432));
            // Group 160 reuses the name of group 150, and 210 reuses that of 200, so modules 161
            // to 163 report faults under the same name as 150 to 159.
            AddFaultRanges(160, ChannelKind.Primary, ResourceStrings.FromMilliseconds(270432));
            AddFaultRanges(200, ChannelKind.Primary, ResourceStrings.FromMilliseconds(270803));
            AddFaultRanges(210, ChannelKind.Primary, ResourceStrings.FromMilliseconds(270803));
            AddFaultRanges(300, ChannelKind.Primary, ResourceStrings.FromMilliseconds(277334));
            AddFaultRanges(310, ChannelKind.Primary, ResourceStrings.FromMilliseconds(277334));
            AddFaultRanges(330, ChannelKind.Primary, ResourceStrings.FromMilliseconds(277365));
            AddFaultRanges(340, ChannelKind.Primary, ResourceStrings.FromMilliseconds(277365));
            // Rows are not in numeric order; 320 comes after 330 and 340. Dictionary lookup does
            // not depend on insertion order, so the order here has no effect on results.
            AddFaultRanges(320, ChannelKind.Primary, ResourceStrings.FromMilliseconds(277416));
            AddFaultRanges(350, ChannelKind.Primary, ResourceStrings.FromMilliseconds(277465));
            AddFaultRanges(360, ChannelKind.Primary, ResourceStrings.FromMilliseconds(277465));
            AddFaultRanges(370, ChannelKind.Primary, ResourceStrings.FromMilliseconds(277510));
            AddFaultRanges(380, ChannelKind.Primary, ResourceStrings.FromMilliseconds(277541));
            // Only the 400, 440 and 450 groups use the Secondary channel, and all three share one
            // name. The 410, 420 and 430 groups in the same hundred stay Primary, so a module such
            // as 415 is reported on the Primary channel.
            AddFaultRanges(400, ChannelKind.Secondary, ResourceStrings.FromMilliseconds(273506));
            AddFaultRanges(440, ChannelKind.Secondary, ResourceStrings.FromMilliseconds(273506));
            AddFaultRanges(450, ChannelKind.Secondary, ResourceStrings.FromMilliseconds(273506));
            AddFaultRanges(410, ChannelKind.Primary, ResourceStrings.FromMilliseconds(277570));
            AddFaultRanges(420, ChannelKind.Primary, ResourceStrings.FromMilliseconds(277597));
            AddFaultRanges(430, ChannelKind.Primary, ResourceStrings.FromMilliseconds(277597));
            AddFaultRanges(500, ChannelKind.Primary, ResourceStrings.FromMilliseconds(277626));
            AddFaultRanges(510, ChannelKind.Primary, ResourceStrings.FromMilliseconds(277626));
            AddFaultRanges(530, ChannelKind.Primary, ResourceStrings.FromMilliseconds(277657));
            AddFaultRanges(540, ChannelKind.Primary, ResourceStrings.FromMilliseconds(277657));
            AddFaultRanges(520, ChannelKind.Primary, ResourceStrings.FromMilliseconds(277710));
            AddFaultRanges(550, ChannelKind.Primary, ResourceStrings.FromMilliseconds(277759));
            AddFaultRanges(560, ChannelKind.Primary, ResourceStrings.FromMilliseconds(277759));
            AddFaultRanges(570, ChannelKind.Primary, ResourceStrings.FromMilliseconds(277804));
            AddFaultRanges(600, ChannelKind.Primary, ResourceStrings.FromMilliseconds(277821));
            AddFaultRanges(610, ChannelKind.Primary, ResourceStrings.FromMilliseconds(277821));
            AddFaultRanges(620, ChannelKind.Primary, ResourceStrings.FromMilliseconds(277842));
            AddFaultRanges(630, ChannelKind.Primary, ResourceStrings.FromMilliseconds(277861));
            AddFaultRanges(640, ChannelKind.Primary, ResourceStrings.FromMilliseconds(277882));
            AddFaultRanges(650, ChannelKind.Primary, ResourceStrings.FromMilliseconds(277923));
        }

        /// <summary>
        /// Returns the exact-match entry for a module type number. No rounding is done here, unlike
        /// GetAdvisory, so 347 finds nothing even though 340 and 350 have neighbours.
        /// </summary>
        public static AddressEntry GetMessage(UInt16 Module)
        {
            AddressEntry Ranges;
            // An unknown module number never throws and never yields null. It returns the shared
            // NoRanges entry, whose number is 0, so callers can compare against 0 or read its kind
            // and name directly.
            if (!mRanges.TryGetValue(Module, out Ranges))
                Ranges = NoRanges;

            return Ranges;
        }

        /// <summary>
        /// Returns the fault-reporting entry for the group of ten holding the module number. Every
        /// number from 340 to 349 shares the entry keyed 340.
        /// </summary>
        public static Record GetAdvisory(UInt16 Module)
        {
            Record FaultRanges;
            // Rounds down to the containing group of ten by integer division before the lookup, so
            // 347 becomes 340 and 352 becomes 350. The cast back to UInt16 is needed because the
            // arithmetic is done as int. Every fault key is therefore a multiple of ten, and a
            // group with no entry falls back to NoFaultRanges.
            if (!mFaultRanges.TryGetValue((UInt16)(Module / 10 * 10), out FaultRanges))
                FaultRanges = NoFaultRanges;

            return FaultRanges;
        }

        /// <summary>
        /// Picks a reason text from the channel and qualification level. For Partial, both channels
        /// return the same text. Any other qualification value, and any channel other than Primary
        /// or Secondary, falls through to the shared default at the end.
        /// </summary>
        public static string LookupReasonText(ChannelKind Channel, PermissionRecord2.QualificationCode Qualification)
        {
            if (Channel == ChannelKind.Primary)
            {
                switch (Qualification)
                {
                    case PermissionRecord2.QualificationCode.Empty:
                        return ResourceStrings.FromMilliseconds(269400);
                    case PermissionRecord2.QualificationCode.Restricted:
                        return ResourceStrings.FromMilliseconds(269411);
                    case PermissionRecord2.QualificationCode.Partial:
                        return ResourceStrings.FromMilliseconds(269426);
                }
            }
            // A Primary channel whose qualification matched none of the three cases drops out of
            // the first switch. It reaches this test, fails it, and gets the default text.
            if (Channel == ChannelKind.Secondary)
            {
                switch (Qualification)
                {
                    case PermissionRecord2.QualificationCode.Empty:
                        return ResourceStrings.FromMilliseconds(269443);
                    case PermissionRecord2.QualificationCode.Restricted:
                        return ResourceStrings.FromMilliseconds(269452);
                    case PermissionRecord2.QualificationCode.Partial:
                        return ResourceStrings.FromMilliseconds(269426);
                }
            }

            // The default covers every unmatched combination, so the method never returns from an
            // unhandled switch case without a value.
            return ResourceStrings.FromMilliseconds(269463);
        }

        /// <summary>
        /// Stores the module number both as the key and inside the entry, so the entry reports its
        /// own number after lookup. A duplicate number throws from Dictionary.Add during static
        /// initialisation.
        /// </summary>
        private static void AddRanges(UInt16 Module, StatusKind Type, string Stem_ID)
        {
            mRanges.Add(Module, new AddressEntry( Module, Type, Stem_ID));
        }

        /// <summary>
        /// Same as AddRanges, but for the fault table. Module is expected to be a multiple of ten,
        /// because GetAdvisory only ever looks up rounded values.
        /// </summary>
        private static void AddFaultRanges(UInt16 Module, ChannelKind Type, string Stem_ID)
        {
            mFaultRanges.Add(Module, new Record(Module, Type, Stem_ID));
        }
    }
}
