/*
 * Middle level of the display tree: a named list of TypeGroup objects, whose Items turns each
 * group into a SourceDataHead with its name and results.
 */
using App.Differencing;
using IXLAVO.Util.Translation;
using System.Collections.Generic;

namespace IntegritiDiff.DataSource
{
    public class SourceSubHead
    {
        private string _name;
        private List<TypeGroup> _dataList;

        public SourceSubHead(string name, List<TypeGroup> dataList)
        {
            Name = name;
            _dataList = dataList;
        }

        [IRDisplayName("Type")]
        public string Name
        {
            get => _name;
            set => _name = value;
        }

        /// <summary>
        /// Counts type groups, not the results inside them.
        /// </summary>
        [IRDisplayName("Number of Types")]
        public int Count { get { return _dataList.Count; } }

        [IRDisplayName("Differences")]
        public List<SourceDataHead> Items
        {
            get
            {
                List<SourceDataHead> result = new List<SourceDataHead>();
                // Rebuilt on every read, so changes to the type groups show without rebuilding
                // this object.
                foreach (TypeGroup item in _dataList)
                {
                    result.Add(new SourceDataHead(item.ItemName, item.Results));
                }
                return result;
            }
        }
    }
}
