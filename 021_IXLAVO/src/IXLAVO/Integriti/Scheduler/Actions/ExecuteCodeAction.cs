/*
 * Runs user-written C# as a scheduled task action, taking the source either from this action or
 * from a selected CustomEnhancement, which wins when it loads. GetMethod wraps the provider's code
 * in a namespace with its usings and asks CustomCodeManager for a named static entry point.
 * Execute invokes the first suitable entry point with the task context and an API handle. ToString
 * describes the code by compiling it the same way, and caches the text under a lock that the Code
 * setter also takes, so that new code clears the cache.
 */
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.DbObjects.Contexts;
using IXLAVO.Logging;
using System;
using System.Xml.Serialization;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using IXLAVO.Integriti;
using IXLAVO.UI;
using IXLAVO.Integriti.Common;
using IXLAVO.CompilerServices;
using Scheduling;

namespace IXLAVO.Integriti.Scheduler.Actions
{
    public class ExecuteCodeAction : TaskAction, ICustomEnhancementCodeProvider
    {
        public const string CodeActionNameSpace = "IXLAVO.Integriti.Scheduler.Actions";

        private const string SampleCode = "";

        private const string SampleUsings = "using System;\r\n" +
"using System.Linq;\r\n" +
"using System.Text;\r\n" +
"using System.Collections;\r\n" +
"using System.Collections.Generic;\r\n" +
"using System.ComponentModel;\r\n" +
"using IXLAVO.Integriti.DbObjects;\r\n" +
"using IXLAVO.Integriti.DbObjects.Contexts;";

        [XmlIgnore]
        public const string NameSpaceHeader =
"\r\nnamespace IXLAVO.Integriti.Scheduler.Actions\r\n{\r\n";

        [XmlIgnore]
        public const string NameSpaceFooter =
"\r\n}\r\n";
        /// <summary>
        /// Backing field for Code, so that writes can happen under the same lock that clears the
        /// cached description.
        /// </summary>
        [XmlIgnore]
        private string m_code = "";
        /// <summary>
        /// Guards m_cachedTostringVal and the replacement of m_code, so ToString never caches a
        /// description of code that changed during the call.
        /// </summary>
        [XmlIgnore]
        private object m_tostringlock = new object();
        /// <summary>
        /// Cached ToString result; an empty or whitespace value means it must be recomputed.
        /// </summary>
        [XmlIgnore]
        private string m_cachedTostringVal = "";

        public override TaskActionType ActionType { get { return TaskActionType.ExecuteCode; } }

        public ExecuteCodeAction()
        {
        }

        public string CodeNameSpace { get { return CodeActionNameSpace; } }

        /// <summary>
        /// For example, ID 42 gives SCHEDULE_42, which GetMethod qualifies to
        /// IXLAVO.Integriti.Scheduler.Actions.SCHEDULE_42.
        /// </summary>
        public string ClassName { get { return "SCHEDULE_" + ID; } }

        /// <summary>
        /// Fills in sample code and usings where none are set
        /// </summary>
        public void UseSampleCode()
        {
            if (string.IsNullOrEmpty(Usings))
            {
                Usings = ExecuteCodeAction.SampleUsings;
            }
            if (string.IsNullOrEmpty(Code))
            {
                Code = ExecuteCodeAction.SampleCode;
            }
        }

        /// <summary>
        /// Use just the code text
        /// </summary>
        public string SrcCode => Code;

        public string Code
        {
            get { return m_code; }
            // Clearing the cache here makes the next ToString rebuild its description from the new
            // code.
            set { lock (m_tostringlock) { m_cachedTostringVal = ""; m_code = value; } }
        }

        public string Usings { get; set; }

        public string ReferencedAssemblies { get; set; }

        public bool IsEncrypted { get; set; }

        public CustomEnhancementLicenseType EncryptionMode { get; set; }

        public string CustomTaskSettingsXML { get; set; }

        public SerializedIntegritiObjectRef<CustomEnhancement> SelectedCustomEnhancement { get; set; }

        /// <summary>
        /// Works on the given provider rather than on this, so the same lookup serves both inline
        /// code and a selected enhancement; the code gets NameSpaceFooter appended to close the
        /// namespace opened from the provider's CodeNameSpace.
        /// </summary>
        public CustomCodeManager.GetEntryPointResult GetMethod(ICustomEnhancementCodeProvider codeProvider, string methodName)
        {
            return CustomCodeManager.GetEntryPoint(new CallPointRequest(codeProvider.ClassName, CustomCodeManager.ConstructSource(codeProvider.Usings, "\r\nnamespace " + codeProvider.CodeNameSpace + "\r\n{\r\n", codeProvider.SrcCode + NameSpaceFooter), codeProvider.ReferencedAssemblies) { ClassName = codeProvider.CodeNameSpace + "." + codeProvider.ClassName, MethodName = methodName });
        }


        public override bool Execute(ContextBase context)
        {
            try
            {
                // The API handle is scoped to the context's operator, and the finally block below
                // disposes it on every path.
                IApi api = SchedulerService.Instance.SchedulerEnvironment.GetApi(context.Operator);
                try
                {
                    CustomEnhancement customEnhancement = null;

                    // A null reference means the action's own code is used; otherwise the
                    // enhancement is loaded by ID through the API.
                    if (SelectedCustomEnhancement != null) customEnhancement = api.GetObject<CustomEnhancement>(SelectedCustomEnhancement.ID);
                    // If the enhancement lookup returns null, this falls back to the action itself
                    // as the code source.
                    ICustomEnhancementCodeProvider codeProvider = (ICustomEnhancementCodeProvider)customEnhancement ?? this;

                    var entryPointResult = GetMethod(codeProvider, methodName: "RunAction");
                    var entryPointResult2 = GetMethod(codeProvider, methodName: "ExecuteAction");
                    // RunAction is honoured only for an enhancement; for inline code a found
                    // RunAction is passed over and ExecuteAction is tried. The target is null
                    // because entry points are invoked as static methods.
                    if (entryPointResult.Result == CustomCodeManager.GetEntryPointResult.Results.OK && customEnhancement != null)
                    {
                        // Values the provider returns for these names become the third and fourth
                        // arguments, after context and api.
                        object myVariables = codeProvider.GetInstance(codeProvider.ClassName, "m_myVariables");
                        object editor = codeProvider.GetInstance(codeProvider.ClassName, "m_editor");
                        entryPointResult.Method.Invoke(null, new object[4]
                        {
                            context,
                            api,
                            myVariables,
                            editor
                        });
                    }
                    else if (entryPointResult2.Result == CustomCodeManager.GetEntryPointResult.Results.OK)
                    {
                        object obj = codeProvider.GetInstance(codeProvider.ClassName, "m_myVariables");
                        entryPointResult2.Method.Invoke(null, new object[3]
                        {
                            context,
                            api,
                            obj
                        });
                    }
                    else
                    {
                        // Last resort, taking only context and api; if it is also missing, the
                        // action fails without logging anything.
                        CustomCodeManager.GetEntryPointResult entryPointResult3 = GetMethod(codeProvider, methodName: "RunScheduledTask");
                        if (entryPointResult3.Result != CustomCodeManager.GetEntryPointResult.Results.OK)
                        {
                            return false;
                        }
                        entryPointResult3.Method.Invoke(null, new object[2]
                        {
                            context,
                            api
                        });
                    }
                    // True means some entry point ran without throwing; exceptions from it reach
                    // the outer catch and give false.
                    return true;
                }
                finally
                {
                    if (api != null)
                    {
                        api.Dispose();
                    }
                }
            }
            catch (Exception t)
            {
                // Failures to get the API, load the enhancement or run user code all end here,
                // logged as ERROR.
                global::IXLAVO.Logging.Log.WriteException(LogLevel.ERROR, t, "Code Exception");
                return false;
            }
        }

        public override string ToString()
        {
            lock (m_tostringlock)
            {
                // A cached description skips recompiling the code on every call.
                if (!string.IsNullOrWhiteSpace(m_cachedTostringVal))
                {
                    return m_cachedTostringVal;
                }
                string text = "Code: ";
                ICustomEnhancementCodeProvider customEnhancementCodeProvider;
                if (SelectedCustomEnhancement != null)
                {
                    // An enhancement reference that does not resolve is shown by its ID, for
                    // example Code: "7", and this text is not cached.
                    if ((SelectedCustomEnhancement.HasValue() ? SelectedCustomEnhancement.Value : null) == null)
                    {
                        return text + "\"" + SelectedCustomEnhancement.ID + "\"";
                    }
                    customEnhancementCodeProvider = (SelectedCustomEnhancement.HasValue() ? SelectedCustomEnhancement.Value : null);
                }
                else
                {
                    customEnhancementCodeProvider = this;
                }
                ICustomEnhancementCodeProvider codeProvider = customEnhancementCodeProvider;
                // With no source at all, the bare prefix "Code: " is cached.
                if (string.IsNullOrEmpty(codeProvider.SrcCode))
                {
                    return m_cachedTostringVal = text;
                }
                try
                {
                    // Unlike Execute, this moves to the next name only on MethodNotFound and
                    // considers RunAction even for inline code, so a compile failure stops the
                    // search at the first lookup.
                    CustomCodeManager.GetEntryPointResult getEntryPointResult = GetMethod(codeProvider, methodName: "RunAction");
                    if (getEntryPointResult.Result == CustomCodeManager.GetEntryPointResult.Results.MethodNotFound)
                    {
                        getEntryPointResult = GetMethod(codeProvider, methodName: "ExecuteAction");
                    }
                    if (getEntryPointResult.Result == CustomCodeManager.GetEntryPointResult.Results.MethodNotFound)
                    {
                        getEntryPointResult = GetMethod(codeProvider, methodName: "RunScheduledTask");
                    }

                    // FailedCompile and ClassNotFound return at once; any other status, including
                    // OK, goes to the default branch.
                    switch (getEntryPointResult.Result)
                    {
                        case CustomCodeManager.GetEntryPointResult.Results.FailedCompile:
                            return m_cachedTostringVal = string.Format("{0}Error loading code", text);
                        case CustomCodeManager.GetEntryPointResult.Results.ClassNotFound:
                        case CustomCodeManager.GetEntryPointResult.Results.MethodNotFound:
                            return m_cachedTostringVal = string.Format("{0}No entry point found", text);
                        default:
                            {
                                // A ToString entry point in the user class supplies the
                                // description, called with the provider's m_myVariables value.
                                CustomCodeManager.GetEntryPointResult getEntryPointResult2 = GetMethod(codeProvider, methodName: "ToString");
                                CustomCodeManager.GetEntryPointResult getEntryPointResult3;
                                if (getEntryPointResult2.Result == CustomCodeManager.GetEntryPointResult.Results.OK)
                                {
                                    object instance = codeProvider.GetInstance(codeProvider.ClassName, "m_myVariables");
                                    string text3 = (string)getEntryPointResult2.Method.Invoke(null, new object[1]
                                    {
                                        instance
                                    });
                                    // An empty result from the user's ToString falls back to the
                                    // bare prefix.
                                    return m_cachedTostringVal = (string.IsNullOrEmpty(text3) ? text : text3);
                                }
                                getEntryPointResult3 = GetMethod(codeProvider, methodName: "ToString");
                                if (getEntryPointResult3.Result == CustomCodeManager.GetEntryPointResult.Results.OK)
                                {
                                    string text4 = (string)getEntryPointResult3.Method.Invoke(null, null);
                                    return m_cachedTostringVal = (string.IsNullOrEmpty(text4) ? text : text4);
                                }
                                // This plain prefix is returned without being cached, so the
                                // lookup repeats on the next call.
                                return text;
                            }
                    }
                }
                catch (Exception)
                {
                }
                // Any exception while compiling or invoking user code gives "Code: Error", and
                // that text is cached until Code changes.
                return m_cachedTostringVal = string.Format("{0}Error", text);
            }
        }
    }
}
