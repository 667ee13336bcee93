/*
 * Describes nodes for a muster view: a base holds a numeric id, its string form, a parent id and a
 * name; location nodes set all three, and user nodes add location, muster and view state.
 */
using System;

namespace IXLAVO.Integriti.Client.UI.Modules.MusterViewer
{
    public abstract class EntityNode
    {
        public string ParentID { get; set; }
        /// <summary>
        /// Recomputed from LongID on each read, so 42 gives "42".
        /// </summary>
        public string ID { get { return LongID.ToString(); } }
        public long LongID { get; set; }
        public string EntityName { get; set; }
    }
    
    public class LocationNode : EntityNode
    {
        public LocationNode(long id, string parentID, string name)
        {
            EntityName = name;
            LongID = id;
            ParentID = parentID;
        }
    }

    public class UserNode : EntityNode
    {

        /// <summary>
        /// ParentID is left null here.
        /// </summary>
        public UserNode(string entityName, long id)
        {
            EntityName = entityName;
            LongID = id;
        }

        public string CurrentLocation { get; set; }
        public bool IsMustered { get; set; }
        public bool InView { get; set; }
        public DateTime LastUpdated { get; set; }
    }         
}
