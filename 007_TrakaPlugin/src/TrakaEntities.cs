/*
 * Defines the Traka record shapes exchanged as JSON through Newtonsoft, each concrete class tagged
 * with a JsonObject title. TrakaEntity supplies the PrimaryKey string, and TrakaPostableEntity
 * adds ForeignKey; users, items and item access groups derive from TrakaPostableEntity, while
 * regions and cabinet systems derive from TrakaEntity directly. TrakaUser carries name, keypad,
 * card, PIN and activity fields, ten generic Detail slots, and lists of the regions and item
 * access groups it is linked to.
 */
using System;
using System.ComponentModel;
using Newtonsoft.Json;

namespace TrakaPlugin
{
    public abstract class TrakaEntity
    {
        protected TrakaEntity()
        {
        }

        public string PrimaryKey { get; set; }
    }

    public abstract class TrakaPostableEntity : TrakaEntity
    {
        protected TrakaPostableEntity()
        {
        }

        public string ForeignKey { get; set; }
    }

    [JsonObject(Title = "Region")]
    public class TrakaRegion : TrakaEntity
    {
        public TrakaRegion()
        {
        }

        public string Description { get; set; }
    }

    [JsonObject(Title = "CabinetSystem")]
    public class TrakaCabinetSystem : TrakaEntity
    {
        public TrakaCabinetSystem()
        {
        }

        public string Description { get; set; }
    }

    [JsonObject(Title = "User")]
    public class TrakaUser : TrakaPostableEntity
    {
        public TrakaUser()
        {
        }

        public string Forename { get; set; }

        public string Surname { get; set; }

        public string KeypadID { get; set; }

        public string CardId { get; set; }

        public string Pin { get; set; }

        public bool AllRegions { get; set; }

        public bool ActiveFlag { get; set; }

        /// <summary>
        /// DateTime is a value type, so an unset ActiveDate or ExpiryDate holds DateTime.MinValue
        /// rather than null.
        /// </summary>
        public DateTime ActiveDate { get; set; }

        public DateTime ExpiryDate { get; set; }

        /// <summary>
        /// Detail1 to Detail10 are free-text slots; TrakaDeviceData.UserDetailsForEmail and
        /// UserDetailsForTelephone name which of them hold the email address and the telephone
        /// number.
        /// </summary>
        public string Detail1
        {
            get; set;
        }

        public string Detail2
        {
            get; set;
        }

        public string Detail3
        {
            get; set;
        }

        public string Detail4
        {
            get; set;
        }

        public string Detail5
        {
            get; set;
        }

        public string Detail6
        {
            get; set;
        }

        public string Detail7
        {
            get; set;
        }

        public string Detail8
        {
            get; set;
        }

        public string Detail9
        {
            get; set;
        }

        public string Detail10
        {
            get; set;
        }

        /// <summary>
        /// Both lists start empty, so a new TrakaUser has no null collections unless a caller or
        /// deserializer assigns null.
        /// </summary>
        public System.Collections.Generic.List<TrakaRegion> Regions { get; set; } = new System.Collections.Generic.List<TrakaRegion>();
        public System.Collections.Generic.List<TrakaItemAccessGroup> ItemAccessGroups { get; set; } = new System.Collections.Generic.List<TrakaItemAccessGroup>();
    }

    [JsonObject(Title = "Item")]
    public class TrakaItem : TrakaPostableEntity
    {
        public TrakaItem()
        {
        }

        public string FobPrimaryKey { get; set; }

        public string ItemTypeKey { get; set; }
    }

    [JsonObject(Title = "ItemAccessGroup")]
    public class TrakaItemAccessGroup : TrakaPostableEntity
    {
        public TrakaItemAccessGroup() { }

        public string Description { get; set; }

        public bool ActiveFlag { get; set; }
    }

}
