/*
 * Carries a queued time-period change as a plain mutable record, and supplies a plugin host whose
 * only job is to report one plugin description.
 */
using System;
using System.Collections.Generic;
using IXLAVO.Integriti.Integration.Interface;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.Common;
using IXLAVO.Integration.Util;
using IXLAVO.Integriti.Integration.IntegritiInterface.ActionEvents;



namespace TorreNo
{
    /// <summary>
    /// Every property reads and writes its backing field with no checks, so a new instance holds
    /// zero IDs and index, a false flag, a default delete reason and a null profile until set.
    /// </summary>
    public class QueuedTimePeriodUpdate
    {
        int _controllerID;
        long _timePeriodID;
        IXLAVO.Integriti.Integration.IntegritiInterface.EntityChangeDeleteType _deleteReason;
        bool _isTimePro;
        int _index;
        DormakabaTimeProfile _toSync;

        public QueuedTimePeriodUpdate()
        {

        }

        public int ControllerID { get => _controllerID; set => _controllerID = value; }
        public long TimePeriodID { get => _timePeriodID; set => _timePeriodID = value; }
        public IXLAVO.Integriti.Integration.IntegritiInterface.EntityChangeDeleteType DeleteReason { get => _deleteReason; set => _deleteReason = value; }
        public bool IsTimePro { get => _isTimePro; set => _isTimePro = value; }
        public int Index { get => _index; set => _index = value; }
        public DormakabaTimeProfile toSync { get => _toSync; set => _toSync = value; }
    }
    public class TorreNoHost : IPluginHost
    {
        public TorreNoHost()
        {

        }

        public List<IPluginDescription> GetPluginDescriptors()
        {
            // Builds a new list on each call, so a caller that changes it does not affect later
            // results.
            return new List<IPluginDescription> {
                new TorreNoDescription()
            };
        }
    }

}
