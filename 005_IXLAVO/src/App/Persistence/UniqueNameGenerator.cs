/*
 * Builds prefixed names from dotted paths, keeping only the letters and digits of the last segment
 * and counting repeats per instance. With the default "@" prefix, "a.Order Id" gives "@OrderId",
 * then "@OrderId_2", then "@OrderId_3". The count is case-sensitive.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using IXLAVO.ORM.DDL;
using IXLAVO.ORM.Query;
using System.Data.Common;

namespace App.Persistence
{
	internal sealed class UniqueNameGenerator
	{
		string m_Prefix;
		public UniqueNameGenerator(string prefix)
		{
			m_Prefix = prefix;
		}
		public UniqueNameGenerator() : this("@")
		{
		}
		Dictionary<string, int> m_Names = new Dictionary<string, int>();
		public string GetUniqueName(string name)
		{
			// Without a dot, LastIndexOf returns -1, so the whole name is kept.
			name = OnlyAlphaNumeric(name.Substring(name.LastIndexOf('.') + 1));
			if (m_Names.ContainsKey(name))
			{
				return string.Format("{0}{1}_{2}", m_Prefix, name, ++m_Names[name]);
			}
			m_Names.Add(name, 1);
			return string.Format("{0}{1}", m_Prefix, name);
		}
		string OnlyAlphaNumeric(string input)
		{
			var result = new StringBuilder();
			foreach (char c in input)
			{
				if (char.IsLetterOrDigit(c))
				{
					result.Append(c);
				}
			}
			return result.ToString();
		}
	}
}
