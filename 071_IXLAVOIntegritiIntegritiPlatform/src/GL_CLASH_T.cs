namespace IXLAVO.Integriti.IntegritiPlatformDefinitions
{
    /// <summary>
    /// Says which kind of credential a clash was found on. GL_CLASH_NONE (0) means no clash.
    /// </summary>
    public enum GL_CLASH_T : byte
    {
        GL_CLASH_NONE = 0,
        GL_CLASH_CREDENTIAL,
        GL_CLASH_PIN,
        GL_CLASH_REMOTE,

        // The controller server's (015) name for a card clash
        GL_CLASH_CARD = GL_CLASH_CREDENTIAL
    }
}
