/*
 * Int-backed drive SMART attribute identifiers, each given its number explicitly. Order in the
 * list therefore does not affect values, and the numbers have gaps.
 */
namespace ExacqPlugin
{
    public enum EVAPI_SmartAttributeType : int
    {
        /// <summary>
        /// Values 1 through 13 form a contiguous run; after that the list jumps to 183.
        /// </summary>
        ReadErrorRate = 1,
        ThroughputPerformance = 2,
        SpinUpTime = 3,
        StartStopCount = 4,
        ReallocatedSectorCount = 5,
        ReadChannelMargin = 6,
        SeekErrorRate = 7,
        SeekTimePerformance = 8,
        PowerOnHours = 9,
        SpinRetryCount = 10,
        CalibrationRetryCount = 11,
        PowerCycleCount = 12,
        SoftReadErrorRate = 13,
        SataDownshiftErrorCount = 183,
        EndToEndErrorIoedc = 184,
        HeadStability = 185,
        InducedOpVibrationDetection = 186,
        ReportedUncorrectableErrors = 187,
        CommandTimeout = 188,
        HighFlyWrites = 189,
        TemperatureDifferenceFrom100 = 190,
        GSenseErrorRate = 191,
        EmergancyRetractCycleCount = 192,
        LoadCycleCount = 193,
        TemperatureC = 194,
        HardwareEccRecovered = 195,
        ReallocationEventCount = 196,
        CurrentPendingSectorCount = 197,
        OffLineUncorrectableSectors = 198,
        UltradmaCrcErrorCount = 199,
        WriteErrorRate = 200,
        /// <summary>
        /// SoftReadErrorRate2 (201) reuses an earlier name with a different number, so casting 201
        /// gives SoftReadErrorRate2, not SoftReadErrorRate (13).
        /// </summary>
        SoftReadErrorRate2 = 201,
        DataAddressMarkErrors = 202,
        RunOutCancel = 203,
        SoftEccCorrection = 204,
        ThermalAsperityRate = 205,
        FlyingHeight = 206,
        SpinHighCurrent = 207,
        SpinBuzz = 208,
        /// <summary>
        /// Numbers skip where no member exists, for example 210 between OfflineSeekPerformance
        /// (209) and VibrationDuringWrite (211).
        /// </summary>
        OfflineSeekPerformance = 209,
        VibrationDuringWrite = 211,
        ShockDuringWrite = 212,
        DiskShift = 220,
        GSenseErrorRate2 = 221,
        LoadedHours = 222,
        LoadUnloadRetryCount = 223,
        LoadFriction = 224,
        LoadUnloadCycles = 225,
        LoadInTime = 226,
        TorqueAmplificationCount = 227,
        PowerOffRetractCycle = 228,
        GmrHeadAmplitude = 230,
        DriveTemperature = 231,
        EnduranceRemaining = 232,
        PowerOnHours2 = 233,
        HeadFlyingHours = 240,
        TotalLbasWritten = 241,
        TotalLbasRead = 242,
        ReadErrorRetryRate = 250,
        /// <summary>
        /// FreeFallProtection, at 254, is the highest value. An unlisted number such as 210 still
        /// casts to this enum without error, but Enum.IsDefined returns false for it.
        /// </summary>
        FreeFallProtection = 254
    }
}
