/*
 * Maps XML documents in one shared namespace onto plain classes for
 * System.Xml.Serialization.XmlSerializer: a user result with an optional error, an event with an
 * optional nested location and point, and a list of areas. Each property sits over a private
 * backing field, and its attribute decides whether the value comes from an XML attribute or a
 * child element. Every mapped attribute and element uses qualified form, so attributes as well as
 * elements must carry the shared namespace in the XML. The XmlRoot names apply only when a class
 * is the document root; when it is nested, the owning property's XmlElement name is used instead.
 */
using SolriLin;
using System;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace GuardRfidPlugin
{
    /// <summary>
    /// Result wrapper: Failed is read from a qualified attribute and defaults to false when it is
    /// missing.
    /// </summary>
    [XmlRoot("user", Namespace = "http://www.common.guardrfid.com/jaxb")]
    public class User
    {
        private bool failed;
        /// <summary>
        /// Stays null unless the XML has an error child element, so code that reads it must check
        /// for null.
        /// </summary>
        private Error error;

        [XmlAttribute("failed", Form = XmlSchemaForm.Qualified)]
        public bool Failed { get => failed; set => failed = value; }

        [XmlElement("error", Form = XmlSchemaForm.Qualified)]
        public Error Error { get => error; set => error = value; }
    }

    [XmlRoot("error", Namespace = "http://www.common.guardrfid.com/jaxb")]
    public class Error
    {
        /// <summary>
        /// Starts as an empty string rather than null, so a missing errorMsg element reads as empty
        /// text.
        /// </summary>
        private string errorMessage = "";

        [XmlElement("errorMsg", Form = XmlSchemaForm.Qualified)]
        public string ErrorMessage { get => errorMessage; set => errorMessage = value; }
    }

    /// <summary>
    /// Almost all event data is carried in attributes of the event element, and only Location is a
    /// child element. A missing numeric attribute leaves 0 and a missing boolean leaves false. A
    /// numeric attribute whose text is not a valid integer makes XmlSerializer fail the whole
    /// deserialization.
    /// </summary>
    [XmlRoot("event", Namespace = "http://www.common.guardrfid.com/jaxb")]
    public class Event
    {
        private EventAction action;
        private int messageID;
        private int correlatedMessageID;
        private int categoryID;
        private int typeID;
        private int levelID;
        /// <summary>
        /// String fields start as empty strings, so attributes missing from the XML read as empty
        /// and not null.
        /// </summary>
        private string label = "";
        private string locationPath = "";
        private int nodeID;
        private int nodeTypeID;
        private string nodeType = "";
        private int nodeNumber;
        private int tagReaderNumber;
        private int tagID;
        private int tagTypeID;
        private string tagType = "";
        private string tagNumber = "";
        /// <summary>
        /// Kept as raw attribute text, so no date parsing happens in this class.
        /// </summary>
        private string timestamp = "";
        private bool beacon;
        private bool inUse;
        /// <summary>
        /// Has no initializer, unlike the other strings, so Param is null when the param attribute
        /// is missing.
        /// </summary>
        private string param;
        private int leftButtonState;
        private int rightButtonState;
        /// <summary>
        /// Null unless a location child element is present.
        /// </summary>
        private Location location;

        [XmlAttribute("action", Form = XmlSchemaForm.Qualified)]
        public EventAction Action { get => action; set => action = value; }

        [XmlAttribute("msgId", Form = XmlSchemaForm.Qualified)]
        public int MessageID { get => messageID; set => messageID = value; }

        [XmlAttribute("correlationMsgId", Form = XmlSchemaForm.Qualified)]
        public int CorrelatedMessageID { get => correlatedMessageID; set => correlatedMessageID = value; }

        [XmlAttribute("categoryId", Form = XmlSchemaForm.Qualified)]
        public int CategoryID { get => categoryID; set => categoryID = value; }

        [XmlAttribute("typeId", Form = XmlSchemaForm.Qualified)]
        public int TypeID { get => typeID; set => typeID = value; }

        [XmlAttribute("levelId", Form = XmlSchemaForm.Qualified)]
        public int LevelID { get => levelID; set => levelID = value; }

        [XmlAttribute("label", Form = XmlSchemaForm.Qualified)]
        public string Label { get => label; set => label = value; }

        [XmlAttribute("locationPath", Form = XmlSchemaForm.Qualified)]
        public string LocationPath { get => locationPath; set => locationPath = value; }

        [XmlAttribute("nodeId", Form = XmlSchemaForm.Qualified)]
        public int NodeID { get => nodeID; set => nodeID = value; }

        [XmlAttribute("nodeTypeId", Form = XmlSchemaForm.Qualified)]
        public int NodeTypeID { get => nodeTypeID; set => nodeTypeID = value; }

        [XmlAttribute("nodeType", Form = XmlSchemaForm.Qualified)]
        public string NodeType { get => nodeType; set => nodeType = value; }

        [XmlAttribute("nodeNo", Form = XmlSchemaForm.Qualified)]
        public int NodeNumber { get => nodeNumber; set => nodeNumber = value; }

        [XmlAttribute("tagReaderNo", Form = XmlSchemaForm.Qualified)]
        public int TagReaderNumber { get => tagReaderNumber; set => tagReaderNumber = value; }

        [XmlAttribute("tagId", Form = XmlSchemaForm.Qualified)]
        public int TagID { get => tagID; set => tagID = value; }

        [XmlAttribute("tagTypeId", Form = XmlSchemaForm.Qualified)]
        public int TagTypeID { get => tagTypeID; set => tagTypeID = value; }

        [XmlAttribute("tagType", Form = XmlSchemaForm.Qualified)]
        public string TagType { get => tagType; set => tagType = value; }

        [XmlAttribute("tagNo", Form = XmlSchemaForm.Qualified)]
        public string TagNumber { get => tagNumber; set => tagNumber = value; }

        [XmlAttribute("timestamp", Form = XmlSchemaForm.Qualified)]
        public string Timestamp { get => timestamp; set => timestamp = value; }

        [XmlAttribute("beacon", Form = XmlSchemaForm.Qualified)]
        public bool Beacon { get => beacon; set => beacon = value; }

        [XmlAttribute("inUse", Form = XmlSchemaForm.Qualified)]
        public bool InUse { get => inUse; set => inUse = value; }

        [XmlAttribute("param", Form = XmlSchemaForm.Qualified)]
        public string Param { get => param; set => param = value; }

        [XmlAttribute("leftButtonState", Form = XmlSchemaForm.Qualified)]
        public int LeftButtonState { get => leftButtonState; set => leftButtonState = value; }

        [XmlAttribute("rightButtonState", Form = XmlSchemaForm.Qualified)]
        public int RightButtonState { get => rightButtonState; set => rightButtonState = value; }

        [XmlElement("location", Form = XmlSchemaForm.Qualified)]
        public Location Location { get => location; set => location = value; }
    }

    /// <summary>
    /// Mixes attributes for building, floor, reader and signpost with two child elements, point and
    /// timestamp. Here timestamp is an element, while on Event it is an attribute, so the two
    /// mappings are not interchangeable.
    /// </summary>
    [XmlRoot("location", Namespace = "http://www.common.guardrfid.com/jaxb")]
    public class Location
    {
        private int buildingID;
        private int floorID;
        private int tagReaderNumber;
        /// <summary>
        /// Has no initializer, so SignpostNumber is null when the attribute is missing, while
        /// Timestamp starts empty.
        /// </summary>
        private string signpostNumber;
        /// <summary>
        /// Null when the location has no point child element.
        /// </summary>
        private Point point;
        private string timestamp = "";

        [XmlAttribute("buildingId", Form = XmlSchemaForm.Qualified)]
        public int BuildingID { get => buildingID; set => buildingID = value; }

        [XmlAttribute("floorId", Form = XmlSchemaForm.Qualified)]
        public int FloorID { get => floorID; set => floorID = value; }

        [XmlAttribute("tagReaderNo", Form = XmlSchemaForm.Qualified)]
        public int TagReaderNumber { get => tagReaderNumber; set => tagReaderNumber = value; }

        [XmlAttribute("signpostNo", Form = XmlSchemaForm.Qualified)]
        public string SignpostNumber { get => signpostNumber; set => signpostNumber = value; }

        [XmlElement("point", Form = XmlSchemaForm.Qualified)]
        public Point Point { get => point; set => point = value; }

        [XmlElement("timestamp", Form = XmlSchemaForm.Qualified)]
        public string Timestamp { get => timestamp; set => timestamp = value; }
    }

    /// <summary>
    /// The coordinates are read from child elements x, y and z, not from attributes, and each one
    /// that is missing stays 0.
    /// </summary>
    [XmlRoot("point", Namespace = "http://www.common.guardrfid.com/jaxb")]
    public class Point
    {
        private int x;
        private int y;
        private int z;

        [XmlElement("x", Form = XmlSchemaForm.Qualified)]
        public int X { get => x; set => x = value; }

        [XmlElement("y", Form = XmlSchemaForm.Qualified)]
        public int Y { get => y; set => y = value; }

        [XmlElement("z", Form = XmlSchemaForm.Qualified)]
        public int Z { get => z; set => z = value; }
    }

    /// <summary>
    /// The mapping is attribute-only. Width and Height are bound to the sourceImageWidth and
    /// sourceImageHeight attributes, so the property names do not match the XML names.
    /// </summary>
    [XmlRoot("area", Namespace = "http://www.common.guardrfid.com/jaxb")]
    public class Area
    {
        private int typeID;
        private int width;
        private int height;
        private int id;
        private int parentID;
        private string label = "";

        [XmlAttribute("typeId", Form = XmlSchemaForm.Qualified)]
        public int TypeID { get => typeID; set => typeID = value; }

        [XmlAttribute("sourceImageWidth", Form = XmlSchemaForm.Qualified)]
        public int Width { get => width; set => width = value; }

        [XmlAttribute("sourceImageHeight", Form = XmlSchemaForm.Qualified)]
        public int Height { get => height; set => height = value; }

        [XmlAttribute("id", Form = XmlSchemaForm.Qualified)]
        public int ID { get => id; set => id = value; }

        [XmlAttribute("parentId", Form = XmlSchemaForm.Qualified)]
        public int ParentID { get => parentID; set => parentID = value; }

        [XmlAttribute("label", Form = XmlSchemaForm.Qualified)]
        public string Label { get => label; set => label = value; }
    }

    /// <summary>
    /// Because the array carries XmlElement and not XmlArray, each area element sits directly under
    /// the areas root, with no extra wrapper element around the items.
    /// </summary>
    [XmlRoot("areas", Namespace = "http://www.common.guardrfid.com/jaxb")]
    public class AreaCollection
    {
        /// <summary>
        /// A newly constructed collection holds an empty array, so Areas is not null before any
        /// data is assigned.
        /// </summary>
        private Area[] areas = Array.Empty<Area>();

        [XmlElement("area", Form = XmlSchemaForm.Qualified)]
        public Area[] Areas { get => areas; set => areas = value; }
    }
}
