/*
 * Binds a CSVTransformNameLookup settings object to the editors laid out in InitializeComponent.
 * Setting DataSource stores the object and UpdateUI copies its values into the editors, and each
 * editor's change handler writes the user's edit straight back into that same object.
 * UpdateCboAddButtonState decides which fields are enabled from the column's type, the not-found
 * action and the site limit, and it rebuilds the cast-as-type list. Apart from the not-found
 * action handler, every handler expects DataSource to hold a CSVTransformNameLookup already.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using IXLAVO.Integriti.Common.ImportExport;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using IXLAVO.Util;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.ORM.Engine;
using DevExpress.XtraEditors.Repository;
using IXLAVO.Integriti.Common;

namespace App.Schematics
{
    public partial class TransformNameLookupControl : XtraUserControl, IDataSourceEditor
    {
        /// <summary>
        /// The bound settings object. It is null until DataSource receives a
        /// CSVTransformNameLookup, because the setter uses an as-cast.
        /// </summary>
        CSVTransformNameLookup _XmlSource;

        public TransformNameLookupControl()
        {
            InitializeComponent();
            // Fills the action combo with the enum's values in the constructor, before any
            // DataSource can be bound.
            ActionHelpers.PopulateEnumItems(cboActionIfNotFound, typeof(CSVTransformNameLookup.ItemNotFoundAction));
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public object DataSource
        {
            get
            {
                return _XmlSource;
            }
            set
            {
                // Any other type becomes null here, and UpdateUI then returns without touching the
                // editors.
                _XmlSource = value as CSVTransformNameLookup;
                UpdateUI();
            }
        }

        void UpdateUI()
        {
            if (_XmlSource == null)
                return;
            cboActionIfNotFound.EditValue = _XmlSource.ActionIfNotFound;
            chkLimitToSite.Checked = _XmlSource.LimitResultsToSite;
            EditDefaultSite.EditValue = _XmlSource.DefaultSite;
            // Only the controller ID is stored, so it is resolved to the object through the client
            // session's data services for display.
            EditDefaultController.EditValue = ClientContext.ClientSession.DataServices.GetObjectById<ControllerBase>(_XmlSource.DefaultControllerID);
            txtRegexAddFilter.EditValue = _XmlSource.RegexAddFilter;
            // Runs before the cast-as-type value is assigned because it clears and refills that
            // combo's items; assigning the value first would be lost in the rebuild.
            UpdateCboAddButtonState();
            cboCastAsType.EditValue = _XmlSource.CastAsTypeName;
        }

        private void cboActionIfNotFound_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (_XmlSource != null)
                _XmlSource.ActionIfNotFound = (CSVTransformNameLookup.ItemNotFoundAction)cboActionIfNotFound.EditValue;
            UpdateCboAddButtonState();
        }

        void UpdateCboAddButtonState()
        {
            // Resolves the column's type name to a CLR type, which drives every enable rule below.
            var cType = ORMTypeInfo.Get(_XmlSource.ColumnTypeName).Type;
            chkLimitToSite.Enabled = lblLimitToSite.Enabled = typeof(AbstractIntegritiObject).IsAssignableFrom(cType);
            // Any action other than the enum's zero value counts as adding items. For example,
            // with action zero and LimitResultsToSite true, the site editor stays enabled while
            // the controller and cast editors are disabled.
            EditDefaultController.Enabled = lblDefaultController.Enabled = typeof(IControllerEntity).IsAssignableFrom(cType) && _XmlSource.ActionIfNotFound != 0;
            EditDefaultSite.Enabled = lblSite.Enabled = _XmlSource.ActionIfNotFound != 0 || _XmlSource.LimitResultsToSite;
            cboCastAsType.Enabled = lblCastAsType.Enabled = _XmlSource.ActionIfNotFound != 0;
            txtRegexAddFilter.Enabled = label4.Enabled = _XmlSource.ActionIfNotFound == CSVTransformNameLookup.ItemNotFoundAction.AddWithCustomRegexMatch;

            if (cboCastAsType.Enabled)
            {
                cboCastAsType.Properties.Items.Clear();
                var allowedTypes = new List<Type>();
                // An abstract column type is not offered itself, only its derived types. Abstract
                // derived types are skipped again in the loop.
                if (!cType.IsAbstract)
                    allowedTypes.Add(cType);
                allowedTypes.AddRange(ReflectionHelper.GetDerivedTypes(cType));
                var entityTypes = EntityInfo.Registry.Entities.Where(p => allowedTypes.Contains(p.EntityType));
                cboCastAsType.Properties.SmallImages = EntityInfo.Registry.Images16x16;
                cboCastAsType.Properties.LargeImages = EntityInfo.Registry.Images32x32;
                foreach (var codeGenEntity in entityTypes.OrderBy(p => p.DisplayName))
                {
                    if (codeGenEntity.EntityType.IsAbstract)
                        continue;
                    // The item's value is the short type name, which is the form
                    // cboCastAsType_SelectedValueChanged stores in CastAsTypeName.
                    cboCastAsType.Properties.Items.Add(new ImageComboBoxItem(codeGenEntity.DisplayName, codeGenEntity.EntityType.Name, codeGenEntity.ImageIndex));
                }
            }
        }

        private void EditDefaultController_ButtonPressed(object sender, ButtonPressedEventArgs e)
        {
            if (e.Button.Kind == DevExpress.XtraEditors.Controls.ButtonPredefines.Delete)
            {
                EditDefaultController.EditValue = null;
                // Zero is the stored value for "no default controller".
                _XmlSource.DefaultControllerID = 0;
            }
            else if (e.Button.Kind == DevExpress.XtraEditors.Controls.ButtonPredefines.Ellipsis)
            {
                // A cancelled picker returns null, and the early return keeps the current value.
                var controller = FindEntityForm.SelectObject<ControllerBase>(null, FindEntityForm.CategoryLoadMode.Combined, null, 0);

                if (controller == null)
                    return;

                EditDefaultController.EditValue = controller;
                _XmlSource.DefaultControllerID = controller.ID;
            }
        }

        private void EditDefaultSite_ButtonPressed(object sender, ButtonPressedEventArgs e)
        {
            if (e.Button.Kind == DevExpress.XtraEditors.Controls.ButtonPredefines.Delete)
            {
                EditDefaultSite.EditValue = null;
                _XmlSource.DefaultSite = null;
            }
            else if (e.Button.Kind == DevExpress.XtraEditors.Controls.ButtonPredefines.Ellipsis)
            {
                var site = FindEntityForm.SelectObject<SiteKeyword>(null, FindEntityForm.CategoryLoadMode.Combined, null, 0);

                if (site == null)
                    return;

                EditDefaultSite.EditValue = site;
                _XmlSource.DefaultSite = site;
            }
        }

        private void cboCastAsType_SelectedValueChanged(object sender, EventArgs e)
        {
            // With no selection the as-cast gives null, which clears CastAsTypeName.
            _XmlSource.CastAsTypeName = cboCastAsType.EditValue as string;
        }

        private void txtRegexAddFilter_EditValueChanged(object sender, EventArgs e)
        {
            _XmlSource.RegexAddFilter = txtRegexAddFilter.Text;
        }

        private void chkLimitToSite_CheckedChanged(object sender, EventArgs e)
        {
            _XmlSource.LimitResultsToSite = chkLimitToSite.Checked;
            // Re-evaluates enablement because the site editor's state depends on
            // LimitResultsToSite.
            UpdateCboAddButtonState();
        }
    }
}
