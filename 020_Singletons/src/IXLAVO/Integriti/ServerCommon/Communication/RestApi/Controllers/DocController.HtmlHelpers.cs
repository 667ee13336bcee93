using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Net;
using System.Reflection;
using System.Threading.Tasks;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.ServerCommon.Communication.RestApi.ContentGenerator;
using IXLAVO.Integriti.ServerCommon.Communication.RestApi.Models;
using IXLAVO.ORM.Engine;
using Singletons;

namespace IXLAVO.Integriti.ServerCommon.Communication.RestApi.Controllers
{
    /// <summary>The HTML helpers the documentation pages (DocController.EntityProperties) call and that exist nowhere else.</summary>
    public partial class DocController
    {
        /// <summary>The login request the overview page shows (the route of <see cref="Login"/>).</summary>
        private Content CreateLoginExampleContent() => new BasicCodeContent("POST " + Request.RequestUri.GetLeftPart(UriPartial.Authority) + "/v" + ApiVersionController.CURRENT_API_VERSION + "/" + API_ROUTE_NAME + "/login?username=yourUserName&password=yourEncodedPassword");

        private static string SanitizeHtml(string text) => WebUtility.HtmlEncode(text);

        private static string EncodeHref(string href) => WebUtility.UrlEncode(href);

        /// <summary>Properties marked obsolete are left out of the property tables.</summary>
        private static bool IsAllowedLegacyProperty(PropertyInfo property) => !property.IsDefined(typeof(ObsoleteAttribute), true);
    }

    internal static class OrmPropertyDocExtensions
    {
        extension(ORMPropertyInfo property)
        {
            /// <summary>Whether the property can hold null: a reference type or a Nullable value.</summary>
            internal bool IsNullable => !property.PropertyInfo.PropertyType.IsValueType || Nullable.GetUnderlyingType(property.PropertyInfo.PropertyType) != null;
        }
    }
}

namespace Singletons
{
    /// <summary>The REST API session of a controller call and the key handed back at login.</summary>
    internal static class ApiSessionHelper
    {
        internal static OperatorSession2 GetApiSession(this EntityController controller) => controller.RestApiSession;

        internal static void SetApiKeyInResponse(AuthorizationResult result, string apiKey) => result.SessionID = apiKey;
    }

    /// <summary>Times an operation (DocController.GenerateDoc logs the first time).</summary>
    internal static class TimeManager
    {
        internal static async Task<List<TimeSpan>> BenchmarkAsync(Func<Task> operation)
        {
            var stopwatch = Stopwatch.StartNew();
            await operation();
            return new List<TimeSpan> { stopwatch.Elapsed };
        }
    }
}
