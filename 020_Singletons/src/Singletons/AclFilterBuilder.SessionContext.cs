using System.Collections.Generic;
using IXLAVO.Integriti.DbObjects.Permissions;

namespace Singletons
{
    public partial class AclFilterBuilder
    {
        /// <summary>
        /// The loaded operator's review rights; null before a load or without an operator, which
        /// leaves every check unrestricted.
        /// </summary>
        private ReviewSessionContext SessionContext => this.currentOperator == null ? null : new ReviewSessionContext(this.OperatorType?.FeaturePermissions);

        private class ReviewSessionContext
        {
            internal ReviewSessionContext(FeaturePermissions permissions)
            {
                this.ViewReview = new ReviewView(permissions);
            }

            internal ReviewView ViewReview { get; }
        }

        private class ReviewView
        {
            private readonly FeaturePermissions permissions;

            internal ReviewView(FeaturePermissions permissions)
            {
                this.permissions = permissions;
            }

            internal ViewReviewPermission Permission => this.permissions?.SeeReviewPermissions ?? default(ViewReviewPermission);

            /// <summary>The operator the view filter applies to its Permission column: rows that carry one.</summary>
            internal IXLAVO.ORM.Criteria.OperatorType PermissionLevel => IXLAVO.ORM.Criteria.OperatorType.IsNotNull;

            /// <summary>No user group is singled out for the operator.</summary>
            internal List<int> SpecifiedUserGroupId => null;
        }
    }

    /// <summary>Call proxy: the clause that matches every row.</summary>
    internal static class SqlExpression
    {
        internal static IXLAVO.ORM.Criteria.FilterExpression True() => IXLAVO.ORM.Filter.RawSQL("(1=1)");
    }
}
