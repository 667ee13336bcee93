/*
 * Request payloads for Newtonsoft.Json serialization, one class per request kind, each fixing its
 * kind by overriding RequestType. A shared base carries the external id and a RequestContainer.
 * Visit requests add visit, site, visitor and host. Provision adds a checkout URL and validity
 * window, activate and deprovision add access-control ids, and modify adds both ids and a window.
 */
using IXLAVO.Integration.Util;
using Newtonsoft.Json;
using System;

namespace SinePlugin
{
    public abstract class SineRequestBase
    {
        protected SineRequestBase()
        {
        }

        /// <summary>
        /// The property has no setter or initializer, so the base returns the enum's default value;
        /// each concrete class overrides it with a fixed kind.
        /// </summary>
        public virtual SineRequestType RequestType { get; }
        [JsonProperty(PropertyName = "externalId")]
        public string ExternalID { get; set; }

        /// <summary>
        /// It has no JsonProperty attribute, so Newtonsoft writes it under its C# name unless other
        /// settings exclude it.
        /// </summary>
        public ListenerRequestContainer RequestContainer { get; set; }
    }

    public class SineVerifyRequest : SineRequestBase
    {
        public SineVerifyRequest()
        {
        }

        public override SineRequestType RequestType => SineRequestType.Verify;
    }

    public abstract class SineVisitRequestBase : SineRequestBase
    {
        protected SineVisitRequestBase()
        {
        }

        /// <summary>
        /// Guid is a value type, so an unset id is never null and is still written as a value
        /// rather than omitted.
        /// </summary>
        [JsonProperty(PropertyName = "visitId")]
        public Guid VisitID { get; set; }
        [JsonProperty(PropertyName = "siteId")]
        public Guid SiteID { get; set; }
        [JsonProperty(PropertyName = "visitor")]
        public SineUser Visitor { get; set; }
        [JsonProperty(PropertyName = "host")]
        public SineUser Host { get; set; }
    }

    public class SineProvisionVisitRequest : SineVisitRequestBase
    {
        public SineProvisionVisitRequest()
        {
        }

        public override SineRequestType RequestType => SineRequestType.Provision;

        [JsonProperty(PropertyName = "checkoutUrl")]
        public string CheckoutUrl { get; set; }
        /// <summary>
        /// DateTimeOffset keeps its offset when serialized; the type does not enforce the UTC in
        /// the name.
        /// </summary>
        [JsonProperty(PropertyName = "validFrom")]
        public DateTimeOffset ValidFromUTC { get; set; }
        [JsonProperty(PropertyName = "validTo")]
        public DateTimeOffset ValidToUTC { get; set; }
    }

    public class SineActivateVisitRequest : SineVisitRequestBase
    {
        public SineActivateVisitRequest()
        {
        }

        public override SineRequestType RequestType => SineRequestType.Activate;

        [JsonProperty(PropertyName = "accessControlVisitId")]
        public string AccessControlVisitId { get; set; }
        [JsonProperty(PropertyName = "accessControlLocationId")]
        public string AccessControlLocationId { get; set; }
    }

    public class SineDeprovisionVisitRequest : SineVisitRequestBase
    {
        public SineDeprovisionVisitRequest()
        {
        }

        public override SineRequestType RequestType => SineRequestType.Deprovision;

        /// <summary>
        /// These use the same JSON names as the activate request, so the two payloads differ only
        /// in RequestType.
        /// </summary>
        [JsonProperty(PropertyName = "accessControlVisitId")]
        public string AccessControlVisitId { get; set; }
        [JsonProperty(PropertyName = "accessControlLocationId")]
        public string AccessControlLocationId { get; set; }
    }

    public class SineModifyVisitRequest : SineVisitRequestBase
    {
        public SineModifyVisitRequest()
        {
        }

        public override SineRequestType RequestType => SineRequestType.Modify;

        /// <summary>
        /// Modify combines the access-control ids with a validity window but has no CheckoutUrl.
        /// </summary>
        [JsonProperty(PropertyName = "accessControlVisitId")]
        public string AccessControlVisitId { get; set; }
        [JsonProperty(PropertyName = "accessControlLocationId")]
        public string AccessControlLocationId { get; set; }
        [JsonProperty(PropertyName = "validFrom")]
        public DateTimeOffset ValidFromUTC { get; set; }
        [JsonProperty(PropertyName = "validTo")]
        public DateTimeOffset ValidToUTC { get; set; }
    }
}
