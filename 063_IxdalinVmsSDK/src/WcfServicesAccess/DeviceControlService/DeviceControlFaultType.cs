/*
 * Defines the fault categories a device control call can report, as a WCF data contract enum whose
 * name and namespace set how it appears on the wire.
 */
using System.Runtime.Serialization;

namespace Ixdalin.Vms.SDK.WcfServicesAccess.DeviceControlService {
    [DataContract(Name = "DeviceControlFaultType", Namespace = "http://www.boschsecurity.com/Vms/DeviceControl/2013/11")]
    enum DeviceControlFaultType {
        /// <summary>
        /// EnumMember serializes each value by its member name, so renaming a member changes the
        /// wire format.
        /// </summary>
        [EnumMember]
        SdkError,
        [EnumMember]
        NoMoreExports,
        [EnumMember]
        ExportAlreadyScheduled,
        [EnumMember]
        ExportAlreadyExists,
        [EnumMember]
        ExclusiveExportNotPossible,
        [EnumMember]
        OutOfSpace,
        [EnumMember]
        OtherError
    }
}
