/*
 * Gives MenuGroup private get/set pairs over its backing fields. Most of the fields are bool, plus
 * one each of ActionGroups, ReviewBase.Levels and ReviewClassificationFlags, and every pair reads
 * or writes its field directly. It also nests PostSharp LocationBinding<bool> singletons, one for
 * each Boolean property from MainArea through MainLists, so aspect code has a typed way to read
 * and write those properties. Each binding's static constructor resolves the property's public
 * get_/set_ accessors once and caches the resulting LocationInfo. The value methods cast the boxed
 * instance to MenuGroup and call a matching GetOptionFlagNN or SetOptionFlagNN method. A binding
 * keeps no per-object state, so its single Instance serves every MenuGroup.
 */
using IXLAVO.ORM;
using IXLAVO.ORM.Mapping;
using System;
namespace IXLAVO.Integriti.DbObjects
{
    public partial class MenuGroup : GlobalEntity
    {
        /// <summary>
        /// Stores the value straight into flag01. This method does no validation and raises no
        /// change notification, so anything that reacts to the change has to happen in the caller
        /// or the aspect that wraps it.
        /// </summary>
        private void SetFlag01(bool value)
        {
            this.flag01 = value;
        }

        /// <summary>
        /// Returns the field's current value. A bool field that was never assigned reads as false,
        /// so a fresh MenuGroup reports false here until a setter or loader writes it.
        /// </summary>
        private bool GetFlag02()
        {
            return this.flag02;
        }

        /// <summary>
        /// Overwrites flag02 unconditionally; writing the same value twice does the same thing as
        /// writing it once.
        /// </summary>
        private void SetFlag02(bool value)
        {
            this.flag02 = value;
        }

        private bool GetFlag03()
        {
            return this.flag03;
        }

        private void SetFlag03(bool value)
        {
            this.flag03 = value;
        }

        private bool GetFlag04()
        {
            return this.flag04;
        }

        private void SetFlag04(bool value)
        {
            this.flag04 = value;
        }

        private bool GetFlag05()
        {
            return this.flag05;
        }

        private void SetFlag05(bool value)
        {
            this.flag05 = value;
        }

        private bool GetFlag06()
        {
            return this.flag06;
        }

        private void SetFlag06(bool value)
        {
            this.flag06 = value;
        }

        private bool GetFlag07()
        {
            return this.flag07;
        }

        private void SetFlag07(bool value)
        {
            this.flag07 = value;
        }

        private bool GetFlag08()
        {
            return this.flag08;
        }

        private void SetFlag08(bool value)
        {
            this.flag08 = value;
        }

        private bool GetFlag09()
        {
            return this.flag09;
        }

        private void SetFlag09(bool value)
        {
            this.flag09 = value;
        }

        private bool GetFlag10()
        {
            return this.flag10;
        }

        private void SetFlag10(bool value)
        {
            this.flag10 = value;
        }

        private bool GetFlag11()
        {
            return this.flag11;
        }

        private void SetFlag11(bool value)
        {
            this.flag11 = value;
        }

        /// <summary>
        /// Returns the stored ActionGroups value unchanged; this accessor does no copying or
        /// lookup.
        /// </summary>
        private ActionGroups GetActionGroups()
        {
            return this.actionGroups;
        }

        /// <summary>
        /// Assigns the ActionGroups value as given, with no null or range check here. Whatever the
        /// caller passes is what GetActionGroups later returns.
        /// </summary>
        private void SetActionGroups(ActionGroups value)
        {
            this.actionGroups = value;
        }

        private bool GetFlag13()
        {
            return this.flag13;
        }

        private void SetFlag13(bool value)
        {
            this.flag13 = value;
        }

        private bool GetFlag14()
        {
            return this.flag14;
        }

        private void SetFlag14(bool value)
        {
            this.flag14 = value;
        }

        private bool GetFlag15()
        {
            return this.flag15;
        }

        private void SetFlag15(bool value)
        {
            this.flag15 = value;
        }

        private bool GetFlag16()
        {
            return this.flag16;
        }

        private void SetFlag16(bool value)
        {
            this.flag16 = value;
        }

        private bool GetFlag17()
        {
            return this.flag17;
        }

        private void SetFlag17(bool value)
        {
            this.flag17 = value;
        }

        private bool GetFlag18()
        {
            return this.flag18;
        }

        private void SetFlag18(bool value)
        {
            this.flag18 = value;
        }

        private bool GetFlag19()
        {
            return this.flag19;
        }

        private void SetFlag19(bool value)
        {
            this.flag19 = value;
        }

        private bool GetFlag20()
        {
            return this.flag20;
        }

        private void SetFlag20(bool value)
        {
            this.flag20 = value;
        }

        private bool GetFlag21()
        {
            return this.flag21;
        }

        private void SetFlag21(bool value)
        {
            this.flag21 = value;
        }

        private bool GetFlag22()
        {
            return this.flag22;
        }

        private void SetFlag22(bool value)
        {
            this.flag22 = value;
        }

        private bool GetFlag23()
        {
            return this.flag23;
        }

        private void SetFlag23(bool value)
        {
            this.flag23 = value;
        }

        private bool GetFlag24()
        {
            return this.flag24;
        }

        private void SetFlag24(bool value)
        {
            this.flag24 = value;
        }

        private bool GetFlag25()
        {
            return this.flag25;
        }

        private void SetFlag25(bool value)
        {
            this.flag25 = value;
        }

        private bool GetFlag26()
        {
            return this.flag26;
        }

        private void SetFlag26(bool value)
        {
            this.flag26 = value;
        }

        /// <summary>
        /// Returns the stored ReviewBase.Levels value exactly as last assigned, or the type's
        /// default if nothing has been set yet.
        /// </summary>
        private ReviewBase.Levels GetLevel()
        {
            return this.level;
        }

        /// <summary>
        /// Writes the level without checking it against any allowed set, so the caller is
        /// responsible for passing a meaningful ReviewBase.Levels value.
        /// </summary>
        private void SetLevel(ReviewBase.Levels value)
        {
            this.level = value;
        }

        /// <summary>
        /// Returns the ReviewClassificationFlags field as a single value and does not split or
        /// filter it.
        /// </summary>
        private ReviewClassificationFlags GetClassificationFlags()
        {
            return this.classificationFlags;
        }

        /// <summary>
        /// Replaces the whole ReviewClassificationFlags value rather than merging it with the old
        /// one. Callers that want to change one part must read it first, modify it, and write back
        /// the full value.
        /// </summary>
        private void SetClassificationFlags(ReviewClassificationFlags value)
        {
            this.classificationFlags = value;
        }

        /// <summary>
        /// The remaining pairs, flag29 through flag37, follow the same plain read/write pattern as
        /// the earlier bool accessors.
        /// </summary>
        private bool GetFlag29()
        {
            return this.flag29;
        }

        private void SetFlag29(bool value)
        {
            this.flag29 = value;
        }

        private bool GetFlag30()
        {
            return this.flag30;
        }

        private void SetFlag30(bool value)
        {
            this.flag30 = value;
        }

        private bool GetFlag31()
        {
            return this.flag31;
        }

        private void SetFlag31(bool value)
        {
            this.flag31 = value;
        }

        private bool GetFlag32()
        {
            return this.flag32;
        }

        private void SetFlag32(bool value)
        {
            this.flag32 = value;
        }

        private bool GetFlag33()
        {
            return this.flag33;
        }

        private void SetFlag33(bool value)
        {
            this.flag33 = value;
        }

        private bool GetFlag34()
        {
            return this.flag34;
        }

        private void SetFlag34(bool value)
        {
            this.flag34 = value;
        }

        private bool GetFlag35()
        {
            return this.flag35;
        }

        private void SetFlag35(bool value)
        {
            this.flag35 = value;
        }

        private bool GetFlag36()
        {
            return this.flag36;
        }

        private void SetFlag36(bool value)
        {
            this.flag36 = value;
        }

        private bool GetFlag37()
        {
            return this.flag37;
        }

        /// <summary>
        /// Last of the bool setters; like the others, it assigns the field and returns.
        /// </summary>
        private void SetFlag37(bool value)
        {
            this.flag37 = value;
        }

        /// <summary>
        /// Binds the MainArea property for PostSharp location aspects. Reads and writes go through
        /// GetOptionFlag01/SetOptionFlag01 on the target MenuGroup rather than through reflection
        /// on each access.
        /// </summary>
        [PostSharp.Aspects.Internals.DebuggerAspectGeneratedCode]
        private sealed class MainAreaBinding : PostSharp.Aspects.Internals.LocationBinding<Boolean>
        {
            /// <summary>
            /// Runs once per AppDomain, before the first use of Instance or cachedLocation. The
            /// reflection lookup below is therefore paid once, and every later LocationInfo read
            /// returns the same cached object.
            /// </summary>
            static MainAreaBinding()
            {
                // Looks up the accessors by their compiled names: get_MainArea with an empty
                // parameter list and set_MainArea taking one Boolean. Type.GetMethod(string,
                // Type[]) searches public methods only, so renaming the property, changing its
                // type or making it non-public leaves these lookups returning null.
                cachedLocation = PostSharp.Reflection.ReflectionHelper.GetLocation(typeof(MenuGroup), typeof(MenuGroup).GetMethod("get_MainArea", new System.Type[0]), typeof(MenuGroup).GetMethod("set_MainArea", new System.Type[] { typeof(Boolean) }));
                // Builds the shared singleton after the location is cached, so Instance is never
                // observed without its LocationInfo already in place.
                Instance = new MainAreaBinding();
            }

            /// <summary>
            /// Private so that Instance stays the only object of this type; the binding carries no
            /// fields that would need setting up here.
            /// </summary>
            private MainAreaBinding()
            {
            }

            /// <summary>
            /// Returns a fixed identifier on every call. The sibling bindings below use consecutive
            /// values, from 6772784124378939393 for MainArea up to 6772784124378939402 for
            /// MainControl, so each property has a distinct one.
            /// </summary>
            public override PostSharp.Reflection.DeclarationIdentifier DeclarationIdentifier
            {
                get
                {
                    return new PostSharp.Reflection.DeclarationIdentifier(6772784124378939393L);
                }
            }

            /// <summary>
            /// Hands back the object cached by the static constructor instead of resolving the
            /// accessors again on each call.
            /// </summary>
            public override PostSharp.Reflection.LocationInfo LocationInfo
            {
                get
                {
                    return MenuGroup.MainAreaBinding.cachedLocation;
                }
            }

            /// <summary>
            /// Takes the target boxed as object by reference. The cast to MenuGroup throws
            /// InvalidCastException for any other type, and a null instance fails with
            /// NullReferenceException on the method call. The flag comes from GetOptionFlag01.
            /// </summary>
            public override bool GetValue(ref object instance, PostSharp.Aspects.Arguments index, object aspectArgs)
            {
                bool local = ((MenuGroup)instance).GetOptionFlag01();
                return local;
            }

            /// <summary>
            /// Mirrors GetValue: same cast, same failure cases, and the new value is passed on to
            /// SetOptionFlag01 unchanged.
            /// </summary>
            public override void SetValue(ref object instance, PostSharp.Aspects.Arguments index, bool value, object aspectArgs)
            {
                ((MenuGroup)instance).SetOptionFlag01(value);
            }

            /// <summary>
            /// Public and assigned only in the static constructor. Code that wants this binding
            /// reads this field rather than constructing one.
            /// </summary>
            public static MenuGroup.MainAreaBinding Instance;
            /// <summary>
            /// Filled once by the static constructor and read by the LocationInfo getter.
            /// </summary>
            private static PostSharp.Reflection.LocationInfo cachedLocation;
        }

        /// <summary>
        /// Binds MainInfo. It has the same shape as MainAreaBinding, but its value methods route to
        /// GetOptionFlag02/SetOptionFlag02 and it carries identifier 6772784124378939394.
        /// </summary>
        [PostSharp.Aspects.Internals.DebuggerAspectGeneratedCode]
        private sealed class MainInfoBinding : PostSharp.Aspects.Internals.LocationBinding<Boolean>
        {
            static MainInfoBinding()
            {
                // Resolves get_MainInfo and set_MainInfo(Boolean). A change to the MainInfo
                // property's name or type must be matched in these strings, because the compiler
                // does not check them.
                cachedLocation = PostSharp.Reflection.ReflectionHelper.GetLocation(typeof(MenuGroup), typeof(MenuGroup).GetMethod("get_MainInfo", new System.Type[0]), typeof(MenuGroup).GetMethod("set_MainInfo", new System.Type[] { typeof(Boolean) }));
                Instance = new MainInfoBinding();
            }

            private MainInfoBinding()
            {
            }

            public override PostSharp.Reflection.DeclarationIdentifier DeclarationIdentifier
            {
                get
                {
                    return new PostSharp.Reflection.DeclarationIdentifier(6772784124378939394L);
                }
            }

            public override PostSharp.Reflection.LocationInfo LocationInfo
            {
                get
                {
                    return MenuGroup.MainInfoBinding.cachedLocation;
                }
            }

            /// <summary>
            /// Reads the flag through GetOptionFlag02. The index and aspect arguments do not affect
            /// the result here.
            /// </summary>
            public override bool GetValue(ref object instance, PostSharp.Aspects.Arguments index, object aspectArgs)
            {
                bool local = ((MenuGroup)instance).GetOptionFlag02();
                return local;
            }

            public override void SetValue(ref object instance, PostSharp.Aspects.Arguments index, bool value, object aspectArgs)
            {
                ((MenuGroup)instance).SetOptionFlag02(value);
            }

            public static MenuGroup.MainInfoBinding Instance;
            private static PostSharp.Reflection.LocationInfo cachedLocation;
        }

        /// <summary>
        /// Binds MainAccess to GetOptionFlag03/SetOptionFlag03 under identifier
        /// 6772784124378939395.
        /// </summary>
        [PostSharp.Aspects.Internals.DebuggerAspectGeneratedCode]
        private sealed class MainAccessBinding : PostSharp.Aspects.Internals.LocationBinding<Boolean>
        {
            static MainAccessBinding()
            {
                // Caches the LocationInfo for the MainAccess accessor pair once per type.
                cachedLocation = PostSharp.Reflection.ReflectionHelper.GetLocation(typeof(MenuGroup), typeof(MenuGroup).GetMethod("get_MainAccess", new System.Type[0]), typeof(MenuGroup).GetMethod("set_MainAccess", new System.Type[] { typeof(Boolean) }));
                Instance = new MainAccessBinding();
            }

            private MainAccessBinding()
            {
            }

            public override PostSharp.Reflection.DeclarationIdentifier DeclarationIdentifier
            {
                get
                {
                    return new PostSharp.Reflection.DeclarationIdentifier(6772784124378939395L);
                }
            }

            public override PostSharp.Reflection.LocationInfo LocationInfo
            {
                get
                {
                    return MenuGroup.MainAccessBinding.cachedLocation;
                }
            }

            public override bool GetValue(ref object instance, PostSharp.Aspects.Arguments index, object aspectArgs)
            {
                bool local = ((MenuGroup)instance).GetOptionFlag03();
                return local;
            }

            /// <summary>
            /// Writes through SetOptionFlag03. Because the target arrives by reference as object,
            /// the same cast rules as in GetValue apply: a non-MenuGroup target throws before
            /// anything is written.
            /// </summary>
            public override void SetValue(ref object instance, PostSharp.Aspects.Arguments index, bool value, object aspectArgs)
            {
                ((MenuGroup)instance).SetOptionFlag03(value);
            }

            public static MenuGroup.MainAccessBinding Instance;
            private static PostSharp.Reflection.LocationInfo cachedLocation;
        }

        /// <summary>
        /// Binds MainIsolate to GetOptionFlag04/SetOptionFlag04, identifier 6772784124378939396.
        /// </summary>
        [PostSharp.Aspects.Internals.DebuggerAspectGeneratedCode]
        private sealed class MainIsolateBinding : PostSharp.Aspects.Internals.LocationBinding<Boolean>
        {
            static MainIsolateBinding()
            {
                // Looks up get_MainIsolate with no parameters and set_MainIsolate with a single
                // Boolean parameter.
                cachedLocation = PostSharp.Reflection.ReflectionHelper.GetLocation(typeof(MenuGroup), typeof(MenuGroup).GetMethod("get_MainIsolate", new System.Type[0]), typeof(MenuGroup).GetMethod("set_MainIsolate", new System.Type[] { typeof(Boolean) }));
                Instance = new MainIsolateBinding();
            }

            private MainIsolateBinding()
            {
            }

            public override PostSharp.Reflection.DeclarationIdentifier DeclarationIdentifier
            {
                get
                {
                    return new PostSharp.Reflection.DeclarationIdentifier(6772784124378939396L);
                }
            }

            public override PostSharp.Reflection.LocationInfo LocationInfo
            {
                get
                {
                    return MenuGroup.MainIsolateBinding.cachedLocation;
                }
            }

            public override bool GetValue(ref object instance, PostSharp.Aspects.Arguments index, object aspectArgs)
            {
                bool local = ((MenuGroup)instance).GetOptionFlag04();
                return local;
            }

            public override void SetValue(ref object instance, PostSharp.Aspects.Arguments index, bool value, object aspectArgs)
            {
                ((MenuGroup)instance).SetOptionFlag04(value);
            }

            public static MenuGroup.MainIsolateBinding Instance;
            private static PostSharp.Reflection.LocationInfo cachedLocation;
        }

        /// <summary>
        /// Binds MainTesting to GetOptionFlag05/SetOptionFlag05, identifier 6772784124378939397.
        /// </summary>
        [PostSharp.Aspects.Internals.DebuggerAspectGeneratedCode]
        private sealed class MainTestingBinding : PostSharp.Aspects.Internals.LocationBinding<Boolean>
        {
            static MainTestingBinding()
            {
                cachedLocation = PostSharp.Reflection.ReflectionHelper.GetLocation(typeof(MenuGroup), typeof(MenuGroup).GetMethod("get_MainTesting", new System.Type[0]), typeof(MenuGroup).GetMethod("set_MainTesting", new System.Type[] { typeof(Boolean) }));
                Instance = new MainTestingBinding();
            }

            private MainTestingBinding()
            {
            }

            public override PostSharp.Reflection.DeclarationIdentifier DeclarationIdentifier
            {
                get
                {
                    return new PostSharp.Reflection.DeclarationIdentifier(6772784124378939397L);
                }
            }

            public override PostSharp.Reflection.LocationInfo LocationInfo
            {
                get
                {
                    return MenuGroup.MainTestingBinding.cachedLocation;
                }
            }

            /// <summary>
            /// Returns GetOptionFlag05's result directly; the local only holds it for the return.
            /// </summary>
            public override bool GetValue(ref object instance, PostSharp.Aspects.Arguments index, object aspectArgs)
            {
                bool local = ((MenuGroup)instance).GetOptionFlag05();
                return local;
            }

            public override void SetValue(ref object instance, PostSharp.Aspects.Arguments index, bool value, object aspectArgs)
            {
                ((MenuGroup)instance).SetOptionFlag05(value);
            }

            public static MenuGroup.MainTestingBinding Instance;
            private static PostSharp.Reflection.LocationInfo cachedLocation;
        }

        /// <summary>
        /// Binds MainTime to GetOptionFlag06/SetOptionFlag06, identifier 6772784124378939398.
        /// </summary>
        [PostSharp.Aspects.Internals.DebuggerAspectGeneratedCode]
        private sealed class MainTimeBinding : PostSharp.Aspects.Internals.LocationBinding<Boolean>
        {
            static MainTimeBinding()
            {
                // Caches the location built from the MainTime accessors; LocationInfo at 619
                // returns this same object.
                cachedLocation = PostSharp.Reflection.ReflectionHelper.GetLocation(typeof(MenuGroup), typeof(MenuGroup).GetMethod("get_MainTime", new System.Type[0]), typeof(MenuGroup).GetMethod("set_MainTime", new System.Type[] { typeof(Boolean) }));
                Instance = new MainTimeBinding();
            }

            private MainTimeBinding()
            {
            }

            public override PostSharp.Reflection.DeclarationIdentifier DeclarationIdentifier
            {
                get
                {
                    return new PostSharp.Reflection.DeclarationIdentifier(6772784124378939398L);
                }
            }

            public override PostSharp.Reflection.LocationInfo LocationInfo
            {
                get
                {
                    return MenuGroup.MainTimeBinding.cachedLocation;
                }
            }

            public override bool GetValue(ref object instance, PostSharp.Aspects.Arguments index, object aspectArgs)
            {
                bool local = ((MenuGroup)instance).GetOptionFlag06();
                return local;
            }

            public override void SetValue(ref object instance, PostSharp.Aspects.Arguments index, bool value, object aspectArgs)
            {
                ((MenuGroup)instance).SetOptionFlag06(value);
            }

            public static MenuGroup.MainTimeBinding Instance;
            private static PostSharp.Reflection.LocationInfo cachedLocation;
        }

        /// <summary>
        /// Binds MainMisc to GetOptionFlag07/SetOptionFlag07, identifier 6772784124378939399.
        /// </summary>
        [PostSharp.Aspects.Internals.DebuggerAspectGeneratedCode]
        private sealed class MainMiscBinding : PostSharp.Aspects.Internals.LocationBinding<Boolean>
        {
            static MainMiscBinding()
            {
                cachedLocation = PostSharp.Reflection.ReflectionHelper.GetLocation(typeof(MenuGroup), typeof(MenuGroup).GetMethod("get_MainMisc", new System.Type[0]), typeof(MenuGroup).GetMethod("set_MainMisc", new System.Type[] { typeof(Boolean) }));
                Instance = new MainMiscBinding();
            }

            private MainMiscBinding()
            {
            }

            public override PostSharp.Reflection.DeclarationIdentifier DeclarationIdentifier
            {
                get
                {
                    return new PostSharp.Reflection.DeclarationIdentifier(6772784124378939399L);
                }
            }

            public override PostSharp.Reflection.LocationInfo LocationInfo
            {
                get
                {
                    return MenuGroup.MainMiscBinding.cachedLocation;
                }
            }

            public override bool GetValue(ref object instance, PostSharp.Aspects.Arguments index, object aspectArgs)
            {
                bool local = ((MenuGroup)instance).GetOptionFlag07();
                return local;
            }

            /// <summary>
            /// Forwards the new MainMisc value to SetOptionFlag07.
            /// </summary>
            public override void SetValue(ref object instance, PostSharp.Aspects.Arguments index, bool value, object aspectArgs)
            {
                ((MenuGroup)instance).SetOptionFlag07(value);
            }

            public static MenuGroup.MainMiscBinding Instance;
            private static PostSharp.Reflection.LocationInfo cachedLocation;
        }

        /// <summary>
        /// Binds MainInstaller to GetOptionFlag08/SetOptionFlag08, identifier 6772784124378939400.
        /// The count carries on from the previous binding, so each property's value stays one above
        /// its predecessor's.
        /// </summary>
        [PostSharp.Aspects.Internals.DebuggerAspectGeneratedCode]
        private sealed class MainInstallerBinding : PostSharp.Aspects.Internals.LocationBinding<Boolean>
        {
            static MainInstallerBinding()
            {
                // Resolves the MainInstaller accessors by name, with the same public-only lookup
                // rule as the other bindings.
                cachedLocation = PostSharp.Reflection.ReflectionHelper.GetLocation(typeof(MenuGroup), typeof(MenuGroup).GetMethod("get_MainInstaller", new System.Type[0]), typeof(MenuGroup).GetMethod("set_MainInstaller", new System.Type[] { typeof(Boolean) }));
                Instance = new MainInstallerBinding();
            }

            private MainInstallerBinding()
            {
            }

            public override PostSharp.Reflection.DeclarationIdentifier DeclarationIdentifier
            {
                get
                {
                    return new PostSharp.Reflection.DeclarationIdentifier(6772784124378939400L);
                }
            }

            public override PostSharp.Reflection.LocationInfo LocationInfo
            {
                get
                {
                    return MenuGroup.MainInstallerBinding.cachedLocation;
                }
            }

            public override bool GetValue(ref object instance, PostSharp.Aspects.Arguments index, object aspectArgs)
            {
                bool local = ((MenuGroup)instance).GetOptionFlag08();
                return local;
            }

            public override void SetValue(ref object instance, PostSharp.Aspects.Arguments index, bool value, object aspectArgs)
            {
                ((MenuGroup)instance).SetOptionFlag08(value);
            }

            public static MenuGroup.MainInstallerBinding Instance;
            private static PostSharp.Reflection.LocationInfo cachedLocation;
        }

        /// <summary>
        /// Binds MainService to GetOptionFlag09/SetOptionFlag09, identifier 6772784124378939401.
        /// </summary>
        [PostSharp.Aspects.Internals.DebuggerAspectGeneratedCode]
        private sealed class MainServiceBinding : PostSharp.Aspects.Internals.LocationBinding<Boolean>
        {
            static MainServiceBinding()
            {
                cachedLocation = PostSharp.Reflection.ReflectionHelper.GetLocation(typeof(MenuGroup), typeof(MenuGroup).GetMethod("get_MainService", new System.Type[0]), typeof(MenuGroup).GetMethod("set_MainService", new System.Type[] { typeof(Boolean) }));
                Instance = new MainServiceBinding();
            }

            private MainServiceBinding()
            {
            }

            public override PostSharp.Reflection.DeclarationIdentifier DeclarationIdentifier
            {
                get
                {
                    return new PostSharp.Reflection.DeclarationIdentifier(6772784124378939401L);
                }
            }

            public override PostSharp.Reflection.LocationInfo LocationInfo
            {
                get
                {
                    return MenuGroup.MainServiceBinding.cachedLocation;
                }
            }

            /// <summary>
            /// Reads MainService's flag through GetOptionFlag09.
            /// </summary>
            public override bool GetValue(ref object instance, PostSharp.Aspects.Arguments index, object aspectArgs)
            {
                bool local = ((MenuGroup)instance).GetOptionFlag09();
                return local;
            }

            public override void SetValue(ref object instance, PostSharp.Aspects.Arguments index, bool value, object aspectArgs)
            {
                ((MenuGroup)instance).SetOptionFlag09(value);
            }

            public static MenuGroup.MainServiceBinding Instance;
            private static PostSharp.Reflection.LocationInfo cachedLocation;
        }

        /// <summary>
        /// Binds MainControl to GetOptionFlag10/SetOptionFlag10, identifier 6772784124378939402,
        /// the highest in this run.
        /// </summary>
        [PostSharp.Aspects.Internals.DebuggerAspectGeneratedCode]
        private sealed class MainControlBinding : PostSharp.Aspects.Internals.LocationBinding<Boolean>
        {
            static MainControlBinding()
            {
                cachedLocation = PostSharp.Reflection.ReflectionHelper.GetLocation(typeof(MenuGroup), typeof(MenuGroup).GetMethod("get_MainControl", new System.Type[0]), typeof(MenuGroup).GetMethod("set_MainControl", new System.Type[] { typeof(Boolean) }));
                Instance = new MainControlBinding();
            }

            private MainControlBinding()
            {
            }

            public override PostSharp.Reflection.DeclarationIdentifier DeclarationIdentifier
            {
                get
                {
                    return new PostSharp.Reflection.DeclarationIdentifier(6772784124378939402L);
                }
            }

            public override PostSharp.Reflection.LocationInfo LocationInfo
            {
                get
                {
                    return MenuGroup.MainControlBinding.cachedLocation;
                }
            }

            /// <summary>
            /// Reads MainControl's flag through GetOptionFlag10; the cast and its failure cases
            /// match the other bindings.
            /// </summary>
            public override bool GetValue(ref object instance, PostSharp.Aspects.Arguments index, object aspectArgs)
            {
                bool local = ((MenuGroup)instance).GetOptionFlag10();
                return local;
            }

            /// <summary>
            /// Writes MainControl's flag through SetOptionFlag10.
            /// </summary>
            public override void SetValue(ref object instance, PostSharp.Aspects.Arguments index, bool value, object aspectArgs)
            {
                ((MenuGroup)instance).SetOptionFlag10(value);
            }

            public static MenuGroup.MainControlBinding Instance;
            private static PostSharp.Reflection.LocationInfo cachedLocation;
        }

        [PostSharp.Aspects.Internals.DebuggerAspectGeneratedCode]
        private sealed partial class MainListsBinding : PostSharp.Aspects.Internals.LocationBinding<Boolean>
        {
            /// <summary>
            /// Sets up the MainLists binding the same way: the static constructor runs once, caches
            /// the location, and then creates the singleton.
            /// </summary>
            static MainListsBinding()
            {
                // Resolves get_MainLists and set_MainLists(Boolean) for the cached LocationInfo.
                cachedLocation = PostSharp.Reflection.ReflectionHelper.GetLocation(typeof(MenuGroup), typeof(MenuGroup).GetMethod("get_MainLists", new System.Type[0]), typeof(MenuGroup).GetMethod("set_MainLists", new System.Type[] { typeof(Boolean) }));
                Instance = new MainListsBinding();
            }

            /// <summary>
            /// Private, like the other binding constructors, so Instance remains the only object of
            /// this class.
            /// </summary>
            private MainListsBinding()
            {
            }

            /// <summary>
            /// The shared singleton, assigned once by the static constructor above.
            /// </summary>
            public static MenuGroup.MainListsBinding Instance;
            /// <summary>
            /// Holds the MainLists location resolved by the static constructor.
            /// </summary>
            private static PostSharp.Reflection.LocationInfo cachedLocation;
        }
    }
}
