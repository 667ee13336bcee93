/*
 * Parses a semicolon-separated, case-insensitive filter into include and exclude terms. ShouldHide
 * hides text that contains any exclude term. When include terms exist, it also hides text that
 * contains none of them.
 */
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace ZenlaLor
{
	public class text_filter
	{
		private readonly List<string> m_include = new List<string>();
		private readonly List<string> m_exclude = new List<string>();
        public text_filter()
        {

        }
		/// <summary>
		/// Lowercases the input and splits it at semicolons, trimming spaces and surrounding
		/// quotes. For example, "Error; -Timeout" gives the include term "error" and the exclude
		/// term "timeout". Every leading dash is stripped, and a lone "-" is ignored.
		/// </summary>
		public text_filter(string sValue)
		{
		    sValue = sValue.ToLower();
	        Regex regexObj = new Regex(@" (?: ;|^ )
	                                    (
	                                     ""[^""]*""
	                                     | [^;]*
	                                    )",RegexOptions.IgnorePatternWhitespace);
			foreach (Match matchResults in regexObj.Matches(sValue))
			{
			    string val = matchResults.Groups[1].Value.Trim().Trim('"');
                if (val.Length > 0)
                {
                    if (val[0] == '-')
                    {
                        if (val.Length > 1)
                        {
                            val=val.TrimStart('-');
                            m_exclude.Add(val);
                        }
                    }
                    else
                    {
                        m_include.Add(val);
                    }
                }
			}
		}

	    /// <summary>
	    /// Exclude terms take precedence. With include "error" and exclude "disk", "Disk error" is
	    /// hidden, while "Net error" is shown.
	    /// </summary>
	    public bool ShouldHide(string sValue)
	    {
            if (m_exclude.Count==0 && m_include.Count==0)
                return false;

            foreach (string exclude in m_exclude)
            {
                if (sValue.ToLower().Contains(exclude))
                    return true;
            }
	        

	        if (m_include.Count==0)
	            return false;
	        
	        bool rtn = true;

	        foreach (string include in m_include)
	        {
                if (sValue.ToLower().Contains(include))
                    return false;
            }

            return rtn;
        }
	}
}
