/*
 * Compares a matched pair of entities property by property. LoadChildren builds the property
 * mappings from both entities, and GetDiffResults then gathers the child results each mapping
 * reports into one flat list. LoadChildren must run first, since the mappings list starts empty.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using System.Data;
using System.Runtime.Serialization.Formatters.Soap;
using IntegritiDiff;

using IXLAVO.Integriti.Common;
using IXLAVO.Integriti.DbObjects;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using MoreLinq;
using System.Collections.Concurrent;

namespace App.Differencing
{
    public sealed class DiffGroup : DiffItemBase
    {

        private List<PropertyMapping> mappings = new List<PropertyMapping>();
        public DiffGroup(EntityKey left, EntityKey right, ExportLoader.MatchMode matchMode) : base(left, right, matchMode)
        {
            // Requires a non-null left entity, whose runtime type name is put in front of the name
            // set by the base, giving "TypeName: name".
            Name = left.Entity.GetType().Name + ": " + Name;
        }

        public void LoadChildren(ConcurrentDictionary<string, List<DiffManager.PropertyInclusionExceptions>> exceptions)
        {
            // Appends rather than replaces, so a second call adds a second set of mappings.
            mappings.AddRange(PropertyMapping.BuildMappings(LeftItem.Entity, RightItem.Entity, compareMode, exceptions));
        }

        public override List<DiffResult> GetDiffResults()
        {
            List<DiffResult> list = new List<DiffResult>();
            foreach (PropertyMapping current in mappings)
            {
                List<DiffResult> list2 = current.GetChildMappings();
                if (list2.Count != 0)
                {
                    list.AddRange(list2);
                }
            }
            return list;
        }
    }
}
