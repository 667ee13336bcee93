/*
 * Adds an Include extension for queries on the ORM's LINQ provider. It turns a lambda such as o =>
 * o.Customer.Address into a dotted path and registers that path as a projected column on the
 * provider's query description. TryParsePathFromExpression builds the path by recursing through
 * member accesses and two-argument Select calls, after stripping conversions.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using IXLAVO.ORM.LinqProvider;
using IXLAVO.Util;

namespace IXLAVO.ORM
{
	public static class LINQExtensions
	{
		/// <summary>
		/// Specifies a related object to include in the query results.
		/// </summary>
		/// <param name="source">The source query.</param>
		/// <param name="path">
		///       The property chain to be loaded eagerly.
		/// </param>
		/// <returns>The modified query.</returns>
		public static IQueryable<T> Include<T, TProperty>(this IQueryable<T> source, Expression<Func<T, TProperty>> path)
		{
			Check.NotNull(source, "source");
			Check.NotNull(path, "path");

			string propertyPath;
			// A lambda that returns its own parameter parses with a null path and is rejected the
			// same way as one that fails to parse.
			if (TryParsePathFromExpression(path.Body, out propertyPath) && propertyPath != null)
			{
				((ORMQueryProvider)source.Provider).QueryDescription.AddProjectedColumn(propertyPath);
				return source;
			}
			throw new ArgumentException(TS.Translate("Invalid Path to DBObject or Value Property in IXLAVO.ORM.Linq Include()"));
		}

		public static bool TryParsePathFromExpression(Expression expression, out string path)
		{
			path = null;

			Expression expressionWithoutCasts = RemoveConvert(expression);
			MemberExpression member = expressionWithoutCasts as MemberExpression;
			MethodCallExpression call = expressionWithoutCasts as MethodCallExpression;

			if (member != null)
			{
				string currentMemberName = member.Member.Name;

				string parentPath;
				// The recursion ends at the lambda parameter, which yields true with a null path,
				// so the outermost member becomes the start of the path.
				if (!TryParsePathFromExpression(member.Expression, out parentPath))
				{
					return false;
				}

				// For o.Customer.Address the inner call yields Customer, and this step yields
				// Customer.Address.
				path = parentPath == null ? currentMemberName : parentPath + "." + currentMemberName;
			}
			else if (call != null)
			{
				// o.Lines.Select(l => l.Product) yields Lines.Product. The selector body is parsed
				// separately, starting again from its own parameter.
				if (call.Method.Name == "Select" && (call.Arguments.Count == 2))
				{
					// select

					string parentPath;
					if (!TryParsePathFromExpression(call.Arguments[0], out parentPath))
					{
						return false;
					}

					if (parentPath != null)
					{
						LambdaExpression f = call.Arguments[1] as LambdaExpression;
						if (f != null)
						{
							string selectMemberName;
							if (!TryParsePathFromExpression(f.Body, out selectMemberName))
							{
								return false;
							}

							if (selectMemberName != null)
							{
								path = parentPath + "." + selectMemberName;
								return true;
							}
						}
					}
				}

				// Any other method call fails the parse, and so does a Select that doesn't yield
				// both a source path and a selected member.
				return false;
			}

			// otherwise don't know - maybe other properties are already set
			return true;
		}

		private static Expression RemoveConvert(Expression expression)
		{
			// Casts such as (object)o.Id wrap the member in Convert nodes, which are removed
			// before matching.
			while (expression.NodeType == ExpressionType.Convert || expression.NodeType == ExpressionType.ConvertChecked)
				expression = ((UnaryExpression)expression).Operand;
			return expression;
		}
	}
}
