namespace IXLAVO.ORM.Criteria
{
/// <summary>
/// Interface for visiting the elements of an expression tree.  This functions
/// on the visitor pattern, a method is defined for each expression class.
/// </summary>
public interface IExpressionVisitor
{
    /// <summary>
    /// Each Visit method returns an object so one visitor type can produce SQL text, a transformed
    /// tree or nothing at all.
    /// </summary>
    object VisitPropertyExpression(PropertyExpression expr);
    object VisitPropertyComparisonExpression(PropertyComparisonExpression expr);
    object VisitCastExpression(CastExpression expr);
    object VisitAggregateExpression(AggregateExpression expr);
    object VisitRawSQLExpression(RawSQLExpression expr);
    object VisitOfTypeExpression(OfTypeExpression ofTypeExpression);
    object VisitNotExpression(NotExpression expr);
    object VisitDatePartPropertyExpression(DatePartPropertyExpression expr);
    object VisitDynamicTimePropertyExpression(DynamicTimePropertyExpression expr);
    /// <summary>
    /// Adding a new expression class means adding a method here, and every visitor implementation
    /// must then handle it.
    /// </summary>
    object VisitLateBoundExpression(LateBoundExpression lateBoundExpression);
}

}
