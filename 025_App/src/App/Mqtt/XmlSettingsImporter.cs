/*
 * Reads XML export streams into ORM objects and import settings. ImportSettings scans a stream
 * once. It turns the children of two container sections into site and controller mappings, then
 * hands the configuration element to ReadConfigXml. ReadConfigXml records each distinct object
 * type and adds mappings for controller types not yet mapped. ReadObjects lazily yields each
 * recognised object under that same configuration element. All deserialization goes through one
 * EntityXmlSerializer, and GetObject answers its lookups from the mappings in Settings.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Linq;
using System.IO;
using System.Xml;
using IXLAVO.ORM.Engine;
using IXLAVO.ORM.XML;
using ORM = IXLAVO.ORM ;
using IXLAVO.ORM;
using IXLAVO.Util;
using IXLAVO.Integriti.Common.ImportExport;
using IXLAVO.Integriti.DbObjects;

namespace App.Mqtt
{
    /// <summary>
    /// Serves as both the import provider, through the ReadObjects and Initialize overrides, and
    /// the object getter. The constructor passes this instance to the serializer, so lookups come
    /// back to GetObject until Initialize supplies another getter.
    /// </summary>
    public class XmlSettingsImporter : DefaultValueProvider, IDBObjectGetter
    {
        #region Fields

        /// <summary>
        /// Replaced by Initialize, so any object built before that call was created without the
        /// string-manipulation handler attached.
        /// </summary>
        private EntityXmlSerializer _serializer;

        #endregion

        #region Properties

        /// <summary>
        /// Filled in by ImportSettings and ReadConfigXml, and read by GetObject. Its mappings
        /// therefore shape how later deserialization resolves site keywords and controllers.
        /// </summary>
        public XMLImportSettings Settings { get; set; }

        #endregion

        #region Constructors

        public XmlSettingsImporter()
        {
            _serializer = new EntityXmlSerializer(this);
            Settings = new XMLImportSettings();
        }

        #endregion

        #region Overrides - Public

        /// <summary>
        /// This is an iterator, so the reader is only created on the first MoveNext and is disposed
        /// when enumeration ends or the enumerator is disposed. The stream must stay readable for
        /// that whole time.
        /// </summary>
        public override IEnumerable<DBObject> ReadObjects(Stream s)
        {
            using (var reader = XmlReader.Create(s, _serializer.XmlReaderSettings))
            {
                // Move to the root node element, we want to read the items in this
                while (!(reader.Depth == 1 && reader.Name == ResourceStrings.GetString(6508)))
                {
                    // Advances node by node until the matching element sits directly under the
                    // document root. A stream without one ends the sequence empty.
                    reader.Read();

                    if (reader.EOF)
                        yield break;
                }

                // Now read each sub element
                reader.ReadStartElement();

                // The loop only makes progress because each branch moves past the current element:
                // Skip on rejects, and Deserialize for accepted ones. It stops at the container's
                // end tag or any non-element node.
                while (reader.NodeType == XmlNodeType.Element)
                {
                    var currentType = ORMTypeInfo.Get(reader.Name);
                    // Applies the same test as TestForValidObjectXML: the element name must
                    // resolve to an ORM type and the attribute must be present. Anything else is
                    // skipped whole, children included.
                    if (currentType == null || reader.GetAttribute(ResourceStrings.GetString(10972)) == null)
                    {
                        reader.Skip();
                        continue;
                    }

                    yield return (DBObject)_serializer.Deserialize(reader);
                }
            }
        }


        /// <summary>
        /// Each Replace runs on the output of the one before it, so a later pair can match text
        /// produced by an earlier one. Reordering the lines can change the result. The handler is
        /// attached only in Initialize.
        /// </summary>
        private void _serializer_PerformStringManipulationOnDeserialization(object sender, DBObjectXMLSerializer.StringManipulationEventArgs e)
        {
            e.Value = e.Value.Replace(ResourceStrings.GetString(11833), ResourceStrings.GetString(11900));
            e.Value = e.Value.Replace(ResourceStrings.GetString(11911), ResourceStrings.GetString(11978));
            e.Value = e.Value.Replace(ResourceStrings.GetString(11991), ResourceStrings.GetString(12058));
            e.Value = e.Value.Replace(ResourceStrings.GetString(12087), ResourceStrings.GetString(12154));
            e.Value = e.Value.Replace(ResourceStrings.GetString(12189), ResourceStrings.GetString(12256));
            e.Value = e.Value.Replace(ResourceStrings.GetString(12285), ResourceStrings.GetString(12352));
            e.Value = e.Value.Replace(ResourceStrings.GetString(12399), ResourceStrings.GetString(12466));
            e.Value = e.Value.Replace(ResourceStrings.GetString(12487), ResourceStrings.GetString(12554));
            e.Value = e.Value.Replace(ResourceStrings.GetString(12575), ResourceStrings.GetString(5917));
            e.Value = e.Value.Replace(ResourceStrings.GetString(12642), ResourceStrings.GetString(12709));
            e.Value = e.Value.Replace(ResourceStrings.GetString(12728), ResourceStrings.GetString(12795));
            e.Value = e.Value.Replace(ResourceStrings.GetString(12808), ResourceStrings.GetString(12885));
            e.Value = e.Value.Replace(ResourceStrings.GetString(12966), ResourceStrings.GetString(13033));
            e.Value = e.Value.Replace(ResourceStrings.GetString(13052), ResourceStrings.GetString(13119));
            e.Value = e.Value.Replace(ResourceStrings.GetString(13134), ResourceStrings.GetString(13201));
            e.Value = e.Value.Replace(ResourceStrings.GetString(13214), ResourceStrings.GetString(13281));
            e.Value = e.Value.Replace(ResourceStrings.GetString(13290), ResourceStrings.GetString(13357));
            e.Value = e.Value.Replace(ResourceStrings.GetString(13402), ResourceStrings.GetString(13469));
            e.Value = e.Value.Replace(ResourceStrings.GetString(13512), ResourceStrings.GetString(13579));
            e.Value = e.Value.Replace(ResourceStrings.GetString(13600), ResourceStrings.GetString(13667));
            e.Value = e.Value.Replace(ResourceStrings.GetString(13702), ResourceStrings.GetString(13769));
            e.Value = e.Value.Replace(ResourceStrings.GetString(13798), ResourceStrings.GetString(13865));
            e.Value = e.Value.Replace(ResourceStrings.GetString(13874), ResourceStrings.GetString(13941));
            e.Value = e.Value.Replace(ResourceStrings.GetString(13954), ResourceStrings.GetString(14021));
            e.Value = e.Value.Replace(ResourceStrings.GetString(14056), ResourceStrings.GetString(14021));
            e.Value = e.Value.Replace(ResourceStrings.GetString(14123), ResourceStrings.GetString(14158));
            e.Value = e.Value.Replace(ResourceStrings.GetString(14199), ResourceStrings.GetString(14266));
            e.Value = e.Value.Replace(ResourceStrings.GetString(14285), ResourceStrings.GetString(14352));
            e.Value = e.Value.Replace(ResourceStrings.GetString(14371), ResourceStrings.GetString(14438));
            e.Value = e.Value.Replace(ResourceStrings.GetString(14477), ResourceStrings.GetString(14544));
            e.Value = e.Value.Replace(ResourceStrings.GetString(14583), ResourceStrings.GetString(14650));
            e.Value = e.Value.Replace(ResourceStrings.GetString(14675), ResourceStrings.GetString(14742));
            e.Value = e.Value.Replace(ResourceStrings.GetString(14783), ResourceStrings.GetString(14850));
            e.Value = e.Value.Replace(ResourceStrings.GetString(14887), ResourceStrings.GetString(14954));
            e.Value = e.Value.Replace(ResourceStrings.GetString(14989), ResourceStrings.GetString(15056));
            e.Value = e.Value.Replace(ResourceStrings.GetString(15115), ResourceStrings.GetString(15182));
            e.Value = e.Value.Replace(ResourceStrings.GetString(15213), ResourceStrings.GetString(15280));
            e.Value = e.Value.Replace(ResourceStrings.GetString(15321), ResourceStrings.GetString(15388));
            e.Value = e.Value.Replace(ResourceStrings.GetString(14989), ResourceStrings.GetString(15439));
            e.Value = e.Value.Replace(ResourceStrings.GetString(15494), ResourceStrings.GetString(15561));
            e.Value = e.Value.Replace(ResourceStrings.GetString(15602), ResourceStrings.GetString(15669));
            e.Value = e.Value.Replace(ResourceStrings.GetString(15718), ResourceStrings.GetString(15785));
            e.Value = e.Value.Replace(ResourceStrings.GetString(15824), ResourceStrings.GetString(15891));
            e.Value = e.Value.Replace(ResourceStrings.GetString(15916), ResourceStrings.GetString(15983));
        }

        /// <summary>
        /// Each Read visits every node, not just start tags. Empty elements are passed over because
        /// they have no children to consume.
        /// </summary>
        public void ImportSettings(Stream s)
        {
            using (var reader = XmlReader.Create(s, _serializer.XmlReaderSettings))
            {
                while (reader.Read())
                {
                    if (reader.IsEmptyElement)
                        continue;

                    var name = reader.Name;
                    if (name == ResourceStrings.GetString(11473))
                    {
                        // Steps from the container's start tag onto its first child. Each valid
                        // child becomes a SiteMapping with a null second argument; invalid ones
                        // are skipped.
                        reader.Read();
                        while (reader.NodeType == XmlNodeType.Element)
                        {
                            if (TestForValidObjectXML(reader))
                                Settings.SiteMapping.Add(new SiteMapping((SiteKeyword)_serializer.Deserialize(reader), null));
                            else 
                                reader.Skip();
                        }                           
                        // After the inner loop the reader rests on a non-element node, usually the
                        // container's end tag. The outer Read then moves past it.
                        continue;
                    }
                    if (name == ResourceStrings.GetString(11484))
                    {
                        reader.Read();
                        while (reader.NodeType == XmlNodeType.Element)
                        {
                            if (TestForValidObjectXML(reader))
                                Settings.ControllerMapping.Add(new ControllerMapping((ControllerBase)_serializer.Deserialize(reader), null));
                            else
                                reader.Skip();
                        }  
                        continue;
                    }
                    if (name == ResourceStrings.GetString(6508))
                    {
                        // ReadConfigXml reads until the reader returns false, so the outer loop
                        // ends here. Sections that follow this element in the document are never
                        // examined.
                        ReadConfigXml(reader);
                    }
                }
            }
        }

        private void ReadConfigXml(XmlReader reader)
        {

            // The loop stops at EOF, so a document without the element at depth 1 adds nothing.
            // ImportSettings only calls this after seeing that name.
            while (!(reader.Depth == 1 && reader.Name == ResourceStrings.GetString(6508)))
            {
                reader.Read();
                if (reader.EOF)
                    return;
            }
            
            // Only direct children of the configuration element count as typed objects. Nested
            // elements with the same attribute are ignored by this branch.
            int elementDepth = reader.Depth + 1;
            var types = new List<TypedIdentifier>();
            var controllerIDs = new List<TypedIdentifier>();
            HashSet<Type> uniqueTypes = new HashSet<Type>();
            while (reader.Read())
            {
                if (reader.Depth == elementDepth && reader.Name != ResourceStrings.GetString(11680)
                    && reader.GetAttribute(ResourceStrings.GetString(10972)) != null)
                {
                    // The type is looked up from the normalized name, while TestForValidObjectXML
                    // checks the raw element name. Both lookups must resolve for the type to be
                    // recorded.
                    var thisType = ORMTypeInfo.Get(EntityXmlSerializer.NormalizeTypeName(reader.Name));

                    if (!TestForValidObjectXML(reader))
                        continue;

                    uniqueTypes.Add(thisType.Type);
                    types.Add(new TypedIdentifier(thisType.Type, EntityXmlSerializer.ReadObjectIdentity(reader, thisType)));
                    continue;
                }

                // Unlike the branch above, this one matches controller elements at any depth below
                // the configuration element.
                if (reader.Name == ResourceStrings.GetString(11680) && reader.GetAttribute(ResourceStrings.GetString(11687)) != null)
                {
                    var thisType = ORMTypeInfo.Get(EntityXmlSerializer.NormalizeTypeName(reader.GetAttribute(ResourceStrings.GetString(11687))));
                    controllerIDs.Add(new TypedIdentifier(thisType.Type, EntityXmlSerializer.ReadObjectIdentity(reader, thisType)));

                    var controllerType = reader.GetAttribute(ResourceStrings.GetString(11507));
                    if (!string.IsNullOrWhiteSpace(controllerType))
                    {
                        // Non-numeric values are ignored. For example, a value of "12" adds a new
                        // controller mapping only when no existing mapping has SourceControllerId
                        // 12. The controller is created as an Integriti controller or as an
                        // unknown third-party controller, depending on
                        // IsControllerIntegritiController(12).
                        if (int.TryParse(controllerType, out int controllerTypeInt))
                        {
                            if (!Settings.ControllerMapping.Any(n => n.SourceControllerId == controllerTypeInt))
                            {
                                ControllerType ct = ControllerBase.IsControllerIntegritiController(controllerTypeInt) ? ControllerType.IntegritiController : ControllerType.UnknownThirdPartyController;
                                Settings.ControllerMapping.Add(new ControllerMapping(ControllerBase.GetNewController(ct, controllerTypeInt), null));
                            }
                        }

                    }
                }
            }

            // Adds one TypeImportSettings per distinct type, in HashSet order, which is not the
            // document order. Calling this again on the same Settings appends further entries.
            Settings.TypeImportSettings.AddRange(uniqueTypes.Select(n => new TypeImportSettings(n)));
        }

        public override void Initialize(IDBObjectGetter getter)
        {
            _serializer = new EntityXmlSerializer(getter);
            // Without this subscription the replacement table above never runs, so Initialize must
            // come before deserializing if values need rewriting.
            _serializer.PerformStringManipulationOnDeserialization += this._serializer_PerformStringManipulationOnDeserialization;
        }

        #endregion

        #region IDBObjectGetter

        object IDBObjectGetter.GetObject(Type type, object id)
        {
            // Re-map site keywords and controller bases with mapped values if there is a mapping to perform. If not
            // then we return null and let import handle it, hopefully by re-mapping values or creating new ones
            if (typeof(SiteKeyword).IsAssignableFrom(type))
            {
                // The cast assumes the id is a boxed int; an id of any other type throws
                // InvalidCastException. The same holds for the controller branch below.
                SiteMapping map = Settings.SiteMapping.FirstOrDefault(n => n.SourceSiteId == (int)id);
                if (map != null)
                    return map.SourceSite;
            }
            else if (typeof(ControllerBase).IsAssignableFrom(type))
            {
                ControllerMapping map = Settings.ControllerMapping.FirstOrDefault(n => n.SourceControllerId == (int)id);
                if (map != null)
                    return map.SourceController;
            }

            // Reached when the type is neither kind, or no mapping matches. The result is a fresh,
            // unsaved instance carrying only the requested identity.
            var dbObject = ORMTypeInfo.Get(type).CreateInstance();
            dbObject.SetIdentity(id);
            return dbObject;
        }

        /// <summary>
        /// Returns the ToString of whatever GetObject returns. An unmapped id therefore yields the
        /// name of a newly created instance rather than a stored one.
        /// </summary>
        public string GetObjectName(Type type, object id)
        {
            // No idea whats involved getting a name to a ID lookup, but getting objects from static data
            // in an import file seems slow for presenting something this cosmetic
            return ((IDBObjectGetter)this).GetObject(type, id).ToString();
        }
        #endregion

        /// <summary>
        /// Reads only the element name and one attribute and never moves the reader. A caller that
        /// gets false must skip the element itself, as both loops in ImportSettings do.
        /// </summary>
        bool TestForValidObjectXML(XmlReader reader)
        {
            //try and find the object type if anything exists on it then continue;
            var currentType = ORMTypeInfo.Get(reader.Name);
            if (currentType == null)
            {
                return false;
            }

            //some xmls do not have the attribute
            if (reader.GetAttribute(ResourceStrings.GetString(10972)) == null)
            {
                return false;
            }

            return true;
        }
    }

}
