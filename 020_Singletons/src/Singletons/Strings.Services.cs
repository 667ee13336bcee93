namespace Singletons
{
    // Named texts of the elevator user sync worker (EntitySyncWorker) and the EkoTek pager listener, read by name like the others.
    internal static partial class Strings
    {
        internal static string RequestingInfoFromDB => ResourceManager.GetString("RequestingInfoFromDB");
        internal static string QueueSize => ResourceManager.GetString("QueueSize");
        internal static string RecievedDelete => ResourceManager.GetString("RecievedDelete");
        internal static string RecievedDeleteUser => ResourceManager.GetString("RecievedDeleteUser");
        internal static string RecievedData => ResourceManager.GetString("RecievedData");
        internal static string OperatorQueueCalculationError => ResourceManager.GetString("OperatorQueueCalculationError");
        internal static string SyncStarting => ResourceManager.GetString("SyncStarting");
        internal static string SyncStopping => ResourceManager.GetString("SyncStopping");
        internal static string EntryQueueInit => ResourceManager.GetString("EntryQueueInit");
        internal static string EntryQueueDequeue => ResourceManager.GetString("EntryQueueDequeue");
        internal static string ProgramTaskComplete => ResourceManager.GetString("ProgramTaskComplete");
        internal static string EntryQueueDone => ResourceManager.GetString("EntryQueueDone");
        internal static string EntryQueueWaitingPrograming => ResourceManager.GetString("EntryQueueWaitingPrograming");
        internal static string ProgramNewEntity => ResourceManager.GetString("ProgramNewEntity");
        internal static string EntryQueueException => ResourceManager.GetString("EntryQueueException");
        internal static string EntryQueueDeleteNoId => ResourceManager.GetString("EntryQueueDeleteNoId");
        internal static string EntryQueueDeleteAttempt => ResourceManager.GetString("EntryQueueDeleteAttempt");
        internal static string InitialSyncError => ResourceManager.GetString("InitialSyncError");
        internal static string CommunicationServicePreparingToListen => ResourceManager.GetString("CommunicationServicePreparingToListen");
        internal static string EkoPagingMessageEnd => ResourceManager.GetString("EkoPagingMessageEnd");
        internal static string EkoPagingMessageMessageSend => ResourceManager.GetString("EkoPagingMessageMessageSend");
        internal static string EkoPagingMessageMiddle => ResourceManager.GetString("EkoPagingMessageMiddle");
        internal static string EkoPagingMessageStart => ResourceManager.GetString("EkoPagingMessageStart");
        internal static string EkoTekAlarmMessage => ResourceManager.GetString("EkoTekAlarmMessage");
        internal static string EkoTekAlarmUserMessage => ResourceManager.GetString("EkoTekAlarmUserMessage");
        internal static string EkoTekAreaDuress => ResourceManager.GetString("EkoTekAreaDuress");
        internal static string EkoTekEventMessage => ResourceManager.GetString("EkoTekEventMessage");
        internal static string EkoTekFailedToLoadServiceDataFromDatabase => ResourceManager.GetString("EkoTekFailedToLoadServiceDataFromDatabase");
        internal static string EkoTekMaintenanceMessage => ResourceManager.GetString("EkoTekMaintenanceMessage");
        internal static string EkoTekPagingTest => ResourceManager.GetString("EkoTekPagingTest");
        internal static string EkoTekPagingTestString => ResourceManager.GetString("EkoTekPagingTestString");
        internal static string EkoTekPagingTestUser => ResourceManager.GetString("EkoTekPagingTestUser");
        internal static string EkoTekSecondaryInformationSuffix => ResourceManager.GetString("EkoTekSecondaryInformationSuffix");
        internal static string EkoTekServiceCouldNotStart => ResourceManager.GetString("EkoTekServiceCouldNotStart");
        internal static string EkoTekServiceDisposeFailed => ResourceManager.GetString("EkoTekServiceDisposeFailed");
        internal static string EkoTekUserFob => ResourceManager.GetString("EkoTekUserFob");
    }
}
