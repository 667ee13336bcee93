/*
 * Declares a distinct database object transfer type for lift floor states, adding no members.
 */
namespace IXLAVO.Integriti.DbObjectDtos.Dto
{
    public class LiftFloorStateDto : DBObjectDto
    {
    }
}
