// Stand-in for PostSharp's build step (the part that weaves PostSharp.Aspects.LocationInterceptionAspect).
// Usage: PostSharp.Weaver.exe ASSEMBLY REFERENCES.txt [ASPECT-TYPE ...]
//   ASSEMBLY        the compiled assembly, rewritten in place (with its .pdb, if there is one)
//   REFERENCES.txt  the paths of the assemblies it references, one a line
//   ASPECT-TYPE     full name of an aspect spread onto every property of the assembly (as [assembly: Aspect])
// A property is selected when an aspect stands on it, on its type or on the assembly (or is named on the
// command line); the aspect's own CompileTimeValidate then decides, run on the compiled assembly by reflection.
// Each selected property keeps its accessors' names; their original bodies move to the private methods
// "<get_Name>o"/"<set_Name>o", and get_Name/set_Name call WovenLocationBinding<T>.OnGetValue/OnSetValue.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Mono.Cecil;
using Mono.Cecil.Cil;
using Mono.Cecil.Rocks;
using MethodBody = Mono.Cecil.Cil.MethodBody;

namespace PostSharp.Weaver
{
    internal static class Program
    {
        private const string AspectBase = "PostSharp.Aspects.LocationInterceptionAspect";
        private const string BindingType = "PostSharp.Aspects.Internals.WovenLocationBinding`1";
        private const BindingFlags Declared = BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        private static int Main(string[] args)
        {
            string target = Path.GetFullPath(args[0]);
            string[] references = File.ReadAllLines(args[1]).Where(l => l.Trim().Length > 0).ToArray();
            var resolver = new DefaultAssemblyResolver();
            foreach (string dir in references.Select(Path.GetDirectoryName).Append(Path.GetDirectoryName(target)).Distinct())
            {
                resolver.AddSearchDirectory(dir);
            }
            bool symbols = File.Exists(Path.ChangeExtension(target, ".pdb"));
            ModuleDefinition module = ModuleDefinition.ReadModule(target,
                new ReaderParameters { AssemblyResolver = resolver, ReadSymbols = symbols, InMemory = true });

            List<(PropertyDefinition Property, TypeReference Aspect)> candidates = FindCandidates(module, args.Skip(2));
            if (candidates.Count == 0)
            {
                return 0;
            }
            var selected = Validate(target, references, candidates);
            foreach (var (property, aspect) in selected)
            {
                Weave(module, property, aspect);
            }
            if (selected.Count > 0)
            {
                module.Write(target, new WriterParameters { WriteSymbols = symbols });
            }
            Console.WriteLine("PostSharp.Weaver: {0}: {1} of {2} candidate properties woven", Path.GetFileName(target), selected.Count, candidates.Count);
            return 0;
        }

        private static List<(PropertyDefinition, TypeReference)> FindCandidates(ModuleDefinition module, IEnumerable<string> multicast)
        {
            var result = new List<(PropertyDefinition, TypeReference)>();
            TypeReference[] assemblyAspects = Aspects(module.Assembly.CustomAttributes)
                .Concat(multicast.Select(name => FindType(module, name)).Where(t => t != null)).ToArray();
            foreach (TypeDefinition type in module.GetTypes())
            {
                if (!type.IsClass || type.IsValueType || type.IsInterface || IsGeneric(type))
                {
                    continue;
                }
                TypeReference[] typeAspects = Aspects(type.CustomAttributes).Concat(assemblyAspects).ToArray();
                foreach (PropertyDefinition property in type.Properties)
                {
                    TypeReference aspect = Aspects(property.CustomAttributes).Concat(typeAspects).FirstOrDefault();
                    if (aspect != null && IsWeavable(type, property))
                    {
                        result.Add((property, aspect));
                    }
                }
            }
            return result;
        }

        private static IEnumerable<TypeReference> Aspects(IEnumerable<CustomAttribute> attributes)
        {
            return attributes.Select(a => a.AttributeType).Where(t => AspectBaseOf(t) != null);
        }

        /// <summary>The LocationInterceptionAspect definition that <paramref name="type"/> derives from, or null.</summary>
        private static TypeDefinition AspectBaseOf(TypeReference type)
        {
            try
            {
                for (TypeDefinition t = type.Resolve(); t != null; t = t.BaseType?.Resolve())
                {
                    if (t.FullName == AspectBase)
                    {
                        return t;
                    }
                }
            }
            catch (AssemblyResolutionException)
            {
            }
            return null;
        }

        private static TypeReference FindType(ModuleDefinition module, string fullName)
        {
            TypeDefinition type = module.GetType(fullName)
                ?? module.AssemblyReferences.Select(r => module.AssemblyResolver.Resolve(r).MainModule.GetType(fullName)).FirstOrDefault(t => t != null);
            if (type == null)
            {
                Console.WriteLine("PostSharp.Weaver : warning PS0002: aspect type {0} not found; nothing woven for it", fullName);
                return null;
            }
            return module.ImportReference(type);
        }

        private static bool IsGeneric(TypeDefinition type)
        {
            for (; type != null; type = type.DeclaringType)
            {
                if (type.HasGenericParameters)
                {
                    return true;
                }
            }
            return false;
        }

        private static bool IsWeavable(TypeDefinition type, PropertyDefinition property)
        {
            MethodDefinition getter = property.GetMethod;
            return getter != null && getter.HasBody && !getter.IsStatic && !property.HasParameters
                && !property.PropertyType.IsByReference && !property.PropertyType.IsPointer
                && (property.SetMethod == null || property.SetMethod.HasBody)
                && type.Methods.All(m => m.Name != "<get_" + property.Name + ">o")
                // accessors that already hold woven code (decompiled from a PostSharp build) stay as they are
                && !getter.Body.Instructions.Any(i => i.Operand is MemberReference m && m.DeclaringType?.Name == "LocationInterceptionArgsImpl`1");
        }

        /// <summary>Runs each candidate's CompileTimeValidate on the compiled assembly, loaded by reflection.</summary>
        private static List<(PropertyDefinition, TypeReference)> Validate(string target, string[] references, List<(PropertyDefinition Property, TypeReference Aspect)> candidates)
        {
            var loaded = new Dictionary<string, Assembly>(StringComparer.OrdinalIgnoreCase);
            AppDomain.CurrentDomain.AssemblyResolve += (sender, e) =>
            {
                string name = new AssemblyName(e.Name).Name;
                if (!loaded.TryGetValue(name, out Assembly assembly))
                {
                    string path = references.FirstOrDefault(r => Path.GetFileNameWithoutExtension(r).Equals(name, StringComparison.OrdinalIgnoreCase)
                        && r.IndexOf("referenceassemblies", StringComparison.OrdinalIgnoreCase) < 0);
                    loaded[name] = assembly = path == null ? null : Assembly.LoadFrom(path);
                }
                return assembly;
            };
            Assembly compiled = Assembly.Load(File.ReadAllBytes(target));
            loaded[compiled.GetName().Name] = compiled;

            var result = new List<(PropertyDefinition, TypeReference)>();
            var warned = new HashSet<string>();
            foreach (var (property, aspectRef) in candidates)
            {
                try
                {
                    Type aspectType = ReflectionType(compiled, aspectRef);
                    Type type = compiled.GetType(property.DeclaringType.FullName.Replace('/', '+'), true);
                    PropertyInfo info = type.GetProperty(property.Name, Declared);
                    object aspect = Attribute.GetCustomAttribute(info, aspectType, false)
                        ?? Attribute.GetCustomAttribute(type, aspectType, false)
                        ?? Attribute.GetCustomAttribute(compiled, aspectType, false)
                        ?? Activator.CreateInstance(aspectType);
                    MethodInfo validate = aspectType.GetMethod("CompileTimeValidate");
                    object location = Activator.CreateInstance(validate.GetParameters()[0].ParameterType, info);
                    if ((bool)validate.Invoke(aspect, new[] { location }))
                    {
                        result.Add((property, aspectRef));
                    }
                }
                catch (Exception ex)
                {
                    Exception inner = (ex as TargetInvocationException)?.InnerException ?? ex;
                    if (warned.Add(property.DeclaringType.FullName + inner.Message))
                    {
                        Console.WriteLine("PostSharp.Weaver : warning PS0001: {0}.{1} not woven: {2}", property.DeclaringType.FullName, property.Name, inner.Message);
                    }
                }
            }
            return result;
        }

        private static Type ReflectionType(Assembly compiled, TypeReference type)
        {
            string name = type.FullName.Replace('/', '+');
            return type.Scope is ModuleDefinition
                ? compiled.GetType(name, true)
                : Type.GetType(name + ", " + ((AssemblyNameReference)type.Scope).FullName, true);
        }

        private static void Weave(ModuleDefinition module, PropertyDefinition property, TypeReference aspect)
        {
            TypeDefinition type = property.DeclaringType;
            TypeDefinition bindingDef = AspectBaseOf(aspect).Module.GetType(BindingType);
            GenericInstanceType binding = module.ImportReference(bindingDef).MakeGenericInstanceType(property.PropertyType);
            var field = new FieldDefinition("<" + property.Name + ">k__PostSharpBinding", Mono.Cecil.FieldAttributes.Private | Mono.Cecil.FieldAttributes.Static, binding);
            type.Fields.Add(field);
            MethodReference Method(string name) => OnInstance(module.ImportReference(bindingDef.Methods.Single(m => m.Name == name)), binding);

            void EmitBind(ILProcessor il)
            {
                il.Emit(OpCodes.Ldsflda, field);
                il.Emit(OpCodes.Ldtoken, type);
                il.Emit(OpCodes.Ldstr, property.Name);
                il.Emit(OpCodes.Ldtoken, module.ImportReference(aspect));
                il.Emit(OpCodes.Call, Method("Bind"));
            }

            ILProcessor get = MoveBody(property.GetMethod, "<get_" + property.Name + ">o");
            EmitBind(get);
            get.Emit(OpCodes.Ldarg_0);
            get.Emit(OpCodes.Call, Method("OnGetValue"));
            get.Emit(OpCodes.Ret);

            if (property.SetMethod != null)
            {
                ILProcessor set = MoveBody(property.SetMethod, "<set_" + property.Name + ">o");
                EmitBind(set);
                set.Emit(OpCodes.Ldarg_0);
                set.Emit(OpCodes.Ldarg_1);
                set.Emit(OpCodes.Call, Method("OnSetValue"));
                set.Emit(OpCodes.Ret);
            }
        }

        /// <summary>Moves the body of <paramref name="accessor"/> to a new private method and returns an emitter for its new, empty body.</summary>
        private static ILProcessor MoveBody(MethodDefinition accessor, string name)
        {
            var original = new MethodDefinition(name, Mono.Cecil.MethodAttributes.Private | Mono.Cecil.MethodAttributes.HideBySig, accessor.ReturnType);
            foreach (ParameterDefinition p in accessor.Parameters)
            {
                original.Parameters.Add(new ParameterDefinition(p.Name, p.Attributes, p.ParameterType));
            }
            MethodBody from = accessor.Body, to = original.Body;
            to.InitLocals = from.InitLocals;
            foreach (VariableDefinition v in from.Variables)
            {
                to.Variables.Add(v);
            }
            foreach (Instruction i in from.Instructions)
            {
                if (i.Operand is ParameterDefinition p)
                {
                    i.Operand = p.Index < 0 ? to.ThisParameter : original.Parameters[p.Index];
                }
                to.Instructions.Add(i);
            }
            foreach (ExceptionHandler h in from.ExceptionHandlers)
            {
                to.ExceptionHandlers.Add(h);
            }
            foreach (SequencePoint s in accessor.DebugInformation.SequencePoints)
            {
                original.DebugInformation.SequencePoints.Add(s);
            }
            original.DebugInformation.Scope = accessor.DebugInformation.Scope;
            accessor.DebugInformation.SequencePoints.Clear();
            accessor.DebugInformation.Scope = null;
            accessor.DeclaringType.Methods.Add(original);
            accessor.Body = new MethodBody(accessor);
            return accessor.Body.GetILProcessor();
        }

        private static MethodReference OnInstance(MethodReference method, GenericInstanceType declaringType)
        {
            var result = new MethodReference(method.Name, method.ReturnType, declaringType) { HasThis = method.HasThis };
            foreach (ParameterDefinition p in method.Parameters)
            {
                result.Parameters.Add(new ParameterDefinition(p.ParameterType));
            }
            return result;
        }
    }
}
