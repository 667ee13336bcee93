/*
 * Builds delegates that create objects through a constructor named by metadata token, and stores
 * them in the static non-public fields of a delegate type. The static constructor caches a module
 * handle. BindConstructorDelegates uses that handle to resolve the delegate type and the
 * constructor. It then emits a dynamic method that forwards its arguments to newobj and assigns
 * the resulting delegate to each matching field.
 */
namespace DelegateBinding {
    
    
    internal class ConstructorDelegateBinder {
        /// <summary>
        /// Handle of the executing assembly's first module; every token passed in is resolved
        /// against it, so the tokens must belong to that module.
        /// </summary>
        static System.ModuleHandle moduleHandle;
        
        static ConstructorDelegateBinder() {
            moduleHandle = System.Reflection.Assembly.GetExecutingAssembly().GetModules()[0].ModuleHandle;
        }
        
        public static void BindConstructorDelegates(int delegateTypeToken, int constructorToken, int declaringTypeToken) {
            System.Type delegateType;
            System.Reflection.ConstructorInfo constructor;
            System.ModuleHandle typeModule = moduleHandle;
            delegateType = System.Type.GetTypeFromHandle(typeModule.ResolveTypeHandle(delegateTypeToken));
            // With 16777215 the constructor is resolved from its token alone; any other value is
            // resolved as a type token and passed as context, which GetMethodFromHandle needs for
            // a constructor on a generic type.
            if ((declaringTypeToken == 16777215)) {
                System.ModuleHandle methodModule = moduleHandle;
                object resolved;
                resolved = System.Reflection.MethodBase.GetMethodFromHandle(methodModule.ResolveMethodHandle(constructorToken));
                
                constructor = ((System.Reflection.ConstructorInfo)(resolved));
            }
            else {
                System.ModuleHandle genericModule = moduleHandle;
                object resolved;
                resolved = System.Reflection.MethodBase.GetMethodFromHandle(genericModule.ResolveMethodHandle(constructorToken), moduleHandle.ResolveTypeHandle(declaringTypeToken));
                
                constructor = ((System.Reflection.ConstructorInfo)(resolved));
            }
            // Each static non-public field gets its own freshly built delegate; a failure on one
            // field is swallowed and the loop moves on, leaving that field unchanged.
            foreach (System.Reflection.FieldInfo field in delegateType.GetFields(System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic 
                            | System.Reflection.BindingFlags.GetField)) {
                try {
                    System.Reflection.ParameterInfo[] parameters;
                    parameters = constructor.GetParameters();
                    int parameterCount = parameters.Length;
                    System.Type[] parameterTypes = new System.Type[parameterCount];
                    for (int i = 0; i < parameterCount; i++) {
                        parameterTypes[i] = parameters[i].ParameterType;
                    }
                    // The dynamic method copies the constructor's parameter types and returns its
                    // declaring type; it is owned by the delegate type with visibility checks
                    // skipped, so it can reach non-public constructors.
                    System.Reflection.Emit.DynamicMethod dynamicMethod = new System.Reflection.Emit.DynamicMethod(string.Empty, constructor.DeclaringType, parameterTypes, delegateType, true);
                    System.Reflection.Emit.ILGenerator il = dynamicMethod.GetILGenerator();
                    // Arguments are pushed in order, using the short forms for indices 0 to 3 and
                    // then Ldarg_S; a six-parameter constructor emits Ldarg_0 to Ldarg_3, then
                    // Ldarg_S 4 and Ldarg_S 5.
                    if ((parameterCount > 0)) {
                        il.Emit(System.Reflection.Emit.OpCodes.Ldarg_0);
                    }
                    if ((parameterCount > 1)) {
                        il.Emit(System.Reflection.Emit.OpCodes.Ldarg_1);
                    }
                    if ((parameterCount > 2)) {
                        il.Emit(System.Reflection.Emit.OpCodes.Ldarg_2);
                    }
                    if ((parameterCount > 3)) {
                        il.Emit(System.Reflection.Emit.OpCodes.Ldarg_3);
                    }
                    if ((parameterCount > 4)) {
                        for (int argIndex = 4; (argIndex < parameterCount); argIndex++) {
                            il.Emit(System.Reflection.Emit.OpCodes.Ldarg_S, (byte)argIndex);
                        }
                    }
                    il.Emit(System.Reflection.Emit.OpCodes.Newobj, constructor);
                    il.Emit(System.Reflection.Emit.OpCodes.Ret);
                    // CreateDelegate throws if the delegate type's signature does not match the
                    // constructor's parameters and declaring type; the catch absorbs that.
                    System.Delegate boundDelegate = dynamicMethod.CreateDelegate(delegateType);
                    field.SetValue(null, boundDelegate);
                }
                catch (System.Exception ) {
                }
            }
        }
    }
}
