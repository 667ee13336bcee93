/*
 * Provides a DevExpress popup editor whose value is a list of review Transitions, chosen by
 * checking entries in a ReviewTransitionTreeControl inside the popup.
 * RepositoryItemReviewTransitionsEditor holds the settings and lazily creates the popup container
 * and the tree inside it. ReviewTransitionsEdit uses those settings and exposes the value as
 * Transitions. Values go into the tree through SetTransitions when display text is queried, and
 * come back out when the result value is queried. Every tree created here gets the Criteria filter
 * when it is set.
 */
namespace App.Schematics
{
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Linq;
    using System.Windows.Forms;
    using DevExpress.XtraEditors;
    using DevExpress.XtraEditors.Controls;
    using DevExpress.XtraEditors.Drawing;
    using DevExpress.XtraEditors.Registrator;
    using DevExpress.XtraEditors.Repository;
    using DevExpress.XtraEditors.ViewInfo;
    using static IXLAVO.Integriti.DbObjects.ReviewBase;
    using IXLAVO.ORM.Criteria;
    using IXLAVO.Util.Translation;

    [UserRepositoryItem("RegisterRepositoryItemReviewTransitionsEditor")]
    public class RepositoryItemReviewTransitionsEditor
        : RepositoryItemPopupContainerEdit
    {
        public const string EditorName = "ReviewTransitionsEditor";
        private FilterExpression criteria;
        private PopupContainerControl popupControl;

        static RepositoryItemReviewTransitionsEditor()
        {
            RegisterEditor();
        }

        public static void RegisterEditor()
        {
            // Pairs the edit control and this repository item under EditorName. Both static
            // constructors call this, so the pairing exists whichever type is touched first.
            EditorRegistrationInfo.Default.Editors.Add(new EditorClassInfo(RepositoryItemReviewTransitionsEditor.EditorName, typeof(ReviewTransitionsEdit), typeof(RepositoryItemReviewTransitionsEditor), typeof(PopupContainerEditViewInfo), new ButtonEditPainter(), true));
        }

        [System.ComponentModel.BrowsableAttribute(false)]
        public override string EditorTypeName => RepositoryItemReviewTransitionsEditor.EditorName;

        /// <summary>
        /// Always returns false and ignores assignments, so callers cannot turn the close button on
        /// through this property.
        /// </summary>
        public override bool ShowPopupCloseButton
        {
            get
            {
                return false;
            }
            set
            {
            }
        }

        /// <summary>
        /// Assign a filter to the transition tree shown with the popup.
        /// </summary>
        public FilterExpression Criteria
        {
            get => this.criteria;
            set
            { 
                this.criteria = value;
                // Only a tree that already exists is refiltered here; a tree created later gets
                // the filter in CreateTreeControl.
                GetTreeControl()?.ApplyFilter(this.criteria);
            }
        }

        public override PopupContainerControl PopupControl
        {
            get
            {
                return GetOrCreatePopupControl();
            }
            set
            {
                base.PopupControl = value;
            }
        }

        /// <summary>
        /// Keeps the cached popup in step with base.PopupControl. A different control assigned from
        /// outside is adopted, otherwise the cached one is reused. Only when neither exists is a
        /// new 250 by 600 container made and assigned to the base.
        /// </summary>
        private PopupContainerControl GetOrCreatePopupControl()
        {
            if (base.PopupControl != null && base.PopupControl != this.popupControl)
            {
                this.popupControl = base.PopupControl;
            }
            if (this.popupControl != null)
            {
                return this.popupControl;
            }
            this.popupControl = new PopupContainerControl();
            this.popupControl.Size = new System.Drawing.Size(250, 600);
            base.PopupControl = this.popupControl;
            return this.popupControl;
        }

        /// <summary>
        /// Reading PopupControl creates the popup container if needed, but not the tree, so null
        /// means no tree has been added yet.
        /// </summary>
        private ReviewTransitionTreeControl GetTreeControl()
        {
            return PopupControl.Controls.OfType<ReviewTransitionTreeControl>().FirstOrDefault();
        }

        protected override void PreQueryDisplayText(QueryDisplayTextEventArgs e)
        {
            if (this.GetOrCreatePopupControl().OwnerEdit?.IsPopupOpen == true)
            {
                // While the popup is open the shared tree holds the user's checks, so the summary
                // for this value is taken from a separate tree.
                using (ReviewTransitionTreeControl summaryTree = new ReviewTransitionTreeControl())
                {
                    if (this.criteria != null)
                    {
                        summaryTree.ApplyFilter(this.criteria);
                    }
                    summaryTree.SetCheckedTransitions(e.EditValue as List<Transitions>);
                    e.DisplayText = summaryTree.GetSelectionSummary() ?? e.EditValue?.ToString();
                }
                base.PreQueryDisplayText(e);
                return;
            }

            // With the popup closed, the shared tree is loaded with the value so its summary can
            // be read; this also creates the tree on first use.
            this.SetTransitions(e.EditValue as List<Transitions>);

            // Falls back to the value's ToString when there is no summary, and to null when the
            // value itself is null.
            e.DisplayText = this.GetTreeControl()?.GetSelectionSummary() ?? e.EditValue?.ToString();
            base.PreQueryDisplayText(e);
        }

        public void SetTransitions(List<Transitions> transitions)
        { 
            (GetTreeControl() ?? this.CreateTreeControl()).SetCheckedTransitions(transitions);
        }

        private ReviewTransitionTreeControl CreateTreeControl()
        {
            ReviewTransitionTreeControl transitionEditor = new ReviewTransitionTreeControl();
            transitionEditor.Dock = DockStyle.Fill;
            if (this.criteria != null)
            { 
                transitionEditor.ApplyFilter(this.criteria);
            } 
            this.GetOrCreatePopupControl().Controls.Add(transitionEditor);

            return transitionEditor;
        }
         
        /// <summary>
        /// Reads the checked transitions as a new list. This expects the tree to exist already,
        /// which SetTransitions or an earlier display-text query ensures.
        /// </summary>
        protected override void PreQueryResultValue(QueryResultValueEventArgs e)
        {
            ReviewTransitionTreeControl repositoryItem = this.GetTreeControl();
            e.Value = repositoryItem.GetCheckedTransitions()?.ToList();
            repositoryItem.ConsumeUserCheck();
            base.PreQueryResultValue(e);
        }

        public override void Assign(RepositoryItem item)
        {
            // Criteria is copied through its setter, so this item's existing tree is refiltered as
            // well.
            if (item is RepositoryItemReviewTransitionsEditor source)
            {
                this.Criteria = source.Criteria;
            }
            base.Assign(item);
        }
    }

    public class ReviewTransitionsEdit
        : PopupContainerEdit
    {
        static ReviewTransitionsEdit()
        { 
            RepositoryItemReviewTransitionsEditor.RegisterEditor();
        }

        public override string EditorTypeName => RepositoryItemReviewTransitionsEditor.EditorName;

        /// <summary>
        /// Null when EditValue holds anything other than a List of Transitions.
        /// </summary>
        public List<Transitions> Transitions
        {
            get
            {
                return EditValue as List<Transitions>;
            }
            set
            {
                EditValue = value;
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content), IRCategory("Properties"), IRDescription("Contains settings specific to the Review Transitions Editor.")]
        public RepositoryItemReviewTransitionsEditor EditorSettings
        {
            get
            {
                return this.Properties as RepositoryItemReviewTransitionsEditor;
            }
        }
    }
}
