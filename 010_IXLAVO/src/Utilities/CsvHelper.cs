/*
 * Splits one CSV line into trimmed fields and builds CSV records, quoting a field only when it
 * holds a comma or a double quote and doubling its quotes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Utilities
{
	public static class CsvHelper
	{
		const char Separator = ',';
		const char Quote = '\"';
		const char LineEnd = '\r';

		public static List<string> ParseLine(string line)
		{
			List<string> fields = new List<string>();
			int startIndex = 0;
			int length = 0;
			bool inQuotationMarks = false;

			// Unifom ending.
			if (!line.EndsWith(LineEnd.ToString()))
				line += LineEnd;

			for (int index = 0; index < line.Length; index++)
			{
				char c = line[index];

				// Quotes toggle the state, so commas inside a quoted span don't end the field.
				if (c == Quote)
					inQuotationMarks = !inQuotationMarks;

				if (!inQuotationMarks)
				{
					if (c == Separator || c == LineEnd || index == line.Length - 1)// If is comma, forward to the next string.
					{
						string field;
						// A quoted field's length includes both quotes, so length - 2 strips them;
						// e.g. "a""b" becomes a"b.
						if (line[startIndex] == '\"')
							field = line.Substring(startIndex + 1, length - 2).Replace("\"\"", "\"");
						else
						{
							field = line.Substring(startIndex, length);
							field = field.Replace("\"\"", "\"");
						}
						fields.Add(field.Trim());
						startIndex = index + 1;
						length = 0;
						continue;
					}
				}
				length++;
			}

			return fields;
		}

		public static string JoinFields(IEnumerable<string> values)
		{
			return string.Join(",", values);
		}

		public static string FormatRecord(IEnumerable<string> values)
		{
			var builder = new StringBuilder();
			foreach (var i in values)
			{
				builder.Append(",");
				builder.Append(EscapeField(i));
			}

			// Every field gets a leading comma, so the first one is cut off.
			return builder.Length <= 0 ? "" : builder.ToString().Substring(1);
		}

		static string EscapeField(string value)
		{
			var builder = new StringBuilder();

			if (string.IsNullOrEmpty(value))
				return "";

			var neesPack = false;

			foreach (var i in value)
			{
				if (i == Quote)
				{
					builder.Append("\"\"");
					neesPack = true;
				}
				else if (i == Separator)
				{
					neesPack = true;
					builder.Append(i);
				}
				else
					builder.Append(i);
			}

			return neesPack ? "\"" + builder.ToString() + "\"" : value;
		}
	}
}
