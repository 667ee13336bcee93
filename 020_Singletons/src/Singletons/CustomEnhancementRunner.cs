/*
 * Runs user-supplied enhancement scripts and keeps plugin enhancements grouped by type. Execute
 * fetches or creates an EnhancementState for the enhancement's versioned ID from a static cache
 * shared across callers. If that state's compile result is OK, Execute calls its entry point
 * through reflection with the objects, the parsed parameters and an API connection opened for the
 * calling operator. EnhancementRegistry.Register rebuilds a per-type map of states, reusing states
 * whose ID and row version are unchanged, and swaps the whole map in at the end. GetEntries and
 * ForEachEntry read that map and run an action over each entry.
 */
using IXLAVO.CompilerServices;
using IXLAVO.Integriti.Common;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.SharedTypes;
using IXLAVO.Logging;
using IXLAVO.ORM;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace Singletons
{
    public class CustomEnhancementRunner
    {
        /// <summary>
        /// Keyed by a versioned ID built from the enhancement, so a changed enhancement gets its
        /// own entry.
        /// </summary>
        private static ConcurrentDictionary<CustomEnhancementVersionedID, EnhancementState> _cachedKIntegration = new ConcurrentDictionary<CustomEnhancementVersionedID, EnhancementState>();

        /// <summary>
        /// Returns a failure result instead of throwing when the cached state did not compile, and
        /// returns a generic result when the script returns something other than a
        /// CustomEnhancementResult.
        /// </summary>
        public static CustomEnhancementResult Execute(CustomEnhancement toRun, IEnumerable<DBObject> additionalObjects, string context, Operator callingOperator)
        {
            EnhancementState cachedAssembly = LoadAssemblyCached(toRun);

            if (cachedAssembly.tryCompileResult != CustomCodeManager.GetEntryPointResult.Results.OK)
            {
                Log.Write(LogLevel.DEBUG, LocalizableStrings.STR_LAZY_LOAD_FailedToRunScript, cachedAssembly.entryPointClassName, cachedAssembly.tryCompileResult);
                ///failed to Compile or getEntryPointType
                CustomEnhancementResult failResult = CustomEnhancementResult.Create();
                // The failure result starts with WriteLine(false), followed by the two translated
                // messages.
                failResult.WriteLine(false);
                failResult.Append(LocalizableStrings.Translate(LocalizableStrings.STR_LAZY_LOAD_ScriptFailed));
                failResult.Append(LocalizableStrings.Translate(LocalizableStrings.STR_LAZY_LOAD_ScriptErrors));
                return failResult;
            }
            try
            {
                object parameters = KIntegrationHelpers.GetParameterFromEntryPoint(toRun, context, LocalizableStrings.STR_LAZY_LOAD_ErrorParsingOptionalParamaters);
                // The API connection is disposed as soon as the invoke returns or throws.
                using (IApi api = ApiProvider.Instance(CoreConfigReader.TypedInstance.LoopBackUsername).ConnectApi(callingOperator))
                {
                    // The null target means the entry point is invoked as a static method, with
                    // three arguments: the objects and parameters as one array, the API and the
                    // state's entry point data.
                    object result = cachedAssembly.entryPointMethod.Invoke(null, new object[] { GenericHelpers.ConvertToArray(additionalObjects, parameters), api, cachedAssembly.entryPointData });

                    if (result is CustomEnhancementResult s)
                    {
                        return s;
                    }
                    else
                    {
                        var failResult = CustomEnhancementResult.Create();
                        // A script that returns null or another type still yields a result, built
                        // with WriteLine(true).
                        failResult.WriteLine(true);
                        return failResult;
                    }
                }
            }
            catch (System.Reflection.TargetInvocationException rtie)
            {
                //Runtimeexceptions thrown within the CustomCode.MainEntry are wrapped inside a TargetInvocationException by Reflection.
                // We would like to unpack and return details of the original CustomCode run time exception, if it s one

                if (rtie.InnerException != null)
                {
                    // Rethrowing the inner exception gives callers the script's own exception type
                    // rather than the reflection wrapper.
                    throw (rtie.InnerException);
                }
                else
                {
                    throw;
                }
            }
        }

        private static EnhancementState LoadAssemblyCached
        (
            CustomEnhancement toRun
        )
        {
            CustomEnhancementVersionedID key = new CustomEnhancementVersionedID(toRun);
            // Under concurrency the factory may run more than once for one key, but GetOrAdd
            // stores and returns a single state for that key.
            EnhancementState loadedKIntegration = _cachedKIntegration.GetOrAdd(key,
                (_) =>
                {
                    return new EnhancementState(toRun, LocalizableStrings.STR_LAZY_LOAD_BuiltAndCached);
                });
            return loadedKIntegration;
        }
    }

    public class EnhancementRegistry
    {
        /// <summary>
        /// Replaced as a whole by Register, never edited in place, so readers see either the old
        /// map or the new one.
        /// </summary>
        ConcurrentDictionary<Type, List<EnhancementState>> pluginCachedListsByType = new ConcurrentDictionary<Type, List<EnhancementState>>();


        public void Register
        (
            IEnumerable<CustomEnhancement> customEnhancementsContainingPlugins
        )
        {
            // The new map is filled first, so enhancements absent from this call are not carried
            // over.
            var pluginCachedListsByTypeBuffered = new ConcurrentDictionary<Type, List<EnhancementState>>();
            foreach (CustomEnhancement customEnhancement in customEnhancementsContainingPlugins.Where(x => x.PluginType != null))
            {
                EnhancementState loadedPluginInstance = null;
                List<EnhancementState> loadedList;
                // A state is reused only if its ID and row version both match; for example, a
                // saved edit that changes RowVersion forces a new state.
                if (pluginCachedListsByType.TryGetValue(customEnhancement.PluginType, out loadedList))
                {
                    loadedPluginInstance = loadedList.FirstOrDefault(item =>
                    {
                        if (item.CustomItemID != customEnhancement.ID) return false;
                        //include check  revision to allow consistancy during editing saves
                        return (item.CustomItemDefinitionRevision == customEnhancement.RowVersion);
                    });
                }
                if (loadedPluginInstance == null)
                {
                    // we need to create and plug it in
                    loadedPluginInstance = new EnhancementState(customEnhancement, LocalizableStrings.STR_LAZY_LOAD_BuildForLoad);
                    // Enhancements that fail to compile are left out of the new map, and no error
                    // is raised.
                    if (loadedPluginInstance.tryCompileResult != CustomCodeManager.GetEntryPointResult.Results.OK)
                    {
                        //supress error on failed compile
                        continue;
                    }

                }
                // The list is keyed by the state's derivedType.
                loadedList = pluginCachedListsByTypeBuffered.GetOrAdd(loadedPluginInstance.derivedType, (_) => new List<EnhancementState>());
                loadedList.Add(loadedPluginInstance);
            }
            // do this before we assign so that we are always able to do "TryGetValue"
            foreach (var inserted in pluginCachedListsByTypeBuffered)
            {
                // Ascending DisplayOrderPrecedence, so a state with precedence 1 runs before one
                // with 2.
                inserted.Value.Sort((l, r) => { return l.DisplayOrderPrecedence.CompareTo(r.DisplayOrderPrecedence); });
            }
            pluginCachedListsByType = pluginCachedListsByTypeBuffered;
        }




        /// <summary>
        /// Returns null for a type with no entries, and otherwise returns the stored list itself.
        /// </summary>
        public List<EnhancementState> GetEntries(Type entryType)
        {
            List<EnhancementState> entries;
            if (pluginCachedListsByType.TryGetValue(entryType, out entries) == false)
            {
                return null;
            }

            return entries;
        }


        /// <summary>
        /// The action's return value is discarded.
        /// </summary>
        public void ForEachEntry(List<EnhancementState> entries, System.Func<EnhancementState, object> action)
        {
            foreach (EnhancementState step in entries)
            {
                try
                {
                    object result = action(step);
                }
                catch (TargetInvocationException exception)
                {
                    // we want to unpack any legit runtime exceptions that in the code we want to throw and supress
                    if (exception.InnerException != null)
                    {
                        // A reflection wrapper with an inner exception stops the loop by
                        // rethrowing that inner exception.
                        throw (exception.InnerException);
                    }
                    else
                    {
                        throw;
                    }
                }
                catch (Exception ex)
                {
                    // the method failed, but because this isn't an official action of the panel, we want to ignore it.
                    Log.WriteException(LogLevel.DEBUG, ex, LocalizableStrings.STR_LAZY_LOAD_PluginExecutionFailed, step.entryPointClassName);
                }
            }
        }
    }

}
