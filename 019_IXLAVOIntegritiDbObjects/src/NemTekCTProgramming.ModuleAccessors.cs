/*
 * Gives NemTekCTProgramming private accessors that reach its module slots by a module number from
 * 01 to 80 instead of by slot name. Each getter reads one ModuleSlot member, and each setter
 * writes the same member its matching getter reads. The module number is always offset by five:
 * module 01 is ModuleSlot006 and module 80 is ModuleSlot085. The methods keep no state of their
 * own. They share the slot members with the rest of the partial class, so a value written through
 * any path is what every other reader of that slot sees. No call order is required, and none of
 * the methods validates its input.
 */
using PostSharp.Patterns.Contracts;
using IXLAVO.ORM;
using IXLAVO.ORM.Mapping;
using IXLAVO.Util.Serialization;
using Newtonsoft.Json;

namespace IXLAVO.Integriti.DbObjects
{
    public partial class NemTekCTProgramming : CommsTaskProgramming
    {
        /// <summary>
        /// The offset starts here: module 01 plus 5 gives slot 006. No accessor in this group
        /// reaches a slot numbered below 006.
        /// </summary>
        private VirtualModule GetModule01() { return ModuleSlot006; }
        /// <summary>
        /// Stores the argument as given, including null, with no range or state check. The next
        /// GetModule01 call returns this value unless other code writes ModuleSlot006 in between.
        /// </summary>
        private void SetModule01(VirtualModule module) { ModuleSlot006 = module; }
        private VirtualModule GetModule02() { return ModuleSlot007; }
        private void SetModule02(VirtualModule module) { ModuleSlot007 = module; }
        private VirtualModule GetModule03() { return ModuleSlot008; }
        private void SetModule03(VirtualModule module) { ModuleSlot008 = module; }
        private VirtualModule GetModule04() { return ModuleSlot009; }
        private void SetModule04(VirtualModule module) { ModuleSlot009 = module; }
        private VirtualModule GetModule05() { return ModuleSlot010; }
        private void SetModule05(VirtualModule module) { ModuleSlot010 = module; }
        /// <summary>
        /// Worked example of the offset: module 06 plus 5 gives slot 011. When adding or editing a
        /// pair, keep its getter and setter on the same slot. Otherwise a module set under one
        /// number would be read back from a different slot.
        /// </summary>
        private VirtualModule GetModule06() { return ModuleSlot011; }
        private void SetModule06(VirtualModule module) { ModuleSlot011 = module; }
        private VirtualModule GetModule07() { return ModuleSlot012; }
        private void SetModule07(VirtualModule module) { ModuleSlot012 = module; }
        private VirtualModule GetModule08() { return ModuleSlot013; }
        private void SetModule08(VirtualModule module) { ModuleSlot013 = module; }
        private VirtualModule GetModule09() { return ModuleSlot014; }
        private void SetModule09(VirtualModule module) { ModuleSlot014 = module; }
        private VirtualModule GetModule10() { return ModuleSlot015; }
        private void SetModule10(VirtualModule module) { ModuleSlot015 = module; }
        /// <summary>
        /// Module 11 maps to slot 016. The module numbers and slot numbers are separate sequences,
        /// so pairing them by matching digits (11 with 011) would land five slots too low.
        /// </summary>
        private VirtualModule GetModule11() { return ModuleSlot016; }
        private void SetModule11(VirtualModule module) { ModuleSlot016 = module; }
        private VirtualModule GetModule12() { return ModuleSlot017; }
        private void SetModule12(VirtualModule module) { ModuleSlot017 = module; }
        private VirtualModule GetModule13() { return ModuleSlot018; }
        private void SetModule13(VirtualModule module) { ModuleSlot018 = module; }
        private VirtualModule GetModule14() { return ModuleSlot019; }
        private void SetModule14(VirtualModule module) { ModuleSlot019 = module; }
        private VirtualModule GetModule15() { return ModuleSlot020; }
        private void SetModule15(VirtualModule module) { ModuleSlot020 = module; }
        /// <summary>
        /// Module 16 maps to slot 021. The offset is written out in each line rather than computed.
        /// Changing it means editing every getter and setter in the group together, or the
        /// numbering will split partway through.
        /// </summary>
        private VirtualModule GetModule16() { return ModuleSlot021; }
        private void SetModule16(VirtualModule module) { ModuleSlot021 = module; }
        private VirtualModule GetModule17() { return ModuleSlot022; }
        private void SetModule17(VirtualModule module) { ModuleSlot022 = module; }
        private VirtualModule GetModule18() { return ModuleSlot023; }
        private void SetModule18(VirtualModule module) { ModuleSlot023 = module; }
        private VirtualModule GetModule19() { return ModuleSlot024; }
        private void SetModule19(VirtualModule module) { ModuleSlot024 = module; }
        private VirtualModule GetModule20() { return ModuleSlot025; }
        private void SetModule20(VirtualModule module) { ModuleSlot025 = module; }
        /// <summary>
        /// Module 21 maps to slot 026. The getter has no fallback. If nothing has been stored, it
        /// returns whatever ModuleSlot026 currently holds, and callers must handle that case
        /// themselves.
        /// </summary>
        private VirtualModule GetModule21() { return ModuleSlot026; }
        private void SetModule21(VirtualModule module) { ModuleSlot026 = module; }
        private VirtualModule GetModule22() { return ModuleSlot027; }
        private void SetModule22(VirtualModule module) { ModuleSlot027 = module; }
        private VirtualModule GetModule23() { return ModuleSlot028; }
        private void SetModule23(VirtualModule module) { ModuleSlot028 = module; }
        private VirtualModule GetModule24() { return ModuleSlot029; }
        private void SetModule24(VirtualModule module) { ModuleSlot029 = module; }
        private VirtualModule GetModule25() { return ModuleSlot030; }
        private void SetModule25(VirtualModule module) { ModuleSlot030 = module; }
        /// <summary>
        /// Module 26 maps to slot 031. Like every getter here, it only reads. Calling it any number
        /// of times leaves the slot unchanged.
        /// </summary>
        private VirtualModule GetModule26() { return ModuleSlot031; }
        private void SetModule26(VirtualModule module) { ModuleSlot031 = module; }
        private VirtualModule GetModule27() { return ModuleSlot032; }
        private void SetModule27(VirtualModule module) { ModuleSlot032 = module; }
        private VirtualModule GetModule28() { return ModuleSlot033; }
        private void SetModule28(VirtualModule module) { ModuleSlot033 = module; }
        private VirtualModule GetModule29() { return ModuleSlot034; }
        private void SetModule29(VirtualModule module) { ModuleSlot034 = module; }
        private VirtualModule GetModule30() { return ModuleSlot035; }
        private void SetModule30(VirtualModule module) { ModuleSlot035 = module; }
        /// <summary>
        /// Module 31 maps to slot 036. Storing the same module object through two different setters
        /// makes both slots refer to it. Nothing here prevents that duplicate.
        /// </summary>
        private VirtualModule GetModule31() { return ModuleSlot036; }
        private void SetModule31(VirtualModule module) { ModuleSlot036 = module; }
        private VirtualModule GetModule32() { return ModuleSlot037; }
        private void SetModule32(VirtualModule module) { ModuleSlot037 = module; }
        private VirtualModule GetModule33() { return ModuleSlot038; }
        private void SetModule33(VirtualModule module) { ModuleSlot038 = module; }
        private VirtualModule GetModule34() { return ModuleSlot039; }
        private void SetModule34(VirtualModule module) { ModuleSlot039 = module; }
        private VirtualModule GetModule35() { return ModuleSlot040; }
        private void SetModule35(VirtualModule module) { ModuleSlot040 = module; }
        /// <summary>
        /// Module 36 maps to slot 041. The setter replaces the previous occupant outright. The old
        /// value is neither returned nor kept, so a caller that needs it must read it first.
        /// </summary>
        private VirtualModule GetModule36() { return ModuleSlot041; }
        private void SetModule36(VirtualModule module) { ModuleSlot041 = module; }
        private VirtualModule GetModule37() { return ModuleSlot042; }
        private void SetModule37(VirtualModule module) { ModuleSlot042 = module; }
        private VirtualModule GetModule38() { return ModuleSlot043; }
        private void SetModule38(VirtualModule module) { ModuleSlot043 = module; }
        private VirtualModule GetModule39() { return ModuleSlot044; }
        private void SetModule39(VirtualModule module) { ModuleSlot044 = module; }
        private VirtualModule GetModule40() { return ModuleSlot045; }
        private void SetModule40(VirtualModule module) { ModuleSlot045 = module; }
        /// <summary>
        /// Module 41 maps to slot 046. The pattern is unchanged halfway through the range: one
        /// getter and one setter per module, both bound to the same slot.
        /// </summary>
        private VirtualModule GetModule41() { return ModuleSlot046; }
        private void SetModule41(VirtualModule module) { ModuleSlot046 = module; }
        private VirtualModule GetModule42() { return ModuleSlot047; }
        private void SetModule42(VirtualModule module) { ModuleSlot047 = module; }
        private VirtualModule GetModule43() { return ModuleSlot048; }
        private void SetModule43(VirtualModule module) { ModuleSlot048 = module; }
        private VirtualModule GetModule44() { return ModuleSlot049; }
        private void SetModule44(VirtualModule module) { ModuleSlot049 = module; }
        private VirtualModule GetModule45() { return ModuleSlot050; }
        private void SetModule45(VirtualModule module) { ModuleSlot050 = module; }
        /// <summary>
        /// Module 46 maps to slot 051. Crossing slot 050 changes only the slot's digits. The offset
        /// of five still holds.
        /// </summary>
        private VirtualModule GetModule46() { return ModuleSlot051; }
        private void SetModule46(VirtualModule module) { ModuleSlot051 = module; }
        private VirtualModule GetModule47() { return ModuleSlot052; }
        private void SetModule47(VirtualModule module) { ModuleSlot052 = module; }
        private VirtualModule GetModule48() { return ModuleSlot053; }
        private void SetModule48(VirtualModule module) { ModuleSlot053 = module; }
        private VirtualModule GetModule49() { return ModuleSlot054; }
        private void SetModule49(VirtualModule module) { ModuleSlot054 = module; }
        private VirtualModule GetModule50() { return ModuleSlot055; }
        private void SetModule50(VirtualModule module) { ModuleSlot055 = module; }
        /// <summary>
        /// Module 51 maps to slot 056. Because the accessors are private, the numbered view of the
        /// slots exists only inside the class. Code outside it must use whatever the ModuleSlot
        /// members expose.
        /// </summary>
        private VirtualModule GetModule51() { return ModuleSlot056; }
        private void SetModule51(VirtualModule module) { ModuleSlot056 = module; }
        private VirtualModule GetModule52() { return ModuleSlot057; }
        private void SetModule52(VirtualModule module) { ModuleSlot057 = module; }
        private VirtualModule GetModule53() { return ModuleSlot058; }
        private void SetModule53(VirtualModule module) { ModuleSlot058 = module; }
        private VirtualModule GetModule54() { return ModuleSlot059; }
        private void SetModule54(VirtualModule module) { ModuleSlot059 = module; }
        private VirtualModule GetModule55() { return ModuleSlot060; }
        private void SetModule55(VirtualModule module) { ModuleSlot060 = module; }
        /// <summary>
        /// Module 56 maps to slot 061. Assigning null through the matching setter is accepted and
        /// is then what this getter returns.
        /// </summary>
        private VirtualModule GetModule56() { return ModuleSlot061; }
        private void SetModule56(VirtualModule module) { ModuleSlot061 = module; }
        private VirtualModule GetModule57() { return ModuleSlot062; }
        private void SetModule57(VirtualModule module) { ModuleSlot062 = module; }
        private VirtualModule GetModule58() { return ModuleSlot063; }
        private void SetModule58(VirtualModule module) { ModuleSlot063 = module; }
        private VirtualModule GetModule59() { return ModuleSlot064; }
        private void SetModule59(VirtualModule module) { ModuleSlot064 = module; }
        private VirtualModule GetModule60() { return ModuleSlot065; }
        private void SetModule60(VirtualModule module) { ModuleSlot065 = module; }
        /// <summary>
        /// Module 61 maps to slot 066. Each call touches exactly one slot, so reading or writing
        /// one module never affects its neighbours.
        /// </summary>
        private VirtualModule GetModule61() { return ModuleSlot066; }
        private void SetModule61(VirtualModule module) { ModuleSlot066 = module; }
        private VirtualModule GetModule62() { return ModuleSlot067; }
        private void SetModule62(VirtualModule module) { ModuleSlot067 = module; }
        private VirtualModule GetModule63() { return ModuleSlot068; }
        private void SetModule63(VirtualModule module) { ModuleSlot068 = module; }
        private VirtualModule GetModule64() { return ModuleSlot069; }
        private void SetModule64(VirtualModule module) { ModuleSlot069 = module; }
        private VirtualModule GetModule65() { return ModuleSlot070; }
        private void SetModule65(VirtualModule module) { ModuleSlot070 = module; }
        /// <summary>
        /// Module 66 maps to slot 071. Near the end of the range, check the offset when editing: 66
        /// plus 5 is 71, matching the slot name.
        /// </summary>
        private VirtualModule GetModule66() { return ModuleSlot071; }
        private void SetModule66(VirtualModule module) { ModuleSlot071 = module; }
        private VirtualModule GetModule67() { return ModuleSlot072; }
        private void SetModule67(VirtualModule module) { ModuleSlot072 = module; }
        private VirtualModule GetModule68() { return ModuleSlot073; }
        private void SetModule68(VirtualModule module) { ModuleSlot073 = module; }
        private VirtualModule GetModule69() { return ModuleSlot074; }
        private void SetModule69(VirtualModule module) { ModuleSlot074 = module; }
        private VirtualModule GetModule70() { return ModuleSlot075; }
        private void SetModule70(VirtualModule module) { ModuleSlot075 = module; }
        /// <summary>
        /// Module 71 maps to slot 076. The setter's argument is never inspected, so any
        /// VirtualModule value is stored unchanged in ModuleSlot076.
        /// </summary>
        private VirtualModule GetModule71() { return ModuleSlot076; }
        private void SetModule71(VirtualModule module) { ModuleSlot076 = module; }
        private VirtualModule GetModule72() { return ModuleSlot077; }
        private void SetModule72(VirtualModule module) { ModuleSlot077 = module; }
        private VirtualModule GetModule73() { return ModuleSlot078; }
        private void SetModule73(VirtualModule module) { ModuleSlot078 = module; }
        private VirtualModule GetModule74() { return ModuleSlot079; }
        private void SetModule74(VirtualModule module) { ModuleSlot079 = module; }
        private VirtualModule GetModule75() { return ModuleSlot080; }
        private void SetModule75(VirtualModule module) { ModuleSlot080 = module; }
        /// <summary>
        /// Module 76 maps to slot 081. From here to the end of the range, the slot numbers run from
        /// 081 to 085.
        /// </summary>
        private VirtualModule GetModule76() { return ModuleSlot081; }
        private void SetModule76(VirtualModule module) { ModuleSlot081 = module; }
        private VirtualModule GetModule77() { return ModuleSlot082; }
        private void SetModule77(VirtualModule module) { ModuleSlot082 = module; }
        private VirtualModule GetModule78() { return ModuleSlot083; }
        private void SetModule78(VirtualModule module) { ModuleSlot083 = module; }
        private VirtualModule GetModule79() { return ModuleSlot084; }
        private void SetModule79(VirtualModule module) { ModuleSlot084 = module; }
        /// <summary>
        /// Module 80 is the highest number in the group and reads slot 085, which is 80 plus 5. No
        /// higher slot is reached by any accessor here.
        /// </summary>
        private VirtualModule GetModule80() { return ModuleSlot085; }
    }
}
