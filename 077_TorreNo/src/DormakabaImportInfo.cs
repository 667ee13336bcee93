/*
 * Holds the lookup tables an import fills from Dormakaba data. They map a keyplan id to its
 * controller, a keyplan with a profile or pro index to a time period, an actuator Guid to a door,
 * and a user card string to its media entry plus permissions. Each permission names an actuator
 * and a time profile.
 */
using System;
using System.Collections.Generic;
using IXLAVO.Integriti.DbObjects.Controllers;
using IXLAVO.Integriti.Integration.GetData;
using IXLAVO.Integriti.Integration.Interface.Areas;
using IXLAVO.Integriti.Integration.Interface.Doors;
using IXLAVO.Integriti.Integration.ScioPart.Doors;
using static System.Windows.Forms.VisualStyles.VisualStyleElement;

namespace TorreNo
{
    public class DormakabaImportState
    {
        /// <summary>
        /// Creates every map empty so callers can add entries without null checks. The setters
        /// still allow a map to be replaced, including with null.
        /// </summary>
        public DormakabaImportState()
        {
            KeyplanToControllerMap = new Dictionary<int, IXLAVO.Integriti.DbObjects.Controllers.DormakabaController>();
            KeyplanProfileIndexToTimePeriodMap = new Dictionary<(int keyPlanId, int profileIndex), IXLAVO.Integriti.DbObjects.TimePeriod>();
            KeyplanProIndexToTimePeriodMap = new Dictionary<(int keyPlanId, int proIndex), IXLAVO.Integriti.DbObjects.TimePeriod>();
            ActuatorToDoorMap = new Dictionary<Guid, IXLAVO.Integriti.DbObjects.Door>();
            // The tuple element names here differ from those in the property types, but the
            // assignment still compiles because tuple names do not affect type identity.
            UserCardToPermissionMap = new Dictionary<string, (DormakabaUserMediaEntry userMedia, List<DormakabaUserPermissionInfo> permissions)>();
        }

        public Dictionary<int, IXLAVO.Integriti.DbObjects.Controllers.DormakabaController> KeyplanToControllerMap { get; set; }
        public Dictionary<(int keyPlan, int profileIndex), IXLAVO.Integriti.DbObjects.TimePeriod> KeyplanProfileIndexToTimePeriodMap { get; set; }
        public Dictionary<(int keyPlan, int proIndex), IXLAVO.Integriti.DbObjects.TimePeriod> KeyplanProIndexToTimePeriodMap { get; set; }
        public Dictionary<Guid, IXLAVO.Integriti.DbObjects.Door> ActuatorToDoorMap { get; set; }
        public Dictionary<string, (DormakabaUserMediaEntry userMedia, List<DormakabaUserPermissionInfo> permissions)> UserCardToPermissionMap { get; set; }

    }

    public class DormakabaUserPermissionInfo
    {
        public DormakabaUserPermissionInfo() { }
        public Guid ActuatorID { get; set; }
        /// <summary>
        /// The elements run profile index first, then keyplan id, which is the reverse of the
        /// time-period map keys, so a lookup key built from this value needs the two swapped.
        /// </summary>
        public (int profileIndex, int keyplanId) TimeProfileInfo { get; set; }
    }



}
