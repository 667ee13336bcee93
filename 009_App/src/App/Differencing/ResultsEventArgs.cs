/*
 * Carries a set of source containers, keyed by integer, to event handlers.
 */
using System;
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
    public sealed class ResultsEventArgs : EventArgs
    {

        private Dictionary<int, SourceContainer> results;

        /// <summary>
        /// Keeps the caller's dictionary reference rather than a copy, so later changes to its
        /// contents are seen by everyone holding these arguments. The private setter only stops the
        /// reference being swapped.
        /// </summary>
        public ResultsEventArgs(Dictionary<int, SourceContainer> results)
        {
            Results = results;
        }

        public Dictionary<int, SourceContainer> Results
        {
            get
            {
                return results;
            }
            private set
            {
                results = value;
            }
        }
    }
}
