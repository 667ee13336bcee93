/*
 * Builds REST paths for Traka resources and modules and sends them through one HTTP request
 * manager, set up in the constructor for JSON with no authentication and shared by every call.
 * Single resources are addressed as "<type>/ID=<id>". Existence checks use HEAD requests. List
 * queries are read page by page until a short page arrives.
 */
using System;
using System.Collections.Generic;
using System.Net;
using IXLAVO.Integration.Util;
using System.Collections.Specialized;

namespace TrakaPlugin
{
    /// <summary>
    /// Traka Rest Client class
    /// </summary>
    public class TrakaRESTClient
    {
        private HttpRequestManager m_requestAPI;
        private TrakaDeviceData m_deviceData;

        public TrakaRESTClient(TrakaDeviceData deviceData, LoggingOracle loggingOracle)
        {
            m_deviceData = deviceData;
            m_requestAPI = new HttpRequestManager(loggingOracle, m_deviceData, HttpRequestManager.DataFormat.JSON, HttpRequestManager.AuthenticationType.None) { ContentMediaType = HttpRequestManager.MediaType.Application };
        }

        #region Generic Methods
        /// <summary>
        /// Posts the resource as JSON to the resource-type path with an empty query; the same call
        /// serves both adding and updating.
        /// </summary>
        public void AddOrUpdateResource<T>(string resourceType, T resource) where T : TrakaPostableEntity
        {
            m_requestAPI.SendHttpPostRequest<T>(resourceType, new NameValueCollection(), resource);
        }

        /// <summary>
        /// Builds the path by appending "/ID=" and the id, so "users" and "42" give "users/ID=42",
        /// then sends a DELETE.
        /// </summary>
        public void DeleteResource(string resourceType, string resourceID)
        {
            string url = string.Format("{0}/ID={1}", resourceType, resourceID);
            HttpStatusCode status = m_requestAPI.SendHttpDelete(url, new NameValueCollection());
        }

        /// <summary>
        /// Returns the body read from "/version", or null when the Try call reports failure, so
        /// callers must handle null.
        /// </summary>
        public string GetIntegrationEngineVersion()
        {
            if (m_requestAPI.TrySendHttpGetRequest("/version", new NameValueCollection(), out string version))
            {
                return version;
            }

            return null;
        }

        /// <summary>
        /// Uses the same "&lt;type&gt;/ID=&lt;id&gt;" path as deletion and returns default(T) when
        /// the read fails.
        /// </summary>
        public T GetResource<T>(string resourceType, string resourceID) where T : TrakaEntity
        {
            string url = string.Format("{0}/ID={1}", resourceType, resourceID);

            if (m_requestAPI.TrySendHttpGetRequest(url, new NameValueCollection(), out T resource))
            {
                return resource;
            }

            return default(T);
        }

        /// <summary>
        /// HEAD request mapping: 200 gives true, 404 gives false, and any other status, such as
        /// 500, throws with the numeric code and reason phrase.
        /// </summary>
        public bool CheckResourceExists(string resourceType, string resourceID)
        {
            string url = string.Format("{0}/ID={1}", resourceType, resourceID);
            System.Net.Http.HttpResponseMessage response = m_requestAPI.RetrieveHeadRequestResponse(url, new NameValueCollection());

            if (response.StatusCode != HttpStatusCode.OK)
            {
                if (response.StatusCode != HttpStatusCode.NotFound)
                {
                    throw new Exception(string.Format("Unexpected status on resource query: {0}. {1}", (int)response.StatusCode, response.ReasonPhrase));
                }
            }

            return response.StatusCode == HttpStatusCode.OK;
        }
        #endregion

        /// <summary>
        /// Reads all event definitions in one unpaged request, returning null if the read fails.
        /// </summary>
        public List<TrakaEventDefinition> GetEventDefinitions()
        {
            string url = "/eventdefinitions";

            if (m_requestAPI.TrySendHttpGetRequest(url, new NameValueCollection(), out List<TrakaEventDefinition> eventDefinitions))
            {
                return eventDefinitions;
            }

            return null;
        }

        /// <summary>
        /// The resource type is appended right after the region id, so it must start with a slash:
        /// region "7" with "/itemaccessgroups" gives "/regions/ID=7/itemaccessgroups".
        /// </summary>
        public List<T> GetRecordsFromRegion<T>(string resourceType, string regionID) where T : TrakaEntity
        {
            string url = string.Format("/regions/ID={0}{1}", regionID, resourceType);

            return GetRecordsCommon<T>(url);
        }

        public List<T> GetRecordsFromSystem<T>(string resourceType) where T : TrakaEntity
        {
            return GetRecordsCommon<T>(resourceType);
        }

        // common function to get api records, 25 per page.
        private List<T> GetRecordsCommon<T>(string resourceType)
        {
            List<T> records = new List<T>();

            int pageNumber = 0;
            int limitPerPage = 25;
            int thisPageCount = 0;

            do
            {
                // Page numbers are 1-based because the counter is incremented before each query is
                // built.
                NameValueCollection query = new NameValueCollection { { "limit", limitPerPage.ToString() }, { "page", (++pageNumber).ToString() } };

                List<T> pagedRecords = m_requestAPI.SendHttpGetRequest<List<T>>(resourceType, query);
                // Only a page shorter than the limit ends the loop: 60 records arrive as 25, 25
                // and 10 in three requests, while exactly 50 needs a third request that returns an
                // empty page.
                thisPageCount = pagedRecords.Count;
                records.AddRange(pagedRecords);
            }
            while (thisPageCount == limitPerPage);

            return records;
        }

        // Module functions

        public bool CheckModuleExists(string moduleName)
        {
            string url = string.Format("/modules/ID={0}", moduleName);
            System.Net.Http.HttpResponseMessage response = m_requestAPI.RetrieveHeadRequestResponse(url, new NameValueCollection());

            if (response.StatusCode != HttpStatusCode.OK)
            {
                if (response.StatusCode != HttpStatusCode.NotFound)
                {
                    throw new Exception(string.Format("Unexpected status checking if module {0} exists: {1}. {2}", moduleName, (int)response.StatusCode, response.ReasonPhrase));
                }
            }

            return response.StatusCode == HttpStatusCode.OK;
        }

        // Add if not exists. Put if exists.
        public void AddOrUpdateModule(TrakaModule module)
        {
            // PUT is used when the HEAD check finds the module, POST otherwise; both send the
            // whole module to "/modules", and a check status other than 200 or 404 throws before
            // any write.
            if (CheckModuleExists(module.Name))
            {
                string url = "/modules";

                TrakaModule response = m_requestAPI.SendHttpPutRequest<TrakaModule>(url, new NameValueCollection(), module);
            }
            else
            {
                string url = "/modules";

                m_requestAPI.SendHttpPostRequest<TrakaModule>(url, new NameValueCollection(), module);
            }
        }

        public void RemoveModule(string moduleName)
        {
            string url = string.Format("/modules/ID={0}", moduleName);

            HttpStatusCode status = m_requestAPI.SendHttpDelete(url, new NameValueCollection());
        }
    }
}
