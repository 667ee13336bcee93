/*
 * Provides the private get and set methods for the stored values of FeaturePermissions, and nested
 * PostSharp LocationBinding<T> singletons that let a location-interception aspect read and write
 * several public properties. Each binding resolves its property's LocationInfo once, in its static
 * constructor, from the names of the get_ and set_ accessors, and then publishes one shared
 * Instance. When the aspect calls GetValue or SetValue on that Instance with the boxed object, the
 * binding casts it to FeaturePermissions and forwards the call to one private method of the class.
 * Each plain Get/Set pair copies a single field, with no validation or side effects.
 */
#region

using System;

using IXLAVO.ORM;

using PostSharp.Aspects.Internals;

#endregion

namespace IXLAVO.Integriti.DbObjects.Permissions
{
    public partial class FeaturePermissions : DBObject
    {
        #region Accessors

        /// <summary>
        /// Returns permissionFlag26 exactly as stored, with no default, caching or conversion, so
        /// callers see whatever SetPermissionFlag26 or another assignment last wrote.
        /// </summary>
        private bool GetPermissionFlag26()
        {
            return permissionFlag26;
        }

        /// <summary>
        /// Overwrites permissionFlag26 with no check, no comparison against the old value and no
        /// notification, so writing the same value twice leaves the field as it was.
        /// </summary>
        private void SetPermissionFlag26(bool value)
        {
            permissionFlag26 = value;
        }

        /// <summary>
        /// Shared binding for the CanImportData property. The aspect passes in the boxed object,
        /// and this class turns each get or set into a direct call on a private FeaturePermissions
        /// method.
        /// </summary>
        [DebuggerAspectGeneratedCode]
        private sealed class CanImportDataLocation : LocationBinding<bool>
        {
            /// <summary>
            /// Assigned once by the static constructor and public so the interception code can
            /// reach the single binding object; it is non-null whenever the type has finished
            /// initializing.
            /// </summary>
            public static CanImportDataLocation Instance;
            /// <summary>
            /// LocationInfo for CanImportData, computed once and then handed out by the
            /// LocationInfo property on every call.
            /// </summary>
            private static PostSharp.Reflection.LocationInfo locationInfo;

            /// <summary>
            /// Runs once, before the first use of Instance or any other static member; if the
            /// lookup inside throws, every later use of this type fails with a
            /// TypeInitializationException.
            /// </summary>
            static CanImportDataLocation()
            {
                // Type.GetMethod with an empty Type[] finds only a public parameterless
                // get_CanImportData, and with typeof(bool) only a public set_CanImportData taking
                // one bool. Because the names are plain strings, renaming the property or changing
                // its type makes these lookups return null.
                locationInfo = PostSharp.Reflection.ReflectionHelper.GetLocation(typeof(FeaturePermissions), typeof(FeaturePermissions).GetMethod("get_CanImportData", new Type[] { }), typeof(FeaturePermissions).GetMethod("set_CanImportData", new Type[] { typeof(bool) }));
                // Instance is created after locationInfo is assigned, so its LocationInfo property
                // already holds the resolved value.
                Instance = new CanImportDataLocation();
            }

            public override PostSharp.Reflection.DeclarationIdentifier DeclarationIdentifier
            {
                get
                {
                    // Builds a new DeclarationIdentifier around the same constant on every call.
                    // The constants of the bindings in this class all differ, so each binding
                    // reports its own identifier.
                    return new PostSharp.Reflection.DeclarationIdentifier(6772784124394143745L);
                }
            }

            public override PostSharp.Reflection.LocationInfo LocationInfo
            {
                get
                {
                    // Returns the cached object, so repeated calls yield the same LocationInfo
                    // instance rather than resolving it again.
                    return locationInfo;
                }
            }

            /// <summary>
            /// instance arrives by ref as object. The cast throws InvalidCastException for any type
            /// other than FeaturePermissions, and a null instance passes the cast but fails with a
            /// NullReferenceException on the method call. index and aspectArgs are not read.
            /// </summary>
            public override bool GetValue(ref object instance, PostSharp.Aspects.Arguments index, object aspectArgs)
            {
                // The value comes from the private GetPermissionFlag01 method, and the aspect
                // takes whatever it returns as the property's current value.
                bool c = ((FeaturePermissions)instance).GetPermissionFlag01();
                return c;
            }

            /// <summary>
            /// Passes the incoming bool unchanged to SetPermissionFlag01, ignoring index and
            /// aspectArgs just as GetValue does.
            /// </summary>
            public override void SetValue(ref object instance, PostSharp.Aspects.Arguments index, bool value, object aspectArgs)
            {
                ((FeaturePermissions)instance).SetPermissionFlag01(value);
            }

            /// <summary>
            /// Private and empty, and called only from the static constructor, so Instance is the
            /// only object of this class that is ever created.
            /// </summary>
            private CanImportDataLocation()
            {
            }
        }


        /// <summary>
        /// Plain read of permissionFlag27, following the same pattern as the flag 26 accessors.
        /// </summary>
        private bool GetPermissionFlag27()
        {
            return permissionFlag27;
        }

        /// <summary>
        /// Stores the value in permissionFlag27 with no validation.
        /// </summary>
        private void SetPermissionFlag27(bool value)
        {
            permissionFlag27 = value;
        }

        /// <summary>
        /// Binding for CanAdministerServers, built like CanImportDataLocation; it differs only in
        /// the accessor names, the identifier constant and the private methods it forwards to.
        /// </summary>
        [DebuggerAspectGeneratedCode]
        private sealed class CanAdministerServersLocation : LocationBinding<bool>
        {
            public static CanAdministerServersLocation Instance;
            private static PostSharp.Reflection.LocationInfo locationInfo;

            static CanAdministerServersLocation()
            {
                // The getter is found only if it is public and parameterless, and the setter only
                // if it is public with a single bool parameter, because both are looked up by name
                // string.
                locationInfo = PostSharp.Reflection.ReflectionHelper.GetLocation(typeof(FeaturePermissions), typeof(FeaturePermissions).GetMethod("get_CanAdministerServers", new Type[] { }), typeof(FeaturePermissions).GetMethod("set_CanAdministerServers", new Type[] { typeof(bool) }));
                Instance = new CanAdministerServersLocation();
            }

            public override PostSharp.Reflection.DeclarationIdentifier DeclarationIdentifier
            {
                get
                {
                    // A fixed constant, distinct from the identifiers returned by the other
                    // bindings here.
                    return new PostSharp.Reflection.DeclarationIdentifier(6772784124394143746L);
                }
            }

            public override PostSharp.Reflection.LocationInfo LocationInfo
            {
                get
                {
                    return locationInfo;
                }
            }

            public override bool GetValue(ref object instance, PostSharp.Aspects.Arguments index, object aspectArgs)
            {
                // Reads through GetPermissionFlag02 after casting the boxed instance; any other
                // instance type makes the cast throw.
                bool c = ((FeaturePermissions)instance).GetPermissionFlag02();
                return c;
            }

            /// <summary>
            /// Forwards the bool unchanged to SetPermissionFlag02.
            /// </summary>
            public override void SetValue(ref object instance, PostSharp.Aspects.Arguments index, bool value, object aspectArgs)
            {
                ((FeaturePermissions)instance).SetPermissionFlag02(value);
            }

            private CanAdministerServersLocation()
            {
            }
        }


        /// <summary>
        /// Returns permissionFlag28 as stored.
        /// </summary>
        private bool GetPermissionFlag28()
        {
            return permissionFlag28;
        }

        /// <summary>
        /// Overwrites permissionFlag28 unconditionally.
        /// </summary>
        private void SetPermissionFlag28(bool value)
        {
            permissionFlag28 = value;
        }

        /// <summary>
        /// Binding for the CanSeeAudit property, built like the two bindings above.
        /// </summary>
        [DebuggerAspectGeneratedCode]
        private sealed class CanSeeAuditLocation : LocationBinding<bool>
        {
            public static CanSeeAuditLocation Instance;
            private static PostSharp.Reflection.LocationInfo locationInfo;

            static CanSeeAuditLocation()
            {
                // Resolves CanSeeAudit's LocationInfo from its get_ and set_ accessors, a bool
                // setter included, once per type initialization.
                locationInfo = PostSharp.Reflection.ReflectionHelper.GetLocation(typeof(FeaturePermissions), typeof(FeaturePermissions).GetMethod("get_CanSeeAudit", new Type[] { }), typeof(FeaturePermissions).GetMethod("set_CanSeeAudit", new Type[] { typeof(bool) }));
                Instance = new CanSeeAuditLocation();
            }

            public override PostSharp.Reflection.DeclarationIdentifier DeclarationIdentifier
            {
                get
                {
                    return new PostSharp.Reflection.DeclarationIdentifier(6772784124394143747L);
                }
            }

            public override PostSharp.Reflection.LocationInfo LocationInfo
            {
                get
                {
                    return locationInfo;
                }
            }

            public override bool GetValue(ref object instance, PostSharp.Aspects.Arguments index, object aspectArgs)
            {
                // The aspect receives the value of GetPermissionFlag03 as CanSeeAudit's current
                // value.
                bool c = ((FeaturePermissions)instance).GetPermissionFlag03();
                return c;
            }

            /// <summary>
            /// Writes go to SetPermissionFlag03 with the bool unchanged.
            /// </summary>
            public override void SetValue(ref object instance, PostSharp.Aspects.Arguments index, bool value, object aspectArgs)
            {
                ((FeaturePermissions)instance).SetPermissionFlag03(value);
            }

            private CanSeeAuditLocation()
            {
            }
        }


        /// <summary>
        /// Returns permissionFlag29 with no transformation.
        /// </summary>
        private bool GetPermissionFlag29()
        {
            return permissionFlag29;
        }

        private void SetPermissionFlag29(bool value)
        {
            permissionFlag29 = value;
        }

        /// <summary>
        /// Binding for the CanInspectPINs property. The lookup strings use that accessor casing,
        /// which differs from the class name, and must match the property exactly.
        /// </summary>
        [DebuggerAspectGeneratedCode]
        private sealed class CanInspectPinsLocation : LocationBinding<bool>
        {
            public static CanInspectPinsLocation Instance;
            private static PostSharp.Reflection.LocationInfo locationInfo;

            static CanInspectPinsLocation()
            {
                // Both names are matched by Type.GetMethod, which is case-sensitive by default, so
                // get_CanInspectPins would not be found here.
                locationInfo = PostSharp.Reflection.ReflectionHelper.GetLocation(typeof(FeaturePermissions), typeof(FeaturePermissions).GetMethod("get_CanInspectPINs", new Type[] { }), typeof(FeaturePermissions).GetMethod("set_CanInspectPINs", new Type[] { typeof(bool) }));
                Instance = new CanInspectPinsLocation();
            }

            public override PostSharp.Reflection.DeclarationIdentifier DeclarationIdentifier
            {
                get
                {
                    return new PostSharp.Reflection.DeclarationIdentifier(6772784124394143748L);
                }
            }

            public override PostSharp.Reflection.LocationInfo LocationInfo
            {
                get
                {
                    return locationInfo;
                }
            }

            public override bool GetValue(ref object instance, PostSharp.Aspects.Arguments index, object aspectArgs)
            {
                // Reads through GetPermissionFlag04; a null instance passes the cast and then
                // throws on the call.
                bool c = ((FeaturePermissions)instance).GetPermissionFlag04();
                return c;
            }

            /// <summary>
            /// Forwards the value to SetPermissionFlag04.
            /// </summary>
            public override void SetValue(ref object instance, PostSharp.Aspects.Arguments index, bool value, object aspectArgs)
            {
                ((FeaturePermissions)instance).SetPermissionFlag04(value);
            }

            private CanInspectPinsLocation()
            {
            }
        }


        /// <summary>
        /// Plain read of permissionFlag30.
        /// </summary>
        private bool GetPermissionFlag30()
        {
            return permissionFlag30;
        }

        private void SetPermissionFlag30(bool value)
        {
            permissionFlag30 = value;
        }

        /// <summary>
        /// Binding for the CanSendPINs property, again resolved by its exact accessor names.
        /// </summary>
        [DebuggerAspectGeneratedCode]
        private sealed class CanSendPinsLocation : LocationBinding<bool>
        {
            public static CanSendPinsLocation Instance;
            private static PostSharp.Reflection.LocationInfo locationInfo;

            static CanSendPinsLocation()
            {
                locationInfo = PostSharp.Reflection.ReflectionHelper.GetLocation(typeof(FeaturePermissions), typeof(FeaturePermissions).GetMethod("get_CanSendPINs", new Type[] { }), typeof(FeaturePermissions).GetMethod("set_CanSendPINs", new Type[] { typeof(bool) }));
                Instance = new CanSendPinsLocation();
            }

            public override PostSharp.Reflection.DeclarationIdentifier DeclarationIdentifier
            {
                get
                {
                    return new PostSharp.Reflection.DeclarationIdentifier(6772784124394143749L);
                }
            }

            public override PostSharp.Reflection.LocationInfo LocationInfo
            {
                get
                {
                    return locationInfo;
                }
            }

            public override bool GetValue(ref object instance, PostSharp.Aspects.Arguments index, object aspectArgs)
            {
                // The value seen by the aspect comes from GetPermissionFlag05.
                bool c = ((FeaturePermissions)instance).GetPermissionFlag05();
                return c;
            }

            /// <summary>
            /// Writes pass through SetPermissionFlag05 unchanged.
            /// </summary>
            public override void SetValue(ref object instance, PostSharp.Aspects.Arguments index, bool value, object aspectArgs)
            {
                ((FeaturePermissions)instance).SetPermissionFlag05(value);
            }

            private CanSendPinsLocation()
            {
            }
        }


        /// <summary>
        /// Returns permissionFlag31 as stored.
        /// </summary>
        private bool GetPermissionFlag31()
        {
            return permissionFlag31;
        }

        private void SetPermissionFlag31(bool value)
        {
            permissionFlag31 = value;
        }

        /// <summary>
        /// Binding for CanGeneratePINs, the only binding in this class typed with
        /// GeneratePinPermission instead of bool, so GetValue and SetValue carry that type end to
        /// end.
        /// </summary>
        [DebuggerAspectGeneratedCode]
        private sealed class CanGeneratePinsLocation : LocationBinding<GeneratePinPermission>
        {
            public static CanGeneratePinsLocation Instance;
            private static PostSharp.Reflection.LocationInfo locationInfo;

            static CanGeneratePinsLocation()
            {
                // The setter lookup passes typeof(GeneratePinPermission) rather than typeof(bool),
                // matching the type argument; a lookup with a different parameter type would find
                // no setter.
                locationInfo = PostSharp.Reflection.ReflectionHelper.GetLocation(typeof(FeaturePermissions), typeof(FeaturePermissions).GetMethod("get_CanGeneratePINs", new Type[] { }), typeof(FeaturePermissions).GetMethod("set_CanGeneratePINs", new Type[] { typeof(GeneratePinPermission) }));
                Instance = new CanGeneratePinsLocation();
            }

            public override PostSharp.Reflection.DeclarationIdentifier DeclarationIdentifier
            {
                get
                {
                    // Identifier constant for this binding, distinct from those of the bool
                    // bindings.
                    return new PostSharp.Reflection.DeclarationIdentifier(6772784124394143750L);
                }
            }

            public override PostSharp.Reflection.LocationInfo LocationInfo
            {
                get
                {
                    return locationInfo;
                }
            }

            public override GeneratePinPermission GetValue(ref object instance, PostSharp.Aspects.Arguments index, object aspectArgs)
            {
                // Returns the result of GetGeneratePinAccess with no conversion.
                GeneratePinPermission c = ((FeaturePermissions)instance).GetGeneratePinAccess();
                return c;
            }

            /// <summary>
            /// Hands the GeneratePinPermission value unchanged to SetGeneratePinAccess.
            /// </summary>
            public override void SetValue(ref object instance, PostSharp.Aspects.Arguments index, GeneratePinPermission value, object aspectArgs)
            {
                ((FeaturePermissions)instance).SetGeneratePinAccess(value);
            }

            private CanGeneratePinsLocation()
            {
            }
        }


        /// <summary>
        /// Plain read of permissionFlag32.
        /// </summary>
        private bool GetPermissionFlag32()
        {
            return permissionFlag32;
        }

        private void SetPermissionFlag32(bool value)
        {
            permissionFlag32 = value;
        }

        /// <summary>
        /// Binding for the CanSetAnyPIN property.
        /// </summary>
        [DebuggerAspectGeneratedCode]
        private sealed class CanSetAnyPinLocation : LocationBinding<bool>
        {
            public static CanSetAnyPinLocation Instance;
            private static PostSharp.Reflection.LocationInfo locationInfo;

            static CanSetAnyPinLocation()
            {
                // Looks up get_CanSetAnyPIN and a set_CanSetAnyPIN taking one bool.
                locationInfo = PostSharp.Reflection.ReflectionHelper.GetLocation(typeof(FeaturePermissions), typeof(FeaturePermissions).GetMethod("get_CanSetAnyPIN", new Type[] { }), typeof(FeaturePermissions).GetMethod("set_CanSetAnyPIN", new Type[] { typeof(bool) }));
                Instance = new CanSetAnyPinLocation();
            }

            public override PostSharp.Reflection.DeclarationIdentifier DeclarationIdentifier
            {
                get
                {
                    return new PostSharp.Reflection.DeclarationIdentifier(6772784124394143751L);
                }
            }

            public override PostSharp.Reflection.LocationInfo LocationInfo
            {
                get
                {
                    return locationInfo;
                }
            }

            public override bool GetValue(ref object instance, PostSharp.Aspects.Arguments index, object aspectArgs)
            {
                // Reads through GetPermissionFlag07.
                bool c = ((FeaturePermissions)instance).GetPermissionFlag07();
                return c;
            }

            /// <summary>
            /// Writes through SetPermissionFlag07.
            /// </summary>
            public override void SetValue(ref object instance, PostSharp.Aspects.Arguments index, bool value, object aspectArgs)
            {
                ((FeaturePermissions)instance).SetPermissionFlag07(value);
            }

            private CanSetAnyPinLocation()
            {
            }
        }


        /// <summary>
        /// Returns the stored ClientTimeoutMode as it is; no mapping between modes happens here.
        /// </summary>
        private ClientTimeoutMode GetClientTimeoutMode()
        {
            return clientTimeoutMode;
        }

        /// <summary>
        /// Stores the given ClientTimeoutMode without any check.
        /// </summary>
        private void SetClientTimeoutMode(ClientTimeoutMode value)
        {
            clientTimeoutMode = value;
        }

        /// <summary>
        /// Binding for CanForceCloseClientConnections, built like the other bool bindings.
        /// </summary>
        [DebuggerAspectGeneratedCode]
        private sealed class CanForceCloseClientConnectionsLocation : LocationBinding<bool>
        {
            public static CanForceCloseClientConnectionsLocation Instance;
            private static PostSharp.Reflection.LocationInfo locationInfo;

            static CanForceCloseClientConnectionsLocation()
            {
                // Resolves the LocationInfo once from the get_ and set_ accessors of
                // CanForceCloseClientConnections.
                locationInfo = PostSharp.Reflection.ReflectionHelper.GetLocation(typeof(FeaturePermissions), typeof(FeaturePermissions).GetMethod("get_CanForceCloseClientConnections", new Type[] { }), typeof(FeaturePermissions).GetMethod("set_CanForceCloseClientConnections", new Type[] { typeof(bool) }));
                Instance = new CanForceCloseClientConnectionsLocation();
            }

            public override PostSharp.Reflection.DeclarationIdentifier DeclarationIdentifier
            {
                get
                {
                    return new PostSharp.Reflection.DeclarationIdentifier(6772784124394143755L);
                }
            }

            public override PostSharp.Reflection.LocationInfo LocationInfo
            {
                get
                {
                    return locationInfo;
                }
            }

            public override bool GetValue(ref object instance, PostSharp.Aspects.Arguments index, object aspectArgs)
            {
                // The aspect's value comes from GetPermissionFlag11.
                bool c = ((FeaturePermissions)instance).GetPermissionFlag11();
                return c;
            }

            /// <summary>
            /// Writes are forwarded to SetPermissionFlag11.
            /// </summary>
            public override void SetValue(ref object instance, PostSharp.Aspects.Arguments index, bool value, object aspectArgs)
            {
                ((FeaturePermissions)instance).SetPermissionFlag11(value);
            }

            private CanForceCloseClientConnectionsLocation()
            {
            }
        }


        /// <summary>
        /// Plain read of permissionFlag33.
        /// </summary>
        private bool GetPermissionFlag33()
        {
            return permissionFlag33;
        }

        /// <summary>
        /// Overwrites permissionFlag33 unconditionally.
        /// </summary>
        private void SetPermissionFlag33(bool value)
        {
            permissionFlag33 = value;
        }

        /// <summary>
        /// Binding for the CanViewFinalizedAlerts property.
        /// </summary>
        [DebuggerAspectGeneratedCode]
        private sealed class CanViewFinalizedAlertsLocation : LocationBinding<bool>
        {
            public static CanViewFinalizedAlertsLocation Instance;
            private static PostSharp.Reflection.LocationInfo locationInfo;

            static CanViewFinalizedAlertsLocation()
            {
                locationInfo = PostSharp.Reflection.ReflectionHelper.GetLocation(typeof(FeaturePermissions), typeof(FeaturePermissions).GetMethod("get_CanViewFinalizedAlerts", new Type[] { }), typeof(FeaturePermissions).GetMethod("set_CanViewFinalizedAlerts", new Type[] { typeof(bool) }));
                Instance = new CanViewFinalizedAlertsLocation();
            }

            public override PostSharp.Reflection.DeclarationIdentifier DeclarationIdentifier
            {
                get
                {
                    return new PostSharp.Reflection.DeclarationIdentifier(6772784124394143754L);
                }
            }

            public override PostSharp.Reflection.LocationInfo LocationInfo
            {
                get
                {
                    return locationInfo;
                }
            }

            public override bool GetValue(ref object instance, PostSharp.Aspects.Arguments index, object aspectArgs)
            {
                // Reads through GetPermissionFlag10 after casting the boxed instance.
                bool c = ((FeaturePermissions)instance).GetPermissionFlag10();
                return c;
            }

            /// <summary>
            /// Forwards the bool to SetPermissionFlag10.
            /// </summary>
            public override void SetValue(ref object instance, PostSharp.Aspects.Arguments index, bool value, object aspectArgs)
            {
                ((FeaturePermissions)instance).SetPermissionFlag10(value);
            }

            private CanViewFinalizedAlertsLocation()
            {
            }
        }


        /// <summary>
        /// Returns permissionFlag34 as stored.
        /// </summary>
        private bool GetPermissionFlag34()
        {
            return permissionFlag34;
        }

        private void SetPermissionFlag34(bool value)
        {
            permissionFlag34 = value;
        }

        /// <summary>
        /// Binding for AllowGrantAmnestyFromContextMenu. The class name is shorter than the
        /// property name, so the property is identified only by the strings in the static
        /// constructor.
        /// </summary>
        [DebuggerAspectGeneratedCode]
        private sealed class AllowGrantAmnestyLocation : LocationBinding<bool>
        {
            public static AllowGrantAmnestyLocation Instance;
            private static PostSharp.Reflection.LocationInfo locationInfo;

            static AllowGrantAmnestyLocation()
            {
                // The full accessor names get_AllowGrantAmnestyFromContextMenu and
                // set_AllowGrantAmnestyFromContextMenu are what the lookup must match.
                locationInfo = PostSharp.Reflection.ReflectionHelper.GetLocation(typeof(FeaturePermissions), typeof(FeaturePermissions).GetMethod("get_AllowGrantAmnestyFromContextMenu", new Type[] { }), typeof(FeaturePermissions).GetMethod("set_AllowGrantAmnestyFromContextMenu", new Type[] { typeof(bool) }));
                Instance = new AllowGrantAmnestyLocation();
            }

            public override PostSharp.Reflection.DeclarationIdentifier DeclarationIdentifier
            {
                get
                {
                    return new PostSharp.Reflection.DeclarationIdentifier(6772784124394143752L);
                }
            }

            public override PostSharp.Reflection.LocationInfo LocationInfo
            {
                get
                {
                    return locationInfo;
                }
            }

            public override bool GetValue(ref object instance, PostSharp.Aspects.Arguments index, object aspectArgs)
            {
                // Reads through GetPermissionFlag08.
                bool c = ((FeaturePermissions)instance).GetPermissionFlag08();
                return c;
            }

            /// <summary>
            /// Writes through SetPermissionFlag08.
            /// </summary>
            public override void SetValue(ref object instance, PostSharp.Aspects.Arguments index, bool value, object aspectArgs)
            {
                ((FeaturePermissions)instance).SetPermissionFlag08(value);
            }

            private AllowGrantAmnestyLocation()
            {
            }
        }


        /// <summary>
        /// Plain read of permissionFlag35.
        /// </summary>
        private bool GetPermissionFlag35()
        {
            return permissionFlag35;
        }

        private void SetPermissionFlag35(bool value)
        {
            permissionFlag35 = value;
        }

        /// <summary>
        /// Binding for the CanForceFinalize property.
        /// </summary>
        [DebuggerAspectGeneratedCode]
        private sealed class CanForceFinalizeLocation : LocationBinding<bool>
        {
            public static CanForceFinalizeLocation Instance;
            private static PostSharp.Reflection.LocationInfo locationInfo;

            static CanForceFinalizeLocation()
            {
                locationInfo = PostSharp.Reflection.ReflectionHelper.GetLocation(typeof(FeaturePermissions), typeof(FeaturePermissions).GetMethod("get_CanForceFinalize", new Type[] { }), typeof(FeaturePermissions).GetMethod("set_CanForceFinalize", new Type[] { typeof(bool) }));
                Instance = new CanForceFinalizeLocation();
            }

            public override PostSharp.Reflection.DeclarationIdentifier DeclarationIdentifier
            {
                get
                {
                    return new PostSharp.Reflection.DeclarationIdentifier(6772784124394143753L);
                }
            }

            public override PostSharp.Reflection.LocationInfo LocationInfo
            {
                get
                {
                    return locationInfo;
                }
            }

            public override bool GetValue(ref object instance, PostSharp.Aspects.Arguments index, object aspectArgs)
            {
                // The value seen by the aspect comes from GetPermissionFlag09.
                bool c = ((FeaturePermissions)instance).GetPermissionFlag09();
                return c;
            }

            /// <summary>
            /// Writes pass to SetPermissionFlag09 unchanged.
            /// </summary>
            public override void SetValue(ref object instance, PostSharp.Aspects.Arguments index, bool value, object aspectArgs)
            {
                ((FeaturePermissions)instance).SetPermissionFlag09(value);
            }

            private CanForceFinalizeLocation()
            {
            }
        }


        /// <summary>
        /// Returns permissionFlag36 as stored.
        /// </summary>
        private bool GetPermissionFlag36()
        {
            return permissionFlag36;
        }

        private void SetPermissionFlag36(bool value)
        {
            permissionFlag36 = value;
        }

        [DebuggerAspectGeneratedCode]
        private sealed partial class CanSeeReviewLocation : LocationBinding<bool>
        {
            /// <summary>
            /// The single shared binding for CanSeeReview, set once in the static constructor.
            /// </summary>
            public static CanSeeReviewLocation Instance;
            private static PostSharp.Reflection.LocationInfo locationInfo;

            static CanSeeReviewLocation()
            {
                // Looks up get_CanSeeReview and a set_CanSeeReview taking one bool, both by exact
                // name.
                locationInfo = PostSharp.Reflection.ReflectionHelper.GetLocation(typeof(FeaturePermissions), typeof(FeaturePermissions).GetMethod("get_CanSeeReview", new Type[] { }), typeof(FeaturePermissions).GetMethod("set_CanSeeReview", new Type[] { typeof(bool) }));
                Instance = new CanSeeReviewLocation();
            }

            public override PostSharp.Reflection.DeclarationIdentifier DeclarationIdentifier
            {
                get
                {
                    return new PostSharp.Reflection.DeclarationIdentifier(6772784124394143756L);
                }
            }

            public override PostSharp.Reflection.LocationInfo LocationInfo
            {
                get
                {
                    return locationInfo;
                }
            }

            public override bool GetValue(ref object instance, PostSharp.Aspects.Arguments index, object aspectArgs)
            {
                // Reads through GetPermissionFlag12 after casting the boxed instance to
                // FeaturePermissions.
                bool c = ((FeaturePermissions)instance).GetPermissionFlag12();
                return c;
            }

            private CanSeeReviewLocation()
            {
            }
        }


        /// <summary>
        /// Flags 37 to 42 each have only a private get/set pair over a single field, with no
        /// binding class beside them.
        /// </summary>
        private bool GetPermissionFlag37()
        {
            return permissionFlag37;
        }

        /// <summary>
        /// Stores the value in permissionFlag37 with no validation.
        /// </summary>
        private void SetPermissionFlag37(bool value)
        {
            permissionFlag37 = value;
        }

        /// <summary>
        /// Returns permissionFlag38 as stored.
        /// </summary>
        private bool GetPermissionFlag38()
        {
            return permissionFlag38;
        }

        private void SetPermissionFlag38(bool value)
        {
            permissionFlag38 = value;
        }

        /// <summary>
        /// Returns permissionFlag39 as stored.
        /// </summary>
        private bool GetPermissionFlag39()
        {
            return permissionFlag39;
        }

        private void SetPermissionFlag39(bool value)
        {
            permissionFlag39 = value;
        }

        /// <summary>
        /// Returns permissionFlag40 as stored.
        /// </summary>
        private bool GetPermissionFlag40()
        {
            return permissionFlag40;
        }

        private void SetPermissionFlag40(bool value)
        {
            permissionFlag40 = value;
        }

        /// <summary>
        /// Returns permissionFlag41 as stored.
        /// </summary>
        private bool GetPermissionFlag41()
        {
            return permissionFlag41;
        }

        private void SetPermissionFlag41(bool value)
        {
            permissionFlag41 = value;
        }

        /// <summary>
        /// Returns permissionFlag42 as stored.
        /// </summary>
        private bool GetPermissionFlag42()
        {
            return permissionFlag42;
        }

        private void SetPermissionFlag42(bool value)
        {
            permissionFlag42 = value;
        }

        /// <summary>
        /// Returns inactivityTimeoutTicks as a raw long; no unit conversion is done here.
        /// </summary>
        private long GetInactivityTimeoutTicks()
        {
            return inactivityTimeoutTicks;
        }

        /// <summary>
        /// Accepts any long, zero and negative values included, since no range check is made before
        /// storing it.
        /// </summary>
        private void SetInactivityTimeoutTicks(long value)
        {
            inactivityTimeoutTicks = value;
        }

        /// <summary>
        /// Returns defaultTimeoutTicks unchanged.
        /// </summary>
        private long GetDefaultTimeoutTicks()
        {
            return defaultTimeoutTicks;
        }

        /// <summary>
        /// Stores defaultTimeoutTicks with no check. It is independent of inactivityTimeoutTicks,
        /// so setting one leaves the other as it was.
        /// </summary>
        private void SetDefaultTimeoutTicks(long value)
        {
            defaultTimeoutTicks = value;
        }

        #endregion
    }
}
