using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace BrivaRia.GeneralTools
{

	public class DelimitedKeyValuePairs : Dictionary<string, string>
	{

		private char mDelimitor;

		public DelimitedKeyValuePairs(char delimitor, string strNameValuePairs = null)
		{

			mDelimitor = delimitor;

			if (string.IsNullOrEmpty(strNameValuePairs) == false)
			{
				// Values are split with '"' as the qualifier and trimmed, so a quoted value may
				// contain the delimiter; a token wholly enclosed in quotes has them stripped.
				string[] Tokens = SplitOutsideQuotes(strNameValuePairs, mDelimitor);
				int EqualsIndex = -1;
				if (Tokens != null && Tokens.Length > 0)
				{
					foreach (string Token in Tokens)
					{
						if (string.IsNullOrWhiteSpace(Token) == false)
						{
							EqualsIndex = Token.IndexOf('=');
							// Zero also fails, so a token starting with '=' (empty name) is
							// rejected like one with no '=' at all.
							if (EqualsIndex <= 0)
							{
								throw new System.Exception("Missing '=' symbol uin " + strNameValuePairs + ".");
							}
							string strName = (Token.Substring(0, EqualsIndex));
							string strValue = Token.Substring(EqualsIndex + 1);

							// Now strip off surrounding Quote if the value begins
							// AND ends with quotes...
							if (strValue.StartsWith("\""))
							{
								// A value that begins with a quote but does not end with one is
								// kept as it stands.
								if (strValue.EndsWith("\""))
								{
									strValue = strValue.Substring(1, strValue.Length - 2);
								}
							}
							// Add throws on a repeated name, so "a=1;a=2" fails rather than
							// keeping the last value.
							this.Add(strName, strValue);
						}
					}
				}
			}
		}

		private static string[] SplitOutsideQuotes(string strText, char delimitor)
		{
			List<string> tokens = new List<string>();
			StringBuilder current = new StringBuilder();
			bool inQuotes = false;
			foreach (char c in strText)
			{
				// A quote opens only at the start of a token or of a value, as Serialize writes it,
				// so a lone quote inside a value does not swallow the pairs after it.
				if (c == '\"')
				{
					string strSoFar = current.ToString().Trim();
					inQuotes = inQuotes ? false : (strSoFar.Length == 0 || strSoFar.EndsWith("="));
				}
				if (c == delimitor && !inQuotes)
				{
					tokens.Add(TrimToken(current.ToString()));
					current.Clear();
				}
				else
				{
					current.Append(c);
				}
			}
			tokens.Add(TrimToken(current.ToString()));
			return tokens.ToArray();
		}

		private static string TrimToken(string strToken)
		{
			string trimmed = strToken.Trim();
			if (trimmed.Length >= 2 && trimmed.StartsWith("\"") && trimmed.EndsWith("\""))
			{
				trimmed = trimmed.Substring(1, trimmed.Length - 2);
			}
			return trimmed;
		}

		public void SetKeyValuePair(string strKey, string strValue)
		{
			if (ContainsKey(strKey))
			{
				this[strKey] = strValue;
			}
			else
			{
				Add(strKey, strValue);
			}
		}

		public string Serialize()
		{
			StringBuilder strBuilder = new StringBuilder();
			string strValue;
			foreach (KeyValuePair<string, string> pair in this)
			{
				strValue = pair.Value;
				// Only values holding the delimiter are quoted; a value holding a quote is written
				// as is. A null value throws here.
				if (strValue.Contains(mDelimitor))
				{
					strValue = "\"" + strValue + "\"";
				}
				strBuilder.Append(pair.Key).Append("=").Append(strValue).Append(mDelimitor);
			}

			// Drops the delimiter appended after the last pair; an empty dictionary yields "".
			return strBuilder.ToString().TrimEnd(mDelimitor);
		}

		public string GetValue(string strKey)
		{
			if (ContainsKey(strKey))
			{
				return this[strKey];
			}
			else
			{
				return null;
			}
		}

	}


}
