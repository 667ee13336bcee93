/*
 * Leaf row of the display tree wrapping one DiffResult: Entries flattens a collection's entries
 * into SourecDataItem rows, or else returns the result's own items.
 */
using App.Differencing;
using IXLAVO.Util.Translation;
using System.Collections.Generic;

namespace IntegritiDiff.DataSource
{
    public class SoureDataResult
    {
        private string _name;
        private readonly DiffResult _data;
        public SoureDataResult(string name, DiffResult data)
        {
            Name = name;
            _data = data;
        }

        public string Name
        {
            get
            {
                return _name;
            }
            set
            {
                _name = value;
            }
        }

        [IRDisplayName("Data")]
        public List<SourecDataItem> Entries
        {
            get
            {
                List<SourecDataItem> datalist = new List<SourecDataItem>();
                // A DiffCollection is flattened only when its ItemName equals Name. When built by
                // SourceDataHead the two start equal, but Name is settable, so a renamed row falls
                // back to the collection's own GetDataItems.
                if (_data is DiffCollection data2 && string.Equals(data2.ItemName, Name))
                {
                    foreach (DiffResult x in data2.Entries)
                    {
                        datalist.AddRange(x.GetDataItems());
                    }
                    return datalist;
                }
                return _data.GetDataItems();
            }
        }
    }
}
