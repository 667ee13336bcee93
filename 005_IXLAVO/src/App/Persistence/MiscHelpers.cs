/*
 * Static helpers for the persistence layer that give a type's default value, find a generic type
 * argument on a type or its interfaces, split dot-separated names, and pull numbered @ parameters
 * out of SQL text. The methods share no state and can be called in any order.
 */
using System;
using System.Collections.Generic;

namespace App.Persistence
{
	using System.Text.RegularExpressions;
	internal static class MiscHelpers
	{
		public static bool IsNullOrEmpty(string str)
		{
			return str == null || str.Equals(string.Empty);
		}

		public static object GetDefaultValue(Type t)
		{
			if (t.IsValueType)
				return Activator.CreateInstance(t);

			return null;
		}

		/// <summary>
		/// Looks at t itself first, then at each interface in the order GetInterfaces returns them,
		/// and stops at the first match; base classes are not searched. For example, t =
		/// List&lt;int&gt;, typeToMatch = IEnumerable&lt;&gt; and index 0 gives int through the
		/// interface. An index past the argument count gives null.
		/// </summary>
		public static Type GetGenericTypeArgument(Type t, Type typeToMatch, int index)
		{
			if (t.IsGenericType && t.GetGenericTypeDefinition().Equals(typeToMatch))
			{
				Type[] genericArgs = t.GetGenericArguments();
				if (genericArgs.Length <= index)
				{
					return null;
				}

				return genericArgs[index];
			}

			foreach (Type type in t.GetInterfaces())
			{
				if (type.IsGenericType && type.GetGenericTypeDefinition().Equals(typeToMatch))
				{
					Type[] genericArgs = type.GetGenericArguments();
					if (genericArgs.Length <= index)
					{
						return null;
					}

					return genericArgs[index];
				}
			}

			return null;

		}

		public static string GetLastNameSegment(string name)
		{
			if (name == null)
			{
				return null;
			}

			int lastDot = name.LastIndexOf('.');
			if (lastDot < 0)
			{
				return name;
			}

			// A trailing dot gives an empty string, e.g. "A." gives "".
			return name.Substring(lastDot + 1);
		}

		internal static string GetParentNameSegment(string name)
		{
			if (name == null)
			{
				return null;
			}

			// For example, "A.B.C" gives "B", and "A" gives null.
			var ns = name.Split('.');
			if (ns.Length >= 2)
			{
				// Length - 1 = last segment
				// Length - 2 = the segment before it
				return ns[ns.Length - 2];
			}
			else
			{
				// A single segment has no parent.
				return null;
			}
		}

		public static List<string> GetParameterNames(string tsql)
		{
			List<string> result = new List<string>();
			// Quoted literals are matched by the first alternative, so an @ number inside quotes
			// never fills the param group. For example, "a = @0 AND b = '@1'" gives only "@0".
			// Only numeric names such as @12 are found, and repeats are kept.
			Regex paramChecker = new Regex(@"('[^']*')|(?<param>@\d+)");
			foreach(Match match in paramChecker.Matches(tsql))
			{
				var param = match.Groups["param"];
				if(param.Success)
					result.Add(param.Value);
			}
			return result;
		}
	}
}
