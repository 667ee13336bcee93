/*
 * Turns a possibly dotted member name into a prefixed name made only of letters and digits,
 * numbering repeats so each name is unique within one generator instance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace App.Persistence
{
    internal sealed class ParameterNameGenerator
    {
        private readonly string _paramPrefix;
        private readonly Dictionary<string, int> _namesCount = new Dictionary<string, int>();
        public ParameterNameGenerator(string paramPrefix)
        {
            _paramPrefix = paramPrefix;
        }

        public ParameterNameGenerator() : this("@") { }

        public string Generate(string parameterName)
        {
            // For example, "User.First-Name" keeps "First-Name" and drops the hyphen to give
            // "FirstName"; the first call returns "@FirstName" and the second returns
            // "@FirstName_2", because the counter starts at 1 and is pre-incremented.
            parameterName = GetAlphaNumeric(parameterName.Substring(parameterName.LastIndexOf('.') + 1));
            if (_namesCount.ContainsKey(parameterName))
                return string.Format("{0}{1}_{2}", _paramPrefix, parameterName, ++_namesCount[parameterName]);

            _namesCount.Add(parameterName, 1);

            return string.Format("{0}{1}", _paramPrefix, parameterName);
        }

        string GetAlphaNumeric(string value)
        {
            StringBuilder rslt = new StringBuilder();
            foreach (var ch in value)
                if (char.IsLetterOrDigit(ch))
                    rslt.Append(ch);
            return rslt.ToString();
        }
    }
}
