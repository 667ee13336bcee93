using IXLAVO.Integriti.DbObjects;
using IXLAVO.ORM;
using System.Collections.Generic;

namespace IXLAVO.Integriti.SharedTypes
{
    // NEVER remove or alter a member name unless you have updated the
    // passwordform.js to reflect the change
    public class ControllerLicenseInfo
    {
        // This is designed so that this object composed on the client
        // can be serialised to metadata.
        public DoorControllerType? DoorControllerType { get; set; }
        /// <summary>
        /// The DorteVio counts are nullable, with null meaning no count was given.
        /// </summary>
        public bool UsesDorteVio { get; set; }
        public int? DorteVioDoorsLicensed { get; set; }
        public int? DorteVioInputsLicensed { get; set; }
        public int? DorteVioAuxiliaryLicensed { get; set; }

        public bool UsesInceptionIO { get; set; }
        public int? InceptionIOTypesLicensed { get; set; }
        public int? InceptionIODoorTypes { get; set; }
        /// <summary>
        /// Whether the InceptionIO licences are shared, as opposed to split by type.
        /// </summary>
        public bool InceptionIOSharedLicensing { get; set; }
        /// <summary>
        /// Ids of the LAN modules enabled by the licence.
        /// </summary>
        public List<int> EnabledLANModules { get; set; }

        // Unibus stuff

        // Used to tell the controller to use a named channel for unibus data.
        public bool InceptionIOChannel1Allowed { get; set; }
        public bool InceptionIOChannel34Allowed { get; set; }
        public bool InceptionIOChannel56Allowed { get; set; }
    }

}
