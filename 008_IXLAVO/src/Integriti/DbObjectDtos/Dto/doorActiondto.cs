namespace IXLAVO.Integriti.DbObjectDtos.Dto
{
    /// <summary>
    /// Adds no members; the unlock time comes from DoorActionBaseDto.
    /// </summary>
    public class DoorActionDto : DoorActionBaseDto
    {
    }
}
