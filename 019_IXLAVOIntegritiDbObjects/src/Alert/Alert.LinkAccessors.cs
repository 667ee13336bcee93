/*
 * Private accessors that read and write the Alert's backing fields: one getter and setter pair per
 * linked object (input, user, process group, LAN module, location and others), plus a door setter,
 * display text, a flag, three coordinates and the custom field list. Each one is a direct field
 * read or assignment, with no checks or conversions.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

using IXLAVO.ORM.Mapping;
using IXLAVO.ORM;
using IXLAVO.Integriti.DbObjects.CustomFieldDescriptors;

namespace IXLAVO.Integriti.DbObjects.Alert
{
    public partial class Alert : DBObject, ICustomFieldProvidor, ILocationProvider
    {
        private void SetDoorValue(Door value) => door = value;

        private Input GetInputValue() => input;

        private void SetInputValue(Input value) => input = value;

        private Auxiliary GetAuxiliaryValue() => auxiliary;

        private void SetAuxiliaryValue(Auxiliary value) => auxiliary = value;

        private User GetUserValue() => user;

        private void SetUserValue(User value) => user = value;

        private ProcessGroup GetProcessGroupValue() => processGroup;

        private void SetProcessGroupValue(ProcessGroup value) => processGroup = value;

        private LANModuleBase GetLanModuleValue() => lanModule;

        private void SetLanModuleValue(LANModuleBase value) => lanModule = value;

        private TimePeriod GetTimePeriodValue() => timePeriod;

        private void SetTimePeriodValue(TimePeriod value) => timePeriod = value;

        private Location GetLocationValue() => location;

        private void SetLocationValue(Location value) => location = value;

        private LiftFloor GetLiftFloorValue() => liftFloor;

        private void SetLiftFloorValue(LiftFloor value) => liftFloor = value;

        private LiftCar GetLiftCarValue() => liftCar;

        private void SetLiftCarValue(LiftCar value) => liftCar = value;

        private IntegratedDevice GetIntegratedDeviceValue() => integratedDevice;

        private void SetIntegratedDeviceValue(IntegratedDevice value) => integratedDevice = value;

        private RTLSAsset GetRtlsAssetValue() => rtlsAsset;

        private void SetRtlsAssetValue(RTLSAsset value) => rtlsAsset = value;

        private CustomItemInstance GetCustomItemInstanceValue() => customItemInstance;

        private void SetCustomItemInstanceValue(CustomItemInstance value) => customItemInstance = value;

        /// <summary>
        /// The display id is stored in the customText field, so reads and writes of the display id
        /// go through that field.
        /// </summary>
        private string GetDisplayIdValue() => customText;

        private void SetDisplayIdValue(string value) => customText = value;

        private bool GetFlagValue() => flag;

        private void SetFlagValue(bool value) => flag = value;

        /// <summary>
        /// X, Y and Z map to the latitude, longitude and altitude fields in that order, so X is
        /// latitude, not longitude.
        /// </summary>
        private double GetXPositionValue() => latitude;

        private void SetXPositionValue(double value) => latitude = value;

        private double GetYPositionValue() => longitude;

        private void SetYPositionValue(double value) => longitude = value;

        private double GetZPositionValue() => altitude;

        private void SetZPositionValue(double value) => altitude = value;

        /// <summary>
        /// Checks the XPosition, YPosition and ZPosition properties rather than the fields. (0, 0,
        /// 5) returns true, while a point at exactly (0, 0, 0) counts as having no coordinates.
        /// </summary>
        private bool HasCoordinates()
            => XPosition != 0 || YPosition != 0 || ZPosition != 0;

        /// <summary>
        /// Returns the stored list reference itself, so a caller that changes the returned list
        /// changes this Alert's custom field values.
        /// </summary>
        private List<CustomFieldValue> GetCustomFieldValues() => customFieldValues;

        private void SetCustomFieldValues(List<CustomFieldValue> value) => customFieldValues = value;
    }
}
