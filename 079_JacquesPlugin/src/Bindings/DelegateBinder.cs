using System;
using System.Reflection;
using System.Reflection.Emit;

namespace Bindings
{
  /// <summary>
  /// Fills the non-public static delegate fields of a type with delegates to a method. Both the
  /// type and the method are named by metadata tokens in this assembly's first module.
  /// </summary>
  internal class DelegateBinder
  {
    private static readonly ModuleHandle moduleHandle;

    static DelegateBinder()
    {
      DelegateBinder.moduleHandle = Assembly.GetExecutingAssembly().GetModules()[0].ModuleHandle;
    }

    public static void BindDelegates(int typeToken, int methodToken, int genericTypeToken)
    {
      Type holderType;
      MethodInfo methodInfo;
      try
      {
        holderType = Type.GetTypeFromHandle(DelegateBinder.moduleHandle.ResolveTypeHandle(typeToken));
        object obj;
        // This value selects the non-generic lookup. Any other value is resolved as the type token
        // that supplies the generic context.
        if (genericTypeToken == 16777215)
        {
          RuntimeMethodHandle methodHandle = DelegateBinder.moduleHandle.ResolveMethodHandle(methodToken);
          obj = MethodBase.GetMethodFromHandle(methodHandle);
        }
        else
        {
          RuntimeMethodHandle genericMethodHandle = DelegateBinder.moduleHandle.ResolveMethodHandle(methodToken);
          RuntimeTypeHandle genericTypeHandle = DelegateBinder.moduleHandle.ResolveTypeHandle(genericTypeToken);
          obj = MethodBase.GetMethodFromHandle(genericMethodHandle, genericTypeHandle);
        }
        methodInfo = (MethodInfo) obj;
      }
      catch (Exception)
      {
        // A token that fails to resolve propagates to the caller, and no field is touched.
        throw;
      }
      // Every matching field receives the same method. If one field fails to bind, its catch
      // leaves that field as it was, and binding continues with the rest.
      foreach (FieldInfo field in holderType.GetFields(BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.GetField))
      {
        try
        {
          Delegate @delegate;
          if (methodInfo.IsStatic)
          {
            @delegate = Delegate.CreateDelegate(field.FieldType, methodInfo);
          }
          else
          {
            ParameterInfo[] parameters = methodInfo.GetParameters();
            int argumentCount = parameters.Length + 1;
            Type[] parameterTypes = new Type[argumentCount];
            if (methodInfo.DeclaringType.IsValueType)
            {
              parameterTypes[0] = methodInfo.DeclaringType.MakeByRefType();
            }
            else
            {
              parameterTypes[0] = typeof (object);
            }
            int index = 1;
            for (; index < argumentCount; ++index)
              parameterTypes[index] = parameters[index - 1].ParameterType;
            // Owning the dynamic method by holderType with skipVisibility true lets it call non-public
            // members.
            DynamicMethod dynamicMethod = new DynamicMethod(string.Empty, methodInfo.ReturnType, parameterTypes, holderType, true);
            ILGenerator iLgenerator = dynamicMethod.GetILGenerator();
            iLgenerator.Emit(OpCodes.Ldarg_0);
            if (argumentCount > 1)
              iLgenerator.Emit(OpCodes.Ldarg_1);
            if (argumentCount > 2)
              iLgenerator.Emit(OpCodes.Ldarg_2);
            if (argumentCount > 3)
              iLgenerator.Emit(OpCodes.Ldarg_3);
            // Ldarg_0 to Ldarg_3 have short forms. From index 4 on, Ldarg_S carries the index
            // explicitly.
            if (argumentCount > 4)
            {
              int index2 = 4;
              for (; index2 < argumentCount; ++index2)
                iLgenerator.Emit(OpCodes.Ldarg_S, index2);
            }
            iLgenerator.Emit(field.IsFamilyOrAssembly ? OpCodes.Callvirt : OpCodes.Call, methodInfo);
            iLgenerator.Emit(OpCodes.Ret);
            @delegate = dynamicMethod.CreateDelegate(holderType);
          }
          field.SetValue(null, @delegate);
        }
        catch (Exception)
        {
        }
      }
    }
  }
}
