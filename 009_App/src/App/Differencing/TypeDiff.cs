/*
 * Represents an entity found only on the right side, reported as a single missing-on-left
 * difference.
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
    internal sealed class TypeDiff : DiffItemBase
    {
        public string TypeName = "";

        /// <summary>
        /// The left key is passed as null, and the type name is taken once from the right entity's
        /// runtime type.
        /// </summary>
        public TypeDiff(EntityKey key, ExportLoader.MatchMode matchMode) : base(null, key, matchMode)
        {
            TypeName = key.Entity.GetType().Name;
        }

        public override List<DiffResult> GetDiffResults()
        {
            // The right entity must be an AbstractIntegritiObject, or the cast throws
            // InvalidCastException. Its Name goes in the second argument.
            return new List<DiffResult>
            {
                new MissingOnLeftDifference(TypeName, ((AbstractIntegritiObject)rightItem.Entity).Name)
            };
        }
    }
}
