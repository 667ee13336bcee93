/*
 * Tree of values for filling an HTML report. Each node maps tag names to replacement strings and
 * section names to lists of child nodes, so repeated sections can nest to any depth. Both
 * dictionaries are created only on the first add, so an empty node holds none, and every reader
 * treats a null dictionary as empty. The Get methods throw for an unknown name, so callers check
 * with the matching Contains method first.
 */
using System;
using System.Collections.Generic;

namespace au.com.brivaria.HtmlReportGenerator
{
    public class DataStructure
    {
        /// <summary>
        /// Stays null until the first AddTagValue call. Each key is a tag name and each value is
        /// the text that replaces it.
        /// </summary>
        private Dictionary<string, string> lstTagValues;
        /// <summary>
        /// Stays null until the first AddChildDataStructures call. Each section name maps to a list
        /// holding one node per repeated occurrence of that section.
        /// </summary>
        private Dictionary<string, List<DataStructure>> lstChildSections;

        public DataStructure()
        {
        }

        public bool HasTags
        {
            get
            {
                if (lstTagValues != null)
                {
                    return (lstTagValues.Count > 0);
                }
                else
                {
                    return false;
                }
            }
        }

        /// <summary>
        /// Add Value for the Tag
        /// </summary>
        public void AddTagValue(String strTagName, String strReplaceWithValue)
        {
            if (lstTagValues == null)
            {
                lstTagValues = new Dictionary<string, string>();
            }

            // Dictionary.Add throws on a duplicate or null tag name, so each tag can be set only
            // once per node.
            lstTagValues.Add(strTagName, strReplaceWithValue);
        }

        public bool ContainsTagValueFor(String strTagName)
        {
            if (lstTagValues != null)
            {
                return lstTagValues.ContainsKey(strTagName);
            }
            else
            {
                return false;
            }
        }

        public string GetTagValue(String strTagName)
        {
            // Checking first covers the null dictionary and turns a missing key into the exception
            // below rather than a KeyNotFoundException.
            if (ContainsTagValueFor(strTagName))
            {
                return lstTagValues[strTagName];
            }
            else
            {
                throw new Exception("Tag Value does not exists for " + strTagName + ". Use 'ContainsTagNameFor(String strTagName)' to check if the tag exists.");
            }
        }

        public IEnumerable<String> TagNames
        {
            get
            {
                if (lstTagValues != null)
                {
                    // This is a lazy iterator. Adding a tag while the names are being enumerated
                    // makes the dictionary throw InvalidOperationException.
                    foreach (String strTagName in lstTagValues.Keys)
                    {
                        yield return strTagName;
                    }
                }
            }
        }

        public IEnumerable<KeyValuePair<String, String>> Tags
        {
            get
            {
                if (lstTagValues != null)
                {
                    foreach (KeyValuePair<String, String> pair in lstTagValues)
                    {
                        yield return pair;
                    }
                }
            }
        }

        public bool HasChildDataStructures
        {
            get
            {
                if (lstChildSections != null)
                {
                    return (lstChildSections.Count > 0);
                }
                else
                {
                    return false;
                }
            }
        }

        // Add Child Data Structure
        public void AddChildDataStructures(string strChildSectionName, List<DataStructure> lstDataStructures)
        {
            if (lstChildSections == null)
            {
                lstChildSections = new Dictionary<string, List<DataStructure>>();
            }

            // A repeated section name throws. The list is kept by reference, so items the caller
            // adds to it later are seen here too.
            lstChildSections.Add(strChildSectionName, lstDataStructures);
        }

        public bool ContainsChildDataStructureFor(string strChildSectionName)
        {
            if (lstChildSections != null)
            {
                return lstChildSections.ContainsKey(strChildSectionName);
            }
            else
            {
                return false;
            }
        }

        public List<DataStructure> GetChildDataStructures(string strChildSectionName)
        {
            // This follows the same check-then-throw pattern as GetTagValue.
            if (this.ContainsChildDataStructureFor(strChildSectionName))
            {
                return lstChildSections[strChildSectionName];
            }
            else
            {
                throw new Exception("Child Section does not exists for " + strChildSectionName + ". Use 'ContainsChildSectionNameFor(String strChildSectionName)' to check if the Child Section exists.");
            }
        }

        public IEnumerable<String> ChildSectionNames
        {
            get
            {
                if (lstChildSections != null)
                {
                    foreach (String strChildSection in lstChildSections.Keys)
                    {
                        yield return strChildSection;
                    }
                }
            }
        }

        public IEnumerable<KeyValuePair<String, List<DataStructure>>> ChildDataStructures
        {
            get
            {
                if (lstChildSections != null)
                {
                    // Pairs are yielded lazily, so adding a section during enumeration throws
                    // InvalidOperationException.
                    foreach (KeyValuePair<String, List<DataStructure>> pair in lstChildSections)
                    {
                        yield return pair;
                    }
                }
            }
        }
    }
}
