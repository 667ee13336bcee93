/*
 * Declares a distinct entity state transfer type for macros, with no members of its own.
 */
namespace IXLAVO.Integriti.DbObjectDtos.Dto
{
    public class MacroStateDto : EntityStateDto
    {
    }
}
