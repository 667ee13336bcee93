using IXLAVO.Util;

namespace IXLAVO.Integriti.Integration.Common.DTO
{
    public partial class IntegratedDeviceWithAssociation
    {
        /// <summary>
        /// Puts the status text the server sent for the device into the client's language before the
        /// review list shows it (047 ReviewListView). A device without a loaded state is left as it is.
        /// </summary>
        public void TranslateStatus()
        {
            var state = Device?.Status;
            if (state?.Status != null)
                state.Status = TS.Translate(state.Status);
        }
    }
}
