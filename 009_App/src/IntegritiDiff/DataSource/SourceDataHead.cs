/*
 * Presents a named list of DiffResult objects as display rows: each read of Items wraps every
 * result in a new SoureDataResult named by its ItemName.
 */
using App.Differencing;
using IXLAVO.Util.Translation;
using System.Collections.Generic;

namespace IntegritiDiff.DataSource
{
    public class SourceDataHead
    {
        private string _name;
        /// <summary>
        /// This is the caller's list, not a copy, so later changes to it show in the next read of
        /// Items.
        /// </summary>
        private readonly List<DiffResult> _dataList;

        public SourceDataHead(string name, List<DiffResult> dataList)
        {
            Name = name;
            _dataList = dataList;
        }

        public string Name
        {
            get => _name;
            set => _name = value;
        }

        [IRDisplayName("Attributes")]
        public List<SoureDataResult> Items
        {
            get
            {
                List<SoureDataResult> lResults = new List<SoureDataResult>();
                foreach (DiffResult sd in _dataList)
                {
                    lResults.Add(new SoureDataResult(sd.ItemName, sd));
                }
                return lResults;
            }
        }
    }
}
