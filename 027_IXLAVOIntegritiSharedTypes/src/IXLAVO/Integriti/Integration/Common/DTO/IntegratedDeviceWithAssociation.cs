/*
 * Wraps an integration device together with a PTZ preset and an associated entity id. Equality and
 * hashing look only at Device. Two wrappers for the same device with different presets or entity
 * ids therefore count as equal and collapse to one entry in a set or dictionary.
 */
namespace IXLAVO.Integriti.Integration.Common.DTO
{
    using IXLAVO.Integriti.DbObjects;
    using IXLAVO.Integriti.DbObjects.Integrations;
    using System;

    public partial class IntegratedDeviceWithAssociation
    {
        private IntegratedDevice _Device;
        private long _AssociatedEntityId;
        private string _PtzPresetId;

        public IntegratedDeviceWithAssociation(IntegratedDevice device, string ptzPresetId = "", long associatedEntityId = -1L)
        {
            // the device is used to verify the natural key to the dictionary so it must be present
            // otherwise the equals will fail to check the natural id's so a null has to be handled
            this.Device = device;
            IntegratedDeviceEndpoint endpoint = device as IntegratedDeviceEndpoint;
            // An explicit preset wins. A null or empty one falls back to the endpoint's
            // DefaultPtzPreset when the device is an IntegratedDeviceEndpoint, and to an empty
            // string for any other device, including a null one.
            this.PtzPresetId = string.IsNullOrEmpty(ptzPresetId) ? ((endpoint == null) ? "" : endpoint.DefaultPtzPreset) : ptzPresetId;
            this.AssociatedEntityId = associatedEntityId;
        }

        public override bool Equals(object obj)
        {
            IntegratedDeviceWithAssociation association = obj as IntegratedDeviceWithAssociation;
            if (association == null)
            {
                return false;
            }
            if (this.Device == null)
            {
                return (association.Device == null);
            }
            return this.Device.Equals(association.Device);
        }

        public override int GetHashCode()
        {
            if (this.Device == null)
            {
                return 0;
            }
            return this.Device.GetHashCode();
        }

        public IntegratedDevice Device
        {
            get
            {
                return this._Device;
            }
            // Changing Device changes the hash code, so do not reassign it while the instance is
            // held in a hash-based collection.
            set
            {
                this._Device = value;
            }
        }

        public long AssociatedEntityId
        {
            get
            {
                return this._AssociatedEntityId;
            }
            set
            {
                this._AssociatedEntityId = value;
            }
        }

        public string PtzPresetId
        {
            get
            {
                return this._PtzPresetId;
            }
            set
            {
                this._PtzPresetId = value;
            }
        }
    }
}
