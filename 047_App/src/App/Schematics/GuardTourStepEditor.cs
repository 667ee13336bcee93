/*
 * A WinForms control that edits one guard tour step. Setting DataSource binds the step to the
 * property grid and check boxes, loads its six action strings into the action editors and, for a
 * plain step, loads its trigger list. Reading DataSource first copies the editors' values back
 * into the step and then returns it. Trigger edits also reach the step as they happen, through the
 * trigger editor's PropertyChanged event. The Trigger tab appears only for plain steps, and
 * AdvancedActionsVisible shows or hides three timing tabs.
 */
using System;
using System.ComponentModel;
using System.Linq;
using IXLAVO.Integriti.Client;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.UI;
using System.Windows.Forms;
using IXLAVO.Util;
using IXLAVO.Util.Translation;

namespace App.Schematics
{
    public partial class GuardTourStepEditor : UserControl
    {
        /// <summary>
        /// The step being edited. It is null when DataSource was set to null or to an object of
        /// another type, and then both sync methods return at once.
        /// </summary>
        IXLAVO.Integriti.DbObjects.GuardTour.AbstractGuardTourStep GuardTourStep;
        bool advancedActionsVisible;

        // Constructor
        public GuardTourStepEditor()
        {
            InitializeComponent();

            ctlEditTriggers.TriggerUsedBy = TriggerOwner.GuardTourStep;

            // This subscription lets trigger edits reach the step straight away, without waiting
            // for DataSource to be read.
            ctlEditTriggers.PropertyChanged += ctlEditTriggers_PropertyChanged;
        }

        /// <summary>
        /// The object being edited by this editor
        /// </summary>
        [IRCategory("Data")]
        [RefreshProperties(RefreshProperties.All)]
        [System.ComponentModel.Bindable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public object DataSource
        {
            get
            {
                // Reading the getter writes the editors' contents into the step first, so callers
                // always get the latest edits.
                UpdateDataObjectWithEditorControlData();
                return GuardTourStep;
            }
            set
            {
                // With `as`, a value that is not a step leaves the field null, and the controls
                // keep showing the previous step.
                GuardTourStep = value as IXLAVO.Integriti.DbObjects.GuardTour.AbstractGuardTourStep;
                UpdateEditorControlWithDataObject();
            }
        }

        void ctlEditTriggers_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // The trigger list is re-read only when the trigger editor's DataSource is replaced.
            if (!e.PropertyName.Equals("DataSource"))
                return;

            UpdateTriggers();
        }

        void UpdateTriggers()
        {
            try
            {
                // A group has no trigger list. Any exception from the string cast or the
                // assignment is swallowed.
                if (GuardTourStep is IXLAVO.Integriti.DbObjects.GuardTour.GuardTourStep)
                {
                    ((IXLAVO.Integriti.DbObjects.GuardTour.GuardTourStep)GuardTourStep).XMLSerialisedTriggerList = (string)ctlEditTriggers.DataSource;
                }
            }
            catch (Exception)
            {

            }
        }

        public bool AdvancedActionsVisible
        {
            get { return advancedActionsVisible; }
            set
            {
                advancedActionsVisible = value;

                UpdateAdvancedActionsVisible();
            }
        }

        void UpdateAdvancedActionsVisible()
        {
            // Start, End and Skipped tabs are not affected. Until this setter first runs, these
            // three tabs keep their designer visibility.
            tabTooSoonAction.PageVisible = tabWarning.PageVisible = tabOverdueAction.PageVisible = advancedActionsVisible;
        }

        // Update the Datasource with the values in the editor
        private void UpdateDataObjectWithEditorControlData()
        {
            if (GuardTourStep == null)
                return;

            // Because of `as string`, an editor whose DataSource is not a string stores null in
            // that action.
            GuardTourStep.StartAction = (ctlEditStartActions.DataSource as string);
            GuardTourStep.EndAction = (ctlEditEndActions.DataSource as string);
            GuardTourStep.TooSoonAction = (ctlEditTooSoonActions.DataSource as string);
            GuardTourStep.WarningAction = (ctlEditWarningActions.DataSource as string);
            GuardTourStep.OverdueAction = (ctlEditOverdueActions.DataSource as string);
            GuardTourStep.OutOfSequenceAction = (ctlEditOutOfSequenceActions.DataSource as string);

            
            // Triggers
            UpdateTriggers();
        }

        // Update the editor with the values from the Datasource
        private void UpdateEditorControlWithDataObject()
        {
            if (GuardTourStep == null)
                return;

            // General Properties
            guardTourStepBindingSource.DataSource = GuardTourStep;
            ctlPropertyGrid.SelectedObject = GuardTourStep;


            // Object Data
            // Action Lists
            ctlEditStartActions.DataSource = GuardTourStep.StartAction;
            ctlEditEndActions.DataSource = GuardTourStep.EndAction;
            ctlEditTooSoonActions.DataSource = GuardTourStep.TooSoonAction;
            ctlEditWarningActions.DataSource = GuardTourStep.WarningAction;
            ctlEditOverdueActions.DataSource = GuardTourStep.OverdueAction;
            ctlEditOutOfSequenceActions.DataSource = GuardTourStep.OutOfSequenceAction;


            // The Trigger tab is hidden for groups. Their trigger editor is not reloaded, so it
            // keeps whatever it held before.
            tabTrigger.PageVisible = (GuardTourStep is IXLAVO.Integriti.DbObjects.GuardTour.GuardTourStep);

            if (GuardTourStep is IXLAVO.Integriti.DbObjects.GuardTour.GuardTourStep)
            {
                ctlEditTriggers.DataSource = ((IXLAVO.Integriti.DbObjects.GuardTour.GuardTourStep)GuardTourStep).XMLSerialisedTriggerList;
            }
            else
            if (GuardTourStep is IXLAVO.Integriti.DbObjects.GuardTour.GuardTourStepGroup)
            {
                var group = (IXLAVO.Integriti.DbObjects.GuardTour.GuardTourStepGroup)GuardTourStep;

                guardTourGroupStepBindingSource.DataSource = group;
            }
        }

    }
}
