/*
 * Turns an object-reference XML element into a new DBObject that holds only the identity parsed
 * from its ID attribute. The Type attribute picks the class, and the full object is never loaded.
 */
using IXLAVO.ORM;
using IXLAVO.ORM.Engine;
using IXLAVO.ORM.XML;
using System;
using System.Xml;

namespace App.Schematics
{
    public class ObjectReferenceXmlSerializer : DBObjectXMLSerializer
    {
        public ObjectReferenceXmlSerializer(IDBObjectGetter dbObjectGetter) : base(dbObjectGetter)
        {
        }

        protected override DBObject DeserializeObjectReference(XmlReader xmlReader)
        {
            string id = xmlReader.GetAttribute("ID");
            string type = xmlReader.GetAttribute("Type");
            // Captured before Read moves off the start tag; an empty element such as <Ref/> has no
            // end tag to consume.
            bool isEmptyElement = xmlReader.IsEmptyElement;
            xmlReader.Read();
            if (!isEmptyElement)
            {
                xmlReader.ReadEndElement();
            }
            ORMTypeInfo mTypeInfo = ORMTypeInfo.Get(type);
            if (mTypeInfo == null)
            {
                // An unrecognised Type yields null instead of an exception, after the element has
                // already been consumed.
                return null;
            }
            object identity = DBObjectXMLSerializer.ReadIdentity(id, mTypeInfo);
            DBObject dBObject = (DBObject)mTypeInfo.CreateInstance();
            dBObject.SetIdentity(identity);
            return dBObject;
        }
    }
}
