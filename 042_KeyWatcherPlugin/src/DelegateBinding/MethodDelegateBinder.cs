/*
 * Builds delegates that run a constructor, named by metadata token, on an existing instance passed
 * by reference, and stores them in the static non-public fields of a delegate type. The static
 * constructor caches a module handle. BindMethodDelegates uses that handle to resolve the delegate
 * type and the constructor. It then emits a dynamic method that calls the constructor with the
 * reference as its first argument and assigns one delegate per field.
 */
namespace DelegateBinding {
    
    
    internal class MethodDelegateBinder {
        static System.ModuleHandle moduleHandle;
        
        static MethodDelegateBinder() {
            moduleHandle = System.Reflection.Assembly.GetExecutingAssembly().GetModules()[0].ModuleHandle;
        }
        
        public static void BindMethodDelegates(int delegateTypeToken, int methodToken, int declaringTypeToken) {
            System.Type delegateType;
            // The token must resolve to a constructor: any other method makes the cast below
            // throw, and since the cast sits outside the per-field try, the exception reaches the
            // caller.
            System.Reflection.ConstructorInfo target;
            System.ModuleHandle typeModule = moduleHandle;
            delegateType = System.Type.GetTypeFromHandle(typeModule.ResolveTypeHandle(delegateTypeToken));
            // 16777215 selects resolution from the token alone; other values supply the declaring
            // type as context, as needed for constructors of generic types.
            if ((declaringTypeToken == 16777215)) {
                System.ModuleHandle methodModule = moduleHandle;
                object resolved;
                resolved = System.Reflection.MethodBase.GetMethodFromHandle(methodModule.ResolveMethodHandle(methodToken));
                
                target = ((System.Reflection.ConstructorInfo)(resolved));
            }
            else {
                System.ModuleHandle genericModule = moduleHandle;
                object resolved;
                resolved = System.Reflection.MethodBase.GetMethodFromHandle(genericModule.ResolveMethodHandle(methodToken), moduleHandle.ResolveTypeHandle(declaringTypeToken));
                
                target = ((System.Reflection.ConstructorInfo)(resolved));
            }
            foreach (System.Reflection.FieldInfo field in delegateType.GetFields(System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic 
                            | System.Reflection.BindingFlags.GetField)) {
                try {
                    System.Reflection.ParameterInfo[] parameters;
                    parameters = target.GetParameters();
                    // One extra leading slot holds a by-reference instance of the declaring type,
                    // so a two-parameter constructor yields the signature (ref T, p1, p2).
                    int parameterCount = (parameters.Length + 1);
                    System.Type[] parameterTypes = new System.Type[parameterCount];
                    parameterTypes[0] = target.DeclaringType.MakeByRefType();
                    for (int i = 1; (i < parameterCount); i++) {
                        parameterTypes[i] = parameters[(i - 1)].ParameterType;
                    }
                    // A null return type makes the dynamic method void; it is owned by the
                    // delegate type with visibility checks skipped, so it can reach non-public
                    // constructors.
                    System.Reflection.Emit.DynamicMethod dynamicMethod = new System.Reflection.Emit.DynamicMethod(string.Empty, null, parameterTypes, delegateType, true);
                    System.Reflection.Emit.ILGenerator il = dynamicMethod.GetILGenerator();
                    // Pushes the reference and then each argument in order; with three constructor
                    // parameters parameterCount is 4, so Ldarg_0 to Ldarg_3 are emitted and the
                    // Ldarg_S loop does not run.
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
                    // Call rather than Newobj runs the constructor on the storage the reference
                    // points at instead of allocating a new object.
                    il.Emit(System.Reflection.Emit.OpCodes.Call, target);
                    il.Emit(System.Reflection.Emit.OpCodes.Ret);
                    // The delegate type must match the void (ref T, ...) signature; a mismatch
                    // throws and is swallowed, leaving that field unset.
                    System.Delegate boundDelegate = dynamicMethod.CreateDelegate(delegateType);
                    field.SetValue(null, boundDelegate);
                }
                catch (System.Exception ) {
                }
            }
        }
    }
}
