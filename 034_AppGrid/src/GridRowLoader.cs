/*
 * Loads a chosen set of rows into a DevExpress GridView whose data comes from a ServerListBase.
 * That list is used either directly or unwrapped from an AsyncListWrapper around a
 * ListServerProxy. LoadRows first tries each row quickly with the list's auto-load turned off. Any
 * rows still unloaded go to a modal ProgressDialog, which keeps retrying them until all are in or
 * the user cancels. The auto-load flag is restored only after that dialog returns.
 */
using DevExpress.Data.Helpers;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Layout;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace App.Grid
{
    public class GridRowLoader
    {
        private GridView _gridView;
        private ServerListBase _serverBase;
        public GridRowLoader(GridView gridView)
        {
            // If DataSource matches neither shape below, _serverBase stays null.
            _gridView = gridView;

            // Ensure we get the correct base list.
            if (_gridView.DataSource is AsyncListWrapper)
            {
                if (((AsyncListWrapper)_gridView.DataSource).Server is ListServerProxy)
                    _serverBase = (ServerListBase)((ListServerProxy)((AsyncListWrapper)_gridView.DataSource).Server).BaseListServer;
            }
            else if (_gridView.DataSource is ServerListBase)
                _serverBase = (ServerListBase)_gridView.DataSource;
        }

        public void LoadRows(IEnumerable<int> indices)
        {
            //prevent refetch rows                        
            var prevDataBlock = _serverBase.IsAutoLoadEnabled;
            // Auto-load stays off for the whole call, including the modal retry dialog, because
            // the finally block runs only after that dialog has closed.
            _serverBase.IsAutoLoadEnabled = false;

            try
            {
                // Duplicates are dropped here, so initialCount is the number of distinct rows; for
                // indices 3, 5, 5, 9 it is 3.
                var distinctIndices = new HashSet<int>(indices);
                var initialCount = distinctIndices.Count;
                var loadedIndices = new List<int>();

                foreach (var index in distinctIndices)
                {
                    _gridView.EnsureRowLoaded(index);
                    // The fast pass stops at the first row that is not yet loaded, and that row
                    // and any not reached are left for the dialog.
                    if (!_gridView.IsRowLoaded(index))
                        break;

                    loadedIndices.Add(index);
                    Application.DoEvents();
                }

                foreach (var index in loadedIndices)
                    distinctIndices.Remove(index);

                if (distinctIndices.Any())
                    EnsureRowsLoadedDialog(initialCount, distinctIndices);
            }
            finally
            {
                _serverBase.IsAutoLoadEnabled = prevDataBlock;
            }
        }

        private void EnsureRowsLoadedDialog(int total, HashSet<int> indices)
        {
            using (var loadingWindow = new ProgressDialog())
            {
                loadingWindow.SetCompletionCallback(() =>
                {
                    // Each pass tries every remaining index, drops those now loaded, and reports
                    // progress as total minus remaining; with total 3 and 2 remaining it shows 1
                    // of 3 loaded.
                    do
                    {
                        var loadedIndices = new List<int>();
                        foreach (var index in indices)
                        {
                            _gridView.EnsureRowLoaded(index);
                            // Negative indices count as loaded, so they are removed whether or not
                            // the grid loads them.
                            if (_gridView.IsRowLoaded(index) || index < 0)
                                loadedIndices.Add(index);

                            Application.DoEvents();
                            // Cancellation is checked after every row and again after each pass,
                            // closing the dialog and leaving the callback early.
                            if (CancelIfProgressDialogCancelled(loadingWindow))
                                return;
                        }

                        foreach (var index in loadedIndices)
                            indices.Remove(index);

                        if (CancelIfProgressDialogCancelled(loadingWindow))
                            return;

                        var progress = total - indices.Count;
                        loadingWindow.UpdateProgress(progress, total, string.Format("{0} of {1} loaded", progress, total));

                    } while (indices.Any());

                    loadingWindow.Close();
                });

                loadingWindow.ShowDialog(_gridView.GridControl.FindForm());
            }
        }

        private bool CancelIfProgressDialogCancelled(ProgressDialog loadingWindow)
        {
            if (loadingWindow.DialogResult == DialogResult.Cancel)
            {
                loadingWindow.Close();
                return true;
            }

            return false;
        }
    }
}
