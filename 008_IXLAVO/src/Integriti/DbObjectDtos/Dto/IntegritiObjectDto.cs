/*
 * Concrete subtype of the named, dated object transfer type, with no members of its own.
 */
namespace IXLAVO.Integriti.DbObjectDtos.Dto
{
    public class IntegritiObjectDto : AbstractIntegritiObjectDto
    {
    }
}
