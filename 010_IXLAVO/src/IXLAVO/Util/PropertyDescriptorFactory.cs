/*
 * Builds PropertyDescriptor subclasses at run time with Reflection.Emit. For each property, keyed
 * by declaring type and name, it emits a sealed type derived from ReflectivePropertyDescriptor.
 * That type's GetValue and SetValue call the property's accessors directly in IL. The type is
 * cached and then instantiated with the property and its attributes. The emitted constructor
 * passes both arguments to the base, so name, attributes, type and read-only state come from
 * ReflectivePropertyDescriptor.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;
using System.Reflection.Emit;

namespace IXLAVO.Util
{
    public class PropertyDescriptorFactory
    {
        /// <summary>
        /// One run-only dynamic assembly and module per factory instance hold every generated type.
        /// </summary>
        protected AssemblyBuilder m_assemblyBuilder;
        protected ModuleBuilder m_moduleBuilder;

        #region Dictionaries
        /// <summary>
        /// Maps the key from GenerateKey to its generated type, so each property is emitted at most
        /// once per factory.
        /// </summary>
        private Dictionary<string, Type> m_descriptors = new Dictionary<string, Type>();
        #endregion

        #region Constructor
        public PropertyDescriptorFactory()
        {
            var name = new AssemblyName("DynamicTypes");
            m_assemblyBuilder = AssemblyBuilder.DefineDynamicAssembly(name, AssemblyBuilderAccess.Run);
            m_moduleBuilder = m_assemblyBuilder.DefineDynamicModule("DynamicTypesModule");
        }
        #endregion

        #region Public Methods
        // Create descriptor
        public PropertyDescriptor Create(PropertyInfo propertyInfo)
        {
            // Passing true also collects attributes the property inherits.
            return Create(propertyInfo, Attribute.GetCustomAttributes(propertyInfo, true));
        }

        // Create descriptor
        public PropertyDescriptor Create(PropertyInfo propertyInfo, Attribute[] attributes)
        {
            var type = GetDescriptorType(propertyInfo);

            // Looks up the emitted (PropertyInfo, Attribute[]) constructor and calls it. Each call
            // returns a new descriptor, even though the descriptor type is shared.
            return (PropertyDescriptor)type.GetConstructor(new Type[] { typeof(PropertyInfo), typeof(Attribute[]) })
                .Invoke(new object[] { propertyInfo, attributes });
        }
        #endregion

        #region Auxiliar
        // Generate type name
        private string GenerateKey(PropertyInfo m)
        {
            // The key uses the full type name, so classes with the same short name in different
            // namespaces get separate keys and types.
            return String.Format("{0}.{1}", m.DeclaringType.FullName, m.Name);
        }

        // Get descriptor type
        private Type GetDescriptorType(PropertyInfo propertyInfo)
        {
            var key = GenerateKey(propertyInfo);

            Type type;
            // Module type names come from the same key, so reusing the cached type also avoids
            // defining a second type with that name.
            if (!m_descriptors.TryGetValue(key, out type))
            {
                // create the descriptor type
                type = CreateDescriptorTypeInfo(propertyInfo);

                // add descriptor to dictionary
                m_descriptors.Add(key, type);
            }

            return type;
        }

        // Create descriptor type
        private Type CreateDescriptorTypeInfo(PropertyInfo propertyInfo)
        {
            // Members the emitted type does not override, such as IsReadOnly and PropertyType,
            // come from this base.
            var baseType = typeof(ReflectivePropertyDescriptor);

            var typeBuilder = m_moduleBuilder.DefineType(
                            GenerateKey(propertyInfo),
                            TypeAttributes.Class |
                            TypeAttributes.Public |
                            TypeAttributes.Sealed |
                            TypeAttributes.AutoClass |
                            TypeAttributes.BeforeFieldInit, baseType);

            // create constructor
            CreateConstructor(typeBuilder, baseType, propertyInfo);

            // create getter
            CreateGetter(typeBuilder, baseType, propertyInfo);

            // create setter
            if (propertyInfo.CanWrite)
                CreateSetter(typeBuilder, baseType, propertyInfo);

            // CreateTypeInfo completes the type, and no members can be added after it, so the
            // setter has to be defined before this call.
            return typeBuilder.CreateTypeInfo();
        }

        // Create constructor
        private void CreateConstructor(TypeBuilder typeBuilder, Type baseType, PropertyInfo m)
        {
            var constructorParamTypes = new Type[] { typeof(PropertyInfo), typeof(Attribute[]) };
            var baseCtor = baseType.GetConstructor(constructorParamTypes);
            var ctor = typeBuilder.DefineConstructor(
                MethodAttributes.Public |
                MethodAttributes.SpecialName |
                MethodAttributes.HideBySig |
                MethodAttributes.Family |
                MethodAttributes.FamANDAssem |
                MethodAttributes.RTSpecialName, CallingConventions.Standard, constructorParamTypes);

            var il = ctor.GetILGenerator();
            // Passes this, the PropertyInfo and the attribute array unchanged to the base
            // constructor.
            il.Emit(OpCodes.Ldarg_0);
            il.Emit(OpCodes.Ldarg_1);
            il.Emit(OpCodes.Ldarg_2);
            il.Emit(OpCodes.Call, baseCtor);
            il.Emit(OpCodes.Ret);
        }

        // Create getter
        private void CreateGetter(TypeBuilder typeBuilder, Type baseType, PropertyInfo m)
        {
            // The override copies the base GetValue's calling convention and return type, and
            // takes one object: the component.
            var getMethod = baseType.GetMethod("GetValue");
            var method = typeBuilder.DefineMethod(getMethod.Name,
                            MethodAttributes.Final |
                            MethodAttributes.HideBySig |
                            MethodAttributes.Public |
                            MethodAttributes.Virtual |
                            MethodAttributes.Family |
                            MethodAttributes.FamANDAssem,
                                getMethod.CallingConvention,
                                getMethod.ReturnType, new Type[] { typeof(object) });

            var il = method.GetILGenerator();
            var nullLabel = il.DefineLabel();

            if (m.DeclaringType.IsValueType)
            {
                // A struct component is unboxed into a local, and the local's address is loaded so
                // the getter runs on that copy. Stloc_0 relies on this being the method's first
                // local. A null component makes Unbox_Any throw.
                var declaringTypeLocal = il.DeclareLocal(m.DeclaringType);
                il.Emit(OpCodes.Ldarg_1);
                il.Emit(OpCodes.Unbox_Any, m.DeclaringType);
                il.Emit(OpCodes.Stloc_0);
                il.Emit(OpCodes.Ldloca_S, declaringTypeLocal);
            }
            else
            {
                // For a class component, null branches to nullLabel and returns null, as the base
                // GetValue does. Otherwise the object is cast to the declaring type, and a wrong
                // type throws InvalidCastException.
                il.Emit(OpCodes.Ldnull);
                il.Emit(OpCodes.Ldarg_1);
                il.Emit(OpCodes.Beq, nullLabel);
                il.Emit(OpCodes.Ldarg_1);
                il.Emit(OpCodes.Castclass, m.DeclaringType);
            }

            il.Emit(OpCodes.Callvirt, m.GetGetMethod());
            // The return type is object, so value-type results are boxed; an int property, for
            // example, returns a boxed int.
            if (m.PropertyType.IsValueType)
            {
                il.Emit(OpCodes.Box, m.PropertyType);
            }
            il.Emit(OpCodes.Ret);

            il.MarkLabel(nullLabel);
            il.Emit(OpCodes.Ldnull);
            il.Emit(OpCodes.Ret);

            // Binds the emitted method as the override of the base virtual GetValue, so calls
            // through PropertyDescriptor reach it.
            typeBuilder.DefineMethodOverride(method, getMethod);
        }

        // Create setter
        private void CreateSetter(TypeBuilder typeBuilder, Type baseType, PropertyInfo m)
        {
            var setMethod = baseType.GetMethod("SetValue");
            var method = typeBuilder.DefineMethod(setMethod.Name,
                            MethodAttributes.Final |
                            MethodAttributes.HideBySig |
                            MethodAttributes.Public |
                            MethodAttributes.Virtual |
                            MethodAttributes.Family |
                            MethodAttributes.FamANDAssem, setMethod.CallingConvention,
                                                                    setMethod.ReturnType,
                                                                    new Type[] { typeof(object), typeof(object) });

            var il = method.GetILGenerator();
            il.Emit(OpCodes.Ldarg_1);
            // A boxed struct is unboxed to a pointer into the box so the set reaches it; reference
            // types are cast to the declaring type. This path has no null check.
            if (m.DeclaringType.IsValueType)
                il.Emit(OpCodes.Unbox, m.DeclaringType);
            else
                il.Emit(OpCodes.Castclass, m.DeclaringType);
            // The new value is unboxed for a value-type property, so a null value throws there.
            // For a reference-type property it is cast instead, and null passes through.
            il.Emit(OpCodes.Ldarg_2);
            if (m.PropertyType.IsValueType)
            {
                il.Emit(OpCodes.Unbox_Any, m.PropertyType);
            }
            else
            {
                il.Emit(OpCodes.Castclass, m.PropertyType);
            }
            // A struct's setter is called with call through the pointer from Unbox; classes use
            // callvirt.
            il.Emit(m.DeclaringType.IsValueType ? OpCodes.Call : OpCodes.Callvirt, m.GetSetMethod());
            il.Emit(OpCodes.Ret);

            typeBuilder.DefineMethodOverride(method, setMethod);
        }
        #endregion        
    }
}
