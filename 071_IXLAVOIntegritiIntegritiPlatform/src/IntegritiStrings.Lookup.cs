/*
 * Holds registered strings by id and resolves a table offset to its text, with fallback strings
 * for out-of-range or empty entries.
 */
using System.Collections.Generic;

namespace IXLAVO.Integriti.IntegritiPlatformDefinitions
{
	public partial class IntegritiStrings
	{
		private static Dictionary<string_ids, StringEntry> strings = new Dictionary<string_ids, StringEntry>();

		public static string LookupHardwareString(string_ids tableStartIndex, int index)
		{
			string_ids target = tableStartIndex + index;
			// Targets at or beyond the count of registered strings get a fallback string.
			if ((int)target >= strings.Count)
			{
				return ProtectedStrings.Get(4);
			}
			// For example, start 10 and index 2 checks ids 10 through 12, so any empty entry
			// yields the other fallback.
			for (string_ids id = tableStartIndex; id <= target; id++)
			{
				if (string.IsNullOrEmpty(strings[id].Text))
				{
					return ProtectedStrings.Get(59);
				}
			}
			return strings[target].Text;
		}

		private static void AddString(string_ids id, string text)
		{
			// The current count records each entry's insertion position.
			StringEntry entry = new StringEntry(id, text, strings.Count);
			strings.Add(entry.Id, entry);
		}
	}
}
