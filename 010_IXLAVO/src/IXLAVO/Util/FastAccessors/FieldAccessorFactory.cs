/*
 * Builds field accessors by emitting small IL methods with DynamicMethod, so reads and writes
 * avoid a reflection call each time, and caches one accessor per FieldInfo. Create looks the field
 * up under a lock and on a miss calls CreateAccessor. CreateAccessor always emits a getter, but
 * emits a setter only for non-readonly fields of reference types. The resulting FieldAccessor
 * calls the emitted delegates and falls back to FieldInfo.SetValue when no setter was emitted.
 * Instance is a shared factory, but each separately constructed factory keeps its own cache.
 */
using System;
using System.Reflection;
using System.Reflection.Emit;
using System.Collections.Generic;

namespace IXLAVO.Util.FastAccessors
{
    public class FieldAccessorFactory
    {
        public FieldAccessorFactory()
        {
        }

        static readonly FieldAccessorFactory instance = new FieldAccessorFactory();
        public static FieldAccessorFactory Instance
        {
            get
            {
                return instance;
            }
        }

        /// <summary>
        /// A plain Dictionary does not support concurrent writers, so Create reads and adds only
        /// while holding its lock. Repeated calls with the same FieldInfo return the same accessor.
        /// </summary>
        Dictionary<FieldInfo, FieldAccessor> accessorCache =
            new Dictionary<FieldInfo, FieldAccessor>();

        public IFieldAccessor Create(FieldInfo fieldInfo)
        {
            FieldAccessor accessor;

            lock (accessorCache)
            {
                if (!accessorCache.TryGetValue(fieldInfo, out accessor))
                {
                    accessor = CreateAccessor(fieldInfo);

                    accessorCache.Add(fieldInfo, accessor);
                }
            }
            return (IFieldAccessor)accessor;
        }

        FieldAccessor CreateAccessor(FieldInfo fieldInfo)
        {
            FieldGetter getter = (FieldGetter)CreateGetter(fieldInfo).CreateDelegate(typeof(FieldGetter));

            FieldSetter setter = null;
            // Fields of value-type declaring types and readonly fields get no emitted setter, and
            // SetValue then goes through reflection instead.
            if (!fieldInfo.DeclaringType.IsValueType && !fieldInfo.IsInitOnly)
                setter = (FieldSetter)CreateSetter(fieldInfo).CreateDelegate(typeof(FieldSetter));

            return new FieldAccessor(fieldInfo, getter, setter);
        }

        DynamicMethod CreateGetter(FieldInfo fieldInfo)
        {
            // The final true skips visibility checks, so the emitted code can read private fields.
            DynamicMethod getter = new DynamicMethod(
                                       FullMemberName(fieldInfo) + "_Get", typeof(object),
                                       new Type[] { typeof(object) }, true);
            ILGenerator generator = getter.GetILGenerator();

            generator.Emit(OpCodes.Ldarg_0);
            // A boxed struct is unboxed to a copy before ldfld. A reference target goes through
            // castclass, which throws InvalidCastException for an object of another type.
            if (fieldInfo.DeclaringType.IsValueType)
            {
                generator.Emit(OpCodes.Unbox_Any, fieldInfo.DeclaringType);
            }
            else
            {
                generator.Emit(OpCodes.Castclass, fieldInfo.DeclaringType);
            }
            generator.Emit(OpCodes.Ldfld, fieldInfo);
            // Value-type fields are boxed to match the object return type. For example, an int
            // field holding 5 comes back as a boxed Int32.
            if (fieldInfo.FieldType.IsValueType)
            {
                generator.Emit(OpCodes.Box, fieldInfo.FieldType);
            }
            generator.Emit(OpCodes.Ret);

            return getter;
        }

        DynamicMethod CreateSetter(FieldInfo fieldInfo)
        {
            DynamicMethod setter = new DynamicMethod(
                                       FullMemberName(fieldInfo) + "_Set", null,
                                       new Type[] { typeof(object), typeof(object) }, true);
            ILGenerator generator = setter.GetILGenerator();

            generator.Emit(OpCodes.Ldarg_0);
            generator.Emit(OpCodes.Castclass, fieldInfo.DeclaringType);
            generator.Emit(OpCodes.Ldarg_1);
            // A null value for a value-type field fails at unbox.any, while a reference value of
            // the wrong type fails at castclass.
            if (fieldInfo.FieldType.IsValueType)
            {
                generator.Emit(OpCodes.Unbox_Any, fieldInfo.FieldType);
            }
            else
            {
                generator.Emit(OpCodes.Castclass, fieldInfo.FieldType);
            }
            generator.Emit(OpCodes.Stfld, fieldInfo);
            generator.Emit(OpCodes.Ret);

            return setter;
        }

        private string FullMemberName(FieldInfo field)
        {
            // TypeHandle.Value is the runtime type handle as a pointer-sized number, and the
            // string serves only as the DynamicMethod's name.
            return string.Format("{0}.{1}", field.DeclaringType.TypeHandle.Value, field.Name);
        }

        delegate object FieldGetter(object target);

        delegate void FieldSetter(object target, object value);

        class FieldAccessor : IFieldAccessor
        {
            FieldGetter getter;
            FieldSetter setter;

            readonly FieldInfo fieldInfo;

            internal FieldAccessor(FieldInfo fieldInfo, FieldGetter getter, FieldSetter setter)
            {
                this.fieldInfo = fieldInfo;

                this.getter = getter;
                this.setter = setter;
            }

            public object GetValue(object target)
            {
                return getter(target);
            }

            public void SetValue(object target, object value)
            {
                if (setter != null)
                    setter(target, value);
                else
                    FieldInfo.SetValue(target, value);
            }

            public FieldInfo FieldInfo => fieldInfo;
        }
    }
}
