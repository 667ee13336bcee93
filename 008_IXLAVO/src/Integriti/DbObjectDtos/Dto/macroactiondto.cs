namespace IXLAVO.Integriti.DbObjectDtos.Dto
{
    /// <summary>
    /// Triggers a Macro
    /// </summary>
    public class MacroActionDto : EntityActionDto
    {

    }
}
