/*
 * Turns a semicolon-separated search string into a filter on one property. Plain terms become Like
 * filters joined with Or, and terms that start with a minus become NotLike filters joined with
 * And. The two groups are joined with And.
 */
namespace IXLAVO.ORM.Util
{
	using System;
	using System.Linq;
	using System.Text.RegularExpressions;
	using System.Collections.Generic;
	using IXLAVO.ORM.Criteria;
	public static class Filters
	{
		public static FilterExpression CreateTextFilter(string propertyName, string messageFilter)
		{
			List<string> princList = new List<string>();
			List<string> postList = new List<string>();

			// Split on every semicolon unless that semicolon is between double quotes
			Regex fieldMatcher = new Regex(@" (?: ;|^ )  ( ""[^""]*""  |  [^;]* )  ", RegexOptions.IgnorePatternWhitespace);
			// For example, abc;-x;"a;b" gives the terms abc and a;b for Like, and x for NotLike.
			// The quotes keep the inner semicolon.
			foreach (Match match in fieldMatcher.Matches(messageFilter))
			{
				string s = match.Groups[1].Value.Trim().Trim('"');
				if (s.Length > 0)
				{
					if (s[0] == '-')
					{
						// A lone "-" is dropped. TrimStart removes every leading minus, so "--x"
						// excludes x.
						if (s.Length > 1)
						{
							s = s.TrimStart('-');
							postList.Add(s);
						}
					}
					else
					{
						princList.Add(s);
					}
				}
			}

			FilterExpression firstFilter = null;
			if (princList.Count > 0)
			{
				IEnumerable<FilterExpression> filterList = CreateFilterList(princList, propertyName, Filter.Like);
				// A single filter is used as it is, not wrapped in Or.
				if (filterList.Count() == 1)
				{
					firstFilter = filterList.First();
				}
				else
				{
					firstFilter = Filter.Or(filterList);
				}
			}
			FilterExpression postFilter = null;
			if (postList.Count > 0)
			{
				IEnumerable<FilterExpression> filterList = CreateFilterList(postList, propertyName, Filter.NotLike);
				if (filterList.Count() == 1)
				{
					postFilter = filterList.First();
				}
				else
				{
					postFilter = Filter.And(filterList);
				}
			}

			if (firstFilter != null && postFilter != null)
			{
				return Filter.And(firstFilter, postFilter);
			}
			else if (firstFilter == null && postFilter == null)
			{
				// With no usable terms, such as empty input or only "-", the result is a filter
				// that matches every value.
				return Filter.Like(propertyName, "%");
			}
			else
			{
				return firstFilter ?? postFilter;
			}
		}

		private static IEnumerable<FilterExpression> CreateFilterList(IEnumerable<string> sstr, string propertyName, Func<string, object, FilterExpression> filterFactoryMethod)
		{
			List<FilterExpression> filters = new List<FilterExpression>();
			foreach (string s in sstr)
			{
				filters.Add(
					filterFactoryMethod(propertyName, (string.Format("%{0}%", s))));
			}
			return filters;
		}
	}
}
