/*
 * Static helpers for reports whose configuration may be an AdvancedCustomReport carrying user
 * code. They ask App.Mqtt.CustomCodeService for named entry points to find the result type and to
 * turn custom settings into XML and back. The static constructor runs once before the first member
 * is used and sets DevExpress report scripting to unrestricted execution mode for the whole
 * process.
 */
using DevExpress.Utils;
using DevExpress.XtraReports.Security;
using IXLAVO.CompilerServices;
using IXLAVO.Integriti.DbObjects.Reports;
using IXLAVO.Logging;
using System;
using System.Reflection;
using System.Windows.Forms;

namespace IXLAVO.Integriti.Reports
{
    public class ReportHelper
    {
        static ReportHelper()
        {
            DevExpress.XtraReports.Security.ScriptPermissionManager.GlobalInstance = new DevExpress.XtraReports.Security.ScriptPermissionManager(DevExpress.XtraReports.Security.ExecutionMode.Unrestricted);
        }

        /// <summary>
        /// Plain configurations use ReportResultDataType directly. Custom ones first try the custom
        /// code's GetResultObjectType. They fall back to ReportResultDataType if that method is
        /// missing, returns null or a non-Type, or throws; a throw is logged at DEBUG.
        /// </summary>
        public static Type GetResultType(DbObjects.Reports.ReportConfiguration reportDef)
        {
            var cr = reportDef as AdvancedCustomReport;
            if (cr == null)
                return reportDef.ReportResultDataType;

            try
            {
                var getResultTypeMethod = FindCustomReportFunction(cr, "GetResultObjectType");
                if (getResultTypeMethod != null)
                {
                    // Invoked with a null target and no arguments, so the entry point must be
                    // static and parameterless.
                    var result = getResultTypeMethod.Invoke(null, new object[0]) as Type;
                    if (result != null)
                        return result;
                }
            }
            catch (Exception ex)
            {
                Log.WriteException(LogLevel.DEBUG, ex, "Unable to get the result type of a custom report");
            }

            return reportDef.ReportResultDataType;
        }

        public static MethodInfo FindCustomReportFunction(AdvancedCustomReport cr, string methodName)
        {
            var result = App.Mqtt.CustomCodeService.BuildEntryPoint(cr, methodName, false);

            // Any result other than OK yields null, which GetResultType treats as no such method.
            if (result.Result == CustomCodeManager.GetEntryPointResult.Results.OK)
                return result.Method;

            return null;
        }

        public static void UpdateCustomReportSettings(AdvancedCustomReport cr, object newSettings)
        {
            var newXML = App.Mqtt.CustomCodeService.SerializeToXml(cr, newSettings, "GetCustomSettingsType");
            // An empty or whitespace result leaves the stored XML untouched, so earlier settings
            // are kept.
            if (!string.IsNullOrWhiteSpace(newXML))
                cr.CustomReportSettingsXML = newXML;
        }

        public static object GetCustomReportSettings(AdvancedCustomReport cr)
        {
            return App.Mqtt.CustomCodeService.DeserializeFromXml(cr, cr.CustomReportSettingsXML, "GetCustomSettingsType");
        }

        public static void RegisterDevExpressTrustedTypes()
        {
            DevExpress.Utils.DeserializationSettings.RegisterTrustedAssembly(typeof(BindingSource).Assembly);
            DevExpress.Utils.DeserializationSettings.RegisterTrustedAssembly(typeof(ReportsTypedList).Assembly);
        }
    }

}
