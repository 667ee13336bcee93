/*
 * Cascade options. DefaultBehaviour is value 0, separate from the explicit None.
 */
namespace IXLAVO.ORM.Mapping
{
public enum CascadeType
{
    DefaultBehaviour,
    None,
    Cascade,
    SetNull,
    SetDefault,

}
}
