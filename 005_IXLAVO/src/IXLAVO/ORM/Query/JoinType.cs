/*
 * Four join kinds. Inner is value 0, so default(JoinType) is Inner.
 */
using IXLAVO.ORM.XML;

namespace IXLAVO.ORM.Query
{
public enum JoinType
{
    Inner,
    LeftOuter,
    RightOuter,
    Full
}
}
