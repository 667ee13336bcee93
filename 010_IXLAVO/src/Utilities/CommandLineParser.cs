/*
 * Parses -name, --name, /name and name=value arguments into a case-insensitive dictionary at
 * construction, then returns typed values with a fallback default.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace Utilities
{
	public class CommandLineParser
	{

		public CommandLineParser(string[] args)
		{
			Arguments = args;
			ParseArguments();
		}

		/// <summary>
		/// A value must start with a non-space character; e.g. "--port = COM3" yields option port
		/// with value COM3.
		/// </summary>
		protected const string OptionPattern = @"^(--|-|/)((?<option>\w+)\s*=\s*(?<value>\S.*)|(?<option>\w+))$";
		protected string[] Arguments;

		protected static Regex OptionRegex = new Regex(OptionPattern, RegexOptions.Compiled);

		protected Dictionary<string, string> Options = new Dictionary<string, string>(StringComparer.InvariantCultureIgnoreCase);


		public int Count
		{
			get
			{
				return Options.Count;
			}
		}

		private void ParseArguments()
		{
			foreach (string item in Arguments)
			{
				var t = OptionRegex.Match(item);
				if (t.Success)
				{
					var optionGroup = t.Groups["option"];
					var valueGroup = t.Groups["value"];
					if (optionGroup.Success)
					{
						var key = optionGroup.Value;
						var value = valueGroup.Value;
						// A bare flag has no value, so it is stored as "True"; a repeated name
						// keeps its last value.
						if (value.Length == 0)
						{
							value = bool.TrueString;
						}
						Options[key] = value;
					}
				}
			}
		}

		public T GetOption<T>(string name, T defaultValue)
		{
			if (!Options.TryGetValue(name, out string text))
				return defaultValue;

			T result = defaultValue;
			try
			{
				// Failed conversions are swallowed and defaultValue is returned.
				result = (T)Convert.ChangeType(text, typeof(T));
			}
			catch (Exception)
			{
			}
			return result;
		}
	}
}
