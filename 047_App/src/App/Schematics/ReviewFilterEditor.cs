/*
 * Provides a WinForms control for editing the filter of a review, in three parts: a list of
 * transition categories, a list of saved DBObjectFilter records, and a free advanced expression.
 * Setting DataSource splits an incoming And expression into its "Transition" AnyOf clause, which
 * goes to the categories editor, and the remaining sub-expressions, which go to the advanced
 * editor. Reading DataSource joins the two back into one And. The saved-filter list is handled
 * separately through DBFilterIDs. Its tab stays hidden until that property is first assigned.
 */
namespace App.Schematics {
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Linq;
    using IXLAVO.Integriti.DbObjects;
    using IXLAVO.ORM;
    using IXLAVO.ORM.Criteria;
    using IXLAVO.Util;

    /// <summary>
    /// A UI control that allows the editing of a review filter.
    /// </summary>
    public class ReviewFilterEditor : DevExpress.XtraEditors.XtraUserControl, IFilterEditor {

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// A layout control for positioning the contents of the control.
        /// </summary>
        private DevExpress.XtraLayout.LayoutControl ctlLayoutControl;

        /// <summary>
        /// A layout control group for the main body.
        /// </summary>
        private DevExpress.XtraLayout.LayoutControlGroup cntlRoot;

        /// <summary>
        /// A button edit control for containing categories.
        /// </summary>
        private ReviewTransitionsEdit m_editCategories;

        /// <summary>
        /// A layout item for the categories control.
        /// </summary>
        private DevExpress.XtraLayout.LayoutControlItem layoutItemCategories;

        /// <summary>
        /// A tabbed control group for the main body.
        /// </summary>
        private DevExpress.XtraLayout.TabbedControlGroup tabbedControlGroup1;

        /// <summary>
        /// A layout control group for the filters tab.
        /// </summary>
        private DevExpress.XtraLayout.LayoutControlGroup layoutTabFilters;

        /// <summary>
        /// A layout control group for the advanced tab.
        /// </summary>
        private DevExpress.XtraLayout.LayoutControlGroup layoutTabAdvanced;

        /// <summary>
        /// A control for selecting the saved filters.
        /// </summary>
        private DbObjectCollectionControl m_editSelectedFilters;

        /// <summary>
        /// A layout item for the filter selection control.
        /// </summary>
        private DevExpress.XtraLayout.LayoutControlItem layoutItemFiltersList;

        /// <summary>
        /// A control for editing the advanced filter expression.
        /// </summary>
        private FilterExpressionEditor m_editAdvancedFilterExpression;

        /// <summary>
        /// A layout item for the Advanced tab control.
        /// </summary>
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem1;
        /// <summary>
        /// Caption above the categories row. Its text is replaced once the Filters tab is revealed,
        /// so that it also mentions saved filters.
        /// </summary>
        private DevExpress.XtraLayout.SimpleLabelItem labelInstructions;
        /// <summary>
        /// The list of supported filter categories.
        /// </summary>
        private List<FindEntityForm.EntityCategory> _Review_Filter_Types = new List<FindEntityForm.EntityCategory>();

        /// <summary>
        /// A default constructor.
        /// </summary>
        public ReviewFilterEditor() {
            InitializeComponent();
            // The Filters tab starts hidden, and only _PrepareAdvancedTab shows it again.
            layoutTabFilters.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;

            // Selects every concrete type in the domain assembly that derives from at least one of
            // the five listed bases. The categories below pick subsets of this set, so a type
            // outside these bases never appears in any category.
            var derivedTypes = IXLAVO.Integriti.DbObjects.DomainAssemblyIdentifier.Assembly.GetTypes().Where(x => x.IsAbstract == false && (
            typeof(ReviewBase).IsAssignableFrom(x) ||
            typeof(Entity).IsAssignableFrom(x) ||
            typeof(IntegratedDevice).IsAssignableFrom(x) ||
            typeof(RTLSAsset).IsAssignableFrom(x) ||
            typeof(CredentialBase).IsAssignableFrom(x))
            );

            // Each category lists DBObjectFilter rows whose TargetTypeName is the full name of one
            // of the matching types. For example, the review category keeps only the
            // ReviewBase-derived types from derivedTypes.
            _Review_Filter_Types.Add(new FindEntityForm.EntityCategory(TS.Translate("Review Filters"), ImageResources.DBEdit_Review_All, typeof(DBObjectFilter), Filter.AnyOf("TargetTypeName", (IEnumerable)derivedTypes.Where(x => typeof(ReviewBase).IsAssignableFrom(x)).Select(x => x.FullName)), null));
            // The User, Door and Area categories take their types from derivedTypes, so they are
            // limited to types that also derive from one of the five bases above.
            _Review_Filter_Types.Add(new FindEntityForm.EntityCategory(TS.Translate("User Filters"), ImageResources.DBEdit_User, typeof(DBObjectFilter), Filter.AnyOf("TargetTypeName", (IEnumerable)derivedTypes.Where(x => typeof(IXLAVO.Integriti.DbObjects.User).IsAssignableFrom(x)).Select(x => x.FullName)), null));
            _Review_Filter_Types.Add(new FindEntityForm.EntityCategory(TS.Translate("Door Filters"), ImageResources.DBEdit_Door, typeof(DBObjectFilter), Filter.AnyOf("TargetTypeName", (IEnumerable)derivedTypes.Where(x => typeof(Door).IsAssignableFrom(x)).Select(x => x.FullName)), null));
            _Review_Filter_Types.Add(new FindEntityForm.EntityCategory(TS.Translate("Area Filters"), ImageResources.DBEdit_Area, typeof(DBObjectFilter), Filter.AnyOf("TargetTypeName", (IEnumerable)derivedTypes.Where(x => typeof(Area).IsAssignableFrom(x)).Select(x => x.FullName)), null));
            _Review_Filter_Types.Add(new FindEntityForm.EntityCategory(TS.Translate("Integrated Device Filters"), ImageResources.Ribbon_Page_Integrations, typeof(DBObjectFilter), Filter.AnyOf("TargetTypeName", (IEnumerable)derivedTypes.Where(x => typeof(IntegratedDevice).IsAssignableFrom(x)).Select(x => x.FullName)), null));
            _Review_Filter_Types.Add(new FindEntityForm.EntityCategory(TS.Translate("RTLS Asset Filters"), ImageResources.DBEdit_IntegratedDevice_RTLSSystem, typeof(DBObjectFilter), Filter.AnyOf("TargetTypeName", (IEnumerable)derivedTypes.Where(x => typeof(RTLSAsset).IsAssignableFrom(x)).Select(x => x.FullName)), null));
            _Review_Filter_Types.Add(new FindEntityForm.EntityCategory(TS.Translate("Credential Filters"), ImageResources.DBEdit_Card_16x16, typeof(DBObjectFilter), Filter.AnyOf("TargetTypeName", (IEnumerable)derivedTypes.Where(x => typeof(CredentialBase).IsAssignableFrom(x)).Select(x => x.FullName)), null));
            _Review_Filter_Types.Add(new FindEntityForm.EntityCategory(TS.Translate("Entity Filters"), ImageResources.DBEdit_Filter, typeof(DBObjectFilter), Filter.AnyOf("TargetTypeName", (IEnumerable)derivedTypes.Where(x => typeof(Entity).IsAssignableFrom(x)).Select(x => x.FullName)), null));
            // The final category applies no base-type narrowing and admits filters for every type
            // found above.
            _Review_Filter_Types.Add(new FindEntityForm.EntityCategory(TS.Translate("Valid Filters"), ImageResources.DBEdit_Filter, typeof(DBObjectFilter), Filter.AnyOf("TargetTypeName", (IEnumerable)derivedTypes.Select(x => x.FullName)), null));
        }

        /// <summary>
        /// The filter expression which describes the editable fields.
        /// </summary>
        public FilterExpression DataSource {
            // The result is rebuilt from the two child editors on every read, so nothing is cached
            // here.
            get { return _GetFilter(); }
            set { _SetFilter(value); }
        }

        public List<long> DBFilterIDs {
            get {
                // Only DBObjectFilter items count. Other item types in the list are skipped, and a
                // list with no such items yields an empty result.
                return (from x in m_editSelectedFilters.ItemList.OfType<DBObjectFilter>() select x.ID).ToList();
            }
            set {
                // Must run before Load so that the Filters tab is visible and selected while the
                // list fills.
                _PrepareAdvancedTab();

                // A null value passes a null criterion rather than an ID match. A non-null value
                // restricts loading to those IDs, so an empty list matches no IDs.
                m_editSelectedFilters.Load(typeof(DBObjectFilter), value == null ? null : Filter.AnyOf(nameof(DBObjectFilter.ID), (IEnumerable)value), new string[] { nameof(DBObjectFilter.ID) }, _Review_Filter_Types, FindEntityForm.CategoryLoadMode.Exclusive);
            }
        }

        public void SetTargetType(Type t) {
            m_editAdvancedFilterExpression.SetTargetType(t);
        }

        public void SetReadOnly(bool v) {
            m_editAdvancedFilterExpression.SetReadOnly(v);
            // Only the flag that shows the ask-at-runtime option follows v. The selected-filters
            // list itself is not made read-only here.
            m_editSelectedFilters.AskAtRuntimeVisible = v;
        }

        public bool HasTree() {
            // Reports content as soon as there are any categories or any saved filters. Only when
            // both are absent does the answer depend on the advanced editor.
            if (m_editCategories.Transitions == null || !m_editCategories.Transitions.Any()) {
                if (m_editSelectedFilters.ItemList == null || m_editSelectedFilters.ItemList.Count <= 0) {
                    return m_editAdvancedFilterExpression.HasTree();
                }
            }

            return true;
        }

        /// <summary>
        /// Prepares the tab pages when the <see cref="DBFilterIDs"/> property is set.
        /// </summary>
        private void _PrepareAdvancedTab() {
            layoutTabFilters.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Always;
            tabbedControlGroup1.SelectedTabPage = layoutTabFilters;

            // Replaces the designer caption, which names only 'Category' and 'Advanced Filter'.
            labelInstructions.Text = TS.Translate("Matches when ALL filters match the event ('Category', 'Filters' and 'Advanced Filter')");
        }

        /// <summary>
        /// Sets the <see cref="DataSource"/> property.
        /// </summary>
        private void _SetFilter(FilterExpression filterExp) {
            List<ReviewBase.Transitions> list = null;
            var filter = filterExp as AggregateExpression;

            // Only aggregate expressions are accepted. Anything else, including null, throws
            // before either editor is changed.
            if (filter == null)
                throw new Exception("Invalid filter type");

            list = categories_Extracter(filter);
            // When categories were extracted, every PropertyExpression named "Transition" is
            // removed, whatever its operator, so it is not shown twice. When none were extracted,
            // all sub-expressions pass through untouched.
            var processedFilter = list == null ? filter.SubExpressions : filter.SubExpressions.Where(x => (x as PropertyExpression)?.PropertyName.Equals("Transition") != true);
            // A single remaining aggregate is unwrapped rather than nested. For example,
            // And(AnyOf(Transition,[a,b]), Or(x,y)) leaves Or(x,y) for the advanced editor.
            // Otherwise the remaining parts are rewrapped with the original operator.
            var t = processedFilter.Count() == 1 && processedFilter.OfType<AggregateExpression>().Any() ? processedFilter.OfType<AggregateExpression>().First() : new AggregateExpression(filter.OperatorType, processedFilter);
            m_editAdvancedFilterExpression.DataSource = t;

            // Gets null when no categories were found, which _GetFilter reads as "no category
            // clause".
            m_editCategories.Transitions = list;
        }

        private List<ReviewBase.Transitions> categories_Extracter(AggregateExpression aggregateExpression) {
            // Only a top-level And is split. Under Or, a Transition clause stays inside the
            // advanced expression.
            if (aggregateExpression.OperatorType != GroupOperator.And) {
                return null;
            }

            // Uses the first AnyOf on "Transition". Any further such clauses are still removed by
            // _SetFilter's filtering.
            var propExp = aggregateExpression.SubExpressions.OfType<PropertyExpression>().FirstOrDefault(f => f?.OperatorType == OperatorType.AnyOf && f?.PropertyName == "Transition");

            if (propExp == null) {
                return null;
            }

            // Arguments that are not defined Transitions values are dropped rather than causing an
            // error.
            return propExp.Args.ToArray().Where(f => Enum.IsDefined(typeof(ReviewBase.Transitions), f)).Cast<ReviewBase.Transitions>().ToList();
        }

        /// <summary>
        /// Gets the <see cref="DataSource"/> filter.
        /// </summary>
        /// <returns></returns>
        private FilterExpression _GetFilter() {
            var filter = m_editAdvancedFilterExpression.DataSource;
            var item = m_editCategories.Transitions;

            // A null category list returns the advanced expression unchanged, with no Transition
            // clause added.
            if (item == null)
                return filter;
            else {
                // When the advanced editor holds no value, the result is an And containing only
                // the Transition AnyOf.
                if (filter.HasValue() == false)
                    return Filter.And(Filter.AnyOf("Transition", (IEnumerable)item));
                // Puts the category clause first, which is the shape categories_Extracter
                // recognises, so feeding the result back to DataSource splits it the same way.
                return Filter.And(Filter.AnyOf("Transition", (IEnumerable)item), filter);
            }
        }


        /// <summary>
        /// Required by designer.
        /// </summary>
        /// <param name="disposing">If true, the container is being destroyed.</param>
        protected override void Dispose(bool disposing) {
            // Only the designer container is disposed here. Child controls are released by the
            // base class.
            if (disposing && this.components != null) {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.ctlLayoutControl = new DevExpress.XtraLayout.LayoutControl();
            this.cntlRoot = new DevExpress.XtraLayout.LayoutControlGroup();
            this.tabbedControlGroup1 = new DevExpress.XtraLayout.TabbedControlGroup();
            this.layoutTabFilters = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutTabAdvanced = new DevExpress.XtraLayout.LayoutControlGroup();
            this.labelInstructions = new DevExpress.XtraLayout.SimpleLabelItem();
            this.m_editAdvancedFilterExpression = new FilterExpressionEditor();
            this.m_editSelectedFilters = new DbObjectCollectionControl();
            this.m_editCategories = new ReviewTransitionsEdit();
            this.layoutItemCategories = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutItemFiltersList = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem1 = new DevExpress.XtraLayout.LayoutControlItem();
            ((System.ComponentModel.ISupportInitialize)(this.ctlLayoutControl)).BeginInit();
            this.ctlLayoutControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cntlRoot)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tabbedControlGroup1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutTabFilters)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutTabAdvanced)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.labelInstructions)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editCategories.EditorSettings)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemCategories)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemFiltersList)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).BeginInit();
            this.SuspendLayout();
            // 
            // ctlLayoutControl
            // 
            this.ctlLayoutControl.Controls.Add(this.m_editAdvancedFilterExpression);
            this.ctlLayoutControl.Controls.Add(this.m_editSelectedFilters);
            this.ctlLayoutControl.Controls.Add(this.m_editCategories);
            this.ctlLayoutControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ctlLayoutControl.Location = new System.Drawing.Point(0, 0);
            this.ctlLayoutControl.Name = "layoutControl1";
            this.ctlLayoutControl.Root = this.cntlRoot;
            this.ctlLayoutControl.Size = new System.Drawing.Size(588, 573);
            this.ctlLayoutControl.TabIndex = 0;
            this.ctlLayoutControl.Text = TS.Translate("layoutControl1");
            // 
            // cntlRoot
            // 
            this.cntlRoot.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.cntlRoot.GroupBordersVisible = false;
            this.cntlRoot.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutItemCategories,
            this.tabbedControlGroup1,
            this.labelInstructions});
            this.cntlRoot.Name = "layoutControlGroup1";
            this.cntlRoot.OptionsItemText.TextToControlDistance = 5;
            this.cntlRoot.Padding = new DevExpress.XtraLayout.Utils.Padding(3, 3, 3, 3);
            this.cntlRoot.Size = new System.Drawing.Size(588, 573);
            this.cntlRoot.TextVisible = false;
            // 
            // tabbedControlGroup1
            // 
            this.tabbedControlGroup1.Location = new System.Drawing.Point(0, 57);
            this.tabbedControlGroup1.Name = "tabbedControlGroup1";
            this.tabbedControlGroup1.Padding = new DevExpress.XtraLayout.Utils.Padding(3, 3, 3, 3);
            this.tabbedControlGroup1.SelectedTabPage = this.layoutTabFilters;
            this.tabbedControlGroup1.SelectedTabPageIndex = 0;
            this.tabbedControlGroup1.Size = new System.Drawing.Size(582, 510);
            this.tabbedControlGroup1.TabPages.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutTabFilters,
            this.layoutTabAdvanced});
            // 
            // layoutTabFilters
            // 
            this.layoutTabFilters.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutItemFiltersList});
            this.layoutTabFilters.Location = new System.Drawing.Point(0, 0);
            this.layoutTabFilters.Name = "layoutTabFilters";
            this.layoutTabFilters.OptionsItemText.TextToControlDistance = 5;
            this.layoutTabFilters.Size = new System.Drawing.Size(565, 461);
            this.layoutTabFilters.Text = TS.Translate("Filters");
            // 
            // layoutTabAdvanced
            // 
            this.layoutTabAdvanced.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem1});
            this.layoutTabAdvanced.Location = new System.Drawing.Point(0, 0);
            this.layoutTabAdvanced.Name = "layoutTabAdvanced";
            this.layoutTabAdvanced.OptionsItemText.TextToControlDistance = 5;
            this.layoutTabAdvanced.Size = new System.Drawing.Size(565, 461);
            this.layoutTabAdvanced.Text = TS.Translate("Advanced");
            // 
            // labelInstructions
            // 
            this.labelInstructions.AllowHotTrack = false;
            this.labelInstructions.AppearanceItemCaption.Options.UseTextOptions = true;
            this.labelInstructions.AppearanceItemCaption.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.labelInstructions.Location = new System.Drawing.Point(0, 0);
            this.labelInstructions.Name = "labelInstructions";
            this.labelInstructions.Size = new System.Drawing.Size(582, 25);
            this.labelInstructions.StartNewLine = true;
            this.labelInstructions.Text = TS.Translate("Matches when ALL filters match the event ('Category' and 'Advanced Filter')");
            this.labelInstructions.TextSize = new System.Drawing.Size(556, 19);
            // 
            // m_editAdvancedFilterExpression
            // 
            this.m_editAdvancedFilterExpression.AutoScroll = true;
            this.m_editAdvancedFilterExpression.DBFilterIDs = null;
            this.m_editAdvancedFilterExpression.Location = new System.Drawing.Point(14, 103);
            this.m_editAdvancedFilterExpression.Margin = new System.Windows.Forms.Padding(4);
            this.m_editAdvancedFilterExpression.Name = "m_editAdvancedFilterExpression";
            this.m_editAdvancedFilterExpression.Size = new System.Drawing.Size(559, 455);
            this.m_editAdvancedFilterExpression.TabIndex = 6;
            // 
            // m_editSelectedFilters
            // 
            this.m_editSelectedFilters.AskAtRuntime = false;
            this.m_editSelectedFilters.ItemList = null;
            this.m_editSelectedFilters.Location = new System.Drawing.Point(14, 103);
            this.m_editSelectedFilters.Margin = new System.Windows.Forms.Padding(6);
            this.m_editSelectedFilters.Name = "m_editSelectedFilters";
            this.m_editSelectedFilters.ParentObject = null;
            this.m_editSelectedFilters.PromptText = null;
            this.m_editSelectedFilters.BoundProperty = null;
            this.m_editSelectedFilters.AskAtRuntimeVisible = false;
            this.m_editSelectedFilters.Size = new System.Drawing.Size(559, 455);
            this.m_editSelectedFilters.TabIndex = 5;
            // 
            // m_editCategories
            // 
            this.m_editCategories.Location = new System.Drawing.Point(85, 31);
            this.m_editCategories.Name = "m_editCategories";
            this.m_editCategories.EditorSettings.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Delete)});
            this.m_editCategories.EditorSettings.ShowPopupCloseButton = false;
            this.m_editCategories.Transitions = null;
            this.m_editCategories.Size = new System.Drawing.Size(497, 26);
            this.m_editCategories.StyleController = this.ctlLayoutControl;
            this.m_editCategories.TabIndex = 4;
            // 
            // layoutItemCategories
            // 
            this.layoutItemCategories.Control = this.m_editCategories;
            this.layoutItemCategories.ControlAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            this.layoutItemCategories.Location = new System.Drawing.Point(0, 25);
            this.layoutItemCategories.Name = "layoutItemCategories";
            this.layoutItemCategories.Size = new System.Drawing.Size(582, 32);
            this.layoutItemCategories.Text = TS.Translate("Categories");
            this.layoutItemCategories.TextAlignMode = DevExpress.XtraLayout.TextAlignModeItem.AutoSize;
            this.layoutItemCategories.TextSize = new System.Drawing.Size(74, 19);
            this.layoutItemCategories.TextToControlDistance = 5;
            // 
            // layoutItemFiltersList
            // 
            this.layoutItemFiltersList.Control = this.m_editSelectedFilters;
            this.layoutItemFiltersList.Location = new System.Drawing.Point(0, 0);
            this.layoutItemFiltersList.Name = "layoutItemFiltersList";
            this.layoutItemFiltersList.Size = new System.Drawing.Size(565, 461);
            this.layoutItemFiltersList.TextSize = new System.Drawing.Size(0, 0);
            this.layoutItemFiltersList.TextVisible = false;
            // 
            // layoutControlItem1
            // 
            this.layoutControlItem1.Control = this.m_editAdvancedFilterExpression;
            this.layoutControlItem1.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem1.Name = "layoutControlItem1";
            this.layoutControlItem1.Size = new System.Drawing.Size(565, 461);
            this.layoutControlItem1.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem1.TextVisible = false;
            // 
            // ReviewFilterEditor
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(9F, 19F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.ctlLayoutControl);
            this.Name = "ctlEditReviewFilter";
            this.Size = new System.Drawing.Size(588, 573);
            ((System.ComponentModel.ISupportInitialize)(this.ctlLayoutControl)).EndInit();
            this.ctlLayoutControl.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.cntlRoot)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tabbedControlGroup1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutTabFilters)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutTabAdvanced)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.labelInstructions)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editCategories.EditorSettings)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemCategories)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemFiltersList)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
