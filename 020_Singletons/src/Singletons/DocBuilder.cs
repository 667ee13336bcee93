/*
 * Builds documentation content for REST types and objects. CreateDoc puts a header, an optional
 * type-derived line and an optional description into one text for a DocContent. The object
 * variants then pass a resource-string piece and the XML of the object's properties to that same
 * doc. BuildPropertiesXml walks every property of the object's type or only the named ones, and
 * WritePropertyXml writes each property's description node before its value element, in provider,
 * DBObject or plain form.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Xml.Linq;
using IXLAVO.ORM;
using IXLAVO.Util;

namespace Singletons
{
    public static class DocBuilder
    {
        /// <summary>
        /// Differs from CreateTypeDocRaw only in the resource string passed as the header, since
        /// both share CreateDoc.
        /// </summary>
        internal static IXLAVO.Integriti.ServerCommon.Communication.RestApi.ContentGenerator.DocContent CreateTypeDoc(System.Type type, IXLAVO.Integriti.ServerCommon.Communication.RestApi.Controllers.DocController controller, string description)
        {
            
            return CreateDoc(type, controller, ResourceStrings.FromMilliseconds(221227), description);
            
        }
        
        internal static IXLAVO.Integriti.ServerCommon.Communication.RestApi.ContentGenerator.DocContent CreateTypeDocRaw(System.Type type, IXLAVO.Integriti.ServerCommon.Communication.RestApi.Controllers.DocController controller, string description)
        {
            
            return CreateDoc(type, controller, ResourceStrings.FromMilliseconds(221294), description);
            
        }
        
        /// <summary>
        /// Fills one builder, starting with the header, and hands its text to a fresh DocContent;
        /// both optional lines are formed by SingletonHolder24 with the same resource string, so
        /// they share a format.
        /// </summary>
        private static IXLAVO.Integriti.ServerCommon.Communication.RestApi.ContentGenerator.DocContent CreateDoc(System.Type type, IXLAVO.Integriti.ServerCommon.Communication.RestApi.Controllers.DocController controller, string header, string description)
        {
            
            IXLAVO.Integriti.ServerCommon.Communication.RestApi.ContentGenerator.DocContent content = Sentinel80.c6d42727a81d8ac7743b18d76d716f596();
            System.Text.StringBuilder builder = SingletonHolder10510.c6d42727a81d8ac7743b18d76d716f596(header);
            
            // The type-derived line is added before the description, so this order sets the order
            // in the output.
            if (InstanceHolder11110.c6d42727a81d8ac7743b18d76d716f596(type, null))
            {
                TokenHolder078.cb0e0a2ef5edde80d05008e5d2bce0aad(builder, SingletonHolder24.c6d42727a81d8ac7743b18d76d716f596(ResourceStrings.FromMilliseconds(221345), RenderTarget.cb0e0a2ef5edde80d05008e5d2bce0aad(controller, type, null, true)));
            }
            
            // When SingletonHolder11911 holds for the description, nothing is added and the header
            // and type line stand alone.
            if (!SingletonHolder11911.c6d42727a81d8ac7743b18d76d716f596(description))
            {
                TokenHolder078.cb0e0a2ef5edde80d05008e5d2bce0aad(builder, SingletonHolder24.c6d42727a81d8ac7743b18d76d716f596(ResourceStrings.FromMilliseconds(221345), description));
            }
            
            // The builder's text is read only after both optional lines, so anything appended
            // after this point would not reach the content.
            SingletonHolder13817.cb0e0a2ef5edde80d05008e5d2bce0aad(content, SingletonHolder0689.c6d42727a81d8ac7743b18d76d716f596(StringBuilderText.cb0e0a2ef5edde80d05008e5d2bce0aad(builder)));
            return content;
            
        }
        
        /// <summary>
        /// Starts from the type documentation of obj's type, then passes two pieces to the same doc
        /// through SingletonHolder13817: a fixed resource string, then the text of the properties
        /// XML.
        /// </summary>
        internal static IXLAVO.Integriti.ServerCommon.Communication.RestApi.ContentGenerator.DocContent CreateObjectDoc(object obj, string description, System.Collections.Generic.List<string> propertyNames, IXLAVO.Integriti.ServerCommon.Communication.RestApi.Controllers.DocController controller, DbObjectXmlReader reader)
        {
            
            IXLAVO.Integriti.ServerCommon.Communication.RestApi.ContentGenerator.DocContent doc = CreateTypeDoc(SingletonHolder733.cb0e0a2ef5edde80d05008e5d2bce0aad(obj), controller, description);
            SingletonHolder13817.cb0e0a2ef5edde80d05008e5d2bce0aad(doc, SingletonHolder0689.c6d42727a81d8ac7743b18d76d716f596(ResourceStrings.FromMilliseconds(221354)));
            
            System.Xml.Linq.XElement properties = BuildPropertiesXml(obj, propertyNames, reader);
            SingletonHolder13817.cb0e0a2ef5edde80d05008e5d2bce0aad(doc, DefaultInstanceHolderV.c6d42727a81d8ac7743b18d76d716f596(StringBuilderText.cb0e0a2ef5edde80d05008e5d2bce0aad(properties)));
            
            return doc;
            
        }
        
        /// <summary>
        /// Follows the same sequence as CreateObjectDoc, but with the Raw header and a different
        /// resource string before the properties.
        /// </summary>
        internal static IXLAVO.Integriti.ServerCommon.Communication.RestApi.ContentGenerator.DocContent CreateObjectDocRaw(object obj, string description, System.Collections.Generic.List<string> propertyNames, IXLAVO.Integriti.ServerCommon.Communication.RestApi.Controllers.DocController controller, DbObjectXmlReader reader)
        {
            
            IXLAVO.Integriti.ServerCommon.Communication.RestApi.ContentGenerator.DocContent doc = CreateTypeDocRaw(SingletonHolder733.cb0e0a2ef5edde80d05008e5d2bce0aad(obj), controller, description);
            SingletonHolder13817.cb0e0a2ef5edde80d05008e5d2bce0aad(doc, SingletonHolder0689.c6d42727a81d8ac7743b18d76d716f596(ResourceStrings.FromMilliseconds(221409)));
            
            System.Xml.Linq.XElement properties = BuildPropertiesXml(obj, propertyNames, reader);
            SingletonHolder13817.cb0e0a2ef5edde80d05008e5d2bce0aad(doc, DefaultInstanceHolderV.c6d42727a81d8ac7743b18d76d716f596(StringBuilderText.cb0e0a2ef5edde80d05008e5d2bce0aad(properties)));
            
            return doc;
            
        }
        
        /// <summary>
        /// Builds a root element from the type obtained from obj. With null propertyNames, every
        /// property from NetworkProbe is written. With a list, only the listed names are looked up,
        /// in list order, so an empty list yields a root with no children.
        /// </summary>
        internal static System.Xml.Linq.XElement BuildPropertiesXml(object obj, System.Collections.Generic.List<string> propertyNames, DbObjectXmlReader reader)
        {
            
            System.Type type = SingletonHolder733.cb0e0a2ef5edde80d05008e5d2bce0aad(obj);
            System.Xml.Linq.XElement root = TokenHolder008.c6d42727a81d8ac7743b18d76d716f596(SingletonHolder04111.c6d42727a81d8ac7743b18d76d716f596(DefaultHolder065.cb0e0a2ef5edde80d05008e5d2bce0aad(type)));
            System.Collections.Generic.List<System.Reflection.PropertyInfo>.Enumerator propertyEnumerator;
            System.Reflection.PropertyInfo property;
            if ((propertyNames == null))
            {
                propertyEnumerator = InstanceHolder1275.cb0e0a2ef5edde80d05008e5d2bce0aad(System.Linq.Enumerable.ToList<System.Reflection.PropertyInfo>(NetworkProbe.cb0e0a2ef5edde80d05008e5d2bce0aad(type)));
                // The try/finally disposes the enumerator as a foreach would, even when
                // WritePropertyXml throws.
                try
                {
                    while (UrlBuilder.c6d42727a81d8ac7743b18d76d716f596(ref propertyEnumerator))
                    {
                        property = MarkerCh.c6d42727a81d8ac7743b18d76d716f596(ref propertyEnumerator);
                        
                        WritePropertyXml(root, property, obj, reader);
                    }
                }
                finally
                {
                    propertyEnumerator.Dispose();
                }
                
                // Returning here means the named-property loop below runs only when a list was
                // given.
                return root;
                
            }
            
            // Each name is resolved separately, so a duplicate name in the list reaches
            // WritePropertyXml twice.
            System.Collections.Generic.List<string>.Enumerator nameEnumerator = Holder0473.cb0e0a2ef5edde80d05008e5d2bce0aad(propertyNames);
            try
            {
                while (InstanceHolder1239.c6d42727a81d8ac7743b18d76d716f596(ref nameEnumerator))
                {
                    string propertyName = SingletonHolder03911.c6d42727a81d8ac7743b18d76d716f596(ref nameEnumerator);
                    WritePropertyXml(root, InstanceHolder050.cb0e0a2ef5edde80d05008e5d2bce0aad(type, propertyName), obj, reader);
                }
            }
            finally
            {
                nameEnumerator.Dispose();
            }
            
            return root;
            
        }
        
        /// <summary>
        /// Adds nothing to parent when the Sentinel045 check on property and null holds, when the
        /// property has no IRDescription or its text is null, or when its value on obj is null;
        /// otherwise it adds a description node followed by a value element.
        /// </summary>
        internal static void WritePropertyXml(System.Xml.Linq.XElement parent, System.Reflection.PropertyInfo property, object obj, DbObjectXmlReader reader)
        {
            
            if (Sentinel045.c6d42727a81d8ac7743b18d76d716f596(property, null))
            {
                return;
            }
            
            IXLAVO.Util.Translation.IRDescriptionAttribute descriptionAttribute = property.GetCustomAttribute<IXLAVO.Util.Translation.IRDescriptionAttribute>();
            string descriptionText;
            if ((descriptionAttribute == null))
            {
                descriptionText = null;
            }
            else
            {
                descriptionText = SingletonHolder1032.cb0e0a2ef5edde80d05008e5d2bce0aad(descriptionAttribute);
            }
            
            string description = descriptionText;
            if (description == null)
            {
                return;
            }
            
            // The value is read here for the type checks; the plain branch at the end reads it
            // again through the same call.
            object value = DefaultHolder004.cb0e0a2ef5edde80d05008e5d2bce0aad(property, obj);
            if ((value == null))
            {
                return;
            }
            
            // Providers are tested first, so a value that is both a provider and a DBObject takes
            // this branch, and reader is passed on even when null.
            IDocDescriptionProvider provider = (value as IDocDescriptionProvider);
            if ((provider != null))
            {
                System.Xml.Linq.XElement providerElement = SingletonHolder0485.cb0e0a2ef5edde80d05008e5d2bce0aad(provider, reader);
                
                Holder1273.cb0e0a2ef5edde80d05008e5d2bce0aad(parent, InstanceHolder0454.c6d42727a81d8ac7743b18d76d716f596(description));
                // The provider's element gets a name derived from the property and is added after
                // the description node.
                Sentinel111.cb0e0a2ef5edde80d05008e5d2bce0aad(providerElement, SingletonHolder04111.c6d42727a81d8ac7743b18d76d716f596(DefaultHolder065.cb0e0a2ef5edde80d05008e5d2bce0aad(property)));
                Holder1273.cb0e0a2ef5edde80d05008e5d2bce0aad(parent, providerElement);
                return;
                
            }
            
            // A DBObject is rendered through reader only when reader is non-null; with a null
            // reader it falls through to the plain branch.
            IXLAVO.ORM.DBObject dbObject = (value as IXLAVO.ORM.DBObject);
            
            if ((dbObject != null) 
                        && (reader != null))
            {
                System.Xml.Linq.XElement objectElement = SingletonHolder0948.cb0e0a2ef5edde80d05008e5d2bce0aad(reader, dbObject, false);
                Holder1273.cb0e0a2ef5edde80d05008e5d2bce0aad(parent, InstanceHolder0454.c6d42727a81d8ac7743b18d76d716f596(description));
                // The reader's element is nested inside a new element named from the property,
                // rather than renamed like the provider element.
                Holder1273.cb0e0a2ef5edde80d05008e5d2bce0aad(parent, SingletonHolder12210.c6d42727a81d8ac7743b18d76d716f596(SingletonHolder04111.c6d42727a81d8ac7743b18d76d716f596(DefaultHolder065.cb0e0a2ef5edde80d05008e5d2bce0aad(property)), objectElement));
                return;
                
            }
            
            // In every branch the description node is added first, so each value element written
            // here directly follows its description.
            Holder1273.cb0e0a2ef5edde80d05008e5d2bce0aad(parent, InstanceHolder0454.c6d42727a81d8ac7743b18d76d716f596(description));
            Holder1273.cb0e0a2ef5edde80d05008e5d2bce0aad(parent, SingletonHolder12210.c6d42727a81d8ac7743b18d76d716f596(SingletonHolder04111.c6d42727a81d8ac7743b18d76d716f596(DefaultHolder065.cb0e0a2ef5edde80d05008e5d2bce0aad(property)), DefaultHolder004.cb0e0a2ef5edde80d05008e5d2bce0aad(property, obj)));
        }
    }
}
