/*
 * Holds a deferred time period request. The constructor copies the request's Integriti ID, SALTO
 * ID, request type and entity type into settable properties, and keeps the request itself inside
 * an entity change marked as a time period.
 */
using IXLAVO.Integriti.DbObjects;
using System.Collections.Generic;


namespace SaltoPlugin
{
    /// <summary>
    /// Represents a time period update which has been deferred
    /// </summary>
    public class QueuedTimePeriodUpdate
    {
        private long m_TimePeriodID;
        private string m_SaltoID;
        private SaltoSHIPRequestType m_RequestType;
        private SaltoEntityType m_SaltoType;
        private SaltoEntityChange m_EntityChange;

        public QueuedTimePeriodUpdate(SaltoSHIPRequest request)
        {
            this.TimePeriodID = request.IntegritiEntityID;
            this.SaltoID = request.SaltoID;
            this.RequestType = request.RequestType;
            this.SaltoType = request.SaltoEntityType;
            // The change starts with exactly one request, the one passed in. Its Integriti type is
            // fixed to TimePeriod, whatever the request's own SALTO entity type is.
            this.EntityChange = new SaltoEntityChange() { IntegritiType = EntityType.TimePeriod, Requests = new List<SaltoSHIPRequest>() { request } };
        }
        
        public long TimePeriodID { get => m_TimePeriodID; set => m_TimePeriodID = value; }
        public string SaltoID { get => m_SaltoID; set => m_SaltoID = value; }
        public SaltoSHIPRequestType RequestType { get => m_RequestType; set => m_RequestType = value; }
        public SaltoEntityType SaltoType { get => m_SaltoType; set => m_SaltoType = value; }
        public SaltoEntityChange EntityChange { get => m_EntityChange; set => m_EntityChange = value; }
    }
}
