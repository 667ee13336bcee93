namespace IXLAVO.Integriti.DbObjectDtos.Doors.Dto
{
    /// <summary>
    /// A third party system is something like Salto or S2 (not IXLAVO).
    /// The third party configurations don't have many properties, because the integration layer configures the third party system.
    /// </summary>
    public class InceptionDoorConfigurationDto : ThirdPartyDoorConfigurationDto
    {
    }
}
