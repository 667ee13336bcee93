/*
 * Holds one named item of a kind given by SaltoEntityType, with a typed ID object, a controller
 * number and sets of linked IDs; only the typed constructor builds the XML-ignored EntityID.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace SaltoPlugin
{
    public class SaltoEntity
    {
        #region Constructors

        /// <summary>
        /// XmlSerializer needs this public parameterless constructor; it leaves EntityID,
        /// CardTemplateIDs and RelatedIDsByType null.
        /// </summary>
        public SaltoEntity()
        {
            Name = "";
            RelatedIDs = new HashSet<long>();
        }        
        
        public SaltoEntity(string id, string name, SaltoEntityType type)
        {
            // The type picks the ID class that parses id: zones, doors and groups use the base
            // class, users and mobile users SaltoUserID, and both time tables SaltoTimePeriodID.
            switch (type)
            {
                case SaltoEntityType.Zone:
                case SaltoEntityType.Door:
                case SaltoEntityType.Group:
                    EntityID = new SaltoEntityID();
                    break;
                case SaltoEntityType.User:
                case SaltoEntityType.MobileUser:
                    EntityID = new SaltoUserID();
                    break;
                case SaltoEntityType.TimezoneTable:
                case SaltoEntityType.TimedPeriodTable:
                    EntityID = new SaltoTimePeriodID();
                    break;
            }
            EntityID.SetID(id, type);
            Name = name;
            RelatedIDs = new HashSet<long>(); 
        }

        #endregion

        #region Public Properties

        public string ID { get; set; }

        public string Name { get; set; }

        public int ControllerID { get; set; }

        [XmlIgnore]
        public SaltoEntityID EntityID { get; set; }

        public HashSet<long> CardTemplateIDs { get; set; }

        public HashSet<long> RelatedIDs { get; set; }

        public XmlDictionary<SaltoEntityType, HashSet<(SaltoEntityType, long)>> RelatedIDsByType { get; set; }

        #endregion

    }
}
