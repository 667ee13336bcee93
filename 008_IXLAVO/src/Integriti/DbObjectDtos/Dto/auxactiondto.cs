namespace IXLAVO.Integriti.DbObjectDtos.Dto
{
    /// <summary>
    /// Activates or deactivates an Aux.
    /// </summary>
    public class AuxActionDto : AuxActionBaseDto
    {

    }
}
