/*
 * Int-backed prep status: negative values are errors, 0 is Ok, and positive values track
 * preparation progress.
 */
namespace ExacqPlugin
{
    public enum EVAPI_StoragePrepStatus : int
    {
        ErrorMounting = -3,
        ErrorFormatting = -2,
        ErrorCreatingPartition = -1,
        Ok = 0,
        NeedsPrep = 1,
        PrepInProgress = 2,
        PrepComplete = 3
    }
}
