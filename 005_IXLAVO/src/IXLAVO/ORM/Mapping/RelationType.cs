/*
 * Relation cardinalities. None is value 0, so default(RelationType) is None.
 */
namespace IXLAVO.ORM.Mapping
{
public enum RelationType
{
    None,
    OneToOne,
    OneToMany,
    ManyToOne,
    ManyToMany
}
}
