/*
 * Edits one macro record. The editors are bound through m_objectBinding to the macro's properties,
 * and setting DataSource pushes the object into that binding source and into the statements
 * control. Controller and ID can only be edited while the object is new. The layout members pass
 * straight through to m_layout for saving, restoring and customizing it. GetMarginOptions saves a
 * changed macro and, if its stored state shows it is not stopped, marks it for restart and can
 * restart it.
 */
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraLayout;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Util;
using System;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using IXLAVO.Logging;
using IXLAVO.ORM;

namespace App.Schematics
{
    public partial class EditMacro : XtraUserControl, IDataBoundEditor,
        ILayoutEditor, IHighlightable
    {
        #region Member variables

        private object m_dataSource;

        private LayoutBinder m_layoutBinder;

        #endregion // Member variables

        #region Events

        public event EventHandler CustomizationShown;

        /// <summary>
        /// Passes the layout's customization form, not the layout control, as the sender to
        /// subscribers.
        /// </summary>
        private void OnShowCustomization(object sender,
            EventArgs e)
        {
            if (CustomizationShown != null)
            {
                CustomizationShown.Invoke(((LayoutControl) sender)
                    .CustomizationForm, new EventArgs());
            }
        }

        #endregion // Events

        #region Properties

        public object DataSource
        {
            get => m_dataSource;
            // Every assignment rebinds, even when the same object is assigned again.
            set
            {
                m_dataSource = value;
                UpdateDataSourceBindings();
            }
        }

        protected override void OnLoad(EventArgs e)
        {
            // Called before base.OnLoad, so the default layout is set before any Load event
            // handler runs.
            m_layout.SetDefaultLayout();
            base.OnLoad(e);
        }

        #endregion // Properties

        #region Constructors and core virtual methods

        public EditMacro()
        {
            InitializeComponent();
            // Must follow InitializeComponent, because m_layout and m_objectBinding exist only
            // after it has run.
            m_layoutBinder = new LayoutBinder(m_layout, null, m_objectBinding);
            m_layout.ShowCustomization += OnShowCustomization;
        }

        #endregion // Constructors and core virtual methods

        #region IHighlightable Members

        public LayoutControl LayoutControl => m_layout;

        public void RestoreDefaultLayout2()
        {
            m_layout.RestoreDefaultLayout();
        }

        public string SaveLayout()
        {
            return m_layout.SaveLayoutToString();
        }

        public void LoadLayout(string layout)
        {
            m_layout.RestoreLayoutFromString(layout);
        }

        public void SetCustomizationAllowed(bool allow)
        {
            m_layout.AllowCustomization = allow;
        }

        public void ToggleCustomizationForm()
        {
            // Shows the form when customization mode is off and hides it otherwise, so repeated
            // calls alternate.
            if (!m_layout.EnableCustomizationMode)
            {
                m_layout.ShowCustomizationForm();
                return;
            }

            m_layout.HideCustomizationForm();
        }

        private IControlHighlighter m_highlighting;

        public IControlHighlighter HighLighting
        {
            get { return m_highlighting; }
            set { m_highlighting = value; }
        }

        public void ReloadBindings()
        {
            m_objectBinding.ResetBindings(false);
        }

        /// <summary>
        /// Highlighting is applied to the layout's controls before rebinding. All three ReadOnly
        /// and Enabled settings follow ORMUtilities.IsNew, so an existing macro keeps its
        /// controller and ID and gets no controller buttons.
        /// </summary>
        protected virtual void UpdateDataSourceBindings()
        {
            if (HighLighting != null)
            {
                HighLighting.ApplyToControls(m_layout.Controls.Cast<Control>());
            }
            
            m_objectBinding.DataSource = m_dataSource;

            // A data source that is not a Macro gives the statements control null.
            ctlMacroRows1.DataSource = m_dataSource as Macro;
            
            m_editAddress.Properties.ReadOnly = !ORMUtilities.IsNew(m_dataSource);
            
            m_editController.Properties.ReadOnly = !ORMUtilities.IsNew(m_dataSource);

            foreach (EditorButton button in m_editController.Properties.Buttons)
            {
                button.Enabled = ORMUtilities.IsNew(m_dataSource);
            }
        }
        
        /// <summary>
        /// Delete clears the controller. Ellipsis opens a selection dialog, and a null result from
        /// it leaves the current value unchanged. Any other button kind is ignored.
        /// </summary>
        private void OnControllerButtonPressed(object sender,
            ButtonPressedEventArgs e)
        {
            HyperLinkEdit edit = (HyperLinkEdit) sender;

            if (e.Button.Kind == ButtonPredefines.Delete)
            {
                edit.EditValue = null;
                return;
            }

            if (e.Button.Kind == ButtonPredefines.Ellipsis)
            {
                Controller controller = FindEntityForm.SelectObject<Controller>(null,
                    FindEntityForm.CategoryLoadMode.Combined, null, 0);
                if (controller != null)
                {
                    edit.EditValue = controller;
                }
            }
        }

        /// <summary>
        /// Renumbers the statements from zero in list order; for example, three statements get line
        /// numbers 0, 1 and 2. A data source that is not a Macro is left alone.
        /// </summary>
        public void RefreshNested()
        {
            var macro = m_dataSource as Macro;
            if (macro == null)
            {
                return;
            }

            for (var index = 0;
                index < macro.Statements.Count;
                index++)
            {
                macro.Statements[index].LineNumber =
                    index;
            }
        }

        public ValidationOutcome GetLayoutOptions()
        {
            return ValidationOutcome.Clean;
        }

        /// <summary>
        /// Returns Completed when there is no macro or it has no changes, and Saved once the macro
        /// has been written.
        /// </summary>
        public SaveResult GetMarginOptions()
        {
            var macro = m_dataSource as Macro;
            if (macro == null)
            {
                return SaveResult.Completed;
            }

            if (!ORMUtilities.HasChanges(macro))
            {
                return SaveResult.Completed;
            }

            ClientContext.ClientSession.DataServices.SaveEntity(macro);
            // The state is read by the macro's ID after the save.
            var state = ClientContext.ClientSession.Services.DataServices.GetObject<MacroState>(macro.ID); 
            
            // A missing state or a stopped macro needs no restart.
            if (state == null || state.MacroExecutionState == MacroState.ExecutionState.Stopped)
            {
                return SaveResult.Saved;
            }

            // The flag is saved before the user is asked, so it stays set even if they decline.
            state.RestartRequired = true;
            ClientContext.ClientSession.DataServices.SaveEntity(state);

            if (MessageBox.Show(TS.Translate("The macro has changed, would you like to restart it now?"),
                    TS.Translate("Restart Required"),
                    MessageBoxButtons.YesNo) == DialogResult.Yes)
            {
                var action = new MacroAction
                {
                    Entity = macro, OnAssert = ActionPredicate.Any,
                    OnDeAssert = ActionPredicate.Never,
                };
                // The restart runs on a background task that waits five seconds, then invokes an
                // action on the macro that asserts on any edge and never de-asserts.
                System.Threading.Tasks.Task.Factory.StartNew(() =>
                {
                    Thread.Sleep(5000);
                    ClientContext.ClientSession.Services.ControlContext.InvokeAction(action, ActionEdgeType.Low); 
                }).ContinueWith(
                    task => { 
                        { 
                        var exception = task.Exception;
                        var logMsg = string.Format("Exception while restarting Macro '{0}' on controller '{1}'",
                            macro.Name, macro.Controller);
                        Log.WriteException(LogLevel.Warning, exception, logMsg);
                        MessageBox.Show(logMsg);
                    } },
                    System.Threading.Tasks.TaskContinuationOptions.NotOnRanToCompletion
                    | System.Threading.Tasks.TaskContinuationOptions.NotOnCanceled
                    | System.Threading.Tasks.TaskContinuationOptions.ExecuteSynchronously);
            }

            return SaveResult.Saved;
        }

        public SaveResult GetPaddingOptions()
        {
            return SaveResult.Completed;
        }

        #endregion // IHighlightable Members
	}
}
