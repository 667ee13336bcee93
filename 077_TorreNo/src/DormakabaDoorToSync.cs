/*
 * Bundles a door's DormakabaActuator DTO with its Integriti Door record and the controller, time
 * zone, inside area and location, and in and out port values that go with it; the nullable IDs may
 * be absent.
 */
using System;


namespace TorreNo
{
    public class DormakabaDoorToSync : DormakabaEntityToSync
    {
        public DormakabaDoorToSync()
        {
        }
        public string ControllerName { get; set; }
        public int ControllerID { get; set; }
        public string TimeZoneID { get; set; }
        public Nullable<Int64> InsideAreaID { get; set; }
        public Nullable<Int64> InsideLocationID { get; set; }
        public DormakabaActuator DTO { get; set; }
        public IXLAVO.Integriti.DbObjects.Door Door { get; set; }
        public Nullable<Int64> PortInId { get; set; }
        public Nullable<Int64> PortOutId { get; set; }
    }
}
