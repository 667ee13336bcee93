/*
 * Splits delimited text into fields one at a time, taking each field off the front of
 * RemainingContent on every GetNextToken call until it becomes null. A field that starts with the
 * optional qualifier may contain delimiters and doubled qualifiers. If its closing qualifier is
 * missing, the optional callback supplies more lines, which are joined on with "\r\n". GetTokens
 * drains the remaining fields into an array.
 */
using System;
using System.Collections.Generic;

namespace BrivaRia.GeneralTools
{
	public class DelimitedStringParser
	{

		public class StringParsingException : Exception
		{
			public StringParsingException(string strErrorMsg) : base(strErrorMsg)
			{
			}
		}

		/// <summary>
		/// Called only while a qualified field lacks its closing qualifier; returning null makes
		/// GetNextToken throw.
		/// </summary>
		public delegate string GetNextLineCallback();

		private string mRemainingContent;

		private char mcDelimitor = ',';
		private readonly char? mchTextQualifier = null;
		private readonly bool mbTrimWritespaces = false;

		private readonly GetNextLineCallback _getNextLineCallback;

		public DelimitedStringParser(string strContent, char cDelimitor = ',', char? cFieldQualifier = null, bool bTrimWritespaces = false, GetNextLineCallback getNextLineCallback = null)
		{

			if (cFieldQualifier.HasValue)
			{
				if (cFieldQualifier.Value == cDelimitor)
				{
					throw new Exception("Cannot use same character for both delimitor and field qualifier.");
				}
			}

			SetDelimitor(cDelimitor);

			RemainingContent = strContent;
			mchTextQualifier = cFieldQualifier;
			mbTrimWritespaces = bTrimWritespaces;
			_getNextLineCallback = getNextLineCallback;
		}

		public string RemainingContent
		{
			get
			{
				return mRemainingContent;
			}
			private set
			{
				mRemainingContent = value;
			}
		}

		/// <summary>
		/// Rejects ASCII letters, the digits 1 to 9 and underscore; any other char is accepted as a
		/// delimiter.
		/// </summary>
		private bool IsValidSeparator(char c)
		{
			if ((('1' <= c) && (c <= '9')) ||
				 (('a' <= c) && (c <= 'z')) ||
				 (('A' <= c) && (c <= 'Z')) ||
				  (c == '_'))
			{
				return false;
			}

			return true;
		}

		private void SetDelimitor(char c)
		{

			if (IsValidSeparator(c) == false)
			{
				throw new StringParsingException("Delimitor '" + c.ToString() + "' contains invalid characters.");
			}

			mcDelimitor = c;
		}

		/// <summary>
		/// Returns null once the content is used up, so callers loop until null.
		/// </summary>
		public string GetNextToken()
		{

			if (RemainingContent == null)
			{
				return null;
			}

			string strResult = null;
			bool bQualifiedToken = false;

			int TextQualifierIndex = -1;
			int nextDelimitedIndex = -1;

			if (mchTextQualifier != null)
			{
				if (RemainingContent != null)
				{
					if (RemainingContent.Length > 0)
					{
						if (RemainingContent[0] == mchTextQualifier)
						{
							// Searching from index 1 skips the opening qualifier. A qualifier
							// followed by another is an escaped pair, so the search jumps past
							// both; the pair stays doubled in the returned text.
							TextQualifierIndex = RemainingContent.IndexOf((char)mchTextQualifier, 1);
							while ((TextQualifierIndex >= 0) && (RemainingContent.Length > (TextQualifierIndex + 1)) && (RemainingContent[TextQualifierIndex + 1] == (char)mchTextQualifier))
							{
								TextQualifierIndex = RemainingContent.IndexOf((char)mchTextQualifier, TextQualifierIndex + 2);
							}
							if (TextQualifierIndex < 0)
							{
								if (_getNextLineCallback == null)
								{
									throw new Exception("Unterminated Text Qualifier Character at: " + RemainingContent.Replace(@"\", "{\\}").Replace(Environment.NewLine, @"\r\n") + ".");
								}
								else
								{
									while (true)
									{
										string strNextLine = _getNextLineCallback();
										if (strNextLine == null)
										{
											throw new Exception("Unterminated Text Qualifier Character at: " + RemainingContent.Replace(@"\", "{\\}").Replace(Environment.NewLine, @"\r\n") + ".");
										}
										else
										{
											// After each appended line, the search restarts from
											// index 1 over the whole joined text.
											RemainingContent = RemainingContent + "\r\n" + strNextLine;
											TextQualifierIndex = RemainingContent.IndexOf((char)mchTextQualifier, 1);
										}
										while ((TextQualifierIndex >= 0) && (RemainingContent.Length > (TextQualifierIndex + 1)) && (RemainingContent[TextQualifierIndex + 1] == (char)mchTextQualifier))
										{
											TextQualifierIndex = RemainingContent.IndexOf((char)mchTextQualifier, TextQualifierIndex + 2);
										}

										if (TextQualifierIndex >= 0)
										{
											break;
										}
									}
								}
							}
							// Only the delimiter, or the end of the text, may follow the closing
							// qualifier.
							if (RemainingContent.Length > TextQualifierIndex + 1)
							{
								if (RemainingContent[TextQualifierIndex + 1] != mcDelimitor)
								{
									throw new Exception("Missing delimited character after location " + RemainingContent + ").");
								}
							}
							// After the delimiter.
							nextDelimitedIndex = RemainingContent.IndexOf(mcDelimitor, TextQualifierIndex + 1);
							// Offset by 1 because we remove the text qualifier, by setting the length of the string = length - 2
							// In addition, we have to offset 1 more because we don't include the '+1' offset from the end of the delimited string
							strResult = RemainingContent.Substring(1, TextQualifierIndex - 1);
							// Example: for "a,b",c with '"' as the qualifier, the closing
							// qualifier is at 4, so the token is a,b and the rest becomes c. With
							// no delimiter after the field, the rest becomes null.
							RemainingContent = nextDelimitedIndex > 0 ? RemainingContent.Substring(nextDelimitedIndex + 1) : null;
							bQualifiedToken = true;
						}
					}
				}
			}

			if (bQualifiedToken == false)
			{
				nextDelimitedIndex = RemainingContent.IndexOf(mcDelimitor);
				// With no delimiter left, this is the last field. For a, the second call sees ""
				// and returns it, so a trailing delimiter yields an empty last field.
				if (nextDelimitedIndex < 0)
				{
					strResult = RemainingContent;
					RemainingContent = null;
				}
				else
				{
					strResult = RemainingContent.Substring(0, nextDelimitedIndex);
					RemainingContent = RemainingContent.Substring(nextDelimitedIndex + 1);
				}
			}

			// Qualified fields are trimmed too, after their qualifiers are removed.
			if (mbTrimWritespaces)
			{
				strResult = strResult.Trim();
			}
			return strResult;
		}

		public string[] GetTokens()
		{
			List<string> Results = new List<string>();

			string strNextValue = null;

			while ((strNextValue = GetNextToken()) != null)
			{
				Results.Add(strNextValue);
			}

			// Null comes back only when the content was already null, since an empty string still
			// yields one empty token.
			if (Results.Count <= 0)
			{
				return null;
			}

			return Results.ToArray();
		}

	}


}
