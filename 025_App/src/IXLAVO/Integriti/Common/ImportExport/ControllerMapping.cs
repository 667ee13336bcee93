/*
 * Links a source controller to a destination controller for import. Setting either object also
 * copies its ID into a plain integer property, and those integers are what XML serialization
 * writes because the object properties are ignored.
 */
using App.Mqtt;
using IXLAVO.Integriti.DbObjects;
using System.Xml.Serialization;

namespace IXLAVO.Integriti.Common.ImportExport
{
    public class ControllerMapping
    {
        public ControllerMapping(ControllerBase source, ControllerBase destination)
        {
            SourceController = source;
            DestinationController = destination;
        }

        public ControllerMapping()
        {

        }

        private ControllerBase m_sourceController;
        [XmlIgnore]
        public ControllerBase SourceController
        {
            get { return m_sourceController; }
            // A null controller stores ID 0; after deserialization only the IDs are filled and the
            // objects stay null.
            set { m_sourceController = value; SourceControllerId = value == null ? 0 : value.ID; }
        }
        private ControllerBase m_destinationController;
        [XmlIgnore]
        public ControllerBase DestinationController
        {
            get { return m_destinationController; }
            set { m_destinationController = value; DestinationControllerId = value == null ? 0 : value.ID; }
        }

        public int SourceControllerId { get; set; }
        public int DestinationControllerId { get; set; }
    }
}
