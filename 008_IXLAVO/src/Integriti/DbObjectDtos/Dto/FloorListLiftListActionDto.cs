namespace IXLAVO.Integriti.DbObjectDtos.Dto
{
    /// <summary>
    /// For definition of lift calls.
    /// </summary>
    public class FloorListLiftListActionDto : FloorLiftActionBaseDto
    {

    }
}
