using IXLAVO.Integriti.Common;
using IXLAVO.Integriti.DbObjects;

namespace SaltoPlugin
{
    public static partial class SaltoEntityImporter
    {
        /// <summary>
        /// Loads the device's import card template (set by Refresh Device) from the session into
        /// its reference, as the instance does for the encoder card template when it starts.
        /// </summary>
        private static void ImportDeviceCardTemplate(SaltoPersistedConnection.SaltoInstance instance, IApiSession session)
        {
            var templateRef = instance.DeviceData.ImportCardTemplate;
            if (templateRef != null && templateRef.ID != 0L)
                templateRef.SetValue(session.GetObject<CardTemplate>(templateRef.ID));
        }
    }
}
