/*
 * Models paged read results, where each response holds a list of doors or users plus an EOF flag;
 * GetMaxID reports the highest external ID in the page and RemoveID drops matching entries.
 */
using System.Linq;

using System.Collections.Generic;
using System.Xml.Serialization;

namespace SaltoPlugin
{
    public abstract class SaltoReadResponse
    {
        public int EOF { get; set; }

        [XmlIgnore]
        public bool IsEndOfFile => this.EOF == 1;

        public abstract string GetMaxID();

        public abstract void RemoveID(string id);
    }

    public class SaltoDoorReadResponse : SaltoReadResponse
    {
        public List<SaltoDBDoor> SaltoDBDoorList { get; set; }

        public override string GetMaxID()
        {
            // IDs compare as strings, not numbers, so "9" ranks above "10"; an empty list gives
            // null.
            return this.SaltoDBDoorList.Select(door => door.ExtDoorID).Max();
        }

        /// <summary>
        /// Matches are copied with ToList before removal, so the list is not changed while it is
        /// enumerated; every entry with that ID is dropped.
        /// </summary>
        public override void RemoveID(string id)
        {
            { foreach (SaltoDBDoor saltoDBDoor in this.SaltoDBDoorList.Where(door => door.ExtDoorID == id).ToList())
                this.SaltoDBDoorList.Remove(saltoDBDoor);
}
        }
    }

    public class SaltoUserReadResponse : SaltoReadResponse
    {
        public List<SaltoDBUser> SaltoDBUserList { get; set; }

        public override string GetMaxID()
        {
            return this.SaltoDBUserList.Select(user => user.ExtUserID).Max();
        }

        public override void RemoveID(string id)
        {
            { foreach (SaltoDBUser saltoDBUser in this.SaltoDBUserList.Where(user => user.ExtUserID == id).ToList())
                this.SaltoDBUserList.Remove(saltoDBUser);
}
        }
    }
}
