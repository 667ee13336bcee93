/*
 * Identity generation choices. Default is value 0 and precedes the three DB-prefixed generators.
 */
namespace IXLAVO.ORM.Mapping
{
public enum IdentityGeneratorType
{
    Default,
    DBAutoNumber,
    DBSequentialIdentifier,
    DBUniqueIdentifier
}
}
