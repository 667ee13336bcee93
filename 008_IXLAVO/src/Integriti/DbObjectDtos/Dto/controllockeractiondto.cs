namespace IXLAVO.Integriti.DbObjectDtos.Dto
{
    /// <summary>
    /// Controls the locker bank.
    /// </summary>
    public class ControlLockerActionDto : EntityActionDto
    {
    }
}
