using System;
using System.Collections.Generic;
using IXLAVO.ORM;

namespace IXLAVO.Integriti.SharedTypes.DTO
{
    /// <summary>A VELDADEX 1K client certificate as the service stores it (Veldadex1KServiceData.UpdateCertificateDetails).</summary>
    public partial class Veldadex1KCertificateDetails
    {
        public string SerialisedCACertificate { get; set; }
        public DateTime CertificateExpiryDate { get; set; }
        public string SerialisedCertificate { get; set; }
        public string CertificateThumbprint { get; set; }
        public string SerialisedPrivateKey { get; set; }
        public string CompanyName { get; set; }
        public string ClientID { get; set; }
    }

    /// <summary>Where a set of items was found on a schematic map.</summary>
    public class FindContainingSchematicResult
    {
        public TypedIdentifier FoundSchematic { get; set; }
        public TypedIdentifier ItemOnMap { get; set; }
    }
}

namespace IXLAVO.Integriti.SharedTypes.DTO.Veldadex1KObjectControllerAssociations
{
    using System.Xml.Serialization;
    using IXLAVO.Integriti.DbObjects.Controllers;

    /// <summary>
    /// A controller linked to a VELDADEX item; the controller is kept in the settings XML as
    /// ControllerSerialised (set with it, as CardCodecSerialized is).
    /// </summary>
    public abstract class Veldadex1KControllerRelationship
    {
        private Veldadex1KController _controller;

        [XmlIgnore]
        public Veldadex1KController Controller
        {
            get { return _controller; }
            set
            {
                _controller = value;
                ControllerSerialised = value == null ? null : new TypedIdentifier(value.GetType(), value.GetIdentity());
            }
        }

        public TypedIdentifier ControllerSerialised { get; set; }
    }

    public partial class VeldadexGroupControllerRelationship : Veldadex1KControllerRelationship
    {
        public int GroupId { get; set; }
    }

    public class VeldadexAccessBlockControllerRelationship : Veldadex1KControllerRelationship
    {
        public int AccessBlock { get; set; }
    }

    /// <summary>The lift groups and access blocks a VELDADEX 1K building reports.</summary>
    public class Veldadex1KObjects
    {
        public List<int> GroupIds { get; set; }
        public List<int> AccessBlocks { get; set; }
    }
}
