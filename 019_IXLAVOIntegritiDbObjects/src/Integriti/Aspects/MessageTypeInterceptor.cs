using IXLAVO.ORM.Criteria;
using static IXLAVO.ORM.Engine.CriteriaTransformer;

namespace Integriti.Aspects
{
    /// <summary>
    ///     Maps filters on the message type onto the stored type identifier
    /// </summary>
    internal class MessageTypeInterceptor : ICriteriaInterceptor
    {
        #region Constructors

        /// <summary>
        ///     Creates a new instance of a <see cref="MessageTypeInterceptor"/>
        /// </summary>
        public MessageTypeInterceptor()
        {
        }
        #endregion
        #region Methods

        /// <summary>
        ///     Redirects a filter on MessageType to the type identifier column
        /// </summary>
        public FilterExpression TransformFilterExpression(CriteriaTransformerContext context, PropertyExpression propertyExpression)
        {
            // The name match is exact and case-sensitive, so only a filter on the property named
            // exactly MessageType is rewritten.
            if (propertyExpression.PropertyName == "MessageType")
            {
                // The filter is changed in place and the same expression is returned, so the
                // criteria now test the stored type identifier instead of the computed MessageType
                // property.
                propertyExpression.PropertyName = "^TypeID";
                return propertyExpression;
            }

            // Returning null for every other property passes those filters through with no change.
            return null;
        }

        /// <summary>
        ///     Sort expressions are left unchanged
        /// </summary>
        public SortElement TransformSortExpression(CriteriaTransformerContext context, SortElement sortElement)
        {
            // Sorting by MessageType is not redirected here, because every sort element gets null
            // back.
            return null;
        }
        #endregion
    }
}
