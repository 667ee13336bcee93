namespace DesignTools
{
    /// <summary>Registry key paths of the design tools' settings.</summary>
    public static class SettingsKeys
    {
        public const string SchematicsToolKey = @"Software\DorteVio\Integriti\SchematicsTool";
    }
}
