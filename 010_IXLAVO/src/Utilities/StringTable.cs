/*
 * Keeps two independent string-to-index tables, one for names and one for secondary values, so one
 * string can have different indices in each.
 */
using System;
using System.Runtime.Serialization;

namespace Utilities {
	public class StringTable
	{
		IndexTable<string> nameTable = new IndexTable<string>();
		IndexTable<string> secondaryTable = new IndexTable<string>();

		public int GetNameIndex(string name)
		{
			return nameTable.Intern(name);
		}

		public string GetNameById(int id)
		{
			try {
				return nameTable.GetItem(id);
			} catch (IndexOutOfRangeException) {
				throw new SerializationException(ErrorMessages.Resolve(18454));
			}

		}

		public int GetSecondaryIndex(string value)
		{
			try {
				return secondaryTable.Intern(value);
			} catch (IndexOutOfRangeException) {
				throw new SerializationException(ErrorMessages.Resolve(18652));
			}

		}

		public string GetSecondaryById(int id)
		{
			return secondaryTable.GetItem(id);
		}
	}
}
