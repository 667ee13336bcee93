/*
 * Holds the settings for one column of a flat file layout: its name, its target .NET type, an
 * output format string, the length and position limits used for delimited or fixed-width data, and
 * an optional row-filtering regular expression. The constructor copies these values in once, and
 * afterwards they live in public fields that callers may change.
 */
using System;

namespace BrivaRia.GeneralTools
{
    /// <summary>
    /// Format information for one column within a flat file format.
    /// </summary>
    public class ColumnFormat
    {
        /// <summary>
        /// Reference to the owning format; because it is readonly it is fixed at construction,
        /// while the public fields stay writable.
        /// </summary>
        readonly private FlatFileFormat _FileFormat;

        /// <summary>
        /// Column name as retrieved from file header.  If no header is defined in the format, this
        /// column name must match the ColumnName within the _dsData DataSet in the FlatFileFormat
        /// object.
        /// </summary>
        public string ColumnName;

        /// <summary>
        /// The .NET data type of the column to be loaded to the DataSet within FlatFileFormat object.
        /// </summary>
        public Type SysDataType;

        /// <summary>
        /// If not null, this FormatString will be applied when we save the column data to a file.
        /// </summary>
        public string FormatString;

        /// <summary>
        /// Maximum length of a single field.
        /// </summary>
        public int MaxLength = -1;

        /// <summary>
        /// This property is used only for reading Fixed Length file.  
        /// This tells from which position this field starts.
        /// The start index should be 0 instead of 1.
        /// </summary>
        public int StartsFrom = -1;

        /// <summary>
        /// Fixed length of a column in a fixed format file.
        /// </summary>
        public int FixedLength = -1;

        /// <summary>
        /// RegEx containing the columns in the flat file that should be checked to determine whether that row will be part of the 
        /// Content to be loaded or added to the Dropped Lines dataset
        /// </summary>
        public string ColumnMustMatchRegEx;

        /// <summary>
        /// Every optional argument defaults to -1 or null, so a column built with only a name and a
        /// type carries -1 for MaxLength, StartsFrom and FixedLength and null for the format string
        /// and the regex. strLineFilteringRegExp is stored as ColumnMustMatchRegEx.
        /// </summary>
        public ColumnFormat(FlatFileFormat enFileFormat, string strColName, System.Type tColType, string strFormatString = null, int iMaxLen = -1, int iStartsFrom = -1, int iFixedLength = -1, string strLineFilteringRegExp = null)
        {
            _FileFormat = enFileFormat;
            ColumnName = strColName;
            SysDataType = tColType;
            FormatString = strFormatString;
            MaxLength = iMaxLen;
            StartsFrom = iStartsFrom;
            FixedLength = iFixedLength;
            ColumnMustMatchRegEx = strLineFilteringRegExp;
        }

    }

}
