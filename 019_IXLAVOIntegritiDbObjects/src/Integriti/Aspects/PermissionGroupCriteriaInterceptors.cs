/*
 * Rewrites filters and sorts on the computed PermissionsDescription property of a permission group
 * into SQL over its PermissionGroupPermission rows, joined through PermissionGroup_ID. The SQL
 * Server class and the PostgreSQL class each call their own PermissionQPair SQL builder. Both
 * return null for any other property.
 */
using IXLAVO.Integriti.DbObjects;
using IXLAVO.ORM.Criteria;
using static IXLAVO.ORM.Engine.CriteriaTransformer;

namespace Integriti.Aspects
{
	internal abstract class PermissionGroupCriteriaInterceptor : ICriteriaInterceptor
	{
		public abstract FilterExpression TransformFilterExpression(CriteriaTransformerContext context, PropertyExpression propertyExpression);

		public abstract SortElement TransformSortExpression(CriteriaTransformerContext context, SortElement sortElement);
	}

	internal class MssqlPermissionGroupCriteriaInterceptor : PermissionGroupCriteriaInterceptor, IMssqlInterceptor
	{
		public override FilterExpression TransformFilterExpression(CriteriaTransformerContext context, PropertyExpression propertyExpression)
		{
			// Only the first dotted segment is compared, so "PermissionsDescription.Anything" is
			// also rewritten.
			if (propertyExpression.PropertyName.Split('.')[0] != "PermissionsDescription")
				return null;

			var sql = PermissionQPair.BuildXmlPermissionSummarySql("PermissionGroupPermission", "PermissionGroup.ID", "PermissionGroup_ID");
			// The property name is replaced by the SQL fragment, and the original operator and
			// arguments are kept.
			return new PropertyExpression(sql, propertyExpression.OperatorType, propertyExpression.Args);
		}

		public override SortElement TransformSortExpression(CriteriaTransformerContext context, SortElement sortElement)
		{
			// Only a PropertySort can name PermissionsDescription, so any other sort kind returns
			// null.
			var propertySort = sortElement as PropertySort;
			if (propertySort == null)
				return null;

			if (propertySort.PropertyName.Split('.')[0] != "PermissionsDescription")
				return null;

			var sql = PermissionQPair.BuildXmlPermissionSummarySql("PermissionGroupPermission", "PermissionGroup.ID", "PermissionGroup_ID");
			// The caller's sort order is kept; only the sort key becomes the SQL summary.
			return new PropertySort(sql, propertySort.SortOrder);
		}
	}

	internal class PostgresqlPermissionGroupCriteriaInterceptor : PermissionGroupCriteriaInterceptor, IPostgresqlInterceptor
	{
		public override FilterExpression TransformFilterExpression(CriteriaTransformerContext context, PropertyExpression propertyExpression)
		{
			if (propertyExpression.PropertyName.Split('.')[0] != "PermissionsDescription")
				return null;

			// This is the same rewrite as the SQL Server class but with the PostgreSQL builder.
			// Both classes must stay in step on the property name and the table and column
			// arguments.
			var sql = PermissionQPair.BuildStringAggPermissionSql("PermissionGroupPermission", "PermissionGroup.ID", "PermissionGroup_ID");
			return new PropertyExpression(sql, propertyExpression.OperatorType, propertyExpression.Args);
		}

		public override SortElement TransformSortExpression(CriteriaTransformerContext context, SortElement sortElement)
		{
			var propertySort = sortElement as PropertySort;
			if (propertySort == null)
				return null;

			if (propertySort.PropertyName.Split('.')[0] != "PermissionsDescription")
				return null;

			var sql = PermissionQPair.BuildStringAggPermissionSql("PermissionGroupPermission", "PermissionGroup.ID", "PermissionGroup_ID");
			return new PropertySort(sql, propertySort.SortOrder);
		}
	}
}
