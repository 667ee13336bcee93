/*
 * Converts between object-model settings and packed bit structures in matched pairs. The pack
 * side, either ToZoneStatesBits or a Pack method, reads each property through a one-argument
 * Access call and passes the value to an Invoke writer along with the structure's storage by
 * reference. The matching ApplyZoneStatesBits or Unpack method reads each value back with an
 * Invoke reader. It calls the two-argument Access only when the object's current value differs.
 * Within a pair the same getter sits at the same position in both methods, which is how a field's
 * write and read stay linked. CommsTaskGroup and ActionGroups share one set of GROUP16_T writers
 * and readers but have their own getters and setters, and no method keeps state between calls.
 */
namespace Holders
{
    using IXLAVO.Integriti.DbObjects;
    using IXLAVO.Integriti.IntegritiPlatformDefinitions;

    /// <summary>
    /// Every member is static and works only on its arguments. To add a field to one of these
    /// types, add a writer call to its pack method and a compare-and-set block to its unpack
    /// method. Put both at the same position and use the same getter in each, or the positional
    /// pairing the round trip depends on breaks.
    /// </summary>
    public static class StateBitMapping
    {
        /// <summary>
        /// Builds and returns a new structure instead of filling one the caller owns, so the result
        /// depends only on states. A null states yields the default structure with no getter or
        /// writer called. A non-null one has sixteen values written into m_bits one after another.
        /// </summary>
        public static ZONE_STATES_T ToZoneStatesBits(ZoneStates states) {
            ZONE_STATES_T bits;
            // The writers below build on this default value rather than on any earlier contents.
            // That is why this method needs no ref parameter, unlike the Pack methods further
            // down.
            bits = default(ZONE_STATES_T);
            // The cast to object makes this a plain reference test, so any == operator ZoneStates
            // might declare is bypassed. For null, control goes straight to the return with bits
            // still at its default.
            if ((object)states != null) {
                // Each line reads one value from states and hands it to a writer together with a
                // reference to bits.m_bits, so the writer changes the local structure in place.
                // SelfHolder112 is also the getter in the first comparison of ApplyZoneStatesBits,
                // which is what pairs this write with that read.
                ProxyHolder01.Invoke(ref bits.m_bits, SelfHolder112.Access(states));
                ProxyHolder02.Invoke(ref bits.m_bits, SingletonHolder77.Access(states));
                SelfHolder19.Invoke(ref bits.m_bits, ValueHolder129.Access(states));
                InstanceHolder0199.Invoke(ref bits.m_bits, InstanceHolder0896.Access(states));
                Marker131.Invoke(ref bits.m_bits, StaticHolder0213.Access(states));
                ProxyHolder03.Invoke(ref bits.m_bits, SingletonHolder812.Access(states));
                InstanceHolder03910.Invoke(ref bits.m_bits, Marker059.Access(states));
                // The order of these writes matters only if two writers touch overlapping parts of
                // m_bits, because a later write would then act on the result of an earlier one.
                // Keep the order aligned with ApplyZoneStatesBits when inserting a field.
                ProxyHolder04.Invoke(ref bits.m_bits, StaticSelfHolder082.Access(states));
                InstanceHolder090.Invoke(ref bits.m_bits, ValueHolder003.Access(states));
                ProxyHolder05.Invoke(ref bits.m_bits, InstanceHolder1153.Access(states));
                Sentinel1264.Invoke(ref bits.m_bits, InstanceHolder14411.Access(states));
                Sentinel107.Invoke(ref bits.m_bits, SelfHolder0992.Access(states));
                Sentinel0562.Invoke(ref bits.m_bits, InstanceHolder0564.Access(states));
                InstanceHolder0698.Invoke(ref bits.m_bits, ProxyHolder06.Access(states));
                InstanceHolder0949.Invoke(ref bits.m_bits, InstanceHolder0865.Access(states));
                // Last of the sixteen writers. A new zone-state field needs its writer added after
                // this line and a matching compare-and-set block at the end of
                // ApplyZoneStatesBits.
                InstanceHolder1457.Invoke(ref bits.m_bits, StaticHolder1043.Access(states));
            }
            // Returned by value; when states was null, this is still the default set on the
            // earlier line.
            return bits;
        }
        
        /// <summary>
        /// Copies the sixteen values held in bits onto states. Each value is read with an Invoke
        /// reader and compared with the value from the same getter that ToZoneStatesBits uses, and
        /// the setter runs only on a mismatch. If bits was just produced by ToZoneStatesBits from
        /// this same, unchanged states and each reader returns what its writer stored, no setter is
        /// called at all.
        /// </summary>
        public static void ApplyZoneStatesBits(ZoneStates states, ZONE_STATES_T bits) {
            // On a mismatch the reader runs twice, once for the comparison and once for the value
            // given to the setter. Both calls must return the same result, or the setter receives
            // something other than what was compared.
            if ((SelfHolder112.Access(states) != Sentinel0992.Invoke(ref bits.m_bits))) {
                // For example, if the getter reports one setting and the bits hold another, the
                // setter receives the bits' value. If the two are equal, this line is skipped and
                // the object is left untouched for that field.
                StaticHolder0762.Access(states, Sentinel0992.Invoke(ref bits.m_bits));
            }
            if ((SingletonHolder77.Access(states) != Sentinel122.Invoke(ref bits.m_bits))) {
                SelfHolder1053.Access(states, Sentinel122.Invoke(ref bits.m_bits));
            }
            if ((ValueHolder129.Access(states) != StaticHolder0303.Invoke(ref bits.m_bits))) {
                ProxyHolder07.Access(states, StaticHolder0303.Invoke(ref bits.m_bits));
            }
            if ((InstanceHolder0896.Access(states) != InstanceHolder1086.Invoke(ref bits.m_bits))) {
                SelfHolder69.Access(states, InstanceHolder1086.Invoke(ref bits.m_bits));
            }
            if ((StaticHolder0213.Access(states) != ProxyHolder08.Invoke(ref bits.m_bits))) {
                InstanceHolder1377.Access(states, ProxyHolder08.Invoke(ref bits.m_bits));
            }
            // Each block decides from the values current when it runs. If a setter earlier in the
            // sequence changes what a later getter returns, the later comparison sees that changed
            // value, so block order is part of the behaviour.
            if ((SingletonHolder812.Access(states) != OrderCookie.Invoke(ref bits.m_bits))) {
                ProxyHolder09.Access(states, OrderCookie.Invoke(ref bits.m_bits));
            }
            if ((Marker059.Access(states) != InstanceHolder0954.Invoke(ref bits.m_bits))) {
                SingletonHolder1225.Access(states, InstanceHolder0954.Invoke(ref bits.m_bits));
            }
            if ((StaticSelfHolder082.Access(states) != ProxyHolder10.Invoke(ref bits.m_bits))) {
                InstanceHolder034.Access(states, ProxyHolder10.Invoke(ref bits.m_bits));
            }
            if ((ValueHolder003.Access(states) != ProxyHolder11.Invoke(ref bits.m_bits))) {
                Sentinel37.Access(states, ProxyHolder11.Invoke(ref bits.m_bits));
            }
            if ((InstanceHolder1153.Access(states) != SingletonHolder038.Invoke(ref bits.m_bits))) {
                SingletonHolder039.Access(states, SingletonHolder038.Invoke(ref bits.m_bits));
            }
            if ((InstanceHolder14411.Access(states) != InstanceHolder0372.Invoke(ref bits.m_bits))) {
                CedarKernel.Access(states, InstanceHolder0372.Invoke(ref bits.m_bits));
            }
            if ((SelfHolder0992.Access(states) != Marker048.Invoke(ref bits.m_bits))) {
                InstanceHolder1455.Access(states, Marker048.Invoke(ref bits.m_bits));
            }
            if ((InstanceHolder0564.Access(states) != Sentinel1334.Invoke(ref bits.m_bits))) {
                Sentinel006.Access(states, Sentinel1334.Invoke(ref bits.m_bits));
            }
            if ((ProxyHolder06.Access(states) != ProxyHolder12.Invoke(ref bits.m_bits))) {
                Sentinel089.Access(states, ProxyHolder12.Invoke(ref bits.m_bits));
            }
            if ((InstanceHolder0865.Access(states) != Sentinel105.Invoke(ref bits.m_bits))) {
                InstanceHolder140.Access(states, Sentinel105.Invoke(ref bits.m_bits));
            }
            // Final pair, matching the last writer in ToZoneStatesBits. Appending a field means
            // adding a block after this one with the same getter used there.
            if ((StaticHolder1043.Access(states) != SingletonHolder572.Invoke(ref bits.m_bits))) {
                InstanceHolder0082.Access(states, SingletonHolder572.Invoke(ref bits.m_bits));
            }
        }
        
        /// <summary>
        /// Writes sixteen values from group into the caller's GROUP16_T. It uses the same writers,
        /// in the same order, as PackActionGroups, so slot n of a GROUP16_T holds the nth field of
        /// whichever object was packed. bits starts from whatever the caller passed, not from a
        /// default.
        /// </summary>
        public static void PackCommsTaskGroup(ref GROUP16_T bits, CommsTaskGroup group) {
            // The cast to object keeps this a reference test even if the type overloads ==.
            if (((object)group == null)) {
                // A null group is replaced by the object returned from
                // InstanceHolder1473.Invoke(), so the bits are still written, from that object's
                // values, rather than left as passed. Because group is a value parameter, the
                // caller's own reference stays null.
                group = InstanceHolder1473.Invoke();
            }
            // bits is a ref parameter, so ref bits.m_bits reaches the caller's storage and each
            // writer updates it directly. ProxyHolder13 is also the getter in the first block of
            // UnpackCommsTaskGroup, pairing the two.
            SingletonHolder051.Invoke(ref bits.m_bits, ProxyHolder13.Access(group));
            ProxyHolder14.Invoke(ref bits.m_bits, StaticHolder0522.Access(group));
            InstanceHolder1186.Invoke(ref bits.m_bits, SingletonHolder1202.Access(group));
            ValueHolder058.Invoke(ref bits.m_bits, ValueHolder071.Access(group));
            Sentinel1382.Invoke(ref bits.m_bits, InstanceHolder96.Access(group));
            InstanceHolder1032.Invoke(ref bits.m_bits, CedarTrellis.Access(group));
            InstanceHolder502.Invoke(ref bits.m_bits, ProtectedSingleton072.Access(group));
            InstanceHolder1275.Invoke(ref bits.m_bits, StaticSelfHolder097.Access(group));
            // Changing a writer in this sequence also changes PackActionGroups, which calls the
            // identical writer at the same position.
            Singleton113.Invoke(ref bits.m_bits, SingletonHolder0263.Access(group));
            ValueHolder121.Invoke(ref bits.m_bits, StaticSelfHolder033.Access(group));
            SingletonHolder1055.Invoke(ref bits.m_bits, InstanceHolder086.Access(group));
            ProxyHolder15.Invoke(ref bits.m_bits, InstanceHolder1328.Access(group));
            InstanceHolder12010.Invoke(ref bits.m_bits, ProxyHolder16.Access(group));
            InstanceHolder0632.Invoke(ref bits.m_bits, Sentinel0342.Access(group));
            SingletonHolder363.Invoke(ref bits.m_bits, InstanceHolder0342.Access(group));
            // Last of the sixteen writes. A new field belongs after it, with a matching block at
            // the end of UnpackCommsTaskGroup and, if ActionGroups is to share the layout, the
            // same writer in PackActionGroups.
            InstanceHolder096.Invoke(ref bits.m_bits, QuarryLedger.Access(group));
        }
        
        /// <summary>
        /// Reverse of PackCommsTaskGroup: each of sixteen readers pulls one value out of bits, and
        /// group's setter for that field runs only if the current value differs. The readers, from
        /// Sentinel106 through StaticSelfHolder060, are the same ones UnpackActionGroups uses, so
        /// both unpack a given slot in the same way.
        /// </summary>
        public static void UnpackCommsTaskGroup(CommsTaskGroup group, GROUP16_T bits) {
            // Comparing before setting means a GROUP16_T that already matches group causes zero
            // setter calls out of sixteen. A setter therefore runs only for a field whose value
            // really changes.
            if ((ProxyHolder13.Access(group) != Sentinel106.Invoke(ref bits.m_bits))) {
                SelfHolder1313.Access(group, Sentinel106.Invoke(ref bits.m_bits));
            }
            if ((StaticHolder0522.Access(group) != InstanceHolder1385.Invoke(ref bits.m_bits))) {
                SelfHolder58.Access(group, InstanceHolder1385.Invoke(ref bits.m_bits));
            }
            if ((SingletonHolder1202.Access(group) != StaticHolder0863.Invoke(ref bits.m_bits))) {
                SelfHolder98.Access(group, StaticHolder0863.Invoke(ref bits.m_bits));
            }
            if ((ValueHolder071.Access(group) != StaticHolder0412.Invoke(ref bits.m_bits))) {
                ProxyHolder17.Access(group, StaticHolder0412.Invoke(ref bits.m_bits));
            }
            if ((InstanceHolder96.Access(group) != SelfHolder1043.Invoke(ref bits.m_bits))) {
                SingletonHolder0293.Access(group, SelfHolder1043.Invoke(ref bits.m_bits));
            }
            // Each block is independent of the others, so a mismatch here does not stop the
            // remaining fields from being compared and applied.
            if ((CedarTrellis.Access(group) != SingletonHolder0513.Invoke(ref bits.m_bits))) {
                FjordPylon.Access(group, SingletonHolder0513.Invoke(ref bits.m_bits));
            }
            if ((ProtectedSingleton072.Access(group) != RecordSignal.Invoke(ref bits.m_bits))) {
                SingletonHolder100.Access(group, RecordSignal.Invoke(ref bits.m_bits));
            }
            if ((StaticSelfHolder097.Access(group) != BrarozoAnchor.Invoke(ref bits.m_bits))) {
                InstanceHolder0382.Access(group, BrarozoAnchor.Invoke(ref bits.m_bits));
            }
            if ((SingletonHolder0263.Access(group) != SingletonHolder4.Invoke(ref bits.m_bits))) {
                InstanceHolder0254.Access(group, SingletonHolder4.Invoke(ref bits.m_bits));
            }
            if ((StaticSelfHolder033.Access(group) != ProxyHolder18.Invoke(ref bits.m_bits))) {
                ProxyHolder19.Access(group, ProxyHolder18.Invoke(ref bits.m_bits));
            }
            if ((InstanceHolder086.Access(group) != SingletonHolder1142.Invoke(ref bits.m_bits))) {
                SingletonHolder0623.Access(group, SingletonHolder1142.Invoke(ref bits.m_bits));
            }
            if ((InstanceHolder1328.Access(group) != SelfHolder134.Invoke(ref bits.m_bits))) {
                Holder065.Access(group, SelfHolder134.Invoke(ref bits.m_bits));
            }
            if ((ProxyHolder16.Access(group) != ValueHolder001.Invoke(ref bits.m_bits))) {
                SelfHolder111.Access(group, ValueHolder001.Invoke(ref bits.m_bits));
            }
            if ((Sentinel0342.Access(group) != InstanceHolder0358.Invoke(ref bits.m_bits))) {
                ProxyHolder20.Access(group, InstanceHolder0358.Invoke(ref bits.m_bits));
            }
            if ((InstanceHolder0342.Access(group) != Sentinel1324.Invoke(ref bits.m_bits))) {
                InstanceHolder05210.Access(group, Sentinel1324.Invoke(ref bits.m_bits));
            }
            // Final block, paired with the last writer in PackCommsTaskGroup through the shared
            // QuarryLedger getter.
            if ((QuarryLedger.Access(group) != StaticSelfHolder060.Invoke(ref bits.m_bits))) {
                InstanceHolder001.Access(group, StaticSelfHolder060.Invoke(ref bits.m_bits));
            }
        }
        
        /// <summary>
        /// Same shape as PackCommsTaskGroup but for an eight-slot GROUP8_T. The caller's bits are
        /// updated in place by eight getter-and-writer pairs, in the order UnpackMessageCategory
        /// reads them back.
        /// </summary>
        public static void PackMessageCategory(ref GROUP8_T bits, MessageCategory category) {
            if (((object)category == null)) {
                // A null category is swapped for the object from InstanceHolder1015.Invoke(), so
                // the eight writes always happen. The caller's variable is unaffected, since
                // category is a value parameter.
                category = InstanceHolder1015.Invoke();
            }
            // SelfHolder1282 is also the getter in the first block of UnpackMessageCategory; that
            // shared getter ties this slot to HollowDepot on the read side.
            SelfHolder15.Invoke(ref bits.m_bits, SelfHolder1282.Access(category));
            InstanceHolder08910.Invoke(ref bits.m_bits, InstanceHolder1058.Access(category));
            InstanceHolder0438.Invoke(ref bits.m_bits, StaticSelfHolder084.Access(category));
            ValueHolder063.Invoke(ref bits.m_bits, ValueHolder085.Access(category));
            InstanceHolder0073.Invoke(ref bits.m_bits, ProxyHolder21.Access(category));
            InstanceHolder0656.Invoke(ref bits.m_bits, StaticHolder1342.Access(category));
            WillowToken.Invoke(ref bits.m_bits, ProxyHolder22.Access(category));
            // Last of the eight writes. A new message-category field needs its writer after this
            // line and a matching block at the end of UnpackMessageCategory.
            SharedSingletonHolder117.Invoke(ref bits.m_bits, SingletonHolder792.Access(category));
        }
        
        /// <summary>
        /// Applies the eight values held in bits to category, calling each setter only where the
        /// reader's value and the getter's value differ. If only the third value differs and no
        /// setter affects another field, exactly one setter call is made.
        /// </summary>
        public static void UnpackMessageCategory(MessageCategory category, GROUP8_T bits) {
            // On a mismatch HollowDepot is evaluated a second time to supply the setter's
            // argument, so it must be repeatable for the set value to equal the compared one.
            if ((SelfHolder1282.Access(category) != HollowDepot.Invoke(ref bits.m_bits))) {
                InstanceHolder1124.Access(category, HollowDepot.Invoke(ref bits.m_bits));
            }
            if ((InstanceHolder1058.Access(category) != Sentinel064.Invoke(ref bits.m_bits))) {
                ValueHolder122.Access(category, Sentinel064.Invoke(ref bits.m_bits));
            }
            if ((StaticSelfHolder084.Access(category) != SingletonHolder062.Invoke(ref bits.m_bits))) {
                SingletonHolder352.Access(category, SingletonHolder062.Invoke(ref bits.m_bits));
            }
            if ((ValueHolder085.Access(category) != SingletonHolder0323.Invoke(ref bits.m_bits))) {
                Sentinel0912.Access(category, SingletonHolder0323.Invoke(ref bits.m_bits));
            }
            if ((ProxyHolder21.Access(category) != ValueHolder049.Invoke(ref bits.m_bits))) {
                SingletonHolder54.Access(category, ValueHolder049.Invoke(ref bits.m_bits));
            }
            if ((StaticHolder1342.Access(category) != ValueHolder033.Invoke(ref bits.m_bits))) {
                ProxyHolder23.Access(category, ValueHolder033.Invoke(ref bits.m_bits));
            }
            // Later blocks compare against the object as left by earlier setters, so keep this
            // order in step with the writes in PackMessageCategory.
            if ((ProxyHolder22.Access(category) != SingletonHolder982.Invoke(ref bits.m_bits))) {
                EditorTag.Access(category, SingletonHolder982.Invoke(ref bits.m_bits));
            }
            if ((SingletonHolder792.Access(category) != InstanceHolder0012.Invoke(ref bits.m_bits))) {
                // Final pair, linked to the last writer of PackMessageCategory through the
                // SingletonHolder792 getter.
                InstanceHolder1172.Access(category, InstanceHolder0012.Invoke(ref bits.m_bits));
            }
        }
        
        /// <summary>
        /// Uses exactly the writer sequence of PackCommsTaskGroup, from SingletonHolder051 to
        /// InstanceHolder096. An ActionGroups and a CommsTaskGroup therefore map their sixteen
        /// values onto the same GROUP16_T slots, and only the getters differ.
        /// </summary>
        public static void PackActionGroups(ref GROUP16_T bits, ActionGroups groups) {
            if (((object)groups == null)) {
                // A null groups is replaced by the object from InstanceHolder0167.Invoke() before
                // any value is read, so all sixteen writers still run.
                groups = InstanceHolder0167.Invoke();
            }
            // The ref on m_bits reaches the caller's structure because bits is a ref parameter.
            // ProxyHolder24 is the getter again in the first block of UnpackActionGroups.
            SingletonHolder051.Invoke(ref bits.m_bits, ProxyHolder24.Access(groups));
            ProxyHolder14.Invoke(ref bits.m_bits, SelfHolder0122.Access(groups));
            InstanceHolder1186.Invoke(ref bits.m_bits, SingletonHolder712.Access(groups));
            ValueHolder058.Invoke(ref bits.m_bits, SingletonHolder0472.Access(groups));
            Sentinel1382.Invoke(ref bits.m_bits, Sentinel1312.Access(groups));
            InstanceHolder1032.Invoke(ref bits.m_bits, SingletonHolder203.Access(groups));
            InstanceHolder502.Invoke(ref bits.m_bits, InstanceHolder1068.Access(groups));
            InstanceHolder1275.Invoke(ref bits.m_bits, InstanceHolder0403.Access(groups));
            // Ninth slot: the same writer, Singleton113, fills this position for CommsTaskGroup.
            // Any change to that writer affects both types.
            Singleton113.Invoke(ref bits.m_bits, SelfHolder117.Access(groups));
            ValueHolder121.Invoke(ref bits.m_bits, Sentinel025.Access(groups));
            SingletonHolder1055.Invoke(ref bits.m_bits, InstanceHolder65.Access(groups));
            ProxyHolder15.Invoke(ref bits.m_bits, SelfHolder0432.Access(groups));
            InstanceHolder12010.Invoke(ref bits.m_bits, Sentinel088.Access(groups));
            InstanceHolder0632.Invoke(ref bits.m_bits, InstanceHolder0513.Access(groups));
            SingletonHolder363.Invoke(ref bits.m_bits, SingletonHolder60.Access(groups));
            // Last of the sixteen writes. New fields go after it, mirrored by a block at the end
            // of UnpackActionGroups.
            InstanceHolder096.Invoke(ref bits.m_bits, InstanceHolder1332.Access(groups));
        }
        
        /// <summary>
        /// Applies the sixteen values in bits to groups using the same readers as
        /// UnpackCommsTaskGroup, paired with ActionGroups' own getters and setters. For each slot
        /// the setter runs only when the read value and the current value differ.
        /// </summary>
        public static void UnpackActionGroups(ActionGroups groups, GROUP16_T bits) {
            // With all sixteen values already matching, the method makes no setter calls. With
            // some mismatching, only those fields' setters run, each receiving the reader's second
            // result.
            if ((ProxyHolder24.Access(groups) != Sentinel106.Invoke(ref bits.m_bits))) {
                InstanceHolder81.Access(groups, Sentinel106.Invoke(ref bits.m_bits));
            }
            if ((SelfHolder0122.Access(groups) != InstanceHolder1385.Invoke(ref bits.m_bits))) {
                Marker052.Access(groups, InstanceHolder1385.Invoke(ref bits.m_bits));
            }
            if ((SingletonHolder712.Access(groups) != StaticHolder0863.Invoke(ref bits.m_bits))) {
                SingletonHolder752.Access(groups, StaticHolder0863.Invoke(ref bits.m_bits));
            }
            if ((SingletonHolder0472.Access(groups) != StaticHolder0412.Invoke(ref bits.m_bits))) {
                ProtectedSingleton010.Access(groups, StaticHolder0412.Invoke(ref bits.m_bits));
            }
            if ((Sentinel1312.Access(groups) != SelfHolder1043.Invoke(ref bits.m_bits))) {
                InstanceHolder2.Access(groups, SelfHolder1043.Invoke(ref bits.m_bits));
            }
            // The comparison uses the getter value current at this point, which reflects any
            // earlier setter in this method that may have changed it.
            if ((SingletonHolder203.Access(groups) != SingletonHolder0513.Invoke(ref bits.m_bits))) {
                SingletonHolder0413.Access(groups, SingletonHolder0513.Invoke(ref bits.m_bits));
            }
            if ((InstanceHolder1068.Access(groups) != RecordSignal.Invoke(ref bits.m_bits))) {
                SingletonHolder40.Access(groups, RecordSignal.Invoke(ref bits.m_bits));
            }
            if ((InstanceHolder0403.Access(groups) != BrarozoAnchor.Invoke(ref bits.m_bits))) {
                Sentinel16.Access(groups, BrarozoAnchor.Invoke(ref bits.m_bits));
            }
            if ((SelfHolder117.Access(groups) != SingletonHolder4.Invoke(ref bits.m_bits))) {
                InstanceHolder0499.Access(groups, SingletonHolder4.Invoke(ref bits.m_bits));
            }
            if ((Sentinel025.Access(groups) != ProxyHolder18.Invoke(ref bits.m_bits))) {
                SingletonHolder0362.Access(groups, ProxyHolder18.Invoke(ref bits.m_bits));
            }
            if ((InstanceHolder65.Access(groups) != SingletonHolder1142.Invoke(ref bits.m_bits))) {
                Marker082.Access(groups, SingletonHolder1142.Invoke(ref bits.m_bits));
            }
            if ((SelfHolder0432.Access(groups) != SelfHolder134.Invoke(ref bits.m_bits))) {
                InstanceHolder1210.Access(groups, SelfHolder134.Invoke(ref bits.m_bits));
            }
            if ((Sentinel088.Access(groups) != ValueHolder001.Invoke(ref bits.m_bits))) {
                InstanceHolder0948.Access(groups, ValueHolder001.Invoke(ref bits.m_bits));
            }
            if ((InstanceHolder0513.Access(groups) != InstanceHolder0358.Invoke(ref bits.m_bits))) {
                InstanceHolder0768.Access(groups, InstanceHolder0358.Invoke(ref bits.m_bits));
            }
            if ((SingletonHolder60.Access(groups) != Sentinel1324.Invoke(ref bits.m_bits))) {
                InstanceHolder1097.Access(groups, Sentinel1324.Invoke(ref bits.m_bits));
            }
            // Final block, paired with the last writer of PackActionGroups through the
            // InstanceHolder1332 getter.
            if ((InstanceHolder1332.Access(groups) != StaticSelfHolder060.Invoke(ref bits.m_bits))) {
                InstanceHolder0417.Access(groups, StaticSelfHolder060.Invoke(ref bits.m_bits));
            }
        }
        
        /// <summary>
        /// Here the whole REV_CLASS_FLAGS_T is passed by ref to each reader, rather than an m_bits
        /// field inside it. Fields are visited in the same getter order
        /// PackReviewClassificationFlags uses when writing them.
        /// </summary>
        public static void UnpackReviewClassificationFlags(ReviewClassificationFlags flags, REV_CLASS_FLAGS_T bits) {
            // The setter runs only when the flag read from bits differs from the value currently
            // on flags. On a mismatch the reader is called a second time for the setter's
            // argument.
            if ((Sentinel065.Access(flags) != InstanceHolder432.Invoke(ref bits))) {
                SingletonHolder012.Access(flags, InstanceHolder432.Invoke(ref bits));
            }
            if ((SelfHolder127.Access(flags) != StaticHolder0562.Invoke(ref bits))) {
                ProtectedSingleton054.Access(flags, StaticHolder0562.Invoke(ref bits));
            }
            if ((StaticHolder036.Access(flags) != StaticHolder0353.Invoke(ref bits))) {
                SingletonHolder1003.Access(flags, StaticHolder0353.Invoke(ref bits));
            }
            if ((SingletonHolder1025.Access(flags) != Sentinel104.Invoke(ref bits))) {
                StaticHolder1133.Access(flags, Sentinel104.Invoke(ref bits));
            }
            if ((InstanceHolder0165.Access(flags) != InstanceHolder09710.Invoke(ref bits))) {
                Sentinel0363.Access(flags, InstanceHolder09710.Invoke(ref bits));
            }
            if ((DuneKernel.Access(flags) != Holder068.Invoke(ref bits))) {
                Sentinel045.Access(flags, Holder068.Invoke(ref bits));
            }
            if ((Sentinel085.Access(flags) != GarnetEmblem.Invoke(ref bits))) {
                InstanceHolder0685.Access(flags, GarnetEmblem.Invoke(ref bits));
            }
            if ((SelfHolder143.Access(flags) != SingletonHolder34.Invoke(ref bits))) {
                StaticHolder1212.Access(flags, SingletonHolder34.Invoke(ref bits));
            }
            if ((Holder053.Access(flags) != ProxyHolder25.Invoke(ref bits))) {
                InstanceHolder1415.Access(flags, ProxyHolder25.Invoke(ref bits));
            }
            if ((InstanceHolder0239.Access(flags) != Sentinel1144.Invoke(ref bits))) {
                InstanceHolder0945.Access(flags, Sentinel1144.Invoke(ref bits));
            }
            // Each comparison sees the object as already updated by the blocks above, so moving a
            // block can change which setters fire when setters affect one another.
            if ((SingletonHolder0933.Access(flags) != EmberLedger.Invoke(ref bits))) {
                HarborToken.Access(flags, EmberLedger.Invoke(ref bits));
            }
            if ((InstanceHolder127.Access(flags) != Sentinel1004.Invoke(ref bits))) {
                SelfHolder1372.Access(flags, Sentinel1004.Invoke(ref bits));
            }
            if ((ZephyrCache.Access(flags) != ValueHolder044.Invoke(ref bits))) {
                Sentinel0113.Access(flags, ValueHolder044.Invoke(ref bits));
            }
            if ((ProtectedSingleton088.Access(flags) != Sentinel0563.Invoke(ref bits))) {
                ProxyHolder26.Access(flags, Sentinel0563.Invoke(ref bits));
            }
            if ((StaticSelfHolder014.Access(flags) != StaticSelfHolder094.Invoke(ref bits))) {
                InstanceHolder1245.Access(flags, StaticSelfHolder094.Invoke(ref bits));
            }
            if ((InstanceHolder01110.Access(flags) != SelfHolder0302.Invoke(ref bits))) {
                InstanceHolder0286.Access(flags, SelfHolder0302.Invoke(ref bits));
            }
            if ((InstanceHolder0975.Access(flags) != InstanceHolder1038.Invoke(ref bits))) {
                Sentinel0012.Access(flags, InstanceHolder1038.Invoke(ref bits));
            }
            if ((SelfHolder065.Access(flags) != InstanceHolder0952.Invoke(ref bits))) {
                SingletonHolder0292.Access(flags, InstanceHolder0952.Invoke(ref bits));
            }
            if ((InstanceHolder0267.Access(flags) != SingletonHolder1365.Invoke(ref bits))) {
                InstanceHolder07610.Access(flags, SingletonHolder1365.Invoke(ref bits));
            }
            if ((InstanceHolder0257.Access(flags) != ProxyHolder27.Invoke(ref bits))) {
                StaticHolder0043.Access(flags, ProxyHolder27.Invoke(ref bits));
            }
            if ((ProxyHolder28.Access(flags) != Singleton129.Invoke(ref bits))) {
                SelfHolder25.Access(flags, Singleton129.Invoke(ref bits));
            }
            if ((StaticHolder1423.Access(flags) != SelfHolder050.Invoke(ref bits))) {
                EmberLantern.Access(flags, SelfHolder050.Invoke(ref bits));
            }
            if ((NectarCache.Access(flags) != Sentinel0803.Invoke(ref bits))) {
                SingletonHolder883.Access(flags, Sentinel0803.Invoke(ref bits));
            }
            if ((StaticSelfHolder014.Access(flags) != StaticSelfHolder094.Invoke(ref bits))) {
                InstanceHolder1245.Access(flags, StaticSelfHolder094.Invoke(ref bits));
            }
            if ((InstanceHolder01110.Access(flags) != SelfHolder0302.Invoke(ref bits))) {
                InstanceHolder0286.Access(flags, SelfHolder0302.Invoke(ref bits));
            }
            if ((InstanceHolder0975.Access(flags) != InstanceHolder1038.Invoke(ref bits))) {
                Sentinel0012.Access(flags, InstanceHolder1038.Invoke(ref bits));
            }
            if ((SelfHolder065.Access(flags) != InstanceHolder0952.Invoke(ref bits))) {
                SingletonHolder0292.Access(flags, InstanceHolder0952.Invoke(ref bits));
            }
            if ((InstanceHolder0267.Access(flags) != SingletonHolder1365.Invoke(ref bits))) {
                InstanceHolder07610.Access(flags, SingletonHolder1365.Invoke(ref bits));
            }
            if ((ProxyHolder28.Access(flags) != Singleton129.Invoke(ref bits))) {
                SelfHolder25.Access(flags, Singleton129.Invoke(ref bits));
            }
            if ((StaticHolder1423.Access(flags) != SelfHolder050.Invoke(ref bits))) {
                EmberLantern.Access(flags, SelfHolder050.Invoke(ref bits));
            }
            // The getter order from here to the end matches the last five writes in
            // PackReviewClassificationFlags: InstanceHolder0825, Sentinel1094, InstanceHolder0776,
            // Holder100 and ProxyHolder31.
            if ((InstanceHolder0825.Access(flags) != InstanceHolder0542.Invoke(ref bits))) {
                ProtectedSingleton082.Access(flags, InstanceHolder0542.Invoke(ref bits));
            }
            if ((Sentinel1094.Access(flags) != ProxyHolder29.Invoke(ref bits))) {
                ProtectedSingleton014.Access(flags, ProxyHolder29.Invoke(ref bits));
            }
            if ((InstanceHolder0776.Access(flags) != InstanceHolder12910.Invoke(ref bits))) {
                InstanceHolder0105.Access(flags, InstanceHolder12910.Invoke(ref bits));
            }
            if ((Holder100.Access(flags) != EmberFlint.Invoke(ref bits))) {
                ProxyHolder30.Access(flags, EmberFlint.Invoke(ref bits));
            }
            if ((ProxyHolder31.Access(flags) != ValueHolder138.Invoke(ref bits))) {
                // Final block, paired with the last write of PackReviewClassificationFlags through
                // the ProxyHolder31 getter.
                Sentinel0822.Access(flags, ValueHolder138.Invoke(ref bits));
            }
        }
        
        /// <summary>
        /// Writes each value read from flags into the caller's REV_CLASS_FLAGS_T in place, passing
        /// the whole structure by ref to every writer. The structure starts from the caller's
        /// existing contents, and no substitute object is created before reading.
        /// </summary>
        public static void PackReviewClassificationFlags(ref REV_CLASS_FLAGS_T bits, ReviewClassificationFlags flags) {
            // Sentinel065 is also the first getter compared in UnpackReviewClassificationFlags,
            // which pairs this write with that read.
            ValueHolder103.Invoke(ref bits, Sentinel065.Access(flags));
            StaticHolder088.Invoke(ref bits, SelfHolder127.Access(flags));
            SingletonHolder0392.Invoke(ref bits, StaticHolder036.Access(flags));
            Singleton089.Invoke(ref bits, SingletonHolder1025.Access(flags));
            StaticHolder0942.Invoke(ref bits, InstanceHolder0165.Access(flags));
            SelfHolder1123.Invoke(ref bits, DuneKernel.Access(flags));
            SingletonHolder0692.Invoke(ref bits, Sentinel085.Access(flags));
            InstanceHolder0997.Invoke(ref bits, SelfHolder143.Access(flags));
            SingletonHolder853.Invoke(ref bits, Holder053.Access(flags));
            Sentinel1023.Invoke(ref bits, InstanceHolder0239.Access(flags));
            Sentinel1073.Invoke(ref bits, SingletonHolder0933.Access(flags));
            StaticSelfHolder045.Invoke(ref bits, InstanceHolder127.Access(flags));
            Sentinel30.Invoke(ref bits, ZephyrCache.Access(flags));
            SingletonHolder0332.Invoke(ref bits, ProtectedSingleton088.Access(flags));
            InstanceHolder0296.Invoke(ref bits, StaticSelfHolder014.Access(flags));
            ProxyHolder32.Invoke(ref bits, InstanceHolder01110.Access(flags));
            // If two writers touch the same part of bits, the one that runs later decides the
            // final content, so the sequence matters when writers are added or moved.
            SharedSingletonHolder102.Invoke(ref bits, InstanceHolder0975.Access(flags));
            StaticHolder0393.Invoke(ref bits, SelfHolder065.Access(flags));
            InstanceHolder025.Invoke(ref bits, InstanceHolder0267.Access(flags));
            SelfHolder013.Invoke(ref bits, InstanceHolder0257.Access(flags));
            Sentinel92.Invoke(ref bits, ProxyHolder28.Access(flags));
            SingletonHolder055.Invoke(ref bits, StaticHolder1423.Access(flags));
            StaticHolder0882.Invoke(ref bits, NectarCache.Access(flags));
            InstanceHolder0296.Invoke(ref bits, StaticSelfHolder014.Access(flags));
            ProxyHolder32.Invoke(ref bits, InstanceHolder01110.Access(flags));
            SharedSingletonHolder102.Invoke(ref bits, InstanceHolder0975.Access(flags));
            StaticHolder0393.Invoke(ref bits, SelfHolder065.Access(flags));
            InstanceHolder025.Invoke(ref bits, InstanceHolder0267.Access(flags));
            Sentinel92.Invoke(ref bits, ProxyHolder28.Access(flags));
            SingletonHolder055.Invoke(ref bits, StaticHolder1423.Access(flags));
            Sentinel1204.Invoke(ref bits, InstanceHolder0825.Access(flags));
            InstanceHolder0505.Invoke(ref bits, Sentinel1094.Access(flags));
            StaticHolder0443.Invoke(ref bits, InstanceHolder0776.Access(flags));
            InstanceHolder1279.Invoke(ref bits, Holder100.Access(flags));
            // Last write. A new flag needs its writer after this line and a compare-and-set block,
            // using the same getter, at the end of UnpackReviewClassificationFlags.
            InstanceHolder0503.Invoke(ref bits, ProxyHolder31.Access(flags));
        }
        
        /// <summary>
        /// Reads pin values out of the AREA_PINS_T and sets each one on pinMap only where it
        /// differs from what the getter at that position currently reports. Getters appear in the
        /// same order as in PackCommsTaskPinMap.
        /// </summary>
        public static void UnpackCommsTaskPinMap(CommsTaskPinMap pinMap, AREA_PINS_T pins) {
            // The AREA_PINS_T itself is passed by ref to the reader, not a field inside it. On a
            // mismatch the reader runs again to supply the setter's value.
            if ((Sentinel0493.Access(pinMap) != SingletonHolder0313.Invoke(ref pins))) {
                SingletonHolder782.Access(pinMap, SingletonHolder0313.Invoke(ref pins));
            }
            if ((InstanceHolder0547.Access(pinMap) != InstanceHolder0852.Invoke(ref pins))) {
                InstanceHolder1067.Access(pinMap, InstanceHolder0852.Invoke(ref pins));
            }
            if ((InstanceHolder1208.Access(pinMap) != Singleton021.Invoke(ref pins))) {
                SingletonHolder38.Access(pinMap, Singleton021.Invoke(ref pins));
            }
            if ((InstanceHolder1456.Access(pinMap) != ProxyHolder33.Invoke(ref pins))) {
                InstanceHolder0602.Access(pinMap, ProxyHolder33.Invoke(ref pins));
            }
            if ((StaticSelfHolder068.Access(pinMap) != SingletonHolder1422.Invoke(ref pins))) {
                InstanceHolder11211.Access(pinMap, SingletonHolder1422.Invoke(ref pins));
            }
            if ((Holder081.Access(pinMap) != InstanceHolder1258.Invoke(ref pins))) {
                StaticHolder102.Access(pinMap, InstanceHolder1258.Invoke(ref pins));
            }
            if ((SingletonHolder0802.Access(pinMap) != StaticHolder1153.Invoke(ref pins))) {
                ProtectedSingleton053.Access(pinMap, StaticHolder1153.Invoke(ref pins));
            }
            if ((Sentinel140.Access(pinMap) != InstanceHolder0348.Invoke(ref pins))) {
                ProxyHolder34.Access(pinMap, InstanceHolder0348.Invoke(ref pins));
            }
            if ((InstanceHolder09910.Access(pinMap) != SharedSingletonHolder77.Invoke(ref pins))) {
                InstanceHolder0884.Access(pinMap, SharedSingletonHolder77.Invoke(ref pins));
            }
            // Blocks run in sequence, so a setter earlier in the list can change what a later
            // getter returns before that getter's comparison.
            if ((InstanceHolder1363.Access(pinMap) != InstanceHolder0026.Invoke(ref pins))) {
                InstanceHolder0575.Access(pinMap, InstanceHolder0026.Invoke(ref pins));
            }
            if ((SingletonHolder212.Access(pinMap) != Singleton021.Invoke(ref pins))) {
                SingletonHolder1445.Access(pinMap, Singleton021.Invoke(ref pins));
            }
            if ((SingletonHolder0113.Access(pinMap) != InstanceHolder1082.Invoke(ref pins))) {
                StaticHolder0962.Access(pinMap, InstanceHolder1082.Invoke(ref pins));
            }
            if ((ProxyHolder35.Access(pinMap) != InstanceHolder0494.Invoke(ref pins))) {
                SingletonHolder116.Access(pinMap, InstanceHolder0494.Invoke(ref pins));
            }
            if ((ProxyHolder36.Access(pinMap) != SingletonHolder0643.Invoke(ref pins))) {
                Marker013.Access(pinMap, SingletonHolder0643.Invoke(ref pins));
            }
            if ((InstanceHolder13311.Access(pinMap) != SingletonHolder016.Invoke(ref pins))) {
                InstanceHolder0744.Access(pinMap, SingletonHolder016.Invoke(ref pins));
            }
            if ((SingletonHolder932.Access(pinMap) != SingletonHolder1442.Invoke(ref pins))) {
                SingletonHolder842.Access(pinMap, SingletonHolder1442.Invoke(ref pins));
            }
            // Final block, paired with the last write in PackCommsTaskPinMap through the
            // Sentinel86 getter.
            if ((Sentinel86.Access(pinMap) != InstanceHolder12511.Invoke(ref pins))) {
                InstanceHolder01710.Access(pinMap, InstanceHolder12511.Invoke(ref pins));
            }
        }
        
        /// <summary>
        /// Writes each pin value from pinMap into the caller's AREA_PINS_T in place, in the getter
        /// order UnpackCommsTaskPinMap reads them back. The structure starts from the caller's
        /// existing contents, not from a default.
        /// </summary>
        public static void PackCommsTaskPinMap(ref AREA_PINS_T pins, CommsTaskPinMap pinMap) {
            // Sentinel0493 is the getter compared first in UnpackCommsTaskPinMap, tying this write
            // to that read.
            Sentinel069.Invoke(ref pins, Sentinel0493.Access(pinMap));
            InstanceHolder13011.Invoke(ref pins, InstanceHolder0547.Access(pinMap));
            Sentinel1442.Invoke(ref pins, InstanceHolder1208.Access(pinMap));
            InstanceHolder0097.Invoke(ref pins, InstanceHolder1456.Access(pinMap));
            ValueHolder142.Invoke(ref pins, StaticSelfHolder068.Access(pinMap));
            InstanceHolder1463.Invoke(ref pins, Holder081.Access(pinMap));
            StaticHolder0133.Invoke(ref pins, SingletonHolder0802.Access(pinMap));
            EmberGable.Invoke(ref pins, Sentinel140.Access(pinMap));
            Sentinel18.Invoke(ref pins, InstanceHolder09910.Access(pinMap));
            SingletonHolder072.Invoke(ref pins, InstanceHolder1363.Access(pinMap));
            SingletonHolder393.Invoke(ref pins, SingletonHolder212.Access(pinMap));
            SingletonHolder952.Invoke(ref pins, SingletonHolder0113.Access(pinMap));
            InstanceHolder0724.Invoke(ref pins, ProxyHolder35.Access(pinMap));
            InstanceHolder0493.Invoke(ref pins, ProxyHolder36.Access(pinMap));
            StaticHolder0903.Invoke(ref pins, InstanceHolder13311.Access(pinMap));
            InstanceHolder0124.Invoke(ref pins, SingletonHolder932.Access(pinMap));
            // Last write. A new pin field goes after this line with a matching compare-and-set
            // block, using the same getter, at the end of UnpackCommsTaskPinMap.
            StaticSelfHolder040.Invoke(ref pins, Sentinel86.Access(pinMap));
        }
    }
}
