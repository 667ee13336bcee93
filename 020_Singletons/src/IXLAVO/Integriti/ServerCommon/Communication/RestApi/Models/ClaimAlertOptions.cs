/*
 * Defines the request bodies for alert actions (claim, unclaim, mute, unmute, finalize, and
 * claim-and-finalize) and the AlertResult reply. Each type implements IDocDescriptionProvider.
 * GenerateDescription writes sample values into the instance's own properties before handing it to
 * DocBuilder, so the generated documentation shows those samples and the object is changed as a
 * side effect. Only the claim, finalize and claim-and-finalize options build sample XML from their
 * properties; the other types throw NotSupportedException when sample XML is requested.
 */
namespace IXLAVO.Integriti.ServerCommon.Communication.RestApi.Models
{
    using IXLAVO.Integriti.ServerCommon.Communication.RestApi.ContentGenerator;
    using IXLAVO.Integriti.ServerCommon.Communication.RestApi.Controllers;
    using IXLAVO.Util.Translation;
    using Singletons;
    using System;
    using System.ComponentModel.DataAnnotations;
    using System.Xml.Linq;

    public class ClaimAlertOptions : IDocDescriptionProvider
    {
        public ClaimAlertOptions()
        {
        }

        [IRDescription("Message to include")]
        public string Message { get; set; }

        public DocContent GenerateDescription(string description, DocController docController,
            ApiCategories.ApiCategory apiCatagory, DbObjectXmlReader serializer)
        {
            // This overwrites any existing Message, so the method should be called only on an
            // instance created for documentation, not on a live request.
            Message = "Sample claim message";
            return DocBuilder.CreateObjectDoc(this, description, null, docController, serializer);
        }

        /// <summary>
        /// This is virtual, unlike the other GetSampleXmlDoc methods here, so a subclass can
        /// replace the sample XML. The XML reflects whatever values the properties hold at call
        /// time, for example the sample message if GenerateDescription ran first.
        /// </summary>
        public virtual XElement GetSampleXmlDoc(DbObjectXmlReader serializer)
        {
            return DocBuilder.BuildPropertiesXml(this, null, serializer);
        }
    }

    public class UnClaimAlertOptions : IDocDescriptionProvider
    {
        public UnClaimAlertOptions()
        {
        }

        [IRDescription("Message to include")]
        public string Message { get; set; }

        public DocContent GenerateDescription(string description, DocController docController,
            ApiCategories.ApiCategory apiCatagory, DbObjectXmlReader serializer)
        {
            Message = "Sample unclaim message";
            return DocBuilder.CreateObjectDoc(this, description, null, docController, serializer);
        }

        public XElement GetSampleXmlDoc(DbObjectXmlReader serializer)
        {
            throw new NotSupportedException();
        }
    }

    public class MuteAlertOptions : IDocDescriptionProvider
    {
        public MuteAlertOptions()
        {
        }

        [IRDescription("Message to include")]
        public string Message { get; set; }

        /// <summary>
        /// When a request leaves this out, it stays at DateTimeOffset's default value, the minimum
        /// date.
        /// </summary>
        [IRDescription("Mute the Alert until the specified date")]
        public DateTimeOffset MutedUntil { get; set; }

        public DocContent GenerateDescription(string description, DocController docController,
            ApiCategories.ApiCategory apiCatagory, DbObjectXmlReader serializer)
        {
            Message = "Sample mute message";
            // DateTime.Now is converted implicitly to a DateTimeOffset with the local offset, so
            // the sample is four days after the moment the documentation was generated and differs
            // on each run.
            MutedUntil = DateTime.Now.AddDays(4);
            return DocBuilder.CreateObjectDoc(this, description, null, docController, serializer);
        }

        public XElement GetSampleXmlDoc(DbObjectXmlReader serializer)
        {
            throw new NotSupportedException();
        }
    }

    public class UnMuteAlertOptions : IDocDescriptionProvider
    {
        public UnMuteAlertOptions()
        {
        }

        [IRDescription("Message to include")]
        public string Message { get; set; }

        public DocContent GenerateDescription(string description, DocController docController,
            ApiCategories.ApiCategory apiCatagory, DbObjectXmlReader serializer)
        {
            Message = "Sample unmute message";
            return DocBuilder.CreateObjectDoc(this, description, null, docController, serializer);
        }

        public XElement GetSampleXmlDoc(DbObjectXmlReader serializer)
        {
            throw new NotSupportedException();
        }
    }

    public class FinalizeAlertOptions : IDocDescriptionProvider
    {
        public FinalizeAlertOptions()
        {
        }

        [IRDescription("Message to include")]
        public string Message { get; set; }

        /// <summary>
        /// This defaults to false when it is left out, which asks for a normal finalize.
        /// </summary>
        [IRDescription("Set True to Force Finalize the Alert")]
        public bool ForceFinalize { get; set; }

        public DocContent GenerateDescription(string description, DocController docController,
            ApiCategories.ApiCategory apiCatagory, DbObjectXmlReader serializer)
        {
            Message = "Sample finalize message";
            return DocBuilder.CreateObjectDoc(this, description, null, docController, serializer);
        }

        public XElement GetSampleXmlDoc(DbObjectXmlReader serializer)
        {
            return DocBuilder.BuildPropertiesXml(this, null, serializer);
        }
    }

    public class ClaimAndFinalizeAlertOptions : IDocDescriptionProvider
    {
        public ClaimAndFinalizeAlertOptions()
        {
        }

        [IRDescription("Claim Alert Message")]
        public string ClaimAlertMessage { get; set; }

        [IRDescription("Finalize Alert Message")]
        public string FinalizeAlertMessage { get; set; }

        [IRDescription("Set True to Force Finalize the Alert")]
        public bool ForceFinalize { get; set; }

        public DocContent GenerateDescription(string description, DocController docController,
            ApiCategories.ApiCategory apiCatagory, DbObjectXmlReader serializer)
        {
            // Both messages get sample values; ForceFinalize stays at its current value, false on
            // a new instance.
            ClaimAlertMessage = "Sample claim message";
            FinalizeAlertMessage = "Sample finalize message";
            return DocBuilder.CreateObjectDoc(this, description, null, docController, serializer);
        }

        public XElement GetSampleXmlDoc(DbObjectXmlReader serializer)
        {
            return DocBuilder.BuildPropertiesXml(this, null, serializer);
        }
    }

    public class AlertResult : IDocDescriptionProvider
    {
        /// <summary>
        /// Fail is first and so has the value 0, which makes Fail the default Status of a new
        /// AlertResult until Success is set.
        /// </summary>
        public enum StatusTypes
        {
            Fail,
            Success
        }

        /// <summary>
        /// None is 0, so a new result reports no failure reason. A failed result should therefore
        /// have FailReason set explicitly.
        /// </summary>
        public enum FailReasons
        {
            None,
            Unknown,
            AlertNotFound,
            AlertAlreadyFinalized,
            InsufficientPermissionToForceFinalize
        }

        public AlertResult()
        {
        }

        [IRDescription("The Status of the Action Alert")]
        public StatusTypes Status { get; set; }

        [IRDescription("The reason for Action Alert Failure")]
        public FailReasons FailReason { get; set; }

        [IRDescription("Message associated with Actioning the Alert")]
        public string Message { get; set; }

        public DocContent GenerateDescription(string description, DocController docController,
            ApiCategories.ApiCategory apiCatagory, DbObjectXmlReader serializer)
        {
            // Setting Success here ensures the sample does not show the default Fail status.
            Status = StatusTypes.Success;
            Message = "Sample result message";
            return DocBuilder.CreateObjectDocRaw(this, description, null, docController, serializer);
        }

        public XElement GetSampleXmlDoc(DbObjectXmlReader serializer)
        {
            throw new NotSupportedException();
        }
    }
}
