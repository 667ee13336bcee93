/*
 * Translates numbered module slots into the class's ModuleSlot properties, offering point
 * predicates for inputs and auxiliaries, and defining PostSharp location bindings for the
 * IPAddress, Port, OnlineInput and Energizer1 to Energizer3 properties. The slot accessors form a
 * fixed table: slot N is read from and written to the property numbered N plus 85, so slot 0 lands
 * on ModuleSlot085 and slot 43 on ModuleSlot128. Each binding is a singleton built in its static
 * constructor. The constructor first resolves the property's getter and setter by name, then
 * creates the instance. An aspect working through a binding reaches the stored value via helper
 * methods such as GetConfigText or GetModuleSlotA, not through the property itself.
 */
using System;
using System.Collections.Concurrent;
using System.Security.Principal;
using IXLAVO.ORM.Mapping;
using IXLAVO.ORM;
using System.ComponentModel.DataAnnotations;
using System.Diagnostics.CodeAnalysis;
using System.Net.Sockets;
using IXLAVO.Util;
using Type = System.Type;
using Newtonsoft.Json;
using System.Reflection;

namespace IXLAVO.Integriti.DbObjects { 
public partial class NemTekCTProgramming:
    CommsTaskProgramming
{
        /// <summary>
        /// Slot indices are shifted by 85 when mapped to properties, so writing slot 0 stores into
        /// ModuleSlot085; the matching reader for this slot follows the same offset.
        /// </summary>
        private void WriteModuleSlot0(VirtualModule value) {
            ModuleSlot085 = value;
        }

        /// <summary>
        /// Readers and writers come in pairs sharing one offset; changing the target of only one
        /// half of a pair would make a slot read back a different property than it was written to.
        /// </summary>
        private VirtualModule ReadModuleSlot1() {
            return ModuleSlot086;
        }

        private void WriteModuleSlot1(VirtualModule value) {
            ModuleSlot086 = value;
        }

        private VirtualModule ReadModuleSlot2() {
            return ModuleSlot087;
        }

        private void WriteModuleSlot2(VirtualModule value) {
            ModuleSlot087 = value;
        }

        private VirtualModule ReadModuleSlot3() {
            return ModuleSlot088;
        }

        private void WriteModuleSlot3(VirtualModule value) {
            ModuleSlot088 = value;
        }

        private VirtualModule ReadModuleSlot4() {
            return ModuleSlot089;
        }

        private void WriteModuleSlot4(VirtualModule value) {
            ModuleSlot089 = value;
        }

        private VirtualModule ReadModuleSlot5() {
            return ModuleSlot090;
        }

        private void WriteModuleSlot5(VirtualModule value) {
            ModuleSlot090 = value;
        }

        private VirtualModule ReadModuleSlot6() {
            return ModuleSlot091;
        }

        private void WriteModuleSlot6(VirtualModule value) {
            ModuleSlot091 = value;
        }

        private VirtualModule ReadModuleSlot7() {
            return ModuleSlot092;
        }

        private void WriteModuleSlot7(VirtualModule value) {
            ModuleSlot092 = value;
        }

        private VirtualModule ReadModuleSlot8() {
            return ModuleSlot093;
        }

        private void WriteModuleSlot8(VirtualModule value) {
            ModuleSlot093 = value;
        }

        private VirtualModule ReadModuleSlot9() {
            return ModuleSlot094;
        }

        private void WriteModuleSlot9(VirtualModule value) {
            ModuleSlot094 = value;
        }

        /// <summary>
        /// Worked example of the offset: slot 10 plus 85 gives ModuleSlot095, the same property
        /// WriteModuleSlot10 stores into.
        /// </summary>
        private VirtualModule ReadModuleSlot10() {
            return ModuleSlot095;
        }

        private void WriteModuleSlot10(VirtualModule value) {
            ModuleSlot095 = value;
        }

        private VirtualModule ReadModuleSlot11() {
            return ModuleSlot096;
        }

        private void WriteModuleSlot11(VirtualModule value) {
            ModuleSlot096 = value;
        }

        private VirtualModule ReadModuleSlot12() {
            return ModuleSlot097;
        }

        private void WriteModuleSlot12(VirtualModule value) {
            ModuleSlot097 = value;
        }

        private VirtualModule ReadModuleSlot13() {
            return ModuleSlot098;
        }

        private void WriteModuleSlot13(VirtualModule value) {
            ModuleSlot098 = value;
        }

        private VirtualModule ReadModuleSlot14() {
            return ModuleSlot099;
        }

        private void WriteModuleSlot14(VirtualModule value) {
            ModuleSlot099 = value;
        }

        /// <summary>
        /// Slot 15 is where the target property numbering reaches three digits with ModuleSlot100;
        /// the offset of 85 still holds unchanged.
        /// </summary>
        private VirtualModule ReadModuleSlot15() {
            return ModuleSlot100;
        }

        private void WriteModuleSlot15(VirtualModule value) {
            ModuleSlot100 = value;
        }

        private VirtualModule ReadModuleSlot16() {
            return ModuleSlot101;
        }

        private void WriteModuleSlot16(VirtualModule value) {
            ModuleSlot101 = value;
        }

        private VirtualModule ReadModuleSlot17() {
            return ModuleSlot102;
        }

        private void WriteModuleSlot17(VirtualModule value) {
            ModuleSlot102 = value;
        }

        private VirtualModule ReadModuleSlot18() {
            return ModuleSlot103;
        }

        private void WriteModuleSlot18(VirtualModule value) {
            ModuleSlot103 = value;
        }

        private VirtualModule ReadModuleSlot19() {
            return ModuleSlot104;
        }

        private void WriteModuleSlot19(VirtualModule value) {
            ModuleSlot104 = value;
        }

        private VirtualModule ReadModuleSlot20() {
            return ModuleSlot105;
        }

        private void WriteModuleSlot20(VirtualModule value) {
            ModuleSlot105 = value;
        }

        private VirtualModule ReadModuleSlot21() {
            return ModuleSlot106;
        }

        private void WriteModuleSlot21(VirtualModule value) {
            ModuleSlot106 = value;
        }

        private VirtualModule ReadModuleSlot22() {
            return ModuleSlot107;
        }

        private void WriteModuleSlot22(VirtualModule value) {
            ModuleSlot107 = value;
        }

        private VirtualModule ReadModuleSlot23() {
            return ModuleSlot108;
        }

        private void WriteModuleSlot23(VirtualModule value) {
            ModuleSlot108 = value;
        }

        private VirtualModule ReadModuleSlot24() {
            return ModuleSlot109;
        }

        private void WriteModuleSlot24(VirtualModule value) {
            ModuleSlot109 = value;
        }

        private VirtualModule ReadModuleSlot25() {
            return ModuleSlot110;
        }

        private void WriteModuleSlot25(VirtualModule value) {
            ModuleSlot110 = value;
        }

        private VirtualModule ReadModuleSlot26() {
            return ModuleSlot111;
        }

        private void WriteModuleSlot26(VirtualModule value) {
            ModuleSlot111 = value;
        }

        private VirtualModule ReadModuleSlot27() {
            return ModuleSlot112;
        }

        private void WriteModuleSlot27(VirtualModule value) {
            ModuleSlot112 = value;
        }

        private VirtualModule ReadModuleSlot28() {
            return ModuleSlot113;
        }

        private void WriteModuleSlot28(VirtualModule value) {
            ModuleSlot113 = value;
        }

        private VirtualModule ReadModuleSlot29() {
            return ModuleSlot114;
        }

        private void WriteModuleSlot29(VirtualModule value) {
            ModuleSlot114 = value;
        }

        private VirtualModule ReadModuleSlot30() {
            return ModuleSlot115;
        }

        private void WriteModuleSlot30(VirtualModule value) {
            ModuleSlot115 = value;
        }

        private VirtualModule ReadModuleSlot31() {
            return ModuleSlot116;
        }

        private void WriteModuleSlot31(VirtualModule value) {
            ModuleSlot116 = value;
        }

        private VirtualModule ReadModuleSlot32() {
            return ModuleSlot117;
        }

        private void WriteModuleSlot32(VirtualModule value) {
            ModuleSlot117 = value;
        }

        private VirtualModule ReadModuleSlot33() {
            return ModuleSlot118;
        }

        private void WriteModuleSlot33(VirtualModule value) {
            ModuleSlot118 = value;
        }

        private VirtualModule ReadModuleSlot34() {
            return ModuleSlot119;
        }

        private void WriteModuleSlot34(VirtualModule value) {
            ModuleSlot119 = value;
        }

        private VirtualModule ReadModuleSlot35() {
            return ModuleSlot120;
        }

        private void WriteModuleSlot35(VirtualModule value) {
            ModuleSlot120 = value;
        }

        private VirtualModule ReadModuleSlot36() {
            return ModuleSlot121;
        }

        private void WriteModuleSlot36(VirtualModule value) {
            ModuleSlot121 = value;
        }

        private VirtualModule ReadModuleSlot37() {
            return ModuleSlot122;
        }

        private void WriteModuleSlot37(VirtualModule value) {
            ModuleSlot122 = value;
        }

        private VirtualModule ReadModuleSlot38() {
            return ModuleSlot123;
        }

        private void WriteModuleSlot38(VirtualModule value) {
            ModuleSlot123 = value;
        }

        private VirtualModule ReadModuleSlot39() {
            return ModuleSlot124;
        }

        private void WriteModuleSlot39(VirtualModule value) {
            ModuleSlot124 = value;
        }

        private VirtualModule ReadModuleSlot40() {
            return ModuleSlot125;
        }

        private void WriteModuleSlot40(VirtualModule value) {
            ModuleSlot125 = value;
        }

        private VirtualModule ReadModuleSlot41() {
            return ModuleSlot126;
        }

        private void WriteModuleSlot41(VirtualModule value) {
            ModuleSlot126 = value;
        }

        private VirtualModule ReadModuleSlot42() {
            return ModuleSlot127;
        }

        private void WriteModuleSlot42(VirtualModule value) {
            ModuleSlot127 = value;
        }

        private VirtualModule ReadModuleSlot43() {
            return ModuleSlot128;
        }

        /// <summary>
        /// Last slot accessor in the table: slot 43 maps to ModuleSlot128, so the table covers
        /// properties ModuleSlot085 through ModuleSlot128 inclusive.
        /// </summary>
        private void WriteModuleSlot43(VirtualModule value) {
            ModuleSlot128 = value;
        }

        /// <summary>
        /// Holds the point tests used to filter Input and Auxiliary records; the static Func fields
        /// and the Instance singleton let callers keep delegates bound to these methods rather than
        /// building new ones each time.
        /// </summary>
        [Serializable]
        private sealed class Predicates {
            /// <summary>
            /// Delegate fields are static and mutable, so every caller sees whatever delegate was
            /// last assigned; nothing in this class assigns them.
            /// </summary>
            public static Func<Input, bool> InputHasPoint;
            public static Func<Auxiliary, bool> AuxiliaryHasPoint;
            public static Func<Input, bool> IsLowInputPoint;
            public static Func<Auxiliary, bool> IsLowAuxiliaryPoint;
            /// <summary>
            /// Single shared instance whose internal methods the static delegate fields can be
            /// bound to.
            /// </summary>
            public static readonly Predicates Instance = new Predicates();

            public Predicates() {
            }

            /// <summary>
            /// An input counts as having a point only when its PointNumber, converted to int, is a
            /// key in the shared InputPointNames dictionary; a number absent from that dictionary
            /// yields false.
            /// </summary>
            internal bool HasInputPoint(Input input) {
                return NemTekCTProgramming.InputPointNames.ContainsKey((int)input.PointNumber);
            }

            /// <summary>
            /// Same lookup as HasInputPoint but against AuxiliaryPointNames, so inputs and
            /// auxiliaries with equal point numbers are judged by separate tables.
            /// </summary>
            internal bool HasAuxiliaryPoint(Auxiliary auxiliary) {
                return NemTekCTProgramming.AuxiliaryPointNames.ContainsKey((int)auxiliary.PointNumber);
            }

            /// <summary>
            /// The bound is inclusive: point 8 is low and point 9 is not, and any number below 8
            /// also counts as low.
            /// </summary>
            internal bool IsLowInputPoint2(Input input) {
                return input.PointNumber <= 8;
            }

            /// <summary>
            /// Uses the same inclusive limit of 8 as the input test, so both point kinds split at
            /// the same number.
            /// </summary>
            internal bool IsLowAuxiliaryPoint2(Auxiliary auxiliary) {
                return auxiliary.PointNumber <= 8;
            }
        }

        /// <summary>
        /// Carries one VirtualModule through a query over energizers; Module is null after
        /// construction until a caller assigns it.
        /// </summary>
        private sealed class EnergizerQueryContext {
            public VirtualModule Module;

            public EnergizerQueryContext() {
            }
        }

        /// <summary>
        /// Same shape as EnergizerQueryContext, kept as a separate type so I/O card queries carry
        /// their module independently of energizer queries.
        /// </summary>
        private sealed class IoCardQueryContext {
            public VirtualModule Module;

            public IoCardQueryContext() {
            }
        }

}
}
namespace IXLAVO.Integriti.DbObjects
{
    using global::System;
    using global::System.Reflection;
    using global::System.Diagnostics.CodeAnalysis;
    using global::PostSharp.Aspects.Internals;
    using global::PostSharp.Aspects;
    using global::PostSharp.Serialization;
    using global::PostSharp.Extensibility;
    using global::PostSharp.Reflection;

    partial class NemTekCTProgramming
    {
        /// <summary>
        /// Lets a PostSharp location aspect on IPAddress read and write the underlying value
        /// without re-entering the intercepted property; the string value travels through
        /// GetConfigText and SetConfigText.
        /// </summary>
        [DebuggerAspectGeneratedCode]
        private sealed class IPAddressBinding : LocationBinding<string> {
            /// <summary>
            /// Set once by the static constructor, so it is non-null before any static member of
            /// this binding is used.
            /// </summary>
            public static IPAddressBinding Instance;
            private static LocationInfo locationInfo;

            private IPAddressBinding() {
            }

            static IPAddressBinding() {
                // The getter is looked up with no parameters and the setter with one string
                // parameter; if the property were renamed or retyped these lookups would no longer
                // find the accessors.
                locationInfo = ReflectionHelper.GetLocation(typeof(NemTekCTProgramming), typeof(NemTekCTProgramming).GetMethod("get_IPAddress", new Type[] { }), typeof(NemTekCTProgramming).GetMethod("set_IPAddress", new Type[] { typeof(string) }));
                Instance = new IPAddressBinding();
            }

            /// <summary>
            /// Returns a fixed identifier one lower than PortBinding's; each binding in this class
            /// uses its own value, and a new instance is created on every read.
            /// </summary>
            public override DeclarationIdentifier DeclarationIdentifier {
                get {
                    return new DeclarationIdentifier(6772784124357640193L);
                }
            }

            public override LocationInfo LocationInfo {
                get {
                    return locationInfo;
                }
            }

            /// <summary>
            /// The instance argument is cast to NemTekCTProgramming, so passing any other object
            /// type throws an InvalidCastException; the value comes from GetConfigText rather than
            /// the IPAddress property.
            /// </summary>
            public override string GetValue(ref object instance, Arguments index, object aspectArgs) {
                string value = ((NemTekCTProgramming)instance).GetConfigText();
                return value;
            }

            /// <summary>
            /// Stores through SetConfigText, the counterpart of the read path, so a value written
            /// here is what GetValue returns next.
            /// </summary>
            public override void SetValue(ref object instance, Arguments index, string value, object aspectArgs) {
                ((NemTekCTProgramming)instance).SetConfigText(value);
            }
        }

        /// <summary>
        /// Same pattern as IPAddressBinding for the ushort Port property, routed to GetConfigPort
        /// and SetConfigPort.
        /// </summary>
        [DebuggerAspectGeneratedCode]
        private sealed class PortBinding : LocationBinding<ushort> {
            public static PortBinding Instance;
            private static LocationInfo locationInfo;

            private PortBinding() {
            }

            static PortBinding() {
                // The setter lookup names ushort as its parameter type; a Port property of any
                // other type would not match.
                locationInfo = ReflectionHelper.GetLocation(typeof(NemTekCTProgramming), typeof(NemTekCTProgramming).GetMethod("get_Port", new Type[] { }), typeof(NemTekCTProgramming).GetMethod("set_Port", new Type[] { typeof(ushort) }));
                Instance = new PortBinding();
            }

            public override DeclarationIdentifier DeclarationIdentifier {
                get {
                    return new DeclarationIdentifier(6772784124357640194L);
                }
            }

            public override LocationInfo LocationInfo {
                get {
                    return locationInfo;
                }
            }

            /// <summary>
            /// Reads the port through GetConfigPort after casting the boxed instance to the owning
            /// class.
            /// </summary>
            public override ushort GetValue(ref object instance, Arguments index, object aspectArgs) {
                ushort value = ((NemTekCTProgramming)instance).GetConfigPort();
                return value;
            }

            public override void SetValue(ref object instance, Arguments index, ushort value, object aspectArgs) {
                ((NemTekCTProgramming)instance).SetConfigPort(value);
            }
        }

        /// <summary>
        /// Binds the OnlineInput property, whose value is an Input record, to the GetInputSource
        /// and SetInputSource helpers.
        /// </summary>
        [DebuggerAspectGeneratedCode]
        private sealed class OnlineInputBinding : LocationBinding<Input> {
            public static OnlineInputBinding Instance;
            private static LocationInfo locationInfo;

            private OnlineInputBinding() {
            }

            static OnlineInputBinding() {
                // Accessors are resolved by their compiled names get_OnlineInput and
                // set_OnlineInput, with Input as the setter parameter type.
                locationInfo = ReflectionHelper.GetLocation(typeof(NemTekCTProgramming), typeof(NemTekCTProgramming).GetMethod("get_OnlineInput", new Type[] { }), typeof(NemTekCTProgramming).GetMethod("set_OnlineInput", new Type[] { typeof(Input) }));
                Instance = new OnlineInputBinding();
            }

            public override DeclarationIdentifier DeclarationIdentifier {
                get {
                    return new DeclarationIdentifier(6772784124357640195L);
                }
            }

            public override LocationInfo LocationInfo {
                get {
                    return locationInfo;
                }
            }

            /// <summary>
            /// Returns whatever GetInputSource yields, including null when that helper does.
            /// </summary>
            public override Input GetValue(ref object instance, Arguments index, object aspectArgs) {
                Input value = ((NemTekCTProgramming)instance).GetInputSource();
                return value;
            }

            public override void SetValue(ref object instance, Arguments index, Input value, object aspectArgs) {
                ((NemTekCTProgramming)instance).SetInputSource(value);
            }
        }

        /// <summary>
        /// First of three energizer bindings; each forwards a VirtualModule to its own lettered
        /// helper, here GetModuleSlotA and SetModuleSlotA.
        /// </summary>
        [DebuggerAspectGeneratedCode]
        private sealed class Energizer1Binding : LocationBinding<VirtualModule> {
            public static Energizer1Binding Instance;
            private static LocationInfo locationInfo;

            private Energizer1Binding() {
            }

            static Energizer1Binding() {
                // Resolves Energizer1's accessors; Instance is assigned only after locationInfo,
                // so LocationInfo is already populated when the singleton becomes reachable.
                locationInfo = ReflectionHelper.GetLocation(typeof(NemTekCTProgramming), typeof(NemTekCTProgramming).GetMethod("get_Energizer1", new Type[] { }), typeof(NemTekCTProgramming).GetMethod("set_Energizer1", new Type[] { typeof(VirtualModule) }));
                Instance = new Energizer1Binding();
            }

            public override DeclarationIdentifier DeclarationIdentifier {
                get {
                    return new DeclarationIdentifier(6772784124357640196L);
                }
            }

            public override LocationInfo LocationInfo {
                get {
                    return locationInfo;
                }
            }

            /// <summary>
            /// Energizer1 reads through GetModuleSlotA; the letters A, B and C pair with
            /// Energizer1, 2 and 3 in order.
            /// </summary>
            public override VirtualModule GetValue(ref object instance, Arguments index, object aspectArgs) {
                VirtualModule value = ((NemTekCTProgramming)instance).GetModuleSlotA();
                return value;
            }

            public override void SetValue(ref object instance, Arguments index, VirtualModule value, object aspectArgs) {
                ((NemTekCTProgramming)instance).SetModuleSlotA(value);
            }
        }

        /// <summary>
        /// Second energizer binding, forwarding to GetModuleSlotB and SetModuleSlotB.
        /// </summary>
        [DebuggerAspectGeneratedCode]
        private sealed class Energizer2Binding : LocationBinding<VirtualModule> {
            public static Energizer2Binding Instance;
            private static LocationInfo locationInfo;

            private Energizer2Binding() {
            }

            static Energizer2Binding() {
                locationInfo = ReflectionHelper.GetLocation(typeof(NemTekCTProgramming), typeof(NemTekCTProgramming).GetMethod("get_Energizer2", new Type[] { }), typeof(NemTekCTProgramming).GetMethod("set_Energizer2", new Type[] { typeof(VirtualModule) }));
                Instance = new Energizer2Binding();
            }

            public override DeclarationIdentifier DeclarationIdentifier {
                get {
                    return new DeclarationIdentifier(6772784124357640197L);
                }
            }

            public override LocationInfo LocationInfo {
                get {
                    return locationInfo;
                }
            }

            /// <summary>
            /// Reads Energizer2 through GetModuleSlotB after the same cast as the other bindings.
            /// </summary>
            public override VirtualModule GetValue(ref object instance, Arguments index, object aspectArgs) {
                VirtualModule value = ((NemTekCTProgramming)instance).GetModuleSlotB();
                return value;
            }

            public override void SetValue(ref object instance, Arguments index, VirtualModule value, object aspectArgs) {
                ((NemTekCTProgramming)instance).SetModuleSlotB(value);
            }
        }

        [DebuggerAspectGeneratedCode]
        private sealed partial class Energizer3Binding : LocationBinding<VirtualModule> {
            /// <summary>
            /// Third energizer binding; unlike the others this class is declared partial, but its
            /// members follow the same singleton pattern.
            /// </summary>
            public static Energizer3Binding Instance;
            private static LocationInfo locationInfo;

            private Energizer3Binding() {
            }

            static Energizer3Binding() {
                // Looks up get_Energizer3 and set_Energizer3 with a VirtualModule setter
                // parameter, matching the Energizer1 and Energizer2 lookups.
                locationInfo = ReflectionHelper.GetLocation(typeof(NemTekCTProgramming), typeof(NemTekCTProgramming).GetMethod("get_Energizer3", new Type[] { }), typeof(NemTekCTProgramming).GetMethod("set_Energizer3", new Type[] { typeof(VirtualModule) }));
                Instance = new Energizer3Binding();
            }

            public override DeclarationIdentifier DeclarationIdentifier {
                get {
                    return new DeclarationIdentifier(6772784124357640198L);
                }
            }

            public override LocationInfo LocationInfo {
                get {
                    return locationInfo;
                }
            }

            /// <summary>
            /// Energizer3 reads through GetModuleSlotC, completing the A, B, C sequence used by the
            /// energizer bindings.
            /// </summary>
            public override VirtualModule GetValue(ref object instance, Arguments index, object aspectArgs) {
                VirtualModule value = ((NemTekCTProgramming)instance).GetModuleSlotC();
                return value;
            }

            /// <summary>
            /// Writes go to SetModuleSlotC, so assigning Energizer3 through an aspect updates the
            /// same storage that GetModuleSlotC reads back.
            /// </summary>
            public override void SetValue(ref object instance, Arguments index, VirtualModule value, object aspectArgs) {
                ((NemTekCTProgramming)instance).SetModuleSlotC(value);
            }
        }

    }
}
