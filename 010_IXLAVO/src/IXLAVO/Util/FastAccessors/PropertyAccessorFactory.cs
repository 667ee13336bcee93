/*
 * Builds and caches IL-emitted getters and setters for properties, so reading or writing them
 * avoids a reflection call each time. Create first checks the ConcurrentDictionary without
 * locking. Only on a miss does it take the lock, check again and build the accessor, so each
 * PropertyInfo is built once and later lookups take no lock. CreateAccessor always emits a getter,
 * which returns null for a null reference target, and emits a setter only for reference types with
 * a public set method. PropertyAccessor.SetValue uses reflection whenever no setter was emitted.
 */
using System;
using System.Reflection;
using System.Reflection.Emit;
using System.Collections.Concurrent;

namespace IXLAVO.Util.FastAccessors
{
    public class PropertyAccessorFactory
    {
        public PropertyAccessorFactory()
        {
        }

        static readonly PropertyAccessorFactory instance = new PropertyAccessorFactory();
        public static PropertyAccessorFactory Instance
        {
            get
            {
                return instance;
            }
        }
        
        ConcurrentDictionary<PropertyInfo, PropertyAccessor> accessorCache =
            new ConcurrentDictionary<PropertyInfo, PropertyAccessor>();

        public IPropertyAccessor Create(PropertyInfo propertyInfo)
        {
            PropertyAccessor accessor;
            if (!accessorCache.TryGetValue(propertyInfo, out accessor))
            {
                // The second lookup inside the lock finds an accessor that another thread added
                // between the first lookup and taking the lock.
                lock (accessorCache)
                {
                    if (!accessorCache.TryGetValue(propertyInfo, out accessor))
                    {
                        accessor = CreateAccessor(propertyInfo);

                        // Every add happens inside this lock after the recheck, so TryAdd does not
                        // meet an existing key here.
                        bool ok = accessorCache.TryAdd(propertyInfo, accessor);
                    }
                }
            }
            return accessor;
        }

        PropertyAccessor CreateAccessor(PropertyInfo propertyInfo)
        {
            PropertyGetter getter = (PropertyGetter)CreateGetter(propertyInfo).CreateDelegate(typeof(PropertyGetter));

            PropertySetter setter = null;
            if (!propertyInfo.DeclaringType.IsValueType)
            {
                // GetSetMethod() without arguments returns only a public setter, so properties
                // with a private or missing setter are written through reflection.
                if (propertyInfo.GetSetMethod() != null)
                {
                    setter = (PropertySetter)CreateSetter(propertyInfo).CreateDelegate(typeof(PropertySetter));
                }
            }

            return new PropertyAccessor(propertyInfo, getter, setter);
        }

        DynamicMethod CreateGetter(PropertyInfo propertyInfo)
        {
            DynamicMethod getter = new DynamicMethod(
                                       FullMemberName(propertyInfo) + "_Get", typeof(object),
                                       new Type[] { typeof(object) }, true);
            ILGenerator generator = getter.GetILGenerator();
            bool isValueType = propertyInfo.DeclaringType.IsValueType;
            Label retNull = generator.DefineLabel();
            // An instance method of a struct needs the struct's address as its receiver. The
            // unboxed copy is therefore stored in local 0, and its address is loaded.
            if (isValueType)
            {
                LocalBuilder local = generator.DeclareLocal(propertyInfo.DeclaringType);

                generator.Emit(OpCodes.Ldarg_0);
                generator.Emit(OpCodes.Unbox_Any, propertyInfo.DeclaringType);
                generator.Emit(OpCodes.Stloc_0);
                generator.Emit(OpCodes.Ldloca_S, local);
            }
            else
            {
                generator.Emit(OpCodes.Ldnull);
                generator.Emit(OpCodes.Ldarg_0);

                // Branches to retNull when the target is null, so a null target yields null
                // instead of an exception.
                generator.Emit(OpCodes.Beq, retNull);

                generator.Emit(OpCodes.Ldarg_0);
                generator.Emit(OpCodes.Castclass, propertyInfo.DeclaringType);
            }
            // GetGetMethod(true) also returns a non-public getter, which the emitted code can call
            // because visibility checks were skipped when the DynamicMethod was created.
            generator.Emit(OpCodes.Callvirt, propertyInfo.GetGetMethod(true));
            // Value-type results are boxed for the object return. For example, a bool property
            // comes back as a boxed Boolean.
            if (propertyInfo.PropertyType.IsValueType)
            {
                generator.Emit(OpCodes.Box, propertyInfo.PropertyType);
            }
            generator.Emit(OpCodes.Ret);

            // Reached only by the branch emitted for a null reference target.
            generator.MarkLabel(retNull);
            generator.Emit(OpCodes.Ldnull);
            generator.Emit(OpCodes.Ret);

            return getter;
        }

        DynamicMethod CreateSetter(PropertyInfo propertyInfo)
        {
            DynamicMethod setter = new DynamicMethod(
                                       FullMemberName(propertyInfo) + "_Set", null,
                                       new Type[] { typeof(object), typeof(object) }, true);
            ILGenerator generator = setter.GetILGenerator();

            generator.Emit(OpCodes.Ldarg_0);
            generator.Emit(OpCodes.Castclass, propertyInfo.DeclaringType);
            generator.Emit(OpCodes.Ldarg_1);
            // The incoming object is unboxed for a value-type property or cast for a
            // reference-type one before the set method is called.
            if (propertyInfo.PropertyType.IsValueType)
            {
                generator.Emit(OpCodes.Unbox_Any, propertyInfo.PropertyType);
            }
            else
            {
                generator.Emit(OpCodes.Castclass, propertyInfo.PropertyType);
            }
            generator.Emit(OpCodes.Callvirt, propertyInfo.GetSetMethod());
            generator.Emit(OpCodes.Ret);

            return setter;
        }

        private string FullMemberName(PropertyInfo field)
        {
            return string.Format("{0}.{1}", field.DeclaringType.TypeHandle.Value, field.Name);
        }

        delegate object PropertyGetter(object target);

        delegate void PropertySetter(object target, object value);

        class PropertyAccessor : IPropertyAccessor
        {
            PropertyGetter getter;
            PropertySetter setter;

            readonly PropertyInfo propertyInfo;

            internal PropertyAccessor(PropertyInfo propertyInfo, PropertyGetter getter, PropertySetter setter)
            {
                this .propertyInfo = propertyInfo;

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
                    PropertyInfo.SetValue(target, value, null);              
            }

            public PropertyInfo PropertyInfo => propertyInfo;
        }
    }
}
