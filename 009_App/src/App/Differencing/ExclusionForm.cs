/*
 * Builds an editable tree of per-class property inclusion exceptions from a DiffManager's
 * exception dictionary, shows it in the grid, and writes the edited result back to the manager. On
 * load, restore and reset, createExceptionSource turns a dictionary keyed by class name, or by
 * DiffManager.AllGrp for group-wide entries, into an ExcludeSourceHead and rebinds it to the
 * grid's binding source. Property edits raise OnExclusionPropertyChanged, which passes changes
 * involving the eAll level to the head. Done, Save and Restore move the exceptions between the
 * head, the manager and JSON files.
 */
using IntegritiDiff;
using IntegritiDiff.DataSource;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace App.Differencing
{
    public sealed partial class ExclusionForm : Form
    {
        public ExclusionForm(DiffManager pdiffManager)
        {
            // The manager is kept for OnLoad, Done, Save and Restore, which read or replace its
            // exception list.
            diffManager = pdiffManager;
            InitializeComponent();
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // Replaces the empty head created by the field initializer with one built from the
            // manager's current exceptions.
            _ExceptionSource = createExceptionSource(diffManager.ExceptionList);
            exceptionsGridDataSource.DataSource = _ExceptionSource;
        }

        /// <summary>
        /// For every mapped type, each visible property gets one ExcludeSoureceProperty whose
        /// inclusion comes from the group-wide list first and the class's own list second. Missing
        /// keys fall back to empty lists, so the lookups return null instead of throwing.
        /// </summary>
        private ExcludeSourceHead createExceptionSource(ConcurrentDictionary<string, List<DiffManager.PropertyInclusionExceptions>> pCollectedException)
        {
            var excluded = new ExcludeSourceHead();

            List<DiffManager.PropertyInclusionExceptions> lstAllexception = new List<DiffManager.PropertyInclusionExceptions>();
            if (pCollectedException.Keys.Contains(DiffManager.AllGrp))
            {
                lstAllexception = pCollectedException[DiffManager.AllGrp];
            }

            // Each class starts at level eDescendant. Level 325 below may raise it to
            // eExcludeWhole.
            foreach (var classType in MappedTypeRegistry.GetInstance().MappedTypes)
            {

                List<DiffManager.PropertyInclusionExceptions> lstTopExceptions = new List<DiffManager.PropertyInclusionExceptions>();
                if (pCollectedException.Keys.Contains(classType.Name))
                {
                    lstTopExceptions = pCollectedException[classType.Name];
                }

                var exclusionObj = new ExcludeSourceClass(classType.Name, ExcludeSourceClass.LevelType.eDescendant);
                // Get All Exceptions on Class
                foreach (var prop in classType.GetProperties())
                {
                    /* Ignore property which we don't use
                    */
                    if (!PropertyMapping.HasVisibleType(prop))
                        continue;
                    // make sure the property exception is all
                    var grpEx = lstAllexception.FirstOrDefault(x => x.PropertyName.Equals(prop.Name) && x.InclusionType == DiffManager.InclusionType.eAll);
                    
                    // Only the else branch for non-editable properties that match an eAll entry
                    // leaves the change handler unsubscribed. Every other property has one.
                    ExcludeSoureceProperty exclusionPropsObj = null;
                    // if the class is not marked "All" then look through the per class exceptions and make sure the property exists
                    if (PropertyMapping.IsUserEditable(prop))
                    {
                        // Since no single select of properties, this will make the All applicable
                        var grpEx1 = grpEx;
                        // A user-editable property with no eAll entry becomes property-based and
                        // included. With an entry, it takes that entry's Included flag at level
                        // eAll. Either way DefaultInclusion is true.
                        if (grpEx1 == null)
                        {
                            exclusionPropsObj = new ExcludeSoureceProperty(new DiffManager.PropertyInclusionExceptions(exclusionObj.Name, prop.Name, true, DiffManager.InclusionType.ePropertyBased));
                        }
                        else
                        {
                            exclusionPropsObj = new ExcludeSoureceProperty(new DiffManager.PropertyInclusionExceptions(exclusionObj.Name, prop.Name, grpEx1.Included, DiffManager.InclusionType.eAll));
                        }
                        exclusionPropsObj.DefaultInclusion = true;
                        exclusionPropsObj.OnChangeProperty += OnExclusionPropertyChanged;
                    }
                    else
                    {
                        if (grpEx != null) // all
                        {
                            exclusionPropsObj = new ExcludeSoureceProperty(new DiffManager.PropertyInclusionExceptions(exclusionObj.Name, prop.Name, grpEx.Included, DiffManager.InclusionType.eAll));
                        }
                        else
                        {
                            // The per-class list is matched by property name only, whatever its
                            // InclusionType.
                            var localException = lstTopExceptions.FirstOrDefault(x => x.PropertyName.Equals(prop.Name));
                            if (localException != null)
                            {
                                exclusionPropsObj = new ExcludeSoureceProperty(localException);
                                exclusionPropsObj.OnChangeProperty += OnExclusionPropertyChanged;
                            }
                            else // not exists
                            {
                                // A property found in neither list is marked excluded with
                                // eNotSelected. For example, a non-editable visible property on a
                                // class with no entries under its name or under AllGrp ends up
                                // Included=false.
                                exclusionPropsObj = new ExcludeSoureceProperty(new DiffManager.PropertyInclusionExceptions(exclusionObj.Name, prop.Name, false, DiffManager.InclusionType.eNotSelected));
                                exclusionPropsObj.OnChangeProperty += OnExclusionPropertyChanged;
                            }
                        }
                    }

                   

                    exclusionObj.Add(exclusionPropsObj);
                }
                // check if at least one Class-level included
                if (lstAllexception.FirstOrDefault(x => x.ClassName.Equals(exclusionObj.Name) && x.InclusionType == DiffManager.InclusionType.eClassBased) != null)
                {
                    // Set when the group-wide list, not the per-class list, holds an eClassBased
                    // entry whose ClassName matches this class.
                    exclusionObj.Level = ExcludeSourceClass.LevelType.eExcludeWhole; 
                }
                excluded.Add(exclusionObj);
            }

            return excluded;
        }

        /// <summary>
        /// The head is updated only when a property enters or leaves level eAll, or when its
        /// Include flag changes while it stays at eAll. Other edits stay local to that one
        /// property.
        /// </summary>
        private void OnExclusionPropertyChanged(object sender, PropertyChangeArgs e)
        {
            // use the switching mechanism on the class exceptions to handle this
            if ((e.OldValue.Level == ExcludeSoureceProperty.LevelType.eAll && e.NewValue.Level != ExcludeSoureceProperty.LevelType.eAll)
                || (e.NewValue.Level == ExcludeSoureceProperty.LevelType.eAll && e.OldValue.Level != ExcludeSoureceProperty.LevelType.eAll)
                || (e.NewValue.Level == ExcludeSoureceProperty.LevelType.eAll && e.OldValue.Include != e.NewValue.Include)
                )
            {
                // Passes the property name, the new include flag and the new level to the current
                // head, so the head must be the one bound to the grid.
                _ExceptionSource.UpdateAllProperty(e.NewValue.Name, e.NewValue.Include, e.NewValue.Level);
            }
        }

        private void ButtonCloseClick(object sender, EventArgs e)
        {
            Close();
        }

        private void ButtonDoneClick(object sender, EventArgs e)
        {
            ConcurrentDictionary<string, List<DiffManager.PropertyInclusionExceptions>> _Exceptions;
            // An empty result leaves the manager's existing list unchanged. The form closes either
            // way.
            _ExceptionSource.GetExceptions(out _Exceptions);
            if (_Exceptions.Count != 0)
            {
                diffManager.ExceptionList = _Exceptions;
            }
            Close();
        }

        // save to file
        private void ButtonSaveClick(object sender, EventArgs e)
        {
            if (saveFileDialog.ShowDialog() == DialogResult.OK)
            {
                ConcurrentDictionary<string, List<DiffManager.PropertyInclusionExceptions>> _Exceptions;
                _ExceptionSource.GetExceptions(out _Exceptions);
                if (_Exceptions.Count != 0)
                {
                    // No file is written when the head yields no exceptions, even after the user
                    // picked a file name.
                    diffManager.SaveExclusuions(saveFileDialog.FileName, _Exceptions);
                }
            }
        }

        // load
        private void ButtonRestoreClick(object sender, EventArgs e)
        {
            if (openFileDialog1.ShowDialog() == DialogResult.OK)
            {
                ConcurrentDictionary<string, List<DiffManager.PropertyInclusionExceptions>> _Exceptions;
                // The loaded exceptions only rebuild the grid. The manager is changed only if Done
                // is pressed later.
                diffManager.LoadExclusuions(openFileDialog1.FileName, out _Exceptions);
                if (_Exceptions.Count != 0)
                {
                    _ExceptionSource = createExceptionSource(_Exceptions);
                    exceptionsGridDataSource.DataSource = _ExceptionSource;
                }
            }
        }

        // reset
        private void ButtonResetClick(object sender, EventArgs e)
        {
            // An empty dictionary gives every property its defaults: user-editable properties
            // become included and property-based, and the rest become excluded with eNotSelected.
            // The manager stays unchanged until Done.
            ConcurrentDictionary<string, List<DiffManager.PropertyInclusionExceptions>> _Exceptions = new ConcurrentDictionary<string, List<DiffManager.PropertyInclusionExceptions>>();
            _ExceptionSource = createExceptionSource(_Exceptions);
            exceptionsGridDataSource.DataSource = _ExceptionSource;

        }



    }
}
