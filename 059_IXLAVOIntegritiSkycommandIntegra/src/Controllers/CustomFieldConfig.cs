namespace IXLAVO.Integriti.SkycommandIntegration.WebApi.Server.Controllers
{
    /// <summary>
    /// Which custom field holds a user's email; filled from the host's settings by ConfigureOptions.
    /// </summary>
    public class CustomFieldConfig
    {
        public string CF_UserEmail { get; set; }
    }
}
