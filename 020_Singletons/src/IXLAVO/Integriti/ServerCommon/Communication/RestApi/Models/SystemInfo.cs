using IXLAVO.Integriti.ServerCommon.Communication.RestApi.Controllers;
using Singletons;
using System;

namespace IXLAVO.Integriti.ServerCommon.Communication.RestApi.Models
{
    /// <summary>
    /// Provides information about the REST Api and software version
    /// </summary>
    public class SystemInfo
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SystemInfo"/> class
        /// </summary>
        public SystemInfo()
        {
            // This is the controller's constant, so it always reports the latest protocol the
            // server supports, not the version a client asked for.
            ProtocolVersion = ApiInfoController.API_PROTOCOL_VERSION;
            // This reports the version of the assembly holding this class, which is not
            // necessarily the host executable's version.
            ProductVersion = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString();
            ProductEdition = IXLAVO.Integriti.SharedTypes.DataTypes.System.GetEditionAsString(IRIntegrationCommon.Common.EditionType);
        }

        /// <summary>
        /// The Latest Protocol Version of the REST API
        /// </summary>
        [Util.Translation.IRDescription("The Latest Protocol Version of the REST API")]
        public int ProtocolVersion { get; set; }
        /// <summary>
        /// The Product Edition
        /// </summary>
        [Util.Translation.IRDescription("The Product Edition")]
        public string ProductEdition { get; set; }
        /// <summary>
        /// The Product Version
        /// </summary>
        [Util.Translation.IRDescription("The Product Version")]
        public string ProductVersion { get; set; }
    }


    /// <summary>
    /// The results of a PATCH query to a DBObject single collection.
    /// </summary>
    public abstract class UpdateCollectionResult
    {
        /// <summary>
        /// A description of the collection update process.
        /// </summary>
        [Util.Translation.IRDescription("A description of the collection update process.")]
        public string Message { get; set; }

        /// <summary>
        /// The updated DBObject with the new collection item. Is included only if request for it was made through query params.
        /// </summary>
        [Util.Translation.IRDescription("The updated DBObject with the new collection item. Is included only if request for it was made through query params.")]
        public ORM.DBObject UpdatedDBObject { get; set; }

        /// <summary>
        /// Serializes the DBObject and relevant info.
        /// </summary>
        /// <param name="xmlSerializer">Serializes the DBObject with the changes applied if needed.</param>
        public System.Xml.Linq.XElement XMLSerialize(ORM.XML.DBObjectXMLSerializer xmlSerializer = null)
        {
            // Subclasses choose the root element. Both result types shown here use
            // "UpdateCollectionResult", so clients tell add from remove only by the count element.
            var root = OnCreateRootElement();

            root.Add(new System.Xml.Linq.XElement("Message", Message));

            // Subclass elements go after Message and before UpdatedDBObject, so that element order
            // stays fixed for every result type.
            OnAddAdditionalElements(root);
            // UpdatedDBObject is written only when a serializer is passed and the object is set. A
            // set object is silently left out when no serializer is given.
            if (xmlSerializer != null)
                if (UpdatedDBObject != null)
                    root.Add(new System.Xml.Linq.XElement("UpdatedDBObject", xmlSerializer.Serialize(UpdatedDBObject, false)));

            return root;
        }

        /// <summary>
        /// This runs after Message is added, and adds the subclass's result elements to the root.
        /// </summary>
        protected abstract void OnAddAdditionalElements(System.Xml.Linq.XElement root);
        protected abstract System.Xml.Linq.XElement OnCreateRootElement();
    }

    public class RemoveFromCollectionResult : UpdateCollectionResult, IDocDescriptionProvider
    {
        public RemoveFromCollectionResult() : base() { }
        /// <summary>
        /// The number of items removed.
        /// </summary>
        [Util.Translation.IRDescription("The number of items removed.")]
        public int NumberOfItemsRemoved { get; set; }

        protected override void OnAddAdditionalElements(System.Xml.Linq.XElement root)
        {
            root.Add(new System.Xml.Linq.XElement("NumberOfItemsRemoved", NumberOfItemsRemoved));
        }

        protected override System.Xml.Linq.XElement OnCreateRootElement()
        {
            return new System.Xml.Linq.XElement("UpdateCollectionResult");
        }

        public ContentGenerator.DocContent GenerateDescription(string description, DocController docController, ApiCategories.ApiCategory apiCatagory, DbObjectXmlReader serializer)
        {
            // These sample values feed the generated documentation. They are assigned to this
            // instance, so anything using it afterwards sees them.
            Message = "Sample message.";
            NumberOfItemsRemoved = 1;
            // No sample query parameters are supplied, so null is passed for them.
            return DocBuilder.CreateObjectDocRaw(this, description, null, docController, serializer);
        }

        public System.Xml.Linq.XElement GetSampleXmlDoc(DbObjectXmlReader serializer)
        {
            // Documentation for this type is built through GenerateDescription. Callers that ask
            // for a sample XML document get NotSupportedException.
            throw new NotSupportedException();
        }
    }
    public class AddToCollectionResult : UpdateCollectionResult, IDocDescriptionProvider
    {
        public AddToCollectionResult() : base() { }
        /// <summary>
        /// The number of items added.
        /// </summary>
        [Util.Translation.IRDescription("The number of items added.")]
        public int NumberOfItemsAdded { get; set; }

        protected override void OnAddAdditionalElements(System.Xml.Linq.XElement root)
        {
            root.Add(new System.Xml.Linq.XElement("NumberOfItemsAdded", NumberOfItemsAdded));
        }

        protected override System.Xml.Linq.XElement OnCreateRootElement()
        {
            return new System.Xml.Linq.XElement("UpdateCollectionResult");
        }

        public ContentGenerator.DocContent GenerateDescription(string description, DocController docController, ApiCategories.ApiCategory apiCatagory, DbObjectXmlReader serializer)
        {
            // These sample values feed the generated documentation. They are assigned to this
            // instance, so anything using it afterwards sees them.
            Message = "Sample message.";
            NumberOfItemsAdded = 1;
            return DocBuilder.CreateObjectDocRaw(this, description, null, docController, serializer);
        }

        public System.Xml.Linq.XElement GetSampleXmlDoc(DbObjectXmlReader serializer)
        {
            // Documentation for this type is built through GenerateDescription. Callers that ask
            // for a sample XML document get NotSupportedException.
            throw new NotSupportedException();
        }
    }

    /// <summary>
    /// The query parameters of a collection PATCH. When IncludeObjectInResult is false,
    /// UpdatedDBObject is expected to stay null in the result.
    /// </summary>
    public class UpdateCollectionQueryParams
    {
        // Comma-separated names of the properties that identify a matching item (EntityController.UpdateCollectionAsync).
        public string PropertyList { get; set; }
        [Util.Translation.IRDescription("Includes the updated object in the result if true.")]
        public bool IncludeObjectInResult { get; set; }
    }
    public class BadgeCardResult
    {
        public ControllerCommand ControllerCommand { get; set; }
        public AccessReview AccessReview { get; set; }
    }
    public class AccessReview
    {
        public string ID { get; set; }
        public string Text { get; set; }
    }
}
