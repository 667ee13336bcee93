/*
 * Carries one lift access record through review: an access log entry, the matching user and actor,
 * the destination floor and lift car, and a string-to-string event type info map. Every member is
 * a plain get/set property over a private field, with no validation. Any of them may be null when
 * LiftAccessReviewer receives the event, except the map, which starts empty. The map's setter
 * still accepts any value, including null.
 */
using System.Collections.Generic;

using IXLAVO.Integriti.ServerCommon.Communication.Veldadex.DTOs;

namespace Singletons
{
    public class LiftAccessEvent
    {
        private IXLAVO.Integriti.ServerCommon.Communication.Veldadex.DTOs.AccessLogEntry logEntry;
        private IXLAVO.Integriti.DbObjects.User user;
        private IXLAVO.Integriti.DbObjects.Actor actor;
        private IXLAVO.Integriti.DbObjects.LiftFloor floor;
        private IXLAVO.Integriti.DbObjects.LiftCar car;
        /// <summary>
        /// Starts as an empty dictionary rather than null, so a freshly built event can be read or
        /// filled without a null check. Assigning EventTypeInfoMap replaces it wholesale.
        /// </summary>
        private System.Collections.Generic.Dictionary<string, string> eventTypeInfoMap = new System.Collections.Generic.Dictionary<string, string>();
        /// <summary>
        /// All data arrives through the property setters after construction.
        /// </summary>
        public LiftAccessEvent() { }
        public IXLAVO.Integriti.ServerCommon.Communication.Veldadex.DTOs.AccessLogEntry VeldadexLogEntry
        {
            get
            {
                return this.logEntry;
            }

            set
            {
                this.logEntry = value;
            }
        }

        public IXLAVO.Integriti.DbObjects.User User
        {
            get
            {
                return this.user;
            }

            set
            {
                this.user = value;
            }
        }

        public IXLAVO.Integriti.DbObjects.Actor Actor
        {
            get
            {
                return this.actor;
            }

            set
            {
                this.actor = value;
            }
        }

        public IXLAVO.Integriti.DbObjects.LiftFloor Floor
        {
            get
            {
                return this.floor;
            }

            set
            {
                this.floor = value;
            }
        }

        public IXLAVO.Integriti.DbObjects.LiftCar Car
        {
            get
            {
                return this.car;
            }

            set
            {
                this.car = value;
            }
        }

        public System.Collections.Generic.Dictionary<string, string> EventTypeInfoMap
        {
            get
            {
                return this.eventTypeInfoMap;
            }

            set
            {
                this.eventTypeInfoMap = value;
            }
        }
    }
}
