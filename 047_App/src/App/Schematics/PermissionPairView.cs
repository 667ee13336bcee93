/*
 * Bundles a PermissionQPair list with a DevExpress GridControl, both set by the constructor and
 * afterwards readable but not reassignable from outside.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using DevExpress.XtraGrid;
using IXLAVO.Integriti.DbObjects;

namespace App.Schematics {
    public class PermissionPairView {
        List<PermissionQPair> qPairs;
        GridControl sourceGrid;

        public PermissionPairView(List<PermissionQPair> pairs, GridControl grid) {
            QPairs = pairs;
            SourceGrid = grid;
        }

        /// <summary>
        /// Returns the stored list itself, so callers can still change its items.
        /// </summary>
        public List<PermissionQPair> QPairs {
            get { return qPairs; }
            private set { qPairs = value; }
        }

        public GridControl SourceGrid {
            get { return sourceGrid; }
            private set { sourceGrid = value; }
        }
    }
}
