/*
 * Pairs a DBEntityName with a list of rows of one SaltoRow-derived type T, so a single class shape
 * serves any row type; RowList stays null until set.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace SaltoPlugin
{
    public class SaltoDatasetRowsResponse<T> : SaltoParamsClass
    where T: SaltoRow
    {
        private string _DBEntityName;

        private List<T> _RowList;

        public SaltoDatasetRowsResponse()
        {
        }

        public string DBEntityName
        {
            get { return _DBEntityName; }
            set { _DBEntityName = value; }
        }

        public List<T> RowList
        {
            get { return _RowList; }
            set { _RowList = value; }
        }

    }
}
