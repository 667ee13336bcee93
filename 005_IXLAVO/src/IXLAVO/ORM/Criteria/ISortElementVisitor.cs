namespace IXLAVO.ORM.Criteria
{
/// <summary>
/// Interface for visiting the elements of an expression tree.  This functions
/// on the visitor pattern, a method is defined for each expression class.
/// </summary>
public interface ISortElementVisitor
{
    /// <summary>
    /// Visitors over sort elements; a new sort element kind needs a method added here.
    /// </summary>
    object VisitPropertySort(PropertySort sort);
    object VisitCastPropertySort(CastPropertySort sort);
    object VisitCoalescedPropertySort(CoalescedPropertySort sort);
}

}
