/*
 * The XmlInclude list tells XmlSerializer which concrete command types a BaseCommand member may
 * hold.
 */
namespace SaltoPlugin
{
    using System.Xml.Serialization;

    [XmlInclude(typeof(ImportDoorsCommandData))]
    [XmlInclude(typeof(DeleteKeyViaEncoderData))]
    [XmlInclude(typeof(ImportAllEntitiesCommandData))]
    [XmlInclude(typeof(ImportUsersCommandData))]
    public abstract class BaseCommand
    {
    }
}
