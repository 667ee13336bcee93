/*
 * Splits a single CSV line into trimmed fields and builds CSV lines from field values, quoting any
 * value that holds a comma, quote or carriage return. ParseCSV walks the characters once, tracking
 * whether a quote is open, while EncodeCSV joins the output of EncodeValue. EncodeCSVDispalyString
 * only joins values with ", " and applies no quoting.
 */
using System;
using System.Collections.Generic;
using System.Management;
using System.Text;

namespace IXLAVO.Util
{
	public static class CSVEncoding
	{
		private const char FieldSeparator = ',';
		private const char QuoteCharacter = '"';
		private const char CRChar = '\r';

		public static List<string> ParseCSV(string csvLine)
		{
			List<string> retval = new List<string>();

			int i = 0;
			int fieldStart = 0;
			int fieldLength = 0;
			bool quoteOpen = false;

			// The added CR closes the last field, so "a,b" becomes "a,b\r" and yields "a" then
			// "b"; a null line throws here.
			if (!csvLine.EndsWith(CRChar.ToString()))
				csvLine += CRChar;

			while (i < csvLine.Length)
			{
				char c = csvLine[i];

				if (c == '"')
				{
					// A doubled quote toggles twice and leaves the state unchanged, so commas
					// inside "x,y" only extend fieldLength.
					quoteOpen = !quoteOpen;
				}

				if (!quoteOpen)
				{
					if (c == FieldSeparator || c == CRChar || i == csvLine.Length - 1)
					{
						string field = null;
						// the above logic misses the center " in ""foo"".  So check that we are parsing 
						if (csvLine[fieldStart] == '"')
							field = csvLine.Substring(fieldStart + 1, fieldLength - 2).Replace("\"\"", "\"");
						else
						{
							field = csvLine.Substring(fieldStart, fieldLength);
							field = field.Replace("\"\"", "\"");
						}

						// Trim drops the space after a separator, so "a, b" yields "b".
						retval.Add(field.Trim());
						fieldStart = i + 1;
						fieldLength = 0;
					}
					else
					{
						++fieldLength;
					}
				}
				else
				{
					++fieldLength;
				}

				++i;
			}

			return retval;
		}

		public static string EncodeCSVDispalyString(IEnumerable<string> fields)
		{
			return String.Join(", ", fields);
		}

		public static string EncodeCSV(IEnumerable<string> fields)
		{
			StringBuilder sb = new StringBuilder();

			foreach (string field in fields)
			{
				// A separator goes before every value and the leading one is removed below; ["a",
				// null] gives "a,".
				sb.Append(FieldSeparator);
				sb.Append(EncodeValue(field));
			}

			if (sb.Length > 0)
				return sb.ToString(1, sb.Length - 1);
			return "";
		}

		/// <summary>
		/// Encode based on the rule here:  https://support.esri.com/en/technical-article/000004723
		/// </summary>
		private static string EncodeValue(string s)
		{
			StringBuilder sb = new StringBuilder();

			if (string.IsNullOrEmpty(s))
				return "";

			bool quoteNeeded = false;
			foreach (char c in s)
			{
				if (c == QuoteCharacter)
				{
					// Embedded quotes are doubled, so a"b is written as "a""b".
					sb.Append("\"\"");
					quoteNeeded = true;
				}
				else
				{
					// Commas, quotes and CRs force quoting. An LF inside a field is written
					// as-is.
					if (c == FieldSeparator || c == CRChar)
						quoteNeeded = true;
					sb.Append(c);
				}
			}

			if (!quoteNeeded)
				return s;

			return QuoteCharacter + sb.ToString() + QuoteCharacter;
		}
	}
}
