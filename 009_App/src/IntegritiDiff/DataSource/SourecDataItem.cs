/*
 * One row of compared data: either a leaf holding left and right text, or a group with empty sides
 * and nested child rows in Items.
 */
using IXLAVO.Util.Translation;
using System.Collections.Generic;

namespace IntegritiDiff.DataSource
{
    public class SourecDataItem
    {
        private string _name;
        private string _Left;
        private string _Right;

        private List<SourecDataItem> _items = new List<SourecDataItem>();

        public SourecDataItem(string name, string Left, string Right)
        {
            Name = name;
            // Null sides become empty strings, so Left and Right are never null after
            // construction.
            this.Left = Left ?? "";
            this.Right = Right ?? "";
        }

        public SourecDataItem(string name, List<SourecDataItem> items)
        {
            Name = name;
            Left = "";
            Right = "";

            // The caller's list is stored as given, replacing the default empty list, so a null
            // argument leaves Items null.
            Items = items;
        }

        [IRDisplayName("Attribute Name")]
        public string Name
        {
            get => _name;
            private set => _name = value;
        }

        public string Left
        {
            get => _Left;
            private set => _Left = value;
        }

        public string Right
        {
            get => _Right;
            private set => _Right = value;
        }

        [IRDisplayName("Contained Attribute Name")]
        public List<SourecDataItem> Items { get => _items; set => _items = value;
        }
    }
}
