/*
 * Abstract base for device messages that adds an overridable serial number; its protected
 * constructor allows creation only through subclasses.
 */
namespace IXLAVO.Skytunnel.Common.Messages
{
    public abstract class MIPDeviceMessage : BaseMessage
    {
        #region Constructors

        protected MIPDeviceMessage()
        {
        }

        #endregion Constructors

        #region Properties

        public virtual string SerialNumber { get; set; }

        #endregion Properties
    }
}
