namespace IXLAVO.Integriti.DbObjectDtos.Dto
{
    /// <summary>
    /// Resets the panel.
    /// </summary>
    public class ResetPanelActionDto : EntityActionDto
    {
    }
}
