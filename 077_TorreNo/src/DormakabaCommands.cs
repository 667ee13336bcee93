/*
 * Defines the XmlSerializer contract for helper commands and helper answers. A
 * DormakabaHelperCommand carries Command, Client and Stream as attributes and a flat sequence of
 * payload elements in CommandData. A DormakabaHelperAnswer returns the same kind of payload in
 * Content, plus Command and Status attributes and a result child holding a return code. Payload
 * items share the empty DormakabaDataClass base. The tag name of each child element picks which
 * subclass XmlSerializer creates, so Order, WhitelistConfiguration and WirelessConfiguration items
 * can sit together in one array.
 */
using System.Xml.Serialization;

namespace TorreNo
{

    #region Dormakaba XSD
    /// <summary>
    /// XmlSerializer uses the XML type name HelperCommand for this class, not the class name, so
    /// renaming the class leaves the XML contract unchanged.
    /// </summary>
    [XmlType(TypeName = "HelperCommand")]
    public class DormakabaHelperCommand
    {

        private string commandField;

        private string clientField;

        private string streamField;

        private DormakabaDataClass[] commandDataField;

        /// <summary>
        /// Command, Client and Stream are written as XML attributes, and a null value leaves its
        /// attribute out entirely.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Command
        {
            get
            {
                return this.commandField;
            }
            set
            {
                this.commandField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Client
        {
            get
            {
                return this.clientField;
            }
            set
            {
                this.clientField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Stream
        {
            get
            {
                return this.streamField;
            }
            set
            {
                this.streamField = value;
            }
        }

        /// <summary>
        /// Each XmlElement pairs a tag name with a concrete subclass. On writing, each array item
        /// becomes a child named after its runtime type, with no wrapper element; on reading, the
        /// tag picks the subclass, so an Order child becomes a DormakabaOrder. An item of a type
        /// not listed here makes serialization throw, and each listed type has to derive from
        /// DormakabaDataClass. This Stream element does not clash with the Stream attribute above,
        /// because attributes and elements are named separately.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("TimeProfile", typeof(DormakabaTimeProfile))]
        [System.Xml.Serialization.XmlElementAttribute("Actuator", typeof(DormakabaActuator))]
        [System.Xml.Serialization.XmlElementAttribute("TimeWindow", typeof(DormakabaTimeWindow))]
        [System.Xml.Serialization.XmlElementAttribute("TimePro", typeof(DormakabaTimePro))]
        [System.Xml.Serialization.XmlElementAttribute("Order", typeof(DormakabaOrder))]
        [System.Xml.Serialization.XmlElementAttribute("UserMediaEntry", typeof(DormakabaUserMediaEntry))]
        [System.Xml.Serialization.XmlElementAttribute("KeyPlan", typeof(DormakabaKeyPlan))]
        [System.Xml.Serialization.XmlElementAttribute("Whitelist", typeof(DormakabaWhitelist))]
        [System.Xml.Serialization.XmlElementAttribute("WirelessConfiguration", typeof(DormakabaWirelessConfiguration))]
        [System.Xml.Serialization.XmlElementAttribute("Stream", typeof(DormakabaStream))]
        [System.Xml.Serialization.XmlElementAttribute("Gateway", typeof(DormakabaGateway))]
        [System.Xml.Serialization.XmlElementAttribute("Client", typeof(DormakabaClient))]
        [System.Xml.Serialization.XmlElementAttribute("ActuatorWhitelist", typeof(DormakabaActuatorWhitelist))]
        [System.Xml.Serialization.XmlElementAttribute("WhitelistConfiguration", typeof(DormakabaWhitelistConfiguration))]
        public DormakabaDataClass[] CommandData
        {
            get
            {
                return this.commandDataField;
            }
            set
            {
                this.commandDataField = value;
            }
        }
    }

    [XmlType(TypeName = "HelperAnswer")]
    public class DormakabaHelperAnswer
    {
        private DormakabaDataClass[] contentField;

        private string commandField;

        private DormakabaResult resultField;

        private string statusField;

        /// <summary>
        /// Uses the same tag-to-subclass mapping as HelperCommand.CommandData, listed in a
        /// different order, which does not change the XML. A type added only here can be read in
        /// answers but is rejected in commands.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("WhitelistConfiguration", typeof(DormakabaWhitelistConfiguration))]
        [System.Xml.Serialization.XmlElementAttribute("Gateway", typeof(DormakabaGateway))]
        [System.Xml.Serialization.XmlElementAttribute("Order", typeof(DormakabaOrder))]
        [System.Xml.Serialization.XmlElementAttribute("WirelessConfiguration", typeof(DormakabaWirelessConfiguration))]
        [System.Xml.Serialization.XmlElementAttribute("ActuatorWhitelist", typeof(DormakabaActuatorWhitelist))]
        [System.Xml.Serialization.XmlElementAttribute("TimeWindow", typeof(DormakabaTimeWindow))]
        [System.Xml.Serialization.XmlElementAttribute("UserMediaEntry", typeof(DormakabaUserMediaEntry))]
        [System.Xml.Serialization.XmlElementAttribute("Whitelist", typeof(DormakabaWhitelist))]
        [System.Xml.Serialization.XmlElementAttribute("TimePro", typeof(DormakabaTimePro))]
        [System.Xml.Serialization.XmlElementAttribute("KeyPlan", typeof(DormakabaKeyPlan))]
        [System.Xml.Serialization.XmlElementAttribute("Stream", typeof(DormakabaStream))]
        [System.Xml.Serialization.XmlElementAttribute("TimeProfile", typeof(DormakabaTimeProfile))]
        [System.Xml.Serialization.XmlElementAttribute("Actuator", typeof(DormakabaActuator))]
        [System.Xml.Serialization.XmlElementAttribute("Client", typeof(DormakabaClient))]
        public DormakabaDataClass[] Content
        {
            get
            {
                return this.contentField;
            }
            set
            {
                this.contentField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Command
        {
            get
            {
                return this.commandField;
            }
            set
            {
                this.commandField = value;
            }
        }

        /// <summary>
        /// With no XML attribute, result is written as a child element named after the property.
        /// The lowercase name is the element name, so renaming the property changes the XML it
        /// reads and writes.
        /// </summary>
        public DormakabaResult result
        {
            get
            {
                return this.resultField;
            }
            set
            {
                this.resultField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Status
        {
            get
            {
                return this.statusField;
            }
            set
            {
                this.statusField = value;
            }
        }
    }

    /// <summary>
    /// Holds only the returncode attribute, kept as a string, so the code is not parsed or checked
    /// here.
    /// </summary>
    [XmlType(TypeName = "result")]
    public class DormakabaResult
    {

        private string returncodeField;

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string returncode
        {
            get
            {
                return this.returncodeField;
            }
            set
            {
                this.returncodeField = value;
            }
        }
    }


    /// <summary>
    /// Every field is a string attribute, so GID, DID, Data and the other values pass through as
    /// text and are not validated or converted here.
    /// </summary>
    [XmlType(TypeName = "Order")]
    public class DormakabaOrder : DormakabaDataClass
    {

        private string commandField;

        private string subcommandField;

        private string gIDField;

        private string dIDField;

        private string dataField;

        private string extensionField;

        private string alternativeIDField;

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Command
        {
            get
            {
                return this.commandField;
            }
            set
            {
                this.commandField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Subcommand
        {
            get
            {
                return this.subcommandField;
            }
            set
            {
                this.subcommandField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string GID
        {
            get
            {
                return this.gIDField;
            }
            set
            {
                this.gIDField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string DID
        {
            get
            {
                return this.dIDField;
            }
            set
            {
                this.dIDField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Data
        {
            get
            {
                return this.dataField;
            }
            set
            {
                this.dataField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Extension
        {
            get
            {
                return this.extensionField;
            }
            set
            {
                this.extensionField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string AlternativeID
        {
            get
            {
                return this.alternativeIDField;
            }
            set
            {
                this.alternativeIDField = value;
            }
        }
    }



    /// <summary>
    /// Empty base shared by the payload types, so they can live in the CommandData and Content
    /// arrays. It needs no members because the element tag, not any field, selects the concrete
    /// type.
    /// </summary>
    public class DormakabaDataClass
    {
    }



    /// <summary>
    /// Groups lists of actuators and key plans under the Client and Stream attributes.
    /// </summary>
    [XmlType(TypeName = "WhitelistConfiguration")]
    public class DormakabaWhitelistConfiguration : DormakabaDataClass
    {

        private string clientField;

        private string streamField;

        private System.Collections.Generic.List<DormakabaActuator> actuatorsField;

        private System.Collections.Generic.List<DormakabaKeyPlan> keyPlansField;

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Client
        {
            get
            {
                return this.clientField;
            }
            set
            {
                this.clientField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Stream
        {
            get
            {
                return this.streamField;
            }
            set
            {
                this.streamField = value;
            }
        }

        /// <summary>
        /// Each item is written as a repeated Actuator child directly under this element, with no
        /// wrapper. A null or empty list writes nothing. On reading, XmlSerializer creates the list
        /// at the first Actuator child, so XML without any leaves this property null rather than
        /// empty.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("Actuator")]
        public System.Collections.Generic.List<DormakabaActuator> Actuators
        {
            get
            {
                return this.actuatorsField;
            }
            set
            {
                this.actuatorsField = value;
            }
        }

        /// <summary>
        /// Uses the same flat, unwrapped mapping as Actuators but with KeyPlan elements, and it
        /// also stays null when no KeyPlan child is read.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("KeyPlan")]
        public System.Collections.Generic.List<DormakabaKeyPlan> KeyPlans
        {
            get
            {
                return this.keyPlansField;
            }
            set
            {
                this.keyPlansField = value;
            }
        }
    }

    /// <summary>
    /// Wireless counterpart that carries the same Client and Stream attributes and a flat list of
    /// Gateway children instead of actuators and key plans.
    /// </summary>
    [XmlType(TypeName = "WirelessConfiguration")]
    public class DormakabaWirelessConfiguration : DormakabaDataClass
    {

        private string clientField;

        private string streamField;

        private System.Collections.Generic.List<DormakabaGateway> gatewaysField;

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Client
        {
            get
            {
                return this.clientField;
            }
            set
            {
                this.clientField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Stream
        {
            get
            {
                return this.streamField;
            }
            set
            {
                this.streamField = value;
            }
        }

        /// <summary>
        /// Stays null after reading XML without Gateway children, like the lists in
        /// WhitelistConfiguration.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("Gateway")]
        public System.Collections.Generic.List<DormakabaGateway> Gateways
        {
            get
            {
                return this.gatewaysField;
            }
            set
            {
                this.gatewaysField = value;
            }
        }
    }
    #endregion
}
