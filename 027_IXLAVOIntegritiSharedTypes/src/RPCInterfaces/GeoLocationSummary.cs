/*
 * Pairs a database object with its map location and a status saying whether it stays on the map.
 */
using IXLAVO.Integriti.DbObjects;
using IXLAVO.ORM;
using Translation = IXLAVO.Util.Translation;

namespace IXLAVO.Integriti.SharedTypes.RPCInterfaces
{
    public class GeoLocationSummary
    {
        public GeoLocationSummary()
        {
        }
        /// <summary>
        /// Subject is null when the provider is not a DBObject, and TypeName and ID then return
        /// null. The status always starts as InMapArea.
        /// </summary>
        public GeoLocationSummary(ILocationProvider loc)
        {
            this.Subject = loc as DBObject;
            this.Location = new DbObjects.GeoLocation(loc);
            this.LocationStatus = GeoLocationStatus.InMapArea;
        }
        public DBObject Subject { get; set; }
        public string TypeName { get { return this.Subject?.GetType().Name; } }
        public object ID { get { return Subject?.GetIdentity(); } }

        [Translation.IRCategory("Location Summary")]
        [Translation.IRDescription("The Summary of the Event")]
        [Translation.IRDisplayName("Location Summary")]
        public string Summary { get; set; }
        public GeoLocation Location { get; set; }
        public enum GeoLocationStatus
        {
            InMapArea,
            RemoveFromMap,
            /// <summary>
            /// OutOfBounds shares RemoveFromMap's value, so the two compare equal.
            /// </summary>
            OutOfBounds = RemoveFromMap
        }
        public GeoLocationStatus LocationStatus { get; set; }
    }
}
