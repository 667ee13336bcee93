/*
 * Lets the user map the sites and controllers in an import file onto existing ones, choose
 * per-type import behaviour and matching fields, then runs the import in the background with a
 * progress display. The settings constructor first runs the parameterless one (layout, a new
 * import context, editor item lists), then pre-matches sites and controllers by name, and only
 * then binds the settings to the grids. Clicking Import hides the settings, subscribes to the
 * context's progress events and sends the serialized settings plus the raw file bytes. Progress
 * events are marshalled onto the UI thread, and a faulted task restores the settings view. Closing
 * the form aborts the context, and the closed form releases it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using IXLAVO.Integriti.Common.ImportExport;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.SharedTypes.RPCInterfaces;
using IXLAVO.ORM;
using IXLAVO.Util;

namespace App.Schematics
{
    public partial class ImportEntitiesForm : DevExpress.XtraEditors.XtraForm
    {
        /// <summary>
        /// Set only by the settings constructor; InitializeImports and the Import click both
        /// dereference it.
        /// </summary>
        private DataImporter m_Settings;
        /// <summary>
        /// Created once per form and used by the import task, the progress handler and both closing
        /// handlers.
        /// </summary>
        private IDataImportContext _Context;

        /// <summary>
        /// constructor - without preset imports
        /// </summary>
        public ImportEntitiesForm()
        {
            InitializeComponent();
            _Context = ClientContext.ClientSession.Services.DataServices.CreateDataImportContext();

            ActionHelpers.PopulateEnumItems(m_editImportBehaviourGlobal, typeof(TypeImportBehaviour));
            // The local-behaviour list leaves out the enum member whose value is 0, so rows for
            // types not derived from GlobalEntity cannot choose it.
            ActionHelpers.PopulateEnumItems<TypeImportBehaviour>(m_editImportBehaviorLocal, type => type != 0);

            ActionHelpers.PopulateEnumItems(m_control_cboCredentialClashBehaviour.Properties, typeof(CredentialClashBehaviour));

            ActionHelpers.PopulateEntityItems(m_editEntityType, ModifyItemEnum.All, new List<Type>(), false);
        }

        /// <summary>
        /// constructor - with imported file
        /// </summary>
        public ImportEntitiesForm(DataImporter settings) : this()
        {
            m_Settings = settings;

            // Destinations are filled in before binding, so the grids show the name matches as
            // soon as they are bound.
            InitializeImports();

            xMLImportSettingsBindingSource.DataSource = settings.Settings;
        }

        private void InitializeImports()
        {
            if (m_Settings.Settings.ControllerMapping.Count > 0)
            {
                // A single query fetches every existing controller whose name is among the
                // distinct source names; each mapping is then matched in memory.
                var controllers =
                    ClientContext.ClientSession.DataServices.CreateQuery<Controller>().Where(
                        Filter.AnyOf("Name", m_Settings.Settings.ControllerMapping.Select(p => p.SourceController.Name).Distinct().ToList())).List();
                foreach (var c in m_Settings.Settings.ControllerMapping)
                {
                    // Local copy so the lambda captures this iteration's mapping.
                    var c1 = c;
                    var match =
                        controllers.FirstOrDefault(
                            p => p.Name == c1.SourceController.Name);

                    // A mapping with no same-named controller keeps whatever destination it
                    // already had, and the first of several same-named matches wins.
                    if (match != null)
                    {

                        c.DestinationController = (ControllerBase)match;
                    }
                }
            }

            if (m_Settings.Settings.SiteMapping.Count > 0)
            {
                // Source site names are not deduplicated; a repeated name only repeats in the
                // filter list, and matching works the same way as for controllers.
                var sites =
                    ClientContext.ClientSession.DataServices.CreateQuery<SiteKeyword>().Where(
                        Filter.AnyOf("Name", m_Settings.Settings.SiteMapping.Select(p => p.SourceSite.Name).ToList())).List();

                foreach (var c in m_Settings.Settings.SiteMapping)
                {
                    var c1 = c;
                    var match =
                        sites.FirstOrDefault(
                            p => p.Name == c1.SourceSite.Name);

                    if (match != null)
                    {
                        c.DestinationSite = match;
                    }
                }
            }
        }

        private void m_control_btnImport_click(object sender, EventArgs e)
        {
            // The settings view and Import controls are hidden, and the progress control reset,
            // before the background work starts, so settings cannot be changed mid-import.
            SuspendLayout();
            m_controlsplitMappingsSettings.Visible = false;
            m_control_btnImport.Visible = false;
            m_control_lblCredentialClashBehaviour.Visible = false;
            m_control_cboCredentialClashBehaviour.Visible = false;
            m_control_controlImportProgressBar.InitializeUI();

            ResumeLayout();

            Task.Factory.StartNew(() =>
            {
                //subscribe for progress updates
                _Context.ImportProgress += _Context_ImportProgress;

                // The file is read on the worker thread, so a read failure faults the task and
                // reaches the continuation below rather than the click handler.
                _Context.ImportData(SerializeHelper.SerializeItem<ImportSettings>(m_Settings.Settings),
                    File.ReadAllBytes(m_Settings.Settings.FilePath), false);
            })
                .ContinueWith((obj) =>
            {
                // These options let the continuation run only when the task faulted, so Exception
                // is set here; the scheduler, captured on the UI thread at click time, makes the
                // UI updates safe. A successful run is reported only through progress events.
                var exception = obj.Exception;
                m_control_btnImport.Visible = true;
                XtraMessageBox.Show(this, exception.GetBaseException().Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);

                m_control_controlImportProgressBar.Visible = false;
                m_controlsplitMappingsSettings.Visible = true;

            }, CancellationToken.None,
                TaskContinuationOptions.NotOnRanToCompletion | TaskContinuationOptions.NotOnCanceled | TaskContinuationOptions.ExecuteSynchronously,
                TaskScheduler.FromCurrentSynchronizationContext());
        }

        private void _Context_ImportProgress(object sender, ProgressEventArgs e)
        {
            if(InvokeRequired)
            {
                // Invoke blocks the import thread until the UI has been updated, so the updates
                // are applied in the order they were raised.
                Invoke(new EventHandler<ProgressEventArgs>(_Context_ImportProgress), sender , e);
                return;
            }

            if(e.Exception == null)
            {
                m_control_controlImportProgressBar.Description = e.Text;
            }
            else
            {
                // When an error is reported, the event text becomes the caption and the exception
                // message the description.
                m_control_controlImportProgressBar.Caption = e.Text;
                m_control_controlImportProgressBar.Description = e.Exception.Message;
            }

            switch (e.Status)
            {
                case ProgressEventArgs.ProgressStatus.Running:
                case ProgressEventArgs.ProgressStatus.RunningCantCancel:
                    m_control_controlImportProgressBar.UpdateProgress(e.Current, e.Total);
                    break;
                // After a failure or a warning, Import is shown again so the user can retry; after
                // a success it stays hidden.
                case ProgressEventArgs.ProgressStatus.CompletedFail:
                    m_control_btnImport.Visible = true;
                    m_control_controlImportProgressBar.SetCompletedError();
                    break;
                case ProgressEventArgs.ProgressStatus.CompletedWarning:
                    m_control_btnImport.Visible = true;
                    m_control_controlImportProgressBar.SetCompletedWarning();
                    break;
                case ProgressEventArgs.ProgressStatus.CompletedOK:
                    m_control_controlImportProgressBar.SetCompletedSuccess();
                    break;
            }

            // Close is offered once the import reports completion, whatever the status.
            if(e.IsCompleted)
            {
                m_control_btnClose.Visible = true;
            }
        }

        private void m_editEntity_ButtonPressed(object sender, ButtonPressedEventArgs e)
        {
            var editor = (ButtonEdit)sender;

            switch (e.Button.Kind)
            {
                case ButtonPredefines.Ellipsis:
                    // The in-place editor is hosted by the grid control, so its parent leads to
                    // the view whose focused column is being edited.
                    var mainView = (GridView)((GridControl)editor.Parent).MainView;

                    object tempValue;
                    // The picker is driven by the focused column's property descriptor, so the
                    // site and controller columns each look up their own entity type. A button
                    // created without a kind, as the second button of this editor is, defaults to
                    // Ellipsis.
                    if (FindEntityForm.SelectObject(mainView.DataController.Columns[mainView.FocusedColumn.FieldName].PropertyDescriptor, out tempValue, null, null, 0, null, FindEntityForm.CategoryLoadMode.Combined))
                    {
                        editor.EditValue = tempValue;
                        // Closing the editor commits the picked value to the row.
                        mainView.CloseEditor();
                    }
                    break;
                case ButtonPredefines.Delete:
                    editor.EditValue = null;
                    break;
                default:
                    break;
            }
        }

        private void m_editEntityType_CustomDisplayText(object sender, CustomDisplayTextEventArgs e)
        {
            // Shows the type's plural name in place of the raw Type value.
            e.DisplayText = EntityInfo.Registry.GetTypeInfo((Type)e.Value).PluralName;
        }

        private void ImportEntitiesForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Stops a running import before the form goes away.
            _Context?.Abort();
        }

        private void ImportEntitiesForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            if (_Context != null)
            {
                // The context is a remote object and is released once the form has closed.
                IXLAVO.RPC.Util.ReleaseRemoteObject(_Context);
            }
        }

        private void m_control_btnClose_click(object sender, EventArgs e)
        {
            Close();
        }

        private void m_gridViewTypeSettings_CustomRowCellEdit(object sender, CustomRowCellEditEventArgs e)
        {
            if (e.Column != colBehaviour) return;

            var row = m_gridViewTypeSettings.GetRow(e.RowHandle) as TypeImportSettings;
            if (row == null)
            {
                return;
            }

            // Example: a row whose Type derives from GlobalEntity gets the full behaviour list;
            // any other row gets the list without the zero value.
            e.RepositoryItem = typeof(GlobalEntity).IsAssignableFrom(row.Type)
                ? m_editImportBehaviourGlobal
                : m_editImportBehaviorLocal;
        }

        private void m_editKeyFields_QueryPopUp(object sender, CancelEventArgs e)
        {
            var row = m_gridViewTypeSettings.GetFocusedRow() as TypeImportSettings;
            if (row == null)
            {
                return;
            }
            // Items are rebuilt on each popup from the focused row's type, so one shared editor
            // serves rows of different types; the popup is never cancelled.
            m_editKeyFields.Items.Clear();
            var def = DBObjectTypeInfo.Get(row.Type);

            // Only properties visible at the Integrator level are offered as matching fields.
            foreach (var p in def.Properties.Where(p => p.Visibility.HasFlag(VisLevel.Integrator)))
            {
                m_editKeyFields.Items.Add(p.Name, p.DisplayName);
            }
        }

        private void m_gridViewTypeSettings_CustomUnboundColumnData(object sender, CustomColumnDataEventArgs e)
        {
            var column = e.Column;
            if (column != colMatchingField) return;

            var dataRow = e.Row as TypeImportSettings;
            if (dataRow == null) return;

            var keyFieldString = dataRow.KeyFields;

            if (e.IsSetData)
            {
                // Example: typed text "Name, Code" is split on commas and trimmed into the list
                // ["Name", "Code"].
                dataRow.KeyFields = ((string) e.Value).Split(',').Select(p => p.Trim()).ToList();
            }
            else if(e.IsGetData)
            {
                // Example: the list ["Name", "Code"] is shown as "Name,Code", with no spaces.
                e.Value = String.Join(",", keyFieldString);
            }
        }
    }
}
