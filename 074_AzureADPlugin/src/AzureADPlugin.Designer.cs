namespace AzureADPlugin
{
    using System.ComponentModel;
    
    
    [TypeConverterAttribute(typeof(EmbeddedAssemblyLoader.ChoiceConverter))]
    public enum AzureAuthorityType
    {
        [EmbeddedAssemblyLoader.DisplayLabelAttribute("Work, School and Personal Microsoft Accounts")]
        Common = 0,
        [EmbeddedAssemblyLoader.DisplayLabelAttribute("Work and School Microsoft Accounts")]
        Organisations = 1,
        [EmbeddedAssemblyLoader.DisplayLabelAttribute("Personal Microsoft Accounts")]
        Consumers = 2,
        [EmbeddedAssemblyLoader.DisplayLabelAttribute("Users From Azure AD Tenant")]
        SpecificTenant = 3
    }
    
    
    [TypeConverterAttribute(typeof(EmbeddedAssemblyLoader.ChoiceConverter))]
    public enum EventType
    {
        Event1 = 0,
        Event2 = 1,
    }
    
    [TypeConverterAttribute(typeof(EmbeddedAssemblyLoader.ChoiceConverter))]
    public enum SyncFrequency
    {
        [EmbeddedAssemblyLoader.DisplayLabelAttribute("Once per Day")]
        Daily = 0,
        [EmbeddedAssemblyLoader.DisplayLabelAttribute("Twice per Day")]
        HalfDaily = 1,
        [EmbeddedAssemblyLoader.DisplayLabelAttribute("Once per Hour")]
        Hourly = 2,
    }
}
