/*
 * Carries a summary of a converged server group: one master entry and a list of subordinate
 * entries, both using the same record of id, name and revision. The constructor starts with no
 * master and an empty list, so callers can add subordinates without a null check.
 */
using System;
using System.Collections.Generic;
using IXLAVO.Util;

namespace IXLAVO.Integriti.SharedTypes.DTO
{    
    public partial class ConvergedServersSummaryInfo
    {
        public ConvergedServersSummaryInfo()
        {
            MasterServer = null;
            SubordinateServers = new List<ConvergedSubordinateServerSummaryInfo>();
        }

        public ConvergedSubordinateServerSummaryInfo MasterServer { get; set; }
        public List<ConvergedSubordinateServerSummaryInfo> SubordinateServers { get; set; }
    }

    public class ConvergedSubordinateServerSummaryInfo
    {
        #region Construction

        public ConvergedSubordinateServerSummaryInfo(int id, string name, Version revision)
        {
            Id = id;
            Name = name;
            Revision = revision;
        }

        #endregion

        #region Properties

        #region Interface

        public int Id { get; set; }
        public string Name { get; set; }
        public Version Revision { get; set; }

        #endregion

        #endregion
    }
}
