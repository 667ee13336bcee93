/*
 * Holds the outcome of an add-or-update request and turns it into a "Result" XML element. The
 * caller fills Message, Address, ID and optionally NewOrUpdatedObject, then calls XMLSerialize.
 * The object is embedded only when both a serializer is passed and the object is set.
 * AddOrUpdateQueryParams carries the single boolean query flag that asks for the object.
 */
namespace IXLAVO.Integriti.ServerCommon.Communication.RestApi.Models
{
    using IXLAVO.ORM;
    using IXLAVO.ORM.XML;
    using System.Xml.Linq;
    using Util.Translation;

    public class AddOrUpdateResult
    {
        public AddOrUpdateResult()
        {
        }

        [IRDescription("A description of the add or update process.")]
        public string Message { get; set; }

        [IRDescription("The Address of the Entity that was added or updated")]
        public string Address { get; set; }

        [IRDescription("The ID of the DBObject that was added or updated")]
        public string ID { get; set; }

        [IRDescription("The newly added or updated DBObject. Is included only if request for it was made through query params.")]
        public DBObject NewOrUpdatedObject { get; set; }

        public XElement XMLSerialize(DBObjectXMLSerializer xmlSerializer = null)
        {
            var resultElem = new XElement("Result".DoNotTranslate());
            // The Message property is written under a "Status" element, not a "Message" element,
            // so XML readers must look for "Status".
            resultElem.Add(new XElement("Status".DoNotTranslate(), Message));
            resultElem.Add(new XElement("Address".DoNotTranslate(), Address));
            resultElem.Add(new XElement("ID".DoNotTranslate(), ID));

            // With no serializer, or with a null object, the result has just three children:
            // Status, Address and ID.
            if (xmlSerializer != null)
            {
                if (this.NewOrUpdatedObject != null)
                {
                    resultElem.Add(new XElement("NewOrUpdatedObject".DoNotTranslate(), xmlSerializer.Serialize(this.NewOrUpdatedObject, false)));
                }
            }
            return resultElem;
        }
    }

    public class AddOrUpdateQueryParams
    {
        [IRDescription("Includes the newly added or updated object in the result if true.")]
        public bool IncludeObjectInResult { get; set; }
    }
}
