/*
 * Describes the API's own routes. An empty GET request returns a list of RouteInfo, each giving a
 * route template, its HTTP methods, a return type name, parameter type and name pairs, and whether
 * authorization is needed.
 */
using System.Collections.Generic;

namespace IXLAVO.Integriti.SkycommandIntegration.WebApi.Common.DTOs
{
    [HttpRequestInfo("GET", "api/ApiInfo/Routes")]
    public class ApiRoutesRequest : RequestBase<ApiRoutesResponse>
    {
    }

    public class ApiRoutesResponse : ResponseBase
    {
        public List<RouteInfo> Routes { get; set; }
    }

    public class RouteInfo
    {
        public string RouteTemplate { get; set; }
        /// <summary>
        /// An array, so one template can list more than one method.
        /// </summary>
        public string[] Methods { get; set; }
        public string ReturnTypeName { get; set; }
        public ParameterInfo[] RequestParameters { get; set; }
        public bool IsAuthorized { get; set; }
    }

    public class ParameterInfo
    {
        public string TypeName { get; set; }
        public string Name { get; set; }
    }
}
