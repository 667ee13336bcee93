using IXLAVO.ORM;
using System.Xml.Serialization;


namespace IXLAVO.Integriti.SharedTypes
{
    // Doubles for LicenseKeys - top of list.
    public class SoftwareLicenseInfo
    {
        #region Licensing properties

        // Licensing tab - Integriti group
        public string SerialNumber { get; set; }
        public string RevisionNumber { get; set; }
        public string LicenseName { get; set; }
        public string Purchaser { get; set; }

        /// <summary>
        /// Left out of XML serialisation, so it must be recomputed after deserialising.
        /// </summary>
        [XmlIgnore]
        public bool ValidSerialAndRevision { get; set; }

        // Licensing tab - Integriti group. This is wrapped by DTO.
        public string TxtLicensedTo { get; set; }
        public string TxtModel { get; set; }

        // Localised strings for website.
        public string TxtYes { get; set; }
        public string TxtNumber { get; set; }
        public string TxtNone { get; set; }
        public string TxtUnlimited { get; set; }
        public string TxtExpired { get; set; }

        /// <summary>
        /// Also excluded from XML serialisation.
        /// </summary>
        [XmlIgnore]
        public bool IntegritiDemo { get; set; }

        // Licensing tab - Support group. This is wrapped by DTO.
        public string TxtLicenseExpires { get; set; }
        public string TxtMajorRevisionSupported { get; set; }

        // Freeform string if there is anything not going well with the licensing.
        public string TxtWarningOrError { get; set; }

        // Licensing tab - Features group. Populated only if ServerApp.
        public string TxtSupportedSections { get; set; }
        public string TxtSupportedPluginsModels { get; set; }
        public string TxtSupportedPluginsNumber { get; set; }
        public string TxtSupportedOperators { get; set; }
        public string TxtSupportedCommsPorts { get; set; }
        public string TxtSupportedSecCommsPorts { get; set; }

        // Licensing tab - Features group. Populated only if ClientApp.
        public string TxtSupportedClientSeatsNumber { get; set; }
        public string TxtSupportedClientRetailNumber { get; set; }
        public string TxtSupportedClientWorkstationNumber { get; set; }
        public string TxtSupportedMobileCredentialsNumber { get; set; }
        public string TxtSupportedCanAccessCameras { get; set; }
        public string TxtSupportedCloudCredentialsNumber { get; set; }
        #endregion


    }
}
