using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace IXLAVO.Util
{
  /// <summary>
  /// Parses options of the form -name, --name, /name and name=value, with names matched
  /// case-insensitively.
  /// </summary>
  public class CommandLineArgsParser
  {
    #region patterns

    /// <summary>
    /// Breakdown of this regular expression:
    /// (--|-|/)            Any of the leading option markers
    /// (?<option>\w+)      The option name
    /// \s*=\s*             The equals sign, with optional whitespace around it
    /// (?<value>\S.*)      The value, starting with a non-whitespace character
    /// |                   OR
    /// (?<option>\w+)      A flag without a value
    /// $                   The end of the argument
    /// </summary>
    protected const string REGEX_PARSE_ARGS = @"(--|-|/)((?<option>\w+)\s*=\s*(?<value>\S.*)|(?<option>\w+))$";

    #endregion

    protected string[] m_args;
    protected Dictionary<string, string> m_optionValues = new Dictionary<string, string>(StringComparer.InvariantCultureIgnoreCase);

    public CommandLineArgsParser(string[] args)
    {
      m_args = args;
      onAfterInitialize();
    }

    protected static Regex s_optionRegex = new Regex(REGEX_PARSE_ARGS, RegexOptions.Compiled);

    private void onAfterInitialize()
    {
      // Arguments not matching the pattern, such as plain values, are ignored.
      foreach (var arg in m_args)
      {
        var match = s_optionRegex.Match(arg);
        if (match.Success)
        {
          var g1 = match.Groups["option"];
          var g2 = match.Groups["value"];
          if (g1.Success)
          {
            string key = g1.Value;
            string value = g2.Value;
            // A flag without a value is stored as "True", so Get<bool> returns true.
            if (value.Length == 0) value = bool.TrueString;

            //else set/overwrite the value to the specified value
            m_optionValues[key] = value;
          }
        }
      }
    }

    public int Count { get { return m_optionValues.Count; } }

    /// <summary>
    /// Returns defaultValue when the key is missing or the value cannot be converted to T.
    /// </summary>
    public T Get<T>(string strKey, T defaultValue)
    {
      string strValue;
      if (!m_optionValues.TryGetValue(strKey, out strValue))
        return defaultValue;

      T value = defaultValue;
      try
      {
        // Convert.ChangeType uses the current culture, so "1.5" may fail to parse as a number in
        // some cultures.
        value = (T)Convert.ChangeType(strValue, typeof(T));
      }
      catch (Exception) { }
      return value;
    }
  }
}
