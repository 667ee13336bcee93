using System;
using System.Linq;
using System.Reflection;
using System.Reflection.Emit;
using System.Runtime.CompilerServices;

namespace App.Holders
{
    /// <summary>
    /// Binds the static delegate fields of a type to a method resolved from metadata tokens of the containing module.
    /// </summary>
    internal class DelegateBinder
    {
        /// <summary>
        /// Tokens are resolved only against the first module of the executing assembly. A token
        /// from another module resolves wrongly or throws.
        /// </summary>
        private static readonly ModuleHandle moduleHandle;

        static DelegateBinder()
        {
            moduleHandle = Assembly.GetExecutingAssembly().GetModules()[0].ModuleHandle;
        }

        #region Init

        /// <summary>
        /// Assigns a delegate to the target method to every non-public static field of the given type.
        /// </summary>
        /// <param name="typeToken">The metadata token of the type whose fields are bound</param>
        /// <param name="methodToken">The metadata token of the target method</param>
        /// <param name="declaringTypeToken">The metadata token of the method's declaring type, or 0xffffff for none</param>
        public static void BindDelegates(int typeToken, int methodToken, int declaringTypeToken)
        {
            Type holderType;
            MethodInfo targetMethod;
            try
            {
                holderType = Type.GetTypeFromHandle(moduleHandle.ResolveTypeHandle(typeToken));
                // 0xffffff means no declaring type context. Otherwise the declaring type handle is
                // passed so methods on generic types resolve against the right instantiation.
                var method = declaringTypeToken == 0xffffff
                    ? MethodBase.GetMethodFromHandle(moduleHandle.ResolveMethodHandle(methodToken))
                    : MethodBase.GetMethodFromHandle(moduleHandle.ResolveMethodHandle(methodToken), moduleHandle.ResolveTypeHandle(declaringTypeToken));
                targetMethod = (MethodInfo)method;
            }
            catch
            {
                throw;
            }

            // Every non-public static field is bound to the same target method.
            foreach (var field in holderType.GetFields(BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.GetField))
            {
                try
                {
                    Delegate boundDelegate;
                    // A static target binds directly. An instance target needs a stub that takes
                    // the receiver as its first argument.
                    if (targetMethod.IsStatic)
                    {
                        boundDelegate = Delegate.CreateDelegate(field.FieldType, targetMethod);
                    }
                    else
                    {
                        var parameters = targetMethod.GetParameters();
                        var argumentCount = parameters.Length + 1;
                        var argumentTypes = new Type[argumentCount];

                        // A value-type receiver is passed by reference so the call acts on the
                        // caller's storage. A reference-type receiver is typed as object.
                        if (targetMethod.DeclaringType.IsValueType)
                        {
                            argumentTypes[0] = targetMethod.DeclaringType.MakeByRefType();
                        }
                        else
                        {
                            argumentTypes[0] = typeof(object);
                        }

                        for (int i = 1; i < argumentCount; ++i)
                        {
                            argumentTypes[i] = parameters[i - 1].ParameterType;
                        }

                        // The stub is owned by holderType with visibility checks skipped, so it
                        // can call non-public targets.
                        var dynamicMethod = new DynamicMethod(string.Empty, targetMethod.ReturnType, argumentTypes, holderType, true);
                        var il = dynamicMethod.GetILGenerator();

                        // Ldarg_0 through Ldarg_3 have short forms. Arguments from index 4 on are
                        // loaded in the loop below.
                        il.Emit(OpCodes.Ldarg_0);

                        if (argumentCount > 1)
                        {
                            il.Emit(OpCodes.Ldarg_1);
                        }

                        if (argumentCount > 2)
                        {
                            il.Emit(OpCodes.Ldarg_2);
                        }

                        if (argumentCount > 3)
                        {
                            il.Emit(OpCodes.Ldarg_3);
                        }

                        if (argumentCount > 4)
                        {
                            for (int i = 4; i < argumentCount; ++i)
                            {
                                il.Emit(OpCodes.Ldarg_S, i);
                            }
                        }

                        // A protected internal field selects a virtual call. Any other field gets
                        // a direct call.
                        il.Emit(field.IsFamilyOrAssembly ? OpCodes.Callvirt : OpCodes.Call, targetMethod);
                        il.Emit(OpCodes.Ret);

                        boundDelegate = dynamicMethod.CreateDelegate(holderType);
                    }

                    // If binding fails for a field, the failure is swallowed and the field keeps
                    // its previous value. Later fields are still processed.
                    field.SetValue(null, boundDelegate);
                }
                catch
                {
                }
            }
        }

        #endregion
    }
}
