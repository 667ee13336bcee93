/*
 * Drives report generation for a web session. A client first asks for a report definition's
 * late-bound parameters, then posts values for them together with the format and an SSE ID, and
 * may later cancel using that same ID. GenerateReport loads the definition, writes the matching
 * values into its late-bound property expressions, and wraps it with the operator and format in a
 * GenerateReportRequest. That request is handed to the web session along with the SSE ID. The
 * nested DTO classes only shape the JSON exchanged with the client.
 */
namespace IXLAVO.Integriti.WebInterface.Controllers
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Web.Http;
    using ActionCommands;
    using IXLAVO.Integriti.DbObjects;
    using IXLAVO.Integriti.DbObjects.Reports;
    using IXLAVO.Integriti.SharedTypes.DTO;
    using IXLAVO.Integriti.WebInterface.Models;
    using IXLAVO.ORM;
    using IXLAVO.ORM.Criteria;
    using Newtonsoft.Json.Linq;

    /// <summary>
    /// Controller containing all report functions
    /// </summary>
    [RoutePrefix("api/report")]
    [ActionLoggingFilter]
    public class WIReportController : WebInterfaceControllerBase
    {
        #region Helper Classes.

        /// <summary>
        /// Generate Report Request DTO. Just for easier serialization.
        /// </summary>
        public class GenerateReportRequestDTO
        {
            /// <summary>
            /// Entity Id of the report def.
            /// </summary>
            public Guid ReportDefinitionId;

            /// <summary>
            /// List of late bound properties.
            /// </summary>
            public List<LateBoundProperty> LateBoundProperties { get; set; }

            /// <summary>
            /// Format type of the exported report.
            /// </summary>
            public ReportExportOptions.ReportExportTypes ReportFormat;

            /// <summary>
            /// The caller Id to target messages about this report.
            /// </summary>
            public long SSEID;

            /// <summary>
            /// Local class that represents the list of properties coming back from the client.
            /// </summary>
            public class LateBoundProperty
            {
                /// <summary>
                /// The parent property / late bound property.
                /// </summary>
                public string ParentPropertyName;

                /// <summary>
                /// The target entity that needs to be filled.
                /// </summary>
                public string EntityType;

                /// <summary>
                /// The type name of the property, so we don't have to hardcode the names.
                /// </summary>
                public string PropertyName;

                /// <summary>
                /// The values to pass as the property's arguments.
                /// </summary>
                public List<object> Values;
            }
        }

        /// <summary>
        /// Internal class to handle the processing of export.
        /// </summary>
        public class GenerateReportRequest
        {
            /// <summary>
            /// Gets or sets A ReportDefinition.
            /// </summary>
            public ReportDefinition ReportDefinition;

            /// <summary>
            /// Gets or sets Operator used to run report.
            /// </summary>
            public Operator OperatorToRunAs;

            public ReportExportOptions.ReportExportTypes ExportType;

            /// <summary>
            /// The Pdf default holds only when ExportType is not set afterwards. GenerateReport's
            /// object initializer runs after this constructor and replaces it with the requested
            /// format.
            /// </summary>
            public GenerateReportRequest()
            {
                ExportType = ReportExportOptions.ReportExportTypes.Pdf;
            }
        }

        /// <summary>
        /// Progress snapshot for a report run: step and progress counters, an error flag with a
        /// message, the exported file name and a completion flag.
        /// </summary>
        public class GenerateReportResult
        {
            public int CurrentStep;
            public int TotalStep;
            public int CurrentProgress;
            public int TotalProgress;
            public bool HasError;
            public string Message;

            public string ExportedFileName;
            public bool Completed;
        }

        /// <summary>
        /// Carries only the SSE ID whose report should stop.
        /// </summary>
        public class CancelReportRequest
        {
            /// <summary>
            /// The caller Id to target messages about this report.
            /// </summary>
            public long SSEID;
        }

        #endregion
        /// <summary>
        /// Generates a report.
        /// </summary>
        /// <param name="request">Holds all request parameters.</param>
        [Route("generateReport")]
        [HttpPost]
        [ControllerAuthorizationFilter]
        public IHttpActionResult GenerateReport(
            [FromBody] GenerateReportRequestDTO request)
        {
            WebSession identity = GetSession();

            // Sessions here are opened through WebEnvironment for the caller's web session rather
            // than through CreateSession.
            using (ISession session = WebEnvironment.OpenSession(identity))
            {
                ReportDefinition reportDef =
                    session.GetObject<ReportDefinition>(request.ReportDefinitionId);
                // An unknown definition ID still answers 200 OK, with the message text as the body
                // instead of a result object.
                if (reportDef == null)
                {
                    return Ok("Invalid report definition");
                }

                var lateBoundPropertiesFromReportDef =
                    reportDef.GetLateBoundParameters();
                // A late-bound parameter is filled only if its default expression is a
                // PropertyExpression and the client sent a matching entry; otherwise it stays as
                // stored.
                foreach (LateBoundExpressionProperty lbe in lateBoundPropertiesFromReportDef)
                {
                    PropertyExpression propertyExpression =
                        lbe.LateBoundExpression.DefaultExpression as PropertyExpression;
                    if (propertyExpression == null) continue;
                    // An entry matches on three names: the parameter's property descriptor name,
                    // the short CLR type name (Name, not the namespace-qualified name) of the
                    // target entity type, and the expression's property name. If several entries
                    // match, the first one wins.
                    var property = request.LateBoundProperties
                                          .Where(p =>
                                                     p.ParentPropertyName == lbe.PropertyDescriptor.Name &&
                                                     p.EntityType == lbe.LateBoundExpression.EntityType.Type.Name &&
                                                     p.PropertyName == propertyExpression.PropertyName)
                                          .FirstOrDefault();
                    if (property == null) continue;
                    // A fresh ParameterCollection replaces any earlier arguments, so only the
                    // client's values remain. An empty Values list leaves the expression with no
                    // arguments.
                    propertyExpression.Args =
                        new ParameterCollection();
                    propertyExpression.Args.AddRange(property.Values);
                    // The full expression is written back into the definition's configuration
                    // through the property descriptor. No save call is made here; the edited
                    // definition travels in the request object.
                    lbe.PropertyDescriptor.SetValue( reportDef.Configuration, lbe.FullExpression, null);
                }

                GenerateReportRequest grr =
                    new GenerateReportRequest
                    {
                        ReportDefinition = reportDef,
                        OperatorToRunAs = identity.Operator,
                        ExportType = request.ReportFormat
                    };

                // The request goes to the web session with the caller's SSE ID, and an empty
                // MdlBaseResult is returned afterwards.
                identity.SendReportRequest(grr, request.SSEID);
                return Ok(new MdlBaseResult());
            }
        }

        /// <summary>
        /// Returns a report's late bound properties.
        /// </summary>
        /// <param name="reportRequestDto">The report request.</param>
        [Route("getLateBoundProperties")]
        [HttpPost]
        [ControllerAuthorizationFilter]
        public IHttpActionResult GetLateBoundProperties(
            [FromBody] GenerateReportRequestDTO reportRequestDto)
        {
            WebSession identity = GetSession();
            MdlGetLateBoundPropertiesResult result = new MdlGetLateBoundPropertiesResult();
            using (ISession session = WebEnvironment.OpenSession(identity))
            {
                ReportDefinition reportDef = session.GetObject<ReportDefinition>
                    (reportRequestDto.ReportDefinitionId);
                if (reportDef == null)
                {
                    return Ok("Invalid report definition");
                }
                // The result collects the definition's late-bound parameters using the open
                // session. Only ReportDefinitionId is read from the posted DTO.
                result.AddLateBoundProperties(reportDef.GetLateBoundParameters(), session);
                return Ok(result);
            }
        }

        /// <summary>
        /// Cancels a report generation.
        /// </summary>
        /// <param name="cancelRequest">The cancel.</param>
        [Route("cancelReportGeneration")]
        [HttpPost]
        [ControllerAuthorizationFilter]
        public IHttpActionResult CancelReportGeneration(
            [FromBody] CancelReportRequest cancelRequest)
        {
            WebSession identity = GetSession();

            using (ISession session = WebEnvironment.OpenSession(identity))
            {
                // Cancelling is done by ProcessDisconnect for the given SSE ID. The opened session
                // is not otherwise used, and the reply is the text Cancelled.
                identity.ProcessDisconnect(cancelRequest.SSEID);
                return Ok("Cancelled");
            }
        }
    }
}
