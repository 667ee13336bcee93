/*
 * Reports a named value that is absent on the left side as one missing-on-left difference.
 */
using System.Collections.Generic;
using System.Windows.Forms;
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
    internal sealed class ValueDiff : DiffItemBase
    {
        private readonly string value;

        public ValueDiff(string name, string value) : base(name)
        {
            this.value = value;
        }

        /// <summary>
        /// Each call builds a new one-item list, passing the stored value first and Name second, so
        /// repeated calls return separate lists.
        /// </summary>
        public override List<DiffResult> GetDiffResults()
        {
            return new List<DiffResult>
            {
                new MissingOnLeftDifference(value, Name)
            };
        }
    }
}
