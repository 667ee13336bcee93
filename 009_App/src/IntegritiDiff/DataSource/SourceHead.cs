/*
 * Presents one SourceContainer as the top of a display tree: Count totals all results under it,
 * and Items builds one SourceSubHead per group each time it is read.
 */
using App.Differencing;
using IXLAVO.Util.Translation;
using System.Collections.Generic;
using System.Linq;

namespace IntegritiDiff.DataSource
{
    public class SourceHead
    {
        SourceContainer _container;

        public SourceHead(SourceContainer container) {
            _container = container; 
        }

        public string Name { get{ 
                return _container.ItemName;
            } }

        public int Count
        {
            get
            {
                int nCount = 0;
                // Sums Results.Count over every TypeGroup in every group; for example, type groups
                // with 2 and 3 results give 5.
                _container.Groups.Values.ToList().ForEach(r => r.ForEach(r1 =>
                {

                    nCount += r1.Results.Count;
                }));
                return nCount;
            }
        }

        [IRDisplayName("Changed Items")]
        public List<SourceSubHead> Items
        {
            get
            {
                List<SourceSubHead> rtv = new List<SourceSubHead>();
                // An Id of -1 labels every group "Controllers"; otherwise each group is labelled
                // by its key's ToString.
                if (_container.Id == -1)
                {
                    foreach (var key in _container.Groups.Keys)
                    {
                        rtv.Add(new SourceSubHead("Controllers", _container.Groups[key]));
                    }
                }
                else
                {
                    foreach (var key in _container.Groups.Keys)
                    {
                        rtv.Add(new SourceSubHead(key.ToString(), _container.Groups[key]));
                    }
                }
                return rtv;
            }
        }
    }
}
