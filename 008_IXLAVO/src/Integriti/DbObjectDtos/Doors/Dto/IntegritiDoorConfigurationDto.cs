/*
 * A door configuration type that adds no members to the base DoorConfigurationDto.
 */
namespace IXLAVO.Integriti.DbObjectDtos.Doors.Dto
{
    public class IntegritiDoorConfigurationDto : DbObjectDtos.Dto.DoorConfigurationDto
    {
    }
}
