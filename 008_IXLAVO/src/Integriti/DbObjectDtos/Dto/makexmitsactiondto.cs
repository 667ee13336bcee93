namespace IXLAVO.Integriti.DbObjectDtos.Dto
{
    /// <summary>
    /// Triggers the generation of XMITS
    /// </summary>
    public class MakeXMITsActionDto : EntityActionDto
    {
    }
}
