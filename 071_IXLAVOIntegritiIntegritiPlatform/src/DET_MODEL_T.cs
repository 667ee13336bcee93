namespace IXLAVO.Integriti.IntegritiPlatformDefinitions
{
    /// <summary>
    /// Controller hardware models, as the emulator and the model translator name them.
    /// </summary>
    public enum DET_MODEL_T : byte
    {
        DET_MODEL_PLINTHUP,
        DET_CPURDR,
        DET_MAX,
        DET_OSDP,
        IR200,
        IR350,
    }

    /// <summary>
    /// Controller families.
    /// </summary>
    public enum DET_FAMILY_T : byte
    {
        DET_FAMILY_GENII,
        DET_FAMILY_INFI,
        DET_FAMILY_ENTERPRISE,
    }
}
