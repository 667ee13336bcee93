/*
 * Builds and caches fast get and set delegates for properties and fields by emitting small IL
 * methods, so repeated access avoids calling through PropertyInfo or FieldInfo each time. The
 * first time GetAccessor sees a member, CreateNew emits a getter and, when the declaring type is a
 * class and the member is writable, a setter, then wraps both with the member info. The accessor
 * uses the emitted setter when one exists and otherwise falls back to reflection's SetValue.
 * Property lookups read without a lock and lock only to create an accessor, while field lookups
 * always take the lock.
 */
using System;
using System.Collections.Generic;
using System.Collections.Concurrent;
using System.Reflection;
using System.Reflection.Emit;

namespace Utilities
{
    public class PropertyAccessorCache
    {
        /// <summary>
        /// Entries are only ever added, never removed, so an accessor lives as long as this cache
        /// does.
        /// </summary>
        private ConcurrentDictionary<PropertyInfo, PropertyAccessor> _Properties = new ConcurrentDictionary<PropertyInfo, PropertyAccessor>();


        public PropertyAccessorCache()
        {
        }

        /// <summary>
        /// Process-wide shared cache; the public constructor still lets callers build separate
        /// caches that share no entries.
        /// </summary>
        private static readonly PropertyAccessorCache s_Instance = new PropertyAccessorCache();

        public static PropertyAccessorCache Instance
        {
            get
            {
                return s_Instance;
            }
        }

        /// <summary>
        /// Hit path is lock-free; every later request with an equal PropertyInfo gets the same
        /// accessor object.
        /// </summary>
        public IPropertyAccessor GetAccessor(PropertyInfo pi)
        {
            // 尝试直接获取
            if (_Properties.TryGetValue(pi, out PropertyAccessor result))
            {
                return result;
            }

            // On a miss, the lock plus the second lookup ensure only one thread emits methods for
            // a given property; without the recheck, two threads that both missed would each build
            // an accessor.
            lock (_Properties)
            {
                // 再次获取，如果获取到就返回
                if (_Properties.TryGetValue(pi, out result))
                {
                    return result;
                }

                result = CreateNew(pi);
                // TryAdd cannot lose here because all adds to _Properties happen under this lock.
                _Properties.TryAdd(pi, result);

                return result;
            }
        }

        /// <summary>
        /// Labels the dynamic methods with the declaring type's runtime handle plus the member
        /// name, e.g. "__Property{handle}_Field_Count" for a property named Count; lookup never
        /// uses this name, only the dictionary.
        /// </summary>
        private string GetField(PropertyInfo pi)
        {
            return String.Format(
                "__Property{0}_Field_{1}",
                pi.DeclaringType.TypeHandle.Value,
                pi.Name
                );
        }

        private PropertyAccessor CreateNew(PropertyInfo pi)
        {
            var getter = (PropertyGetter)CreateGetterMethod(pi).CreateDelegate(
                typeof(PropertyGetter)
                );

            PropertySetter setter = null;
            // Setters are compiled only for classes with a public set accessor; structs and
            // properties without a public setter get null, and SetValue then falls back to
            // reflection.
            if (!pi.DeclaringType.IsValueType)
            {
                if (null != pi.GetSetMethod())
                {
                    setter = (PropertySetter)CreateSetterMethod(pi).CreateDelegate(
                            typeof(PropertySetter)
                            );
                }
            }

            return new PropertyAccessor(pi, getter, setter);
        }

        private DynamicMethod CreateGetterMethod(PropertyInfo pi)
        {
            // Signature (object) -> object matches PropertyGetter; the final true skips JIT
            // visibility checks, so a non-public getter, which GetGetMethod(true) may return, can
            // still be called.
            var method = new DynamicMethod(
                GetField(pi) + "__Getter",
                typeof(object),
                new Type[] { typeof(object) },
                true
                );

            var ilGen = method.GetILGenerator();

            var lblNotNull = ilGen.DefineLabel();

            // Ret Inst.PropertyName
            if (pi.DeclaringType.IsValueType)
            {
                // A struct target is unboxed into local 0 and the getter runs on that copy; a null
                // target makes unbox.any throw NullReferenceException.
                var tmpField = ilGen.DeclareLocal(pi.DeclaringType);
                ilGen.Emit(OpCodes.Ldarg_0);
                ilGen.Emit(OpCodes.Unbox_Any, pi.DeclaringType);
                ilGen.Emit(OpCodes.Stloc_0);
                ilGen.Emit(OpCodes.Ldloca_S, tmpField);
            }
            else
            {
                // Compares the target with null; if it is null, control jumps to the tail that
                // returns null instead of calling the getter.
                ilGen.Emit(OpCodes.Ldnull);
                ilGen.Emit(OpCodes.Ldarg_0);
                ilGen.Emit(OpCodes.Beq, lblNotNull);

                ilGen.Emit(OpCodes.Ldarg_0);
                // A target of the wrong type throws InvalidCastException here.
                ilGen.Emit(OpCodes.Castclass, pi.DeclaringType);
            }
            ilGen.Emit(OpCodes.Callvirt, pi.GetGetMethod(true));

            if (pi.PropertyType.IsValueType)
            {
                // Boxes value-type results to fit the object return type, e.g. an int 5 comes back
                // as a boxed 5.
                ilGen.Emit(OpCodes.Box, pi.PropertyType);
            }
            ilGen.Emit(OpCodes.Ret);

            // Reached only from the null check above; yields null for a null class target.
            ilGen.MarkLabel(lblNotNull);
            ilGen.Emit(OpCodes.Ldnull);
            ilGen.Emit(OpCodes.Ret);

            return method;
        }

        private DynamicMethod CreateSetterMethod(PropertyInfo pi)
        {
            // Signature (object, object) -> void matches PropertySetter; it is built only for
            // classes, so the target is a reference.
            var method = new DynamicMethod(
                GetField(pi) + "__Setter",
                null /*void*/,
                new Type[] { typeof(object), typeof(object) },
                true
                );

            var ilGen = method.GetILGenerator();

            // Inst.PropertyName = (Type)value;
            ilGen.Emit(OpCodes.Ldarg_0);
            ilGen.Emit(OpCodes.Castclass, pi.DeclaringType);
            ilGen.Emit(OpCodes.Ldarg_1);
            if (pi.PropertyType.IsValueType)
            {
                // unbox.any makes a null value throw NullReferenceException and a boxed value of
                // another type throw InvalidCastException, whereas the castclass branch lets null
                // through.
                ilGen.Emit(OpCodes.Unbox_Any, pi.PropertyType);
            }
            else
            {
                ilGen.Emit(OpCodes.Castclass, pi.PropertyType);
            }
            // GetSetMethod() with no arguments returns only a public setter, whose existence
            // CreateNew already checked.
            ilGen.Emit(OpCodes.Callvirt, pi.GetSetMethod());

            ilGen.Emit(OpCodes.Ret);

            return method;
        }

        /// <summary>
        /// The delegate shapes must match the DynamicMethod's parameter and return types, or
        /// CreateDelegate throws.
        /// </summary>
        private delegate object PropertyGetter(Object target);

        private delegate void PropertySetter(Object target, Object value);


        private class PropertyAccessor : IPropertyAccessor
        {
            private PropertyGetter _getter;
            private PropertySetter _setter;

            private readonly PropertyInfo _pi;

            internal PropertyAccessor(PropertyInfo pi, PropertyGetter getter, PropertySetter setter)
            {
                _pi = pi;
                _getter = getter;
                _setter = setter;
            }


            public Object GetValue(Object target)
            {
                return _getter(target);
            }

            public void SetValue(Object target, Object value)
            {
                // Uses the compiled setter when CreateNew made one; otherwise it goes through
                // reflection, which covers the cases that have none.
                if (null != _setter)
                {
                    _setter(target, value);
                    return;
                }

                // Null index arguments treat the property as non-indexed.
                _pi.SetValue(target, value, null);
            }

            public PropertyInfo PropertyInfo
            {
                get
                {
                    return _pi;
                }
            }
        }
    }

    public class FieldAccessorCache
    {
        /// <summary>
        /// Uses a plain Dictionary, so every read and write goes through the lock in GetAccessor.
        /// </summary>
        private Dictionary<FieldInfo, FieldAccessor> _Fields = new Dictionary<FieldInfo, FieldAccessor>();


        public FieldAccessorCache()
        {
        }

        private static readonly FieldAccessorCache s_Instance = new FieldAccessorCache();

        public static FieldAccessorCache Instance
        {
            get
            {
                return s_Instance;
            }
        }

        public IFieldAccessor GetAccessor(FieldInfo fi)
        {
            // The whole lookup-or-create step runs under one lock, so each FieldInfo gets exactly
            // one accessor from this cache, at the cost of locking on every call.
            lock (_Fields)
            {
                FieldAccessor result;
                if (!_Fields.TryGetValue(fi, out result))
                {
                    result = CreateNew(fi);
                    _Fields.Add(fi, result);
                }

                return result;
            }
        }

        /// <summary>
        /// Same naming scheme as the property cache, with a __Field prefix.
        /// </summary>
        private string GetField(FieldInfo fi)
        {
            return String.Format(
                "__Field{0}_Field_{1}",
                fi.DeclaringType.TypeHandle.Value,
                fi.Name
                );
        }

        private FieldAccessor CreateNew(FieldInfo fi)
        {
            var getter = (FieldGetter)CreateGetterMethod(fi).CreateDelegate(
                typeof(FieldGetter)
                );

            // A null setter makes SetValue use FieldInfo.SetValue instead.
            FieldSetter setter = null;
            if (!fi.DeclaringType.IsValueType) // is not a struct
            {
                if (!fi.IsInitOnly)            // and is not readonly
                {
                    setter = (FieldSetter)CreateSetterMethod(fi).CreateDelegate(
                            typeof(FieldSetter)
                            );
                }
            }

            return new FieldAccessor(fi, getter, setter);
        }

        private DynamicMethod CreateGetterMethod(FieldInfo fi)
        {
            var method = new DynamicMethod(
                GetField(fi) + "__Getter",
                typeof(object),
                new Type[] { typeof(object) },
                true
                );

            var ilGen = method.GetILGenerator();

            // Ret Inst.FieldName
            ilGen.Emit(OpCodes.Ldarg_0);

            // ldfld accepts either the unboxed struct value or the cast object reference, so both
            // branches feed the same load.
            if (fi.DeclaringType.IsValueType)
            {
                ilGen.Emit(OpCodes.Unbox_Any, fi.DeclaringType);
            }
            else
            {
                // castclass passes null through, so a null class target makes the ldfld below
                // throw NullReferenceException rather than return null as the property getter
                // does.
                ilGen.Emit(OpCodes.Castclass, fi.DeclaringType);
            }

            ilGen.Emit(OpCodes.Ldfld, fi);
            if (fi.FieldType.IsValueType)
            {
                // Boxes value-type fields so the result fits the object return type.
                ilGen.Emit(OpCodes.Box, fi.FieldType);
            }
            ilGen.Emit(OpCodes.Ret);

            return method;
        }

        private DynamicMethod CreateSetterMethod(FieldInfo fi)
        {
            var method = new DynamicMethod(
                GetField(fi) + "__Setter",
                null /*void*/,
                new Type[] { typeof(object), typeof(object) },
                true
                );

            var ilGen = method.GetILGenerator();

            // Inst.FieldName = (Type)value;
            ilGen.Emit(OpCodes.Ldarg_0);
            // The target is always a class instance here, because CreateNew skips structs.
            ilGen.Emit(OpCodes.Castclass, fi.DeclaringType);
            ilGen.Emit(OpCodes.Ldarg_1);
            if (fi.FieldType.IsValueType)
            {
                // A null or wrongly typed boxed value throws here, the same as in the property
                // setter.
                ilGen.Emit(OpCodes.Unbox_Any, fi.FieldType);
            }
            else
            {
                ilGen.Emit(OpCodes.Castclass, fi.FieldType);
            }
            // Emitted only for fields that are not readonly, as checked in CreateNew.
            ilGen.Emit(OpCodes.Stfld, fi);

            ilGen.Emit(OpCodes.Ret);

            return method;
        }

        private delegate object FieldGetter(Object target);

        private delegate void FieldSetter(Object target, Object value);


        private class FieldAccessor : IFieldAccessor
        {
            private FieldGetter _getter;
            private FieldSetter _setter;

            private readonly FieldInfo _fi;

            internal FieldAccessor(FieldInfo fi, FieldGetter getter, FieldSetter setter)
            {
                _fi = fi;
                _getter = getter;
                _setter = setter;
            }


            public Object GetValue(Object target)
            {
                return _getter(target);
            }

            public void SetValue(Object target, Object value)
            {
                // Without a compiled setter, which is the case for structs and readonly fields,
                // the write goes through reflection.
                if (null != _setter)
                {
                    _setter(target, value);
                    return;
                }

                _fi.SetValue(target, value);
            }

            public FieldInfo FieldInfo
            {
                get
                {
                    return _fi;
                }
            }
        }
    }
}
