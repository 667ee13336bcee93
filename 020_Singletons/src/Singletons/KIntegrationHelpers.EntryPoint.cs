using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using IXLAVO.CompilerServices;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.Scheduler.Actions;
using IXLAVO.Logging;

namespace Singletons
{
    /// <summary>Helpers of CustomEnhancementRunner.</summary>
    public static class KIntegrationHelpers
    {
        /// <summary>
        /// The serialized extra options, read back as the type the enhancement's
        /// GetExtraOptionsType returns (a new instance of it when the text is blank); null when
        /// there is no such method or the text cannot be read, which is logged with errorFormat.
        /// </summary>
        public static object GetParameterFromEntryPoint(CustomEnhancement enhancement, string serializedOptions, string errorFormat)
        {
            try
            {
                var entryPoint = CustomCodeManager.GetEntryPoint(new CallPointRequest(enhancement.ClassName,
                    CustomCodeManager.ConstructSource(enhancement.Usings, "\r\nnamespace " + enhancement.CodeNameSpace + "\r\n{\r\n",
                        enhancement.SrcCode + ExecuteCodeAction.NameSpaceFooter), enhancement.ReferencedAssemblies)
                {
                    ClassName = enhancement.CodeNameSpace + "." + enhancement.ClassName,
                    MethodName = CustomEnhancement.c_GetExtraOptionsType
                });
                var type = entryPoint.Result == CustomCodeManager.GetEntryPointResult.Results.OK ? entryPoint.Method.Invoke(null, null) as Type : null;
                if (type == null)
                {
                    return null;
                }
                if (string.IsNullOrWhiteSpace(serializedOptions))
                {
                    return Activator.CreateInstance(type);
                }
                using (var reader = new StringReader(serializedOptions))
                {
                    return new XmlSerializer(type).Deserialize(reader);
                }
            }
            catch (Exception ex)
            {
                Log.WriteException(LogLevel.DEBUG, ex, errorFormat, enhancement.Name);
                return null;
            }
        }
    }

    /// <summary>Array helpers of CustomEnhancementRunner.</summary>
    public static class GenericHelpers
    {
        /// <summary>The items followed by last, as one array.</summary>
        public static T[] ConvertToArray<T>(IEnumerable<T> items, T last)
        {
            return items.Concat(new[] { last }).ToArray();
        }
    }
}
