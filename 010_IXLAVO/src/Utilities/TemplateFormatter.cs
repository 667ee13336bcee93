/*
 * Fills placeholders in a template with values read from an object's property paths. The
 * constructor picks the template text for a language through TranslationStore, then collects
 * tokens and then computes their values, and this order is required because values are built from
 * the token list. Simple tokens come from formatRegex and are kept only if their path exists on
 * the object; complex tokens come from tokenRegex and carry an optional format and default. Render
 * replaces each placeholder text with its value and then swaps two marker strings.
 */
using System;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml.Serialization;
using System.Collections.Generic;
using System.Linq;

namespace Utilities
{
	public class TemplateFormatter
	{
		
		private string format;
		
		private object obj;
		
		private List<TemplateFormatter.FormatToken> tokens;
		
		/// <summary>
		/// Without a language, the current translation culture name picks the template text.
		/// </summary>
		public TemplateFormatter(object obj, string format) : this(obj, format, Translator.ResolveTranslationCulture().Name) { }
		
		/// <summary>
		/// Maps placeholder text exactly as it appears in the template to its rendered value.
		/// </summary>
		private Dictionary<string, string> values = new Dictionary<string, string>();
		public TemplateFormatter(object obj, string format, string targetlanguageCultureName)
		{
            TranslationStore cNameSerializer = new TranslationStore();
            cNameSerializer.LoadSource(format);
            // A null format leaves the store empty, so the best match is an empty string.
            this.format = cNameSerializer.FindBestMatch(targetlanguageCultureName);
			this.obj = obj;
			Tokens = new List<TemplateFormatter.FormatToken>();
			PopulateParameters();
			PopulateValues();
		}
		
		/// <summary>
		/// The patterns are resolved once at type load and shared by all instances.
		/// </summary>
		private static Regex formatRegex = new Regex(ErrorMessages.Resolve(17665), RegexOptions.Compiled);
		private static Regex tokenRegex = new Regex(ErrorMessages.Resolve(17688), RegexOptions.Compiled);
		private static Regex defaultStrings = new Regex(ErrorMessages.Resolve(17707), RegexOptions.Compiled);
		
		internal List<TemplateFormatter.FormatToken> Tokens
		{
			get { return this.tokens; }
			private set { this.tokens = value; }
		}
		
		/// <summary>
		/// Replacement runs in sequence on one builder, so text inserted for one key can be matched
		/// by a later key.
		/// </summary>
		public string Render()
		{
			StringBuilder returnString = new StringBuilder(this.format);
			foreach (KeyValuePair<string, string> keyValuePair in this.values)
			{
				returnString.Replace(keyValuePair.Key, keyValuePair.Value);
			}
			// The two markers stripped in PopulateParameters are only swapped here, after all
			// placeholders are filled.
			returnString.Replace(ErrorMessages.Resolve(17649), ErrorMessages.Resolve(17654));
			returnString.Replace(ErrorMessages.Resolve(17657), ErrorMessages.Resolve(17662));
			return returnString.ToString();
		}
		
		public string Render(bool onlyWhiteSpace)
		{
			StringBuilder returnString = new StringBuilder(this.format);
			foreach (KeyValuePair<string, string> keyValuePair in this.values)
			{
				// With onlyWhiteSpace false every value is substituted; otherwise blank values leave
				// their placeholder in place.
				if (!string.IsNullOrWhiteSpace(keyValuePair.Value) || !onlyWhiteSpace)
				{
					returnString.Replace(keyValuePair.Key, keyValuePair.Value);
				}
			}
			returnString.Replace(ErrorMessages.Resolve(17649), ErrorMessages.Resolve(17654));
			returnString.Replace(ErrorMessages.Resolve(17657), ErrorMessages.Resolve(17662));
			return returnString.ToString();
		}
		
		private void PopulateParameters()
		{
			// Clearing keeps repeated calls from piling up tokens.
			this.Tokens.Clear();
			PopulateFieldTokens();
			// The markers are removed only for complex matching; field tokens are matched on the
			// raw format.
			string cleanFormat = this.format.Replace(ErrorMessages.Resolve(17649), "").Replace(ErrorMessages.Resolve(17657), "");

			foreach (Match match in tokenRegex.Matches(cleanFormat))
			{
				// Complex tokens are added without checking their path; PopulateValues then falls
				// back to their default.
				this.Tokens.Add(new FormatToken(FormatToken.TokenKind.Complex, match.Value));
			}
		}
		
		private void PopulateFieldTokens()
		{
			if (this.format == null)
			{
				return;
			}
			Match tokenMatch = formatRegex.Match(this.format);
			while (tokenMatch.Success)
			{
				FormatToken token = new FormatToken(FormatToken.TokenKind.Simple, tokenMatch.Value);
				bool containsProperty = TypeHelper.PathExists(this.obj, token.FieldName);
				if (containsProperty)
				{
					this.Tokens.Add(token);
				}
				// A kept token is skipped past its end plus one; a rejected match moves on by one
				// character so a later candidate can be found. Example: a match at index 5 of
				// length 7 resumes at 13 if kept, at 6 if not.
				int nextIndex = tokenMatch.Index + 1 + (containsProperty ? tokenMatch.Length : 0);
				if (nextIndex >= this.format.Length)
				{
					    break;
				}
				tokenMatch = formatRegex.Match(this.format, nextIndex);
			}
		}
		
		private void PopulateValues()
		{
			// Distinct uses FormatToken equality, so the same placeholder with the same field and
			// format is valued once.
			foreach (FormatToken token in this.Tokens.Distinct())
			{
				object val;
				// A missing path or a null value gives the token's default, or an empty string.
				if (TypeHelper.TryGetPathValue(this.obj, token.FieldName, out val) && val != null)
				{
					string formattedValue = token.FormatValue(val);
					this.values[token.FormatParameter] = formattedValue;
				}
				else
				{
					this.values.Add(token.FormatParameter, string.IsNullOrEmpty(token.DefaultValue) ? "" : token.DefaultValue);
				}
			}
		}
		
		internal class FormatToken : IEquatable<TemplateFormatter.FormatToken>
		{
			/// <summary>
			/// Simple tokens use the whole match as placeholder and trim '%' for the field name, so
			/// "%Name%" gives "Name".
			/// </summary>
			public FormatToken(TokenKind type, string match)
			{
				if (type == TokenKind.Simple)
				{
					this.FormatParameter = match;
					this.FieldName = match.Trim(new char[]
					{
						'%'
					});
					return;
				}
				this.FormatParameter = match;
				this.DefaultValue = TemplateFormatter.defaultStrings.Match(match).Value;
				// For an input such as "{Date:dd.MM}", dropping the first character, trimming '}'
				// and splitting on ':' gives field "Date"; Format is everything after "Date:", so
				// "dd.MM" and any further colons stay in it.
				string noDefaultMatch = string.IsNullOrWhiteSpace(this.DefaultValue) ? match : match.Replace(this.DefaultValue, "");
				char[] trimChars = new char[]
				{
					'}'
				};
				char[] trimChars2 = new char[]
				{
					':'
				};
				string[] fieldNameParams = noDefaultMatch.Substring(1).Trim(trimChars).Split(trimChars2);
				this.FieldName = fieldNameParams[0];
				if (fieldNameParams.Length >= 2)
				{
					this.Format = noDefaultMatch.Substring(this.FieldName.Length + 2).TrimEnd(new char[]
					{
						'}'
					});
				}
				char[] trimChars3 = new char[]
				{
					'|'
				};
				// A failed Match has an empty Value, so DefaultValue is never null here.
				this.DefaultValue = this.DefaultValue?.Trim(trimChars3);
			}
			
			public string FormatParameter { get; set; }
			
			public string FieldName { get; set; }
			
			public string Format { get; set; }
			
			public string DefaultValue { get; set; }
			
			/// <summary>
			/// With a format, IFormattable values format with a null provider and other values via
			/// string.Format; without one, enums use their description.
			/// </summary>
			internal string FormatValue(object val)
			{
				string strval = val?.ToString();
				try
				{
					if (!string.IsNullOrWhiteSpace(this.Format))
					{
						if (val is TimeSpan || val is TimeSpan?)
						{
							TimeSpan ts = (TimeSpan)val;
							strval = ts.ToString(this.Format);
						}
						if (val is IFormattable)
						{
							strval = ((IFormattable)val).ToString(this.Format, null);
						}
						else if (val != null)
						{
							strval = string.Format("{0:" + this.Format + "}", val);
						}
					}
					else if (val is Enum)
					{
						strval = DescriptionEnumConverter.ToDescription((Enum)val);
					}
				}
				catch (Exception ex)
				{
					IXLAVO.Logging.Log.WriteException(IXLAVO.Logging.LogLevel.Error, ex, "Formatting String '{0}' could not be applied on type '{1}'.", new object[]
					{
						this.Format,
						val?.GetType()?.Name
					});
					// On a formatting error the placeholder itself is returned, so Render leaves
					// it unchanged in the output.
					return this.FormatParameter;
				}
				if (strval == null)
				{
					if (!string.IsNullOrEmpty(this.DefaultValue))
					{
						return this.DefaultValue;
					}
					// A null result with no default falls back to the text from
					// ErrorMessages.Resolve(20289).
					return ErrorMessages.Resolve(20289);
				}
				else
				{
					if (strval == "")
					{
						if (!string.IsNullOrEmpty(this.DefaultValue))
						{
							return this.DefaultValue;
						}
						return "";
					}
					return strval;
				}
			}
			
			public override bool Equals(object obj)
			{
				return this.Equals(obj as TemplateFormatter.FormatToken);
			}
			
			public bool Equals(TemplateFormatter.FormatToken other)
			{
				return other != null && CommonHelpers.ObjectsEqual(other.FieldName, this.FieldName) && 
				                       CommonHelpers.ObjectsEqual(other.FormatParameter, this.FormatParameter) && 
				                       CommonHelpers.ObjectsEqual(other.Format, this.Format);
			}
			
			/// <summary>
			/// Hashes only FieldName, which stays consistent with Equals because equal tokens share
			/// a FieldName.
			/// </summary>
			public override int GetHashCode()
			{
				return this.FieldName.GetHashCode();
			}
			
			internal enum TokenKind
			{
				Simple = 0,
				Complex = 1
			}
		}
	}
}
