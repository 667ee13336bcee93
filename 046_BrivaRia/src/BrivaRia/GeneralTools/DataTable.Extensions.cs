using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Text.Json;
using BrivaRia.GeneralTools;

namespace BrivaRia.GeneralTools
{
    /// <summary>
    /// Helpers over DataTable, DataRow and DataColumnCollection; every method works on the tables
    /// it is given, and the copy and concatenate methods change them in place.
    /// </summary>
    public static class DataTable_Extensions
    {
        public static string SerializeDataIntoCSV(this DataTable dataTable, bool bIncludeTableName = false, bool bIncludeColumnMapping = false, string strNullValueString = "")
        {
            StringBuilder sCSV = new StringBuilder();

            //if table name is required
            //print the table name at the top
            if (bIncludeTableName)
                sCSV.AppendLine("@tablenameatthetopoftable@" + dataTable.TableName + "@ctclosetab@");

            //extract every column
            string strColumnName = null;
            // Holds the text of the current cell. DBNull becomes strNullValueString, so the
            // default of "" cannot be told apart from an empty string once written.
            string strColumnValue;
            for (int i = 0; i < dataTable.Columns.Count; i++)
            {
                //if column mapping is required
                //append column mapping name
                strColumnName = dataTable.Columns[i].ColumnName +
                    (bIncludeColumnMapping ? "@coltabcolumnmapping@" + dataTable.Columns[i].ColumnMapping.ToString() : "");

                //replace enters in data
                strColumnName = strColumnName.Replace("\r\n", "@csctenter@").Replace("\r", "@csctenter@").Replace("\n", "@csctenter@");

                //if comma in data
                //enclose into quotes
                if (strColumnName.Contains(','))
                    strColumnName = "\"" + strColumnName + "\"";

                //append into CSV
                sCSV.Append(strColumnName);

                // A comma goes after every column except the last, which ends the line instead.
                // With no columns the header line is left empty and no rows are written.
                if (i < dataTable.Columns.Count - 1)
                    sCSV.Append(",");
                else
                    sCSV.AppendLine();
            }

            //extract values line by line
            strColumnValue = null;
            // Every row in the Rows collection is written, including rows marked as deleted.
            foreach (DataRow drRow in dataTable.Rows)
            {
                //extract value column by column
                for (int i = 0; i < dataTable.Columns.Count; i++)
                {
                    //if dbnull
                    //replace it with specified strNullValueString
                    object oValue = drRow.RowState == DataRowState.Deleted ? drRow[i, DataRowVersion.Original] : drRow[i];
                    if (oValue == DBNull.Value)
                        strColumnValue = strNullValueString;
                    else
                        strColumnValue = oValue.ToString();

                    //if comma or enter in data
                    //enclose into quotes
                    if (strColumnValue.Contains(',') || strColumnValue.Contains("\r") || strColumnValue.Contains("\n"))
                        strColumnValue = "\"" + strColumnValue + "\"";

                    //append into CSV
                    sCSV.Append(strColumnValue);

                    if (i < dataTable.Columns.Count - 1)
                        sCSV.Append(",");
                    else
                        sCSV.AppendLine();
                }
            }
            // The result ends with a line break. For a table of two columns A,B and one row (1,
            // "x,y") the text is "A,B" then "1,\"x,y\"".
            return sCSV.ToString();
        }


        /// <summary>
        /// Get key values from all rows of the data table
        /// </summary>
        /// <param name="dataTable"></param>
        /// <param name="astrKeyColumnNames"></param>
        /// <returns></returns>
        public static string GetKeyValues(this DataTable dataTable, string[] astrKeyColumnNames)
        {
            // Counts the rows already written, so that a separating comma goes before every row
            // except the first.
            int iCounter = 0;

            StringBuilder sbFilter = new StringBuilder("(");

            // Builds a list such as ('a','b') for one key, or ((1,'a'),(2,'b')) for several keys,
            // for use with an IN filter.
            for (int i = 0; i < dataTable.Rows.Count; i++)
            {
                DataRow drRow = dataTable.Rows[i];

                bool bProceed = true;
                // Any row with a key that is empty after ToString is skipped. DBNull prints as "",
                // so null keys are skipped as well.
                for (int j = 0; j < astrKeyColumnNames.Length; j++)
                {
                    // A key name missing from the table throws as soon as the first row is
                    // checked. With no rows nothing is checked, and the result is "()".
                    if (dataTable.Columns[astrKeyColumnNames[j]] == null)
                        throw new Exception("GetKeyValues exception: KeyColumnName: " + astrKeyColumnNames[j] + " is not found in any column.");

                    if (drRow[astrKeyColumnNames[j]] != null && drRow[astrKeyColumnNames[j]].ToString() != "")
                        continue;

                    bProceed = false;
                    break;
                }//for j - all columns fetching

                if (bProceed)
                {
                    if (iCounter > 0)
                        sbFilter.Append(",");

                    iCounter++;

                    if (astrKeyColumnNames.Length > 1)
                        sbFilter.Append("(");

                    for (int j = 0; j < astrKeyColumnNames.Length; j++)
                    {
                        DataColumn dcKeyCol = dataTable.Columns[astrKeyColumnNames[j]];

                        if (j > 0)
                            sbFilter.Append(",");

                        // Only string keys get quotes, with each ' doubled. Other types are
                        // written as ToString gives them, in the current culture, and DateTime
                        // keys throw.
                        if (dcKeyCol.DataType == typeof(string))
                            sbFilter.Append("'");
                        else if (dcKeyCol.DataType == typeof(DateTime))
                            throw new Exception("DateTime is not supported as key column type for GetKeyValues");

                        string strKeyValue = drRow[astrKeyColumnNames[j]].ToString();
                        if (dcKeyCol.DataType == typeof(string))
                            strKeyValue = strKeyValue.Replace("'", "''");
                        sbFilter.Append(strKeyValue);

                        if (dcKeyCol.DataType == typeof(string))
                            sbFilter.Append("'");
                    }//for j - all columns fetching

                    if (astrKeyColumnNames.Length > 1)
                        sbFilter.Append(")");
                }
            }//for i - all rows fetching

            sbFilter.Append(")");
            
            return sbFilter.ToString();
        }

        /// <summary>
        /// Inserts a column into the columns collection at a specified ordinal position.
        ///  The new column added at the end of the table 
        /// </summary>
        /// <param name="columns"></param>
        /// <param name="columnToAdd"></param>
        /// <param name="iColIndex"></param>
        public static void Insert(this DataColumnCollection columns, DataColumn columnToAdd, int iColIndex = 0)
        {
            //-validate the  columnIndex
            if (iColIndex > columns.Count)
                throw new System.Exception("Insert. Inavlid. iColIndex specified");

            //-add the column at the end of table
            columns.Add(columnToAdd);


            //-set the column ordinal to the specified index position
            columnToAdd.SetOrdinal(iColIndex);
        }

        /// <summary>
        /// AllowConcatenationAccrossPagesForTopXOnly will remove all rows which belongs to a single key group below iOnlyWantTopRows defined
        /// strColToCancaternate allows concatenation for only one column
        /// </summary>
        /// <param name="dataTable"></param>
        /// <param name="strColToCancaternate"></param>
        /// <param name="strByCol"></param>
        public static void ConcatenateRows(this DataTable dataTable, string strColToCancaternate, string strByCol, int iOnlyWantTopRows = -1)
        {
            // Wraps the single grouping column in an array and hands it to the overload that takes
            // several.
            string[] astrByCols = { strByCol };
            ConcatenateRows(dataTable, strColToCancaternate, astrByCols, iOnlyWantTopRows);
        }

        /// <summary>
        /// AllowConcatenationAccrossPagesForTopXOnly will remove all rows which belongs to a single key group below iOnlyWantTopRows defined
        /// strColToCancaternate allows concatenation for only one column
        /// </summary>
        /// <param name="dataTable"></param>
        /// <param name="strColToCancaternate"></param>
        /// <param name="astrByCols"></param>
        public static void ConcatenateRows(this DataTable dataTable, string strColToCancaternate, string[] astrByCols, int iOnlyWantTopRows = -1)
        {
            // Marks the index where the next pass starts. After a merge it is set to the merged
            // row's index, so earlier rows are not scanned again.
            int iRowsCounterForTopXOnly = 0;

            bool bAgain = true;
            while (bAgain)
            {
                bAgain = false;

                // Each pass merges at most one pair or removes one row, then breaks and starts
                // over. The work is therefore quadratic in the number of rows.
                for (int i = iRowsCounterForTopXOnly; i < dataTable.Rows.Count; i++)
                {
                    // The top-X cut applies only once the counter has reached iOnlyWantTopRows.
                    // The counter only grows through merges, so the cut depends on where the last
                    // merge happened, not on how many rows are left.
                    if (iOnlyWantTopRows > 0 && iRowsCounterForTopXOnly >= iOnlyWantTopRows)
                    {
                        dataTable.Rows.Remove(dataTable.Rows[i]); //Remove all beyond X

                        bAgain = true;
                        break;
                    }

                    // Only neighbouring rows are compared, so the rows must already be sorted by
                    // the grouping columns. Equal keys that are not next to each other are not
                    // merged.
                    if (i < dataTable.Rows.Count - 1)
                    {
                        bool bgroupbothrows = true;

                        foreach (string s in astrByCols)
                        {
                            //if byCols are different - don't group as they don't belong to same group 
                            if (dataTable.Rows[i][s].ToString() != dataTable.Rows[i + 1][s].ToString())
                            {
                                bgroupbothrows = false;
                                break;
                            }
                        }

                        if (bgroupbothrows)
                        {
                            // Adds the earlier row's text in front of the next row's text, with no
                            // separator. For example, "A" followed by "B" gives "AB", which the
                            // next merge can extend to "ABC".
                            dataTable.Rows[i + 1][strColToCancaternate] = Convert.ToString(dataTable.Rows[i][strColToCancaternate])
                                                                                + Convert.ToString(dataTable.Rows[i + 1][strColToCancaternate]);

                            // Removes the earlier row once its text has been carried forward into
                            // the row after it.
                            dataTable.Rows.Remove(dataTable.Rows[i]);

                            // After the removal, the merged row sits at index i, which is where
                            // the next pass starts.
                            iRowsCounterForTopXOnly = i;

                            bAgain = true;
                            break;
                        }
                    }
                }//for i

            }//while Again
        }

        #region CopyToTable

        /// <summary>
        /// Copies values by position, taking only the first targetTable.Columns.Count values. The
        /// source row must have at least that many columns, or Array.Copy throws.
        /// </summary>
        static private DataRow fastCopyRow(DataTable targetTable, DataRow sourceRow)
        {
            object[] avalues = new object[targetTable.Columns.Count];
            Array.Copy(sourceRow.ItemArray, avalues, targetTable.Columns.Count);
            DataRow targetRow = targetTable.NewRow();
            targetRow.ItemArray = avalues;
            targetTable.Rows.Add(targetRow);
            return targetRow;
        }

        /// <summary>
        /// Copies values by column name. Columns with a different type, or whose target MaxLength
        /// is smaller, are left at their default value in the new row.
        /// </summary>
        static private DataRow slowCopyRow(DataTable targetTable, DataRow sourceRow)
        {
            DataRow targetRow = targetTable.NewRow();

            DataColumn targetColumn = null;
            foreach (DataColumn sourceColumn in sourceRow.Table.Columns)
            {
                targetColumn = targetTable.Columns[sourceColumn.ColumnName];
                if (targetColumn != null)
                {
                    //-if dataType & maxLength are not matching
                    //-skip data transfer. rather by default null will be inserted to a column
                    if (targetColumn.DataType != sourceColumn.DataType)
                        continue;
                    else if (targetColumn.MaxLength != -1 && targetColumn.MaxLength < sourceColumn.MaxLength)
                        continue;

                    targetRow[sourceColumn.ColumnName] = sourceRow[sourceColumn.ColumnName];
                }
            }
            targetTable.Rows.Add(targetRow);
            return targetRow;
        }

        /// <summary>
        /// Identifies wherheter datatable schema of soure and target is matching
        /// </summary>
        /// <param name="targetTable"></param>
        /// <param name="sourceTable"></param>
        /// <returns></returns>
        static private bool areSizeAndDataTypeMatched(DataTable targetTable, DataTable sourceTable)
        {
            //-if column count dont match
            if (sourceTable.Columns.Count != targetTable.Columns.Count)
                return false;

            //-is datatype and datazise are all matched
            for (int i = 0; i < sourceTable.Columns.Count; i++)
            {
                // A target MaxLength of -1, meaning no limit, counts as smaller than any limited
                // source column here. Such a schema therefore takes the slow copy path.
                if(sourceTable.Columns[i].DataType != targetTable.Columns[i].DataType || targetTable.Columns[i].MaxLength < sourceTable.Columns[i].MaxLength)
                {
                    return false;
                }
            }

            return true;
        }


        /// <summary>
        /// Copy's given rows into target table.
        /// Boolean flag if indicates whether datatable schema is matching or not
        /// if dataschema is not same uses SlowCopy
        /// </summary>
        /// <param name="aSourceRows"></param>
        /// <param name="targetTable"></param>
        /// <param name="bFastCopy"></param>
        /// <returns></returns>
        static public DataRow[] CopyToTable(this DataTable targetTable, DataRow[] aSourceRows, bool? bFastCopy = null)
        {
            //for formal parameter
            //for reuse of this function across all overrides
            if (bFastCopy == null)
            {
                // Only the first source row's table is checked, so all rows are assumed to share
                // one schema. An empty array throws here.
                bFastCopy = areSizeAndDataTypeMatched(targetTable, aSourceRows[0].Table);
            }

            // Returns the new rows in the same order as the source rows. Each new row has already
            // been added to targetTable.
            DataRow[] aRows = new DataRow[aSourceRows.Length];
            for (int i = 0; i < aSourceRows.Length; i++)
            {
                //-Fast copy
                if (bFastCopy.Value == true)
                {
                    aRows[i] = fastCopyRow(targetTable, aSourceRows[i]);
                }
                //- Slow copy
                else
                {
                    aRows[i] = slowCopyRow(targetTable, aSourceRows[i]);
                }
            }
            return aRows;
        }

        /// <summary>
        /// Copy's given row into target table.
        /// Boolean flag if indicates whether datatable schema is matching or not
        /// if dataschema is not same uses SlowCopy
        /// </summary>
        /// <param name="sourceRow"></param>
        /// <param name="targetTable"></param>
        /// <param name="bFastCopy"></param>
        /// <returns></returns>
        static public DataRow CopyToTable(this DataTable targetTable, DataRow sourceRow, bool? bFastCopy = null)
        {
            //for formal parameter
            //for reuse of this function across all overrides
            if (bFastCopy == null)
            {
                bFastCopy = areSizeAndDataTypeMatched(targetTable, sourceRow.Table);
            }

            //-Fast copy
            if (bFastCopy.Value == true)
            {
                return fastCopyRow(targetTable, sourceRow);
            }
            //- Slow copy
            else
            {
                return slowCopyRow(targetTable, sourceRow);
            }
        }

        /// <summary>
        /// Creates DataTable from given DataRow[].
        /// Copy's all rows into target datatable
        /// </summary>
        /// <param name="aSourceRows"></param>
        /// <returns></returns>
        static public DataTable CreateTable(this DataRow[] aSourceRows)
        {
            //-using schema of firstRow.table
            DataTable targetTable = aSourceRows[0].Table.Clone();

            foreach (DataRow row in aSourceRows)
            {
                DataRow newRow = fastCopyRow(targetTable, row);
            }

            return targetTable;
        }

        /// <summary>
        /// Creates DataTable from given DataRow
        /// Copy's all rows into target datatable
        /// </summary>
        /// <param name="sourceRow"></param>
        /// <returns></returns>
        static public DataTable CreateTable(this DataRow sourceRow)
        {
            //-using schema of firstRow.table
            DataTable targetTable = sourceRow.Table.Clone();

            DataRow newRow = fastCopyRow(targetTable, sourceRow);

            return targetTable;
        }
        #endregion
        #region convert to ArrayList
        /// <summary>
        /// Builds one object[n,1] array per column that is kept. When bIncludeColumnName is true,
        /// the column name is placed in slot 0 and the values follow from slot 1. Column names are
        /// matched without regard to case.
        /// </summary>
        public static ArrayList ToArrayList(this DataTable dataTable, bool bIncludeColumnName, string[] astrColumnsToInclude = null)
        {
            ArrayList alTable = new ArrayList();
            object[,] oData = null;

            foreach (DataColumn dc in dataTable.Columns)
            {
                //if column specific columns are required to include
                if (astrColumnsToInclude != null)
                {
                    bool bColumnRequired = false;
                    foreach (string strColName in astrColumnsToInclude)
                    {
                        if (dc.ColumnName.ToLower() == strColName.ToLower())
                        {
                            bColumnRequired = true;
                            break;
                        }
                    }//for each colName

                    //if this column is not required, skip
                    if (!bColumnRequired)
                        continue;
                }

                // With 3 rows and the name included, the array length is 4.
                oData = new object[(bIncludeColumnName ? dataTable.Rows.Count + 1 : dataTable.Rows.Count), 1];
                alTable.Add(oData);

                if (bIncludeColumnName)
                    oData[0, 0] = dc.ColumnName;

                for (int i = 0; i < dataTable.Rows.Count; i++)
                {
                    oData[(bIncludeColumnName ? i + 1 : i), 0] = dataTable.Rows[i][dc];
                }
            }//for every column
            return alTable;
        }
        #endregion
        #region GetChildTables
        /// <summary>
        /// Returns null, not an empty array, both when the table has no DataSet and when it has no
        /// child relations.
        /// </summary>
        public static DataTable[] GetChildTables(this DataTable dataTable)
        {
            if (dataTable.DataSet == null)
                return null;

            List<DataTable> childTables = null;

            foreach (DataRelation dr in dataTable.DataSet.Relations)
            {
                if (dr.ParentTable == dataTable)
                {
                    if (childTables == null)
                        childTables = new List<DataTable>();

                    childTables.Add(dr.ChildTable);
                }
            }

            if (childTables == null)
                return null;

            return childTables.ToArray();
        }
        #endregion



        public static DataTable CreateTableFromCsvString(string strTableName,
            string strCSV,
            int iNumOfHeaderLines,
            int iColumnNamesLineIndex,
            int iNumOfFooterLines = 0)
        {
            //Create and new my flat file parser
            FlatFile myFlatFile = FlatFile.LoadFromString(strCSV, iNumOfHeaderLines, iColumnNamesLineIndex, iNumOfFooterLines);

            return createTableFromFlatFile(strTableName, myFlatFile, iNumOfHeaderLines, iNumOfFooterLines);
        }

        public static DataTable CreateTableFromCsvFile(string strTableName,
            string strCsvFilePath,
            int iNumOfHeaderLines,
            int iColumnNamesLineIndex,
            int iNumOfFooterLines = 0)
        {
            //Create and new my flat file parser
            FlatFile myFlatFile = FlatFile.LoadFromFile(strCsvFilePath, iNumOfHeaderLines, iColumnNamesLineIndex, iNumOfFooterLines);

            return createTableFromFlatFile(strTableName, myFlatFile, iNumOfHeaderLines, iNumOfFooterLines);
        }

        static DataTable createTableFromFlatFile(string strTableName, FlatFile flatFile, int iNumOfHeaderLines, int iNumOfFooterLines = 0)
        {
            //Create a new data table
            DataTable dt = new DataTable(strTableName);

            //Create the parser for parsing each individual line
            DelimitedStringParser myDelimitedParser;
    
            //Will hold each token we extract
            string strColumnData;
            
            char cDelimiter = ',';
            char cDelimeterTag = '"';

            //This will hold our columns and their data type
            //This is very useful for doing your own error checking
            Dictionary<string, ColumnFormat> colData = new Dictionary<string, ColumnFormat>();
            
            //Used for parsing the column data
            myDelimitedParser = new DelimitedStringParser(flatFile.ColumnNamesLine, cDelimiter, cDelimeterTag, true);

            //Parse the columns and cache the column names
            string sColumnName = null;
            // Header cells that are blank get unique placeholder names, such as
            // @csvColNameIsNill@1@KaeKool@. These are removed at the end if they hold no data.
            int iNullColCount = 0;
            while ((strColumnData = myDelimitedParser.GetNextToken()) != null)
            {
                sColumnName = strColumnData;

                if (sColumnName.Trim() != "")
                {
                    // Only names that are not blank are checked for duplicates. The placeholder
                    // names are unique by construction.
                    if (colData.ContainsKey(sColumnName))
                        throw new Exception("Duplicate Column Name <" + sColumnName + ">, Column names must be unique for this example");
                }
                else
                {
                    iNullColCount++;
                    sColumnName = "@csvColNameIsNill@" + iNullColCount.ToString() + "@KaeKool@";

                }

                //Add our column name to the dictionary with a Col properties class
                //  We Pass no format information, chars per column or data type to convert
                //  data into since our delimited file has no concept of this...
                colData.Add(sColumnName, new ColumnFormat(FlatFileFormat.Delimited, sColumnName,
                    typeof(string), null, 4000, -1, -1, null));


            }

            // colData is never null at this point, so a file with no columns yields a table with
            // no columns rather than this exception.
            if (colData == null)
                throw new Exception("No Columns were found for creating table!");

            //Add the columns from the dictionary to the table (done external to the loop so I only 
            //  have to check for invalid data once (vs. for each row))
            foreach (ColumnFormat col in colData.Values)
            {
                DataColumn myColumn;

                //Add a new column to the table
                //  we add each column name and its data type
                myColumn = dt.Columns.Add(col.ColumnName, col.SysDataType);

                //Nullable
                myColumn.AllowDBNull = true;
                
                // Every column is created as a string with a MaxLength of 4000. Values longer than
                // that are cut below, not rejected.
                if(col.MaxLength > 0)
                    myColumn.MaxLength = col.MaxLength;
            }//for each column

            //Now loop through the rest of the lines (grabbing the data as we go) 
            //  and populate our datatable
            bool bIsLastLine = false;

            try
            {
                while (true)
                {
                    //Used to hold our each row of data as we loop through each row
                    string nextLine = flatFile.GetNextDataLine();

                    if(nextLine != null)
                    {
                        //skip an empty line
                        if(String.IsNullOrEmpty(nextLine.Trim()))
                        {
                            continue;
                        }
                    }

                    if (nextLine == null)
                        break;

                    //Create an object array to store the values. This will be used to create our row data
                    object[] fieldValues = new object[dt.Columns.Count];

                    // A line made only of commas and spaces is skipped without adding a row.
                    if (nextLine.Replace(cDelimiter, ' ').Trim() == String.Empty)
                        continue;

                    //Create and new my parser
                    myDelimitedParser = new DelimitedStringParser(nextLine,
                        cDelimiter,
                        cDelimeterTag,
                        false,
                        flatFile.GetNextDataLine);//ref parser failed for CSV if enter ess is intended as data and not actual EOL

                    //Counter variable for field (column) number
                    int i = 0;
                    
                    //loop through the dictionary and extract the data if they have the same index counter
                    //  only caching one row of data at a time (as opposed to all rows)
                    foreach (ColumnFormat col in colData.Values)
                    {
                        //Get our next field
                        strColumnData = myDelimitedParser.GetNextToken();

                        //Check for null values
                        if (strColumnData == "" || strColumnData == null)
                        {
                            //null value
                            fieldValues[i] = System.DBNull.Value;
                        }
                        else
                        {
                            if(col.MaxLength > 0)
                            {
                                if(col.SysDataType == typeof(string))
                                {
                                    if(strColumnData.Length > col.MaxLength)
                                    {
                                        strColumnData = strColumnData.Substring(0, col.MaxLength);
                                    }
                                }
                            }

                            fieldValues[i] = TypeConversions.ParseObject(strColumnData, col.SysDataType, col.FormatString);
                        }

                        i++;
                    }

                    // bIsLastLine is never set to true, so every data line becomes a row.
                    if (bIsLastLine)
                        continue;

                    //Create a new row 
                    //  (note that we are adding column data from the dictionary to our DataTable with values)
                    DataRow rw = dt.NewRow();
                    rw.ItemArray = fieldValues;

                    //Add the data rows to the DataTable...
                    dt.Rows.Add(rw);
                }//while! - for each row

                //hard code: if no column and value pair found at the end erase the column
                if (iNullColCount > 0)
                {
                    bool bAgain = true;
                    while (bAgain)
                    {
                        bAgain = false;

                        foreach (DataColumn dc in dt.Columns)
                        {
                            if (dc.ColumnName.StartsWith("@csvColNameIsNill@"))
                            {
                                if (dc.ColumnName.EndsWith("@KaeKool@"))
                                {
                                    //check any row has data
                                    foreach (object obj in dt.Rows)
                                    {
                                        object objColVal = ((System.Data.DataRow)obj)[dc];

                                        if (objColVal != null && objColVal != DBNull.Value && Convert.ToString(objColVal) != "")
                                        {
                                            throw new Exception("Error in CSV file at the end, extra line has data. please check source file");
                                        }
                                    }
                                    dt.Columns.Remove(dc);

                                    bAgain = true;
                                    break;
                                }
                            }
                        }
                    }
                }

                return dt;
            }
            finally
            {
                // Closes the file on every path, including when an exception is thrown.
                flatFile.CloseFile();
            }
        }




    }
}
