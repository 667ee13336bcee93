/*
 * Collection kinds for mapping. None is value 0, so it is the default.
 */
namespace IXLAVO.ORM.Mapping
{
public enum CollectionType
{
    None,
    List,
    Dictionary
}
}
