/*
 * Supports the web interface with shared helpers. AuthSessionState holds one caller's login
 * outcome and operator. WebHelpers reads cookies, turns entity references of the form type name
 * plus id string into JSON, detached instances, loaded objects or an owner-group filter.
 * ReportStreamWriter pushes report results to an HTTP response as server-sent events: StartReport
 * creates a generator from the environment, and each generated result is serialized and written as
 * a "report" event. The writer and the generator share one lifetime, and CloseWriter or
 * ReleaseResources detaches the generator.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using Newtonsoft.Json.Linq;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.WebInterface.Controllers;
using IXLAVO.Integriti.WebInterface.Models;
using IXLAVO.Logging;
using IXLAVO.ORM;
using IXLAVO.ORM.Criteria;

namespace ActionCommands
{
    public class AuthSessionState
    {
        #region Public Fields

        public bool Authenticated { get; set; } = false;

        public bool Expired { get; set; } = false;

        public string Message { get; set; } = null;

        public Operator Operator { get; set; } = null;

        public long OperatorId
        {
            get
            {
                // Returns 0 when no operator is set, so callers can read an id before
                // authentication without a null check.
                if (Operator == null) return 0;
                return Operator.ID;
            }
        }

        public OperatorPermissionSet OperatorPermission { get; set; }

        /// <summary>
        /// Each new instance gets its own random session id unless one is assigned.
        /// </summary>
        public Guid SessionID { get; set; } = Guid.NewGuid();

        public bool TwoFactorAuthRequired { get; set; } = false;

        #endregion Public Fields
    }
    public class WebHelpers
    {
        #region Public Fields

        public static readonly string DefaultCookieName = "0000-0000-0000-0000";

        #endregion Public Fields

        #region Public Methods

        public static string GetCookieValue(HttpRequestMessage theRequestMessage, string key)
        {
            // GetCookies(key) keeps only Cookie headers that contain the key. The first match is
            // read, and null comes back when there is none.
            var theCookie = theRequestMessage.Headers.GetCookies(key).FirstOrDefault();
            if (theCookie != null)
                return theCookie[key].Value;
            return null;
        }

        /// <summary>
        /// Produces for example {"Compound": o.ToString(), "ObjectRecord": {"ID": ..., "Type":
        /// "ClassName", "Address": ...}}. Address is added only for Entity instances.
        /// </summary>
        public static JObject BuildEntityJson(object o)
        {
            JObject result = new JObject
            {
                { "Compound", o.ToString() }
            };
            JObject record = new JObject();
            record.Add("ID", ORMUtilities.GetEntityIdentity(o).ToString());
            record.Add("Type", o.GetType().Name);
            if (o as Entity is Entity entity)
            {
                record.Add("Address", entity.Address);
            }
            result.Add("ObjectRecord", record);
            return result;
        }

        /// <summary>
        /// Builds a detached instance that carries only its key. Nothing is loaded from a session.
        /// Null is returned when the reference is incomplete, the type name is unknown or the id
        /// can't be converted.
        /// </summary>
        public static object ResolveEntity(TypedId typedId)
        {
            if (typedId == null || string.IsNullOrEmpty(typedId.Id) || string.IsNullOrEmpty(typedId.Type)) return null;
            var objTypeInfo = DBObjectTypeInfo.Get(typedId.Type);
            if (objTypeInfo == null) return null;
            object pk = null;
            try
            {
                // Convert.ChangeType uses the current culture. A failure is only logged, and the
                // null pk below turns it into a null result.
                pk = Convert.ChangeType(typedId.Id, 
                    objTypeInfo.ORMTypeInfo.PrimaryKey.TargetType);
            }
            catch (Exception ex)
            {
                Log.WriteException(LogLevel.ERROR, ex, "Converting to typed Id using the {type} as the destination type because conversion from {Id} failed", typedId.Id, objTypeInfo.ORMTypeInfo.PrimaryKey.TargetType);
            }

            if (pk == null)
            {
                return null;
            }
            // Needs a public parameterless constructor on the resolved type.
            var result = Activator.CreateInstance(objTypeInfo.Type);
            ORMUtilities.SetEntityIdentity(result, pk);
            // For partitions, PartitionID is set to the same value as the identity just assigned.
            if (result is Partition partition)
                partition.PartitionID = partition.ID;
            ORMUtilities.AcceptEntityChanges(result);
            return result;
        }

        /// <summary>
        /// Unlike ResolveEntity, this loads the object through the session. The id is parsed with
        /// the invariant culture, and a conversion failure returns null.
        /// </summary>
        public static DBObject GetTypedObject(ISession session, TypedId typedId)
        {
            if (typedId == null || string.IsNullOrEmpty(typedId.Id) || string.IsNullOrEmpty(typedId.Type))
                return null;
            var objTypeInfo = DBObjectTypeInfo.Get(typedId.Type);
            if (objTypeInfo == null)
                return null;
            object pk = null;
            try
            {
                pk = System.ComponentModel.TypeDescriptor.GetConverter(objTypeInfo.ORMTypeInfo.PrimaryKey.TargetType).ConvertFromInvariantString(typedId.Id);
            } 
            catch(Exception ex)
            {
                Log.WriteException(LogLevel.ERROR, ex, "Converting to typed Id using the {type} as the destination type because conversion from {Id} failed", typedId.Id, objTypeInfo.ORMTypeInfo.PrimaryKey.TargetType);
                return null;
            }
            return (DBObject)session.GetObject(objTypeInfo.Type, pk);
        }

        /// <summary>
        /// Returns null, meaning no filter, when id is empty, when id is "1" with sub-filters, or
        /// when the group is not found. Without sub-filters the raw id string is compared directly
        /// to OwnerGroupID.
        /// </summary>
        public static FilterExpression BuildPartitionFilter(ISession session, string id, bool includeSubFilters)
        {
            if (string.IsNullOrEmpty(id))
                return null;
            if (id == 1.ToString() && includeSubFilters)
                return null;
            if (includeSubFilters)
            {
                var groupTypeInfo = DBObjectTypeInfo.Get(typeof(NavigationGroup));
                // A conversion failure here is not caught and leaves this method.
                var pk = System.ComponentModel.TypeDescriptor.GetConverter(groupTypeInfo.ORMTypeInfo.PrimaryKey.TargetType).ConvertFromInvariantString(id);
                var theGroup = session.GetObject(groupTypeInfo.Type, pk) as NavigationGroup;
                if (theGroup == null)
                    return null;

                // The set removes duplicate ids. Example: group 5 with descendants 7 and 9 gives
                // AnyOf(OwnerGroupID, {5, 7, 9}).
                HashSet<object> validFilters = new HashSet<object>
                {
                    pk
                };
                validFilters.UnionWith(theGroup.TraverseAllChildren().Select(child => (object)child.ID));
                return Filter.AnyOf(nameof(EntityWithAccessRules.OwnerGroupID), validFilters);
            }
            else
                return Filter.Equal(nameof(EntityWithAccessRules.OwnerGroupID), id);
        }
        #endregion Public Methods
    }
    /// <summary>
    /// Owns a StreamWriter over the response stream and at most one report generator. Once the
    /// writer is closed it is null, and every later write returns false.
    /// </summary>
    public class ReportStreamWriter
    {
        public static readonly string HeaderLine = "ping";
        public static readonly string FooterLine = "footer";
        public static readonly string ResultLine = "report";

        public Type ReportType = null;
        public StreamWriter writer = null;
        public long SizeLimit = 0;

        IWebInterfaceEnvironment WebEnvironment;
        IReportGenerator Generator;

        /// <summary>
        ///
        /// </summary>
        /// <param name="responseReportStream">stream for the http response to stream the report to, must be an SSE stream
        /// StreamWriter is only used for the UTF8 method for writing a string, Write then Flush, Flush is called automatically after every event is sent</param>
        /// <param name="reportID">id of the responseReportStream</param>
        public ReportStreamWriter(Stream responseReportStream, long reportID, IWebInterfaceEnvironment environment)
        {
            // The StreamWriter is created with its default encoding and is flushed after every
            // event.
            WebEnvironment = environment;
            writer = new StreamWriter(responseReportStream);
            SizeLimit = reportID;
        }

        public void SetReportType(Type type)
        {
            ReportType = type;
        }

        public void ClearReportType()
        {
            ReportType = null;
        }

        /// <summary>
        /// Writes one server-sent event: an optional "event:" line, a "data:" line and a blank line
        /// that ends the event. Returns false and closes everything when the writer is gone or the
        /// write fails.
        /// </summary>
        public bool WriteEntry(string eventString, string data)
        {
            if (writer == null)
                return false;
            try
            {
                if (!String.IsNullOrEmpty(eventString))
                    writer.WriteLine("event: " + eventString);
                writer.WriteLine("data: " + data);
                writer.WriteLine();
                writer.Flush();
            } catch(IOException)
            {
                CloseWriter();
                return false;
            } catch (Exception ex)
            {
                Log.WriteException(LogLevel.ERROR, ex, "While sending report {reportId}", eventString);
                CloseWriter();
                return false;
            }
            return true;
        }

        /// <summary>
        /// A null data value is written as an empty "data: " line.
        /// </summary>
        public void WriteHeader()
        {
            WriteEntry(HeaderLine, null);
        }

        public void CloseWriter()
        {
            // Stops the generator first so that no further results arrive for a stream that is
            // being closed.
            DisposeGenerator();
            if (writer == null)
                return;
            try
            {
                writer.Close();
                writer.Dispose();
            } catch
            {
                // Dont do anything just allow the nulling of the members
            } finally
            {
                writer = null;
            }
        }

        public void StartReport(WIReportController.GenerateReportRequest theReportRequest)
        {
            // Any previous generator is detached and cancelled, so only one generator feeds this
            // stream.
            DisposeGenerator();
            Generator = WebEnvironment.CreateReportGenerator(theReportRequest);
            Generator.ReportGenerated += Generator_OnReportGenerated;
            // Start is called only after the handler is attached, so a result raised during Start
            // is still written.
            Generator.Start();
        }

        void Generator_OnReportGenerated(object sender, WIReportController.GenerateReportResult e)
        {
            // The whole result object is serialized with Newtonsoft.Json. If the write fails,
            // WriteEntry closes the writer and later results are dropped.
            bool result = WriteEntry(ResultLine, Newtonsoft.Json.JsonConvert.SerializeObject(e));
        }

        void DisposeGenerator()
        {
            if (Generator == null)
                return;
            // The handler is unsubscribed before Cancel so that the cancelled generator no longer
            // writes into this stream.
            Generator.ReportGenerated -= Generator_OnReportGenerated;
            Generator.Cancel();
            Generator = null;
        }

        /// <summary>
        /// Stops the generator but leaves the writer open. Use CloseWriter to close both.
        /// </summary>
        internal void ReleaseResources()
        {
            DisposeGenerator();
        }
    }
}
