/*
 * Declares a distinct entity transfer type for modules, with no members of its own.
 */
namespace IXLAVO.Integriti.DbObjectDtos.Dto
{
    public class ModuleEntityDto : EntityDto
    {
    }
}
