namespace IXLAVO.Integriti.SkycommandIntegration.WebApi.Server.Controllers
{
    using IXLAVO.Integriti.DbObjects.Messages;

    public static class Extensions
    {
        /// <summary>
        /// Counts Error and UnavailableAllDevices as finished too, so callers stop waiting on
        /// failure as well as success.
        /// </summary>
        public static bool IsCompleteState(this AsyncOperationState state)
        {
            return state == AsyncOperationState.Error
                   || state == AsyncOperationState.UnavailableAllDevices
                   || state == AsyncOperationState.Complete;
        }
    }
}
