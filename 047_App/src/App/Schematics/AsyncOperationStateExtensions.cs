using IXLAVO.Integriti.DbObjects.Messages;

namespace App.Schematics
{
    /// <summary>
    /// How far a controller's part of an action has got (action status panel).
    /// </summary>
    public static class AsyncOperationStateExtensions
    {
        /// <summary>Finished, whatever the outcome: neither unstarted nor running.</summary>
        public static bool IsCompleted(this AsyncOperationState state)
        {
            return state != AsyncOperationState.None && state != AsyncOperationState.Running;
        }

        /// <summary>Finished without success: failed, or no device could take it.</summary>
        public static bool IsFailed(this AsyncOperationState state)
        {
            return state == AsyncOperationState.DoneFail || state == AsyncOperationState.UnavailableAllDevices;
        }
    }
}
