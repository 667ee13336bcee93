/*
 * Pairs a user media entry DTO with a map from door Guid to the controller and time period that
 * permit it, plus a flag for missing permissions.
 */
using System;
using System.Collections.Generic;

namespace TorreNo
{
    /// <summary>
    /// Dormakaba User with additional metadata e.g. if there are missing permissions to this user
    /// </summary>
    public class DormakabaUserToSync : DormakabaEntityToSync
    {
        public Dictionary<Guid, PermittedDoorInfo> PermittedDoorToControllerIDMap { get; set; }
        public bool MissingPermissions { get; set; }
        public DormakabaUserMediaEntry DTO { get; set; }

        /// <summary>
        /// Starts with an empty map and a false flag, so callers can add entries without a null
        /// check.
        /// </summary>
        public DormakabaUserToSync()
        {
            PermittedDoorToControllerIDMap = new Dictionary<Guid, PermittedDoorInfo>();
            MissingPermissions = false;
        }
    }
    public class PermittedDoorInfo
    {
        public int ControllerID { get; set; }
        public string ControllerName { get; set; }
        public Int64 TimePeriodID { get; set; }
        public string TimePeriodName { get; set; }
    }
}
