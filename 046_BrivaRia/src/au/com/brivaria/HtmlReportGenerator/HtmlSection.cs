/*
 * Builds a tree of template sections from HTML text with {{name}} placeholders and nested repeat
 * blocks, then renders it from a DataStructure tree. Parsing checks the tags, then keeps finding
 * the first remaining repeat block. It parses that block's body into a child section, stores the
 * child by name and replaces the block with a marker holding the child's numeric id. Rendering
 * HTML-escapes each value and fills its placeholders. It then replaces each marker with the
 * combined output of the matching child section for every child data item. A container section
 * repeats its own template, with at most its configured number of items in each copy.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace au.com.brivaria.HtmlReportGenerator
{
    public class HtmlSection
    {
        // Fields
        protected static int s_iSectionsCount;
        /// <summary>
        /// Id taken from the static counter shared by all instances; it forms the #tmpl#id#tmpl#
        /// marker that tells the parent template where this section's output goes.
        /// </summary>
        private readonly int m_iSectionNumberId;
        /// <summary>
        /// Left at its default, RootDocument, unless a parent's parser sets it; only parsed
        /// children ever get the other two values.
        /// </summary>
        protected SectionType m_enSectionType;
        protected string m_strSectionName;
        /// <summary>
        /// After parsing, this holds the template with every repeat block replaced by its child's
        /// marker.
        /// </summary>
        protected string m_strHtmlTemplate;
        /// <summary>
        /// Stays null until the first child block is parsed; it is keyed by section name, so a name
        /// used twice in one template makes Add throw.
        /// </summary>
        protected Dictionary<string, HtmlSection> m_dictChildSections;

        // Properties
        protected int m_iMaximumRepeatsPerContainer { get; set; }

        public HtmlSection(string strSectionName)
        {
            m_strSectionName = strSectionName;

            // Post-increment, so the first section created gets id 0, the next 1, and so on.
            m_iSectionNumberId = s_iSectionsCount++;
        }

        public void ParseHtmlTemplateFile(string strTemplateFilePath)
        {
            StreamReader sr = new StreamReader(strTemplateFilePath);
            ParseHtmlTemplate(sr.ReadToEnd());
            sr.Close();
        }

        public void ParseHtmlTemplate(string strHtmlTemplate)
        {
            m_strHtmlTemplate = strHtmlTemplate;

            // test to see if any bad tags exist
            BrivaRia.GeneralTools.Tag tagValue = null;
            // Each search resumes two characters after the previous tag's start; any tag name that
            // contains another "{{" aborts parsing.
            while ((tagValue = BrivaRia.GeneralTools.StringTools.GetNextTag(m_strHtmlTemplate, "{{", "}}", '|', tagValue == null ? 0 : tagValue.StartIndex + 2)) != null)
            {
                if (tagValue.TagName.Contains("{{"))
                    throw new Exception("Bad tag name");
            }

            int iRepeatSizeSearch;
            int iIndexTag;
            string[] vals = null;
            // Each pass cuts the first remaining repeat block out of m_strHtmlTemplate, so the
            // loop ends once no opening repeat tag is left.
            while (true)
            {
                int iRepeatTagStart = m_strHtmlTemplate.IndexOf(Tags.RepeatStart);

                if (iRepeatTagStart < 0)
                {
                    // no more repeat tags
                    break;
                }

                int iRepeatTagEnd = m_strHtmlTemplate.IndexOf(Tags.RepeatEnd, iRepeatTagStart + 2);
                int iRepeatSizeTagEnd = m_strHtmlTemplate.IndexOf(Tags.RepeatSizeEnd, iRepeatTagStart + 2);

                if (iRepeatTagEnd < 0 && iRepeatSizeTagEnd < 0)
                {
                    throw new Exception($"HTML template is corrupt. Expected tag '{Tags.RepeatEnd}'");
                }

                // which of the two end tags comes first?
                if (iRepeatTagEnd < 0 || iRepeatTagEnd > iRepeatSizeTagEnd)
                {
                    // size end tag comes first
                    iRepeatTagEnd = -1;
                    // When the size end tag comes first, iRepeatTagEnd is cleared to -1, so a
                    // container-type tag later fails the iRepeatTagEnd <= 0 check, because a
                    // container needs the repeat end before the size end.
                    iIndexTag = iRepeatSizeTagEnd;
                }
                else
                {
                    // repeat end tag comes first
                    iIndexTag = iRepeatTagEnd;
                }

                string strFullRepeatTag = m_strHtmlTemplate.Substring(iRepeatTagStart, iIndexTag - iRepeatTagStart);

                if (!strFullRepeatTag.EndsWith(Tags.RepeatTagSuffix))
                {
                    throw new Exception($"HTML template is corrupt. Expected tag '{Tags.RepeatEnd}'");
                }

                // search for the location of the matching end tag
                string strEndTagToSearchFor = $"{strFullRepeatTag.Substring(0, strFullRepeatTag.Length - 5)}{Tags.RepeatTagSuffix}";
                iRepeatSizeSearch = m_strHtmlTemplate.IndexOf(strEndTagToSearchFor, iRepeatTagStart);
                if (iRepeatSizeSearch < 0)
                {
                    throw new Exception("HTML template is corrupt. Expecting a matching end tag");
                }

                // The opening tag must split on '-' into exactly three parts (type, section name,
                // suffix), so a section name cannot contain '-'.
                vals = strFullRepeatTag.Split('-');
                if (vals.Length != 3)
                {
                    throw new Exception($"HTML template tag is corrupt. Expected tag of the form '{Tags.RepeatTagSuffix}'");
                }

                string strSectionType = vals[0].Substring(3);
                string strSectionName = vals[1];

                if (vals[2].ToLower() != Tags.RepeatTagSuffix)
                {
                    throw new Exception($"HTML template tag is corrupt. Expected '{Tags.RepeatTagSuffix}'");
                }

                // The outer pair (the last Tags.TagEnd before the opening tag and the first
                // Tags.TagStart after the closing tag) bounds the text that gets replaced. The
                // inner pair bounds the child's own template.
                int iRepeatIndexEnd = m_strHtmlTemplate.LastIndexOf(Tags.TagEnd, iRepeatTagStart);
                int iRepeatIndexStart = m_strHtmlTemplate.IndexOf(Tags.TagStart, iRepeatIndexEnd) + 2;

                int iRepeatSizeIndexEnd = m_strHtmlTemplate.LastIndexOf(Tags.TagEnd, iRepeatSizeSearch);
                int iRepeatSizeIndexStart = m_strHtmlTemplate.IndexOf(Tags.TagStart, iRepeatSizeSearch) + 2;

                if (iRepeatIndexEnd < 0 || iRepeatIndexStart < 0 || iRepeatSizeIndexEnd < 0 || iRepeatSizeIndexStart < 0)
                {
                    throw new Exception($"HTML template is corrupt. Expected tag '{Tags.RepeatTagSuffix}'");
                }

                HtmlSection sectionRepeated = new HtmlSection(strSectionName);
                if (strSectionType == Tags.RepeatTag)
                {
                    if (iRepeatTagEnd <= 0)
                    {
                        throw new Exception("Parsing error");
                    }

                    vals = m_strHtmlTemplate.Substring(iRepeatTagEnd + 1, iRepeatSizeTagEnd - iRepeatTagEnd - 1).Trim().Split('=');
                    if (vals.Length != 2 || vals[0].Trim() != Tags.RepeatSizeEnd || !BrivaRia.GeneralTools.StringTools.IsNumeric(vals[1].Trim()))
                    {
                        throw new Exception($"Corrupt HTML Template, expecting tag '\"{Tags.RepeatSizeEnd}=n' where n is a number greater than 1.");
                    }
                    // The number after '=' sets how many rendered items each copy of the container
                    // holds; with 3 and seven items, rendering makes three copies holding 3, 3 and
                    // 1. A value of 1 or less is rejected.
                    sectionRepeated.m_iMaximumRepeatsPerContainer = Convert.ToInt32(vals[1].Trim());

                    if (sectionRepeated.m_iMaximumRepeatsPerContainer <= 1)
                    {
                        throw new Exception($"Corrupt HTML Template, expecting 'n' in tag '{Tags.RepeatSizeEnd}=n' be a number greater than 1.");
                    }

                    // The type is set before the recursive parse because the check at the end of
                    // that parse depends on it.
                    sectionRepeated.m_enSectionType = SectionType.RepeatedSectionContainer;
                }
                else if (strSectionType == Tags.RepeatSizeTag)
                {
                    sectionRepeated.m_enSectionType = SectionType.RepeatedSection;
                }
                else
                {
                    throw new Exception($"Section Tag '{strSectionType}' not recognised.");
                }

                // A recursive parse, so nested blocks are cut out depth first before this block is
                // replaced.
                sectionRepeated.ParseHtmlTemplate(m_strHtmlTemplate.Substring(iRepeatIndexStart + 1, iRepeatSizeIndexEnd - iRepeatIndexStart - 1));

                if (m_dictChildSections == null)
                {
                    m_dictChildSections = new Dictionary<string, HtmlSection>();
                }

                m_dictChildSections.Add(strSectionName, sectionRepeated);

                // With child id 5, the block becomes #tmpl#5#tmpl#. The conditional avoids reading
                // past the end when the block closes the template.
                m_strHtmlTemplate = $"{m_strHtmlTemplate.Substring(0, iRepeatIndexEnd)}#tmpl#{sectionRepeated.m_iSectionNumberId}#tmpl#{(((iRepeatSizeIndexStart + 1) >= m_strHtmlTemplate.Length) ? "" : m_strHtmlTemplate.Substring(iRepeatSizeIndexStart + 1))}";
            }

            // A container must wrap exactly one RepeatedSection with its own name; that single
            // child is what rendering repeats.
            if (m_enSectionType == SectionType.RepeatedSectionContainer)
            {
                // should be only one child section
                var firstChild = m_dictChildSections.First();

                // assert there should only be one child section and it should also be a repeated section of the same name
                if(m_dictChildSections.Count != 1 || firstChild.Value.m_strSectionName != m_strSectionName || firstChild.Value.m_enSectionType != SectionType.RepeatedSection)
                {
                    throw new Exception($"Invalid section");
                }
            }
        }

        public string GenerateHtmlContent(DataStructure dataStructure)
        {
            string fullHtmlContent = m_strHtmlTemplate;

            string strTagValue;
            // Only tags present in the data are replaced, so a placeholder with no value stays in
            // the output; a null value becomes an empty string.
            foreach (string strTagName in dataStructure.TagNames)
            {
                // get the value to replace
                strTagValue = dataStructure.GetTagValue(strTagName);

                if (strTagValue is null)
                {
                    strTagValue = "";
                }
                else
                {
                    // XSS:
                    //   https://stackoverflow.com/questions/75727/prevent-html-injections-in-asp-net
                    // String.replace(/&/g, '&amp;').replace(/</g, '&lt;').replace(/>/g, '&gt;').replace(/"/g, '&quot;')

                    strTagValue = strTagValue.Replace("&", "&amp;");
                    // Ampersands are escaped first, so the & in the entities added here is not
                    // escaped again.
                    strTagValue = strTagValue.Replace("<", "&lt;");
                    strTagValue = strTagValue.Replace(">", "&gt;");
                    strTagValue = strTagValue.Replace("\"", "&quot;");
                    // Double quotes are escaped too, so a value placed inside an attribute
                    // cannot close it.
                    strTagValue = strTagValue.Trim();
                }

                // and replace
                fullHtmlContent = fullHtmlContent.Replace($"{"{{"}{strTagName}{"}}"}", strTagValue);
            }

            // parse and iterate child sections
            if (dataStructure.HasChildDataStructures)
            {
                // For each child name that has a section, the marker is replaced by that section's
                // output for every child item, each followed by a line break. Markers with no
                // matching data stay in place.
                if (m_enSectionType == SectionType.RepeatedSection || m_enSectionType == SectionType.RootDocument)
                {
                    StringBuilder sbChildTemplates = null;

                    foreach (string strChildSectionName in dataStructure.ChildSectionNames)
                    {
                        if (m_dictChildSections != null && m_dictChildSections.ContainsKey(strChildSectionName))
                        {
                            sbChildTemplates = new StringBuilder();

                            HtmlSection sectionRepeating = m_dictChildSections[strChildSectionName];
                            foreach (DataStructure structureRepeating in dataStructure.GetChildDataStructures(strChildSectionName))
                            {
                                sbChildTemplates.AppendLine(sectionRepeating.GenerateHtmlContent(structureRepeating));
                            }

                            fullHtmlContent = fullHtmlContent.Replace($"#tmpl#{sectionRepeating.m_iSectionNumberId}#tmpl#", sbChildTemplates.ToString());
                        }
                    }
                    return fullHtmlContent;
                }
                else if (m_enSectionType == SectionType.RepeatedSectionContainer)
                {
                    // The container's whole template, including the marker, is copied once for
                    // each chunk of up to m_iMaximumRepeatsPerContainer items, and the copies are
                    // joined with line breaks.
                    StringBuilder sbFullHtmlContent = new StringBuilder();

                    int iCurrentIndex = 0;
                    HtmlSection sectionRepeating;
                    KeyValuePair<string, HtmlSection> firstChild = m_dictChildSections.First();
                    sectionRepeating = firstChild.Value;

                    // With no data under the child's name, the template is returned once with its
                    // marker still in it.
                    if (!dataStructure.ContainsChildDataStructureFor(sectionRepeating.m_strSectionName))
                    {
                        return fullHtmlContent;
                    }

                    // determine number of repeats per container
                    var repeatingStructList = dataStructure.GetChildDataStructures(sectionRepeating.m_strSectionName);

                    while (iCurrentIndex < repeatingStructList.Count)
                    {
                        string strRepeatedSection = fullHtmlContent;

                        StringBuilder sbChildTemplates = new StringBuilder();

                        for (int i = 0; i < m_iMaximumRepeatsPerContainer; i++)
                        {
                            if (iCurrentIndex >= repeatingStructList.Count)
                            {
                                break;
                            }

                            sbChildTemplates.AppendLine(sectionRepeating.GenerateHtmlContent(repeatingStructList[iCurrentIndex]));
                            iCurrentIndex++;
                        }

                        strRepeatedSection = strRepeatedSection.Replace($"#tmpl#{sectionRepeating.m_iSectionNumberId}#tmpl#", sbChildTemplates.ToString());

                        sbFullHtmlContent.AppendLine(strRepeatedSection);
                    }

                    return sbFullHtmlContent.ToString();
                }
                else
                {
                    throw new Exception($"Unexepected section type {Enum.GetName(typeof(SectionType), m_enSectionType)}");
                }
            }

            return fullHtmlContent;
        }

        // Types
        protected enum SectionType
        {
            /// <summary>
            /// Zero is the enum default, so a section whose type the parser never sets, such as the
            /// top-level one, is RootDocument.
            /// </summary>
            RootDocument = 0,
            RepeatedSectionContainer = 1,
            RepeatedSection = 2
        };
    }
}
