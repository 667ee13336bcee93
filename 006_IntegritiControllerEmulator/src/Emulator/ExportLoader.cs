/*
 * Turns an XML export into ConfigRegistry objects, one per controller, plus element lists that
 * every controller shares. TryLoad loads the document and readDocObjects walks it in two passes.
 * First, each child of Controllers becomes a registry in buildController. Then each child of
 * Entities goes through processObject, which attaches it to the controller its Controller/Ref ID
 * attribute points at or appends it to a shared list. Loaded data builds up across calls until
 * ClearControllers empties it. ReportMissingConfiguration then scans the loaded controllers and
 * logs warnings about areas and doors.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using IXLAVO.Logging;
using System.Linq;

namespace Emulator
{
    /// <summary>
    /// Load XML file and construct the objects
    /// </summary>
    /// 
    public sealed class ExportLoader
    {


        #region defines

        /// <summary>
        /// Element names looked up with FindChild on each exported object. Name and Address are
        /// read as the text of those child elements.
        /// </summary>
        public const string NameKey = "Name";
        public const string AddressKey = "Address";
        /// <summary>
        /// Name of the child of an object's Controller element whose attribute identifies the
        /// owning controller.
        /// </summary>
        public const string RefKey = "Ref";
        /// <summary>
        /// Used two ways: buildController reads it as a child element's text, and findController
        /// reads it as an attribute on the Ref element.
        /// </summary>
        public const string IdKey = "ID";

        #endregion

        #region fields

        /// <summary>
        /// One registry per Controllers child that has serial number text, in document order.
        /// findController searches it with the first match winning.
        /// </summary>
        private List<ConfigRegistry> _controllerList = new List<ConfigRegistry>();
        private List<ConfigElement> _userList = new List<ConfigElement>();

        /// <summary>
        /// The shared lists below are filled by processObject for element types that are not tied
        /// to one controller. Every registry receives a reference to each of them through SetItems
        /// in buildController.
        /// </summary>
        private List<ConfigElement> _cardFormatList = new List<ConfigElement>();
        private List<ConfigElement> _timePeriodList = new List<ConfigElement>();
        private List<ConfigElement> _cardTemplateList = new List<ConfigElement>();
        private List<ConfigElement> _calibrationList = new List<ConfigElement>();
        private List<ConfigElement> _endOfLine = new List<ConfigElement>();
        private List<ConfigElement> _holidayList = new List<ConfigElement>();
        private List<ConfigElement> _schedulelist = new List<ConfigElement>();
        private List<ConfigElement> _permissionGroupList = new List<ConfigElement>();
        private List<ConfigElement> _areaList = new List<ConfigElement>();
        private List<ConfigElement> _doorList = new List<ConfigElement>();
        private List<ConfigElement> _auxList = new List<ConfigElement>();
        private List<ConfigElement> _liftCarList = new List<ConfigElement>();
        private List<ConfigElement> _liftFloorList = new List<ConfigElement>();
        private List<ConfigElement> _telephoneNumberList = new List<ConfigElement>();
        private List<ConfigElement> _liftTypes = new List<ConfigElement>();
        private List<ConfigElement> _DNSServer = new List<ConfigElement>();
        #endregion

        #region Misc Methods

        /// <summary>
        /// Only logs and changes no state, so it is only useful after TryLoad has filled the
        /// controller list.
        /// </summary>
        internal void ReportMissingConfiguration()
        {
            foreach (var c in _controllerList)
            {
                // Controllers whose Database is null or empty are skipped entirely, so none of
                // their gaps are reported.
                if (!string.IsNullOrEmpty(c.Database))
                {
                    if (c.AreaCount == 0)
                    {
                        Log.Write(LogLevel.WARNING, "No areas i controller: {0}", c.Database);
                    }
                    else
                    {
                        // Set as soon as any one area has at least one entry. The warning below
                        // fires only when every area is empty.
                        bool aanyAreasInputProgrammed = false;

                        // The foreach casts every "Area" item to AreaElement, so an item of
                        // another type stored under that key throws InvalidCastException.
                        foreach (AreaElement o in c.GetItems("Area"))
                        {
                            if (o.Entries.Count > 0)
                            {
                                aanyAreasInputProgrammed = true;
                            }
                        }

                        if (!aanyAreasInputProgrammed)                        
                        {
                            Log.Write(LogLevel.WARNING, "Areas do not have inputs programmed on controller: {0}", c.Database);
                        }
                    }

                    // Door checks run even when the area warnings fired, so one controller can log
                    // several warnings.
                    if (c.DoorCount == 0)
                    {
                        Log.Write(LogLevel.WARNING, "No doors in controller: {0}", c.Database);
                    }
                    else
                    {
                        bool anyDoorsInUse = false;
                        // Both flags cover the whole controller, not single doors: one door in use
                        // and one door with an area are enough, even if they are different doors.
                        bool anyDoorsHaveInOutAreas = false;


                        foreach (DoorElement o in c.GetItems("Door"))
                        {
                            if (o.IsInUse == true)
                            {
                                anyDoorsInUse = true;
                            }

                            // Either side being set is enough; a door with only an inside area
                            // counts.
                            if (!string.IsNullOrEmpty(o.InsideArea) || !string.IsNullOrEmpty(o.OutsideArea))
                            {
                                anyDoorsHaveInOutAreas = true;
                            }
                        }
                        if (!anyDoorsInUse)
                        {
                            Log.Write(LogLevel.WARNING, "No doors programed with doortype in controller: {0}", c.Database);
                        }
                        else
                        {
                            // This warning is only reachable when at least one door is in use, so
                            // a controller with no doors in use never gets it.
                            if (!anyDoorsHaveInOutAreas)
                            {
                                Log.Write(LogLevel.WARNING, "Doors do not have inside or outside areas programmed on controller: {0}. Area counting disabled", c.Database);
                            }
                        }
                    }
                }
            }
        }

            /// <summary>
            /// Parse the xml file
            /// </summary>
            public bool TryLoad(string filename)
        {
            // Only an empty name is rejected before loading, and the length check sits outside the
            // try block.
            if (filename.Length > 0)
            {
                XmlDocument doc = new XmlDocument();
                try
                {
                    // Both exceptions from reading the file and exceptions while building objects
                    // end in the catch blocks below and make the method return false.
                    doc.Load(filename);
                    // Results are appended to what earlier loads left behind. If an exception is
                    // thrown partway, the controllers and elements added so far stay in the lists
                    // even though false is returned.
                    readDocObjects(doc);
                    return true;
                }
                catch (XmlException e)
                {
                    // XmlException covers XML that cannot be parsed. The general catch below also
                    // takes a NullReferenceException from an object missing a Name, Address or ID
                    // child.
                    Log.WriteException(LogLevel.ERROR, e, "Unable to open: {0}", filename);
                }
                catch (Exception e)
                {
                    Log.WriteException(LogLevel.ERROR, e, "Unable to process: {0}", filename);
                }
            }
            // Reached for an empty filename or after either catch block has logged the exception.
            return false;
        }

        /// <summary>
        /// Clear the object data
        /// </summary>
        public void ClearControllers()
        {
            // The controller list and the shared lists are emptied, so a second TryLoad starts
            // from nothing.
            _controllerList.Clear();
            _userList.Clear();
            _cardFormatList.Clear();
            _timePeriodList.Clear();
            _cardTemplateList.Clear();
            _calibrationList.Clear();
            _endOfLine.Clear();
            _holidayList.Clear();
            _schedulelist.Clear();
            _permissionGroupList.Clear();
            _areaList.Clear();
            _doorList.Clear();
            _auxList.Clear();
            _liftCarList.Clear();
            _liftFloorList.Clear();
            _telephoneNumberList.Clear();
            _liftTypes.Clear();
            _DNSServer.Clear();
        }

        /// <summary>
        /// Return the controller list
        /// </summary>
        public List<ConfigRegistry> GetControllers()
        {
            // The returned list is the loader's own field, so changes the caller makes show up in
            // the loader, and ClearControllers empties the list the caller holds.
            return _controllerList;
        }

        #endregion

        #region Misc Methods

        /// <summary>
        /// Scans the attributes in order and returns the first whose name matches exactly, using
        /// case-sensitive ordinal comparison. It returns an empty string when none match. For
        /// example, with &lt;Ref ID="7"/&gt; and "ID" it returns "7", and with "id" it returns "".
        /// </summary>
        public static string GetAttributeValue(XmlNode node, string attribute)
        {
            string val = "";
            // XmlNode.Attributes is null for nodes that are not elements, such as text nodes, so
            // the node must be an element.
            foreach (XmlAttribute a in node.Attributes)
            {
                if (a.Name.Equals(attribute))
                {
                    val = a.Value;
                    break;
                }
            }
            return val;
        }

        /// <summary>
        /// Searches only the direct children of root, not deeper descendants, and returns the first
        /// whose Name matches exactly, or null. A null root gives null, which lets lookups be
        /// chained without checks in readDocObjects.
        /// </summary>
        public static XmlNode FindChild(XmlNode root, string name)
        {
            XmlNode result = null;
            if (root != null)
            {
                result = root.FirstChild;
                while (result != null)
                {
                    // Name is the qualified name, so an element written with a namespace prefix
                    // would not match an unprefixed name.
                    if (result.Name.Equals(name))
                    {
                        break;
                    }
                    result = result.NextSibling;

                }
            }

            return result;
        }

        /// <summary>
        /// Every controller node needs Name and ID children. A missing one makes FindChild return
        /// null, and reading FirstChild throws, which aborts the whole load through TryLoad.
        /// </summary>
        private void buildController(XmlNode objNode)
        {
            // FirstChild is the text node inside the element, so an empty element such as <Name/>
            // gives null here.
            XmlNode nameNode = FindChild(objNode, NameKey).FirstChild;
            XmlNode serialNumber = FindChild(objNode, "SerialNumber").FirstChild;
            XmlNode idNode = FindChild(objNode, IdKey).FirstChild;
            // An empty or text-less SerialNumber is the only case that is skipped without an
            // exception. The loop in readDocObjects then goes on to the next controller.
            if (serialNumber != null)
            {
                ConfigRegistry c = new ConfigRegistry(nameNode.Value, serialNumber.Value, idNode.Value);
                // Each controller receives the same shared list instances, and this happens while
                // the Controllers pass runs, before processObject has added any entities in this
                // load.
                c.SetItems("CardFormat", _cardFormatList);
                c.SetItems("TelephoneNumber", _telephoneNumberList);
                c.SetItems("LiftFloorList", _liftFloorList);
                c.SetItems("AuxiliaryList", _auxList);
                c.SetItems("LiftCarList", _liftCarList);
                c.SetItems("DoorList", _doorList);
                c.SetItems("PermissionGroup", _permissionGroupList);
                c.SetItems("AreaList", _areaList);
                c.SetItems("Schedule", _schedulelist);
                c.SetItems("TimePeriod", _timePeriodList);
                c.SetItems("User", _userList);
                c.SetItems("LiftType", _liftTypes);
                c.SetItems("DNSName", _DNSServer);
                c.SetItems("Holiday", _holidayList);
                c.SetItems("EndOfLine", _endOfLine);
                c.SetItems("Calibration", _calibrationList);
                c.SetItems("CardTemplate", _cardTemplateList);
                // Registries are added in document order, and that order decides which one
                // findController returns when two share a token.
                _controllerList.Add(c);
            }
            else
            {
                Log.Write(LogLevel.FATAL, "Panel {0} has no serial number", nameNode);
            }
                    
        }

        /// <summary>
        /// Reads the ID attribute of Controller/Ref and returns the first registry whose Token
        /// equals it, or null when the Controller element is absent, the attribute is empty, or
        /// nothing matches. A Controller element with no Ref child throws inside GetAttributeValue.
        /// </summary>
        private ConfigRegistry findController(XmlNode objNode)
        {
            ConfigRegistry c = null;
            XmlNode root = FindChild(objNode, "Controller");
            if (root != null)
            {
                var xmlControllerReference = GetAttributeValue(FindChild(root, RefKey), IdKey);
                
                if (xmlControllerReference.Length > 0)
                {
                    // Equals is ordinal and case-sensitive, so a reference "A1" does not match a
                    // token "a1".
                    c =_controllerList.FirstOrDefault(x => x.Token.Equals(xmlControllerReference));
                }
            }
            return c;
        }

        /// <summary>
        /// Dispatches on the element name. Controller-scoped types are added to the matching
        /// registry and dropped without logging when no controller matches. Shared types go to the
        /// loader's lists. Any element name not listed is ignored.
        /// </summary>
        private void processObject(XmlNode objNode)
        {
            XmlNode nameNode = FindChild(objNode, NameKey).FirstChild;
            XmlNode addrNode = FindChild(objNode, AddressKey).FirstChild;
            
            // A missing Name element still throws at the line above. This only covers a present
            // but empty Name element, such as <Name/>, whose address is then used as the name.
            if (nameNode == null) // just in case
            {
                nameNode = addrNode;
            }
            ConfigRegistry c = null;
            switch (objNode.Name)
            {
                case "User":
                    // Shared types like this one never call findController, so a Controller
                    // reference on them is ignored.
                    _userList.Add(new UserElement("User", nameNode.Value, addrNode.Value, objNode));
                    break;
                case "Door":
                    // Controller-scoped types need a matching Controller/Ref; without one, the
                    // element is dropped and nothing is logged.
                    c = findController(objNode);
                    if (c != null)
                    {                        
                        c.AddItem(new DoorElement("Door", nameNode.Value, addrNode.Value, objNode));
                    }
                    break;
                case "Area":
                    c = findController(objNode);
                    if (c != null)
                    {
                        c.AddItem(new AreaElement("Area", nameNode.Value, addrNode.Value, objNode));
                    }
                    break;
                case "Auxiliary":
                    c = findController(objNode);
                    if (c != null)
                    {
                        c.AddItem(new AuxiliaryElement("Auxiliary", nameNode.Value, addrNode.Value, objNode));
                    }
                    break;
                case "Input":
                    c = findController(objNode);
                    if (c != null)
                    {
                        c.AddItem(new InputElement("Input", nameNode.Value, addrNode.Value, objNode));
                    }
                    break;
                case "DoorType":
                    c = findController(objNode);
                    if (c != null)
                    {
                        c.AddItem(new DoorTypeElement("DoorType", nameNode.Value, addrNode.Value, objNode));
                    }
                    break;
                case "MenuGroup":
                    c = findController(objNode);
                    if (c != null)
                    {
                        c.AddItem(new MenuGroupElement("MenuGroup", nameNode.Value, addrNode.Value, objNode));
                    }
                    break;
                case "ProcessGroup":
                    c = findController(objNode);
                    if (c != null)
                    {
                        c.AddItem(new ProcessGroupElement("ProcessGroup", nameNode.Value, addrNode.Value, objNode));
                    }
                    break;
                case "PermissionGroup":
                    _permissionGroupList.Add(new PermissionGroupElement("PermissionGroup", nameNode.Value, addrNode.Value, objNode));
                    break;
                case "TimePeriod":
                    _timePeriodList.Add(new TimePeriodElement("TimePeriod", nameNode.Value, addrNode.Value, objNode));
                    break;
                case "Schedule":
                    _schedulelist.Add(new ScheduleElement("Schedule", nameNode.Value, addrNode.Value, objNode));
                    break;
                case "GeneralVariable":
                    c = findController(objNode);
                    if (c != null)
                    {
                        c.AddItem(new GeneralVariableElement("GeneralVariable", nameNode.Value, addrNode.Value, objNode));
                    }
                    break;
                case "AreaList":
                    _areaList.Add(new AreaListElement("AreaList", nameNode.Value, addrNode.Value, objNode));
                    break;
                case "DoorList":
                    _doorList.Add(new DoorListElement("DoorList", nameNode.Value, addrNode.Value, objNode));
                    break;
                case "LiftCarList":
                    _liftCarList.Add(new LiftCarListElement("LiftCarList", nameNode.Value, addrNode.Value, objNode));
                    break;
                case "LiftFloorList":
                    _liftFloorList.Add(new LiftFloorListElement("LiftFloorList", nameNode.Value, addrNode.Value, objNode));
                    break;
                case "AuxiliaryList":
                    _auxList.Add(new AuxiliaryListElement("AuxiliaryList", nameNode.Value, addrNode.Value, objNode));
                    break;
                case "TelephoneNumber":
                    _telephoneNumberList.Add(new TelephoneNumberElement("TelephoneNumber", nameNode.Value, addrNode.Value, objNode));
                    break;
                case "CardFormat":
                    _cardFormatList.Add(new CardFormatElement("CardFormat", nameNode.Value, addrNode.Value, objNode));
                    break;
                case "CardTemplate":
                    _cardTemplateList.Add(new CardTemplateElement("CardTemplate", nameNode.Value, addrNode.Value, objNode));
                    break;
                case "Calibration":
                    _calibrationList.Add(new CalibrationElement("Calibration", nameNode.Value, addrNode.Value, objNode));
                    break;
                case "EndOfLine":
                    _endOfLine.Add(new EndOfLineElement("EndOfLine", nameNode.Value, addrNode.Value, objNode));
                    break;
                case "Holiday":
                    _holidayList.Add(new HolidayElement("Holiday", nameNode.Value, addrNode.Value, objNode));
                    break;
                case "DNSName":
                    _DNSServer.Add(new DNSNameElement("DNSName", nameNode.Value, addrNode.Value, objNode));
                    break;
                case "LiftType":
                    _liftTypes.Add(new LiftTypeElement("LiftType", nameNode.Value, addrNode.Value, objNode));
                    break;
                case "LiftFloor":
                    c = findController(objNode);
                    if (c != null)
                    {
                        c.AddItem(new LiftFloorElement("LiftFloor", nameNode.Value, addrNode.Value, objNode));
                    }
                    break;
                case "LiftCar":
                    c = findController(objNode);
                    if (c != null)
                    {
                        c.AddItem(new LiftCarElement("LiftCar", nameNode.Value, addrNode.Value, objNode));
                    }
                    break;
                case "AirConditioner":
                    c = findController(objNode);
                    if (c != null)
                    {
                        c.AddItem(new AirConditioner("AirConditioner", nameNode.Value, addrNode.Value, objNode));
                    }
                    break;
                case "NamedAction":
                    c = findController(objNode);
                    if (c != null)
                    {
                        c.AddItem(new NamedActionElement("NamedAction", nameNode.Value, addrNode.Value, objNode));
                    }
                    break;
                case "CommsTask":
                    c = findController(objNode);
                    if (c != null)
                    {
                        // CommsTask passes the address as both name and address, so its Name text
                        // is not used.
                        c.AddItem(new CommsConfig("CommsTask", addrNode.Value, addrNode.Value, objNode));
                    }
                    break;
                case "ActionList":
                    c = findController(objNode);
                    if (c != null)
                    {
                        c.AddItem(new ActionList("ActionList", nameNode.Value, addrNode.Value, objNode));
                    }
                    break;
                case "ReaderModule":
                    c = findController(objNode);
                    if (c != null)
                    {
                        c.AddItem(new ReaderModuleElement("ReaderModule", nameNode.Value, addrNode.Value, objNode));
                    }
                    break;
                case "LCDTerminal":
                    c = findController(objNode);
                    if (c != null)
                    {
                        c.AddItem(new LCDTerminalElement("LCDTerminal", nameNode.Value, addrNode.Value, objNode));
                    }
                    break;
                case "PowerSupplyModule":
                    c = findController(objNode);
                    if (c != null)
                    {
                        c.AddItem(new PowerSupplyModuleElement("PowerSupplyModule", nameNode.Value, addrNode.Value, objNode));
                    }
                    break;
                case "GraphicTerminal":
                    c = findController(objNode);
                    if (c != null)
                    {
                        c.AddItem(new GraphicTerminalElement("GraphicTerminal", nameNode.Value, addrNode.Value, objNode));
                    }
                    break;
                case "ExpanderModule":
                    c = findController(objNode);
                    if (c != null)
                    {
                        c.AddItem(new ExpanderModuleElement("ExpanderModule", nameNode.Value, addrNode.Value, objNode));
                    }
                    break;
                case "IntelligentReaderModule":
                    c = findController(objNode);
                    if (c != null)
                    {
                        c.AddItem(new IntelligentReaderModuleElement("IntelligentReaderModule", nameNode.Value, addrNode.Value, objNode));
                    }
                    break;
                case "RadioExpanderModule":
                    c = findController(objNode);
                    if (c != null)
                    {
                        c.AddItem(new RadioExpanderModuleElement("RadioExpanderModule", nameNode.Value, addrNode.Value, objNode));
                    }
                    break;
                case "NetworkInterface":
                    c = findController(objNode);
                    if (c != null)
                    {
                        // NetworkInterface, like CommsTask, uses the address in place of the name.
                        c.AddItem(new NetworkInterfaceElement("NetworkInterface", addrNode.Value, addrNode.Value, objNode));
                    }
                    break;
            }
        }

        #endregion
        
        #region XML Methods
        /// <summary>
        /// Controllers must be read before Entities because processObject resolves references
        /// against _controllerList. The Entities pass is nested inside the Controllers check.
        /// </summary>
        private void readDocObjects(XmlDocument doc)
        {
            // The document node is searched directly, so IntegritiExport must be the root element.
            // If it is not, every later lookup is null, nothing is loaded, and TryLoad still
            // returns true.
            XmlNode exportNode = FindChild(doc, "IntegritiExport");
            XmlNode controllerNode = FindChild(exportNode, "Controllers");
            // Without a Controllers element the Entities section is not read either, so shared
            // elements like users are not loaded.
            if (controllerNode != null)
            {
                XmlNode child = controllerNode.FirstChild;
                while (child != null)
                {
                    buildController(child);
                    child = child.NextSibling;
                }
                
                // Every sibling under Entities is passed to processObject, including comment
                // nodes. A comment has no Name child, so it throws and ends the load.
                XmlNode objectNode = FindChild(exportNode, "Entities");
                if (objectNode != null)
                {

                    XmlNode child2 = objectNode.FirstChild;
                    while (child2 != null)
                    {
                        processObject(child2);
                        child2 = child2.NextSibling;
                    }
                }
            }
            
        #endregion

        }
    }
}
