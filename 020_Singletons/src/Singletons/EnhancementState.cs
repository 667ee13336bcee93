using System;
using System.Reflection;
using IXLAVO.CompilerServices;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.Scheduler.Actions;
using IXLAVO.Logging;

namespace Singletons
{
    /// <summary>
    /// One custom enhancement compiled for the server: its ExecuteServerSide entry point, the ID
    /// and row version it was built from, and its Rank as display order (CustomEnhancementRunner,
    /// EnhancementRegistry).
    /// </summary>
    public class EnhancementState
    {
        public EnhancementState(CustomEnhancement enhancement, string logFormat)
        {
            CustomItemID = enhancement.ID;
            CustomItemDefinitionRevision = enhancement.RowVersion;
            DisplayOrderPrecedence = enhancement.Rank;
            entryPointClassName = enhancement.CodeNameSpace + "." + enhancement.ClassName;

            var entryPoint = CustomCodeManager.GetEntryPoint(new CallPointRequest(enhancement.ClassName,
                CustomCodeManager.ConstructSource(enhancement.Usings, "\r\nnamespace " + enhancement.CodeNameSpace + "\r\n{\r\n",
                    enhancement.SrcCode + ExecuteCodeAction.NameSpaceFooter), enhancement.ReferencedAssemblies)
            {
                ClassName = entryPointClassName,
                MethodName = CustomEnhancement.c_ExecuteServerSide
            });
            tryCompileResult = entryPoint.Result;
            entryPointMethod = entryPoint.Method;
            derivedType = entryPoint.Method?.DeclaringType;
            Log.Write(LogLevel.DEBUG, logFormat, entryPointClassName, tryCompileResult);
        }

        public Guid CustomItemID { get; }

        public long CustomItemDefinitionRevision { get; }

        public int DisplayOrderPrecedence { get; }

        public string entryPointClassName { get; }

        public CustomCodeManager.GetEntryPointResult.Results tryCompileResult { get; }

        public MethodInfo entryPointMethod { get; }

        /// <summary>The compiled class that holds the entry point.</summary>
        public Type derivedType { get; }

        /// <summary>Passed to each call of the entry point; kept with the compiled version between calls.</summary>
        public object entryPointData { get; set; }
    }
}
