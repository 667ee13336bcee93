/*
 * Asc and DESCENDING are aliases sharing the values of Ascending and Descending.
 */
namespace IXLAVO.ORM
{
public enum SortOrder
{
    Ascending,
    Descending,
    Asc = Ascending,
    DESCENDING = Descending
}
}
