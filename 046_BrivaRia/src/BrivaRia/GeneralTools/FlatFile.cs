using System.Collections.Generic;
using System.IO;

namespace BrivaRia.GeneralTools
{
    /// <summary>
    /// Lines of a flat (CSV) file: the column-names line, then the data lines between the header
    /// lines and the footer lines.
    /// </summary>
    public class FlatFile
    {
        private readonly List<string> m_lines = new List<string>();
        private readonly int m_iEndOfData;
        private int m_iNextLine;

        private FlatFile(TextReader reader, int iNumOfHeaderLines, int iColumnNamesLineIndex, int iNumOfFooterLines)
        {
            using (reader)
            {
                string line;
                while ((line = reader.ReadLine()) != null)
                    m_lines.Add(line);
            }
            ColumnNamesLine = iColumnNamesLineIndex >= 0 && iColumnNamesLineIndex < m_lines.Count ? m_lines[iColumnNamesLineIndex] : null;
            m_iNextLine = iNumOfHeaderLines;
            m_iEndOfData = m_lines.Count - iNumOfFooterLines;
        }

        public static FlatFile LoadFromString(string strContent, int iNumOfHeaderLines, int iColumnNamesLineIndex, int iNumOfFooterLines = 0)
        {
            return new FlatFile(new StringReader(strContent), iNumOfHeaderLines, iColumnNamesLineIndex, iNumOfFooterLines);
        }

        public static FlatFile LoadFromFile(string strFilePath, int iNumOfHeaderLines, int iColumnNamesLineIndex, int iNumOfFooterLines = 0)
        {
            return new FlatFile(new StreamReader(strFilePath), iNumOfHeaderLines, iColumnNamesLineIndex, iNumOfFooterLines);
        }

        public string ColumnNamesLine { get; private set; }

        /// <summary>
        /// The next data line, or null past the last one.
        /// </summary>
        public string GetNextDataLine()
        {
            return m_iNextLine < m_iEndOfData ? m_lines[m_iNextLine++] : null;
        }

        public void CloseFile()
        {
            m_iNextLine = m_iEndOfData;
        }
    }
}
