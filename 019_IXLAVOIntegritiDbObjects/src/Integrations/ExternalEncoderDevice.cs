using IXLAVO.ORM.Mapping;
using IXLAVO.ORM;
using IXLAVO.Util.Translation;
using Newtonsoft.Json.Linq;
using System;
using System.Text;

namespace IXLAVO.Integriti.DbObjects.Integrations
{
    /// <summary>
    /// External Encoder Device
    /// </summary>
    [Union]
    [TypeId(IntegratedDeviceType.ExternalEncoder)]
    [EntityDisplayName("External Encoder", "External Encoders")]
    public class ExternalEncoderDevice : ExternalCredentialEndpoint, IDynamicPropertyVisibility
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ExternalEncoderDevice"/> class.
        /// </summary>
        public ExternalEncoderDevice()
        {

        }

        /// <summary>
        /// Must stay in step with the TypeId attribute on the class, which uses the same value.
        /// </summary>
        protected override IntegratedDeviceType Type
        {
            get
            {
                return IntegratedDeviceType.ExternalEncoder;
            }
        }

        /// <summary>
        /// Determines if a property should be visible on the device.
        /// The card start and end points are always visible; all other
        /// properties defer to the base behaviour
        /// </summary>
        /// <param name="propertyName"></param>
        public override bool IsPropertyVisible(string propertyName)
        {
            // Exact, case-sensitive name match, so both card range settings show for this device
            // whatever the base class decides.
            if (propertyName == nameof(CardStartPoint)
                || propertyName == nameof(CardEndPoint))
            {
                return true;
            }
            // Every other property, including null names, follows the inherited visibility rules.
            return base.IsPropertyVisible(propertyName);
        }

        /// <summary>
        /// New external encoders are placed under a generic device by default.
        /// </summary>
        public override IntegratedDeviceType DefaultParentType
        {
            get
            {
                return IntegratedDeviceType.GenericDevice;
            }
        }
    }
}
