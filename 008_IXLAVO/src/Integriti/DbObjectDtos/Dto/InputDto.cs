/*
 * Declares a distinct module entity transfer type for inputs, with no members of its own.
 */
namespace IXLAVO.Integriti.DbObjectDtos.Dto
{
    public class InputDto : ModuleEntityDto
    {
    }
}
