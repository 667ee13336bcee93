/*
 * Walks the object graph below one starting DBObject and returns the cross-references found in it
 * as a list of XRef records. Collect starts RecursiveDependencyMethod with an empty path. That
 * method reads the ORM property metadata of each object and descends into composition properties,
 * building a dotted property path as it goes. For every other property it hands each referenced
 * object to CheckAddXRef, which keeps only links whose two ends pass IsReferenceType. Macros and
 * schematic maps also have their expression text or map XML parsed for further references.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.ORM;
using IXLAVO.ORM.Engine;
using IXLAVO.ORM.Mapping;
using IXLAVO.ORM.Entity.Changes;
using System.Xml.Linq;
using IXLAVO.Logging;

namespace Singletons
{
    class ReferenceCollector
    {
        private ISession session;
        /// <summary>
        /// The starting object serves two roles: every reference found through a property is
        /// recorded from it, and CheckAddXRef drops any reference that points back to it.
        /// </summary>
        private DBObject initialObject;

        public ReferenceCollector(ISession session, DBObject initialObject)
        {
            this.session = session;
            this.initialObject = initialObject;
        }

        /// <summary>
        /// Gather XREFs for an initial object.
        /// </summary>
        public List<XRef> Collect()
        {
            List<XRef> xRefs = new List<XRef>();

            // An empty path lets GetFullPath return top-level property names with no leading dot.
            RecursiveDependencyMethod(xRefs, initialObject, string.Empty);

            return xRefs;
        }

        /// <summary>
        /// Recursive function to get dependencies of an object.
        /// </summary>
        private void RecursiveDependencyMethod(List<XRef> xRefs, DBObject dbObject, string currentProperty)
        {
            // A null composition value or a null list entry ends that branch without adding
            // anything.
            if (dbObject == null)
                return;

            ORMTypeInfo ormType = ORMTypeInfo.Get(dbObject.GetType());

            // References found by parsing are added before this object's property references,
            // under the object's own path rather than an extended one.
            AddGeneratorSpecificProperties(xRefs, dbObject, currentProperty);

            foreach(var property in ormType.Properties)
            {
                string fullPath = GetFullPath(currentProperty, property.PropertyName);

                // Composition children are owned parts, so they are walked into rather than
                // recorded. Their property paths get this property's path as a prefix. No visited
                // set is kept.
                if(property.IsComposition)
                {
                    RecurseIntoProperty(xRefs, dbObject, fullPath, property);
                    continue;
                }

                // The parent is the root rather than dbObject, so a reference found deep inside
                // owned parts is attributed to the initial object, and fullPath records where it
                // was found.
                DBObject parent = initialObject;

                // Collection types other than None and List are ignored.
                switch(property.CollectionType)
                {
                    case CollectionType.None:
                        var referencedObject = property.GetValue(dbObject) as DBObject;
                        if (referencedObject != null)
                            CheckAddXRef(xRefs, parent, referencedObject, fullPath);
                        break;

                    case CollectionType.List:
                        var collectionobjects = property.GetValue(dbObject) as System.Collections.IList;
                        if (collectionobjects == null) continue;
                        // The foreach casts each element to DBObject, so an element of another
                        // type throws InvalidCastException. Null entries are dropped later by
                        // CheckAddXRef.
                        foreach (DBObject o in collectionobjects)
                        {
                            CheckAddXRef(xRefs, parent, o, fullPath);
                        }
                        break;

                }
            }
        }

        private void RecurseIntoProperty(List<XRef> xRefs, DBObject dbObject, string currentProperty, ORMPropertyInfo property)
        {
            switch(property.CollectionType)
            {
                case CollectionType.None:
                    RecursiveDependencyMethod(xRefs, property.GetValue(dbObject) as DBObject, currentProperty);
                    break;

                case CollectionType.List:
                    var collectionobjects = property.GetValue(dbObject) as System.Collections.IList;
                    if (collectionobjects == null) return;
                    foreach (DBObject o in collectionobjects)
                    {
                        RecursiveDependencyMethod(xRefs, o, currentProperty);
                    }
                    break;
            }
        }

        /// <summary>
        /// Matches subclasses of BaseLuaGeneratorCollectedDbObjectCollection, types assignable to
        /// IntegratedDevice, and SchematicMap exactly, not its subclasses. A null type, such as an
        /// unresolved Type.GetType result, gives false.
        /// </summary>
        public static bool IsReferenceType(Type type)
        {
            if (type == null) 
                return false;

            if (typeof(BaseLuaGeneratorCollectedDbObjectCollection).IsAssignableFrom(type))
                return true;

            if (type == typeof(SchematicMap))
                return true;

            if (typeof(IntegratedDevice).IsAssignableFrom(type))
                return true;

            return false;
        }

        private void CheckAddXRef(List<XRef> xRefs, DBObject parent, DBObject fromPath, string fullPath)
        {
            if (fromPath == null || (fromPath == initialObject))
            {
                return;

            }

            // Both ends of the link must be reference types, or no XRef is made.
            if (!IsReferenceType(fromPath.GetType()) || !IsReferenceType(parent.GetType()))
                return;

            XRef xRef = new XRef(parent, fromPath, fullPath);

            // Surrogate identities are unwrapped so IdFrom and IdTo hold the inner ID.
            if (xRef.IdFrom is SurrogateIdentity)
                xRef.IdFrom = ((SurrogateIdentity)xRef.IdFrom).ID;

            if (xRef.IdTo is SurrogateIdentity)
                xRef.IdTo = ((SurrogateIdentity)xRef.IdTo).ID;

            xRefs.Add(xRef);
        }

        /// <summary>
        /// For example, "" and "Target" give "Target", while "Settings" and "Target" give
        /// "Settings.Target".
        /// </summary>
        private string GetFullPath(string currentProperty, string additionalPath)
        {
            if (string.IsNullOrEmpty(currentProperty))
                return additionalPath;

            return $"{currentProperty}.{additionalPath}";
        }


        /*
            Special parsing of things like the luaText
         *
         */
        private void AddGeneratorSpecificProperties(List<XRef> xRefs, DBObject singleObject, string currentProperty)
        {
            // The two checks are independent, so an object matching both would get both parsers.
            if (singleObject is Macro)
            {
                ParseMacroText(xRefs, (Macro)singleObject, currentProperty);
            }

            if (singleObject is SchematicMap)
            {
                ParseSchematicMap(xRefs, (SchematicMap)singleObject, currentProperty);
            }
        }

        private void ParseSchematicMap(List<XRef> xRefs, SchematicMap singleObject, string currentProperty)
        {
            try
            {
                // The XML is expected to contain SchematicMapData elements, each with
                // TemplateAssemblyQualifiedName and ObjectId children. If a child is missing,
                // .Value throws, and the catch below logs it and abandons the rest of the map.
                string validLinksAndMiniContacts = (singleObject?.MapData?.MapDataXML);
                if (string.IsNullOrWhiteSpace(validLinksAndMiniContacts))
                    return;


                // Parse XML...
                XDocument xDocument = XDocument.Parse(validLinksAndMiniContacts);

                var matchingElements = from x in xDocument.Descendants("SchematicMapData")
                                       select new
                                       {
                                           Element = x,
                                           Type = x.Element("TemplateAssemblyQualifiedName").Value,
                                           ID = x.Element("ObjectId").Value
                                       };

                foreach (var obj in matchingElements)
                {
                    // Passing false makes an unresolvable name return null instead of throwing,
                    // and IsReferenceType then rejects it.
                    Type type = Type.GetType(obj.Type, false);

                    // SchematicMap entries are skipped here because the second pass handles them
                    // with Guid identities.
                    if (!IsReferenceType(type) || obj.Type == typeof(SchematicMap).AssemblyQualifiedName)
                    {
                        continue;
                    }

                    // Builds a placeholder object that carries only its identity. The ObjectId
                    // string is converted with the TypeDescriptor converter for the type of the
                    // placeholder's default identity.
                    DBObject dbObject = Activator.CreateInstance(type) as DBObject;

                    if (dbObject == null)
                    {
                        continue;
                    }

                    dbObject.SetIdentity(TypeDescriptor.GetConverter(dbObject.GetIdentity().GetType()).ConvertFromString(obj.ID));
                    CheckAddXRef(xRefs, singleObject, dbObject, currentProperty);

                }


                // This second pass selects only entries whose template type is SchematicMap.
                var notMatchingElements = from x in xDocument.Descendants("SchematicMapData")
                                          where x.Element("TemplateAssemblyQualifiedName").Value == typeof(SchematicMap).AssemblyQualifiedName
                                          select x;

                foreach (var element in notMatchingElements)
                {
                    Guid guidReference;

                    // An ObjectId that is not a valid Guid is skipped silently.
                    if (Guid.TryParse(element.Element("ObjectId").Value, out guidReference))
                    {
                        SchematicMap map = new SchematicMap();
                        map.ID = guidReference;
                        CheckAddXRef(xRefs, singleObject, map, currentProperty);
                    }
                }
            }
            catch (Exception e)
            {
                // XRefs already added before the failure remain in the list.
                Log.WriteException(LogLevel.Error, e, $"ServerLogic.PushPersistedFieldsScript exception parsing schematic map");
            }
        }

        private void ParseMacroText(List<XRef> xRefs, Macro singleObject, string currentProperty)
        {
            var statements = singleObject.Statements;
            // Statements with a null or empty expression are skipped.
            foreach (MacroStatement statement in statements.Where(x => !string.IsNullOrEmpty(x.Expression)))
            {
                try
                {
                    // A new parser and walker are created per statement, and the cast of
                    // Controller throws if it is not a Controller. Any such exception is caught
                    // for that statement only.
                    MacroExpressionParser expressionParser = new MacroExpressionParser((Controller)singleObject.Controller);
                    MacroRefFinder customWalker = new MacroRefFinder();
                    object lastResult = expressionParser.Parse(statement.Expression).Accept(customWalker);

                    // The walker gathers the DBObjects met while visiting the parsed expression
                    // into m_items.
                    foreach (DBObject obj in customWalker.m_items)
                    {
                        CheckAddXRef(xRefs, singleObject, obj, currentProperty);
                    }
                }
                catch (Exception) { }
            }
        }
    }
}
