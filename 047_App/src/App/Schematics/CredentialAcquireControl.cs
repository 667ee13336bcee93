using System;
using System.Collections;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.SharedTypes.RPCInterfaces;
using IXLAVO.ORM;
using IXLAVO.Util;

namespace App.Schematics
{
    /// <summary>
    /// Lists, live, the review events of one type since the control was refreshed (a card shown
    /// at a reader, an RF remote or sensor going off); a double click on one selects it. For card
    /// events the card is looked up (or made) from the event (FoundCard).
    /// </summary>
    public class CredentialAcquireControl : XtraUserControl
    {
        private readonly LabelControl lblHelp;
        private readonly LabelControl lblToDo;
        private readonly ListBoxControl lstReviews;
        private IReviewQuery m_query;

        public event EventHandler CredentialSelected;

        public CredentialAcquireControl()
        {
            lblHelp = new LabelControl { Dock = DockStyle.Top };
            lblToDo = new LabelControl { Dock = DockStyle.Top };
            lstReviews = new ListBoxControl { Dock = DockStyle.Fill };
            lstReviews.DoubleClick += lstReviews_DoubleClick;
            Controls.Add(lstReviews);
            Controls.Add(lblToDo);
            Controls.Add(lblHelp);
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public ReviewBase.ReviewTypes ReviewType { get; set; }

        public string HelpLabel { get => lblHelp.Text; set => lblHelp.Text = value; }
        public string ToDoLabel { get => lblToDo.Text; set => lblToDo.Text = value; }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public User AssociatedUser { get; set; }

        /// <summary>The event the operator double clicked.</summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Review SelectedReview { get; private set; }

        /// <summary>The card of the selected card event.</summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Card FoundCard { get; private set; }

        /// <summary>Starts listing the events of ReviewType from now on.</summary>
        public void RefreshResults()
        {
            if (m_query == null)
            {
                m_query = ClientContext.ClientSession.Services.ReviewServices.CreateQuery();
                m_query.DataChanged += (s, e) => { if (IsHandleCreated) BeginInvoke((MethodInvoker)LoadRows); };
            }
            m_query.SetQueryParameters(new LiveReviewFilter(DateTime.UtcNow), Filter.Equal("Type", ReviewType));
            m_query.RefreshEnabled = true;
            LoadRows();
        }

        private void LoadRows()
        {
            int count = m_query.Refresh();
            var packer = new global::Singletons.RemotePersistenceContext(ClientContext.ClientSession.Services.DefaultPersistenceContext);
            IList rows = m_query.GetRange(0, count);
            lstReviews.Items.Clear();
            lstReviews.Items.AddRange(rows.Cast<object>().Select(r => global::Singletons.RemotePersistenceContext.ResolveReferences(packer, r, false)).OfType<Review>().Select(r => new ReviewItem(r)).ToArray());
        }

        private void lstReviews_DoubleClick(object sender, EventArgs e)
        {
            if (!(lstReviews.SelectedItem is ReviewItem item)) return;
            SelectedReview = item.Review;
            FoundCard = ReviewType == ReviewBase.ReviewTypes.CardInfo
                ? ClientContext.ClientSession.Services.UtilityServices.CardfromReview(item.Review, AssociatedUser?.Site ?? NavigationState.Instance.FocussedSite)
                : null;
            if (ReviewType == ReviewBase.ReviewTypes.CardInfo && FoundCard == null) return;
            CredentialSelected?.Invoke(this, EventArgs.Empty);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && m_query != null)
            {
                m_query.RefreshEnabled = false;
                m_query.Cancel();
            }
            base.Dispose(disposing);
        }

        private class ReviewItem
        {
            public ReviewItem(Review review) { Review = review; }
            public Review Review { get; }
            public override string ToString() => Review.LocalTimeGenerated + "  " + Review.Text + "  " + Review.RawData;
        }
    }

    /// <summary>
    /// A dialog that picks the raw data (hex) of a review event of one type, e.g. the ID an RF
    /// remote or sensor sends.
    /// </summary>
    public class CredentialAcquireForm : XtraForm
    {
        private readonly CredentialAcquireControl ctlAcquire;

        public CredentialAcquireForm()
        {
            ctlAcquire = new CredentialAcquireControl { Dock = DockStyle.Fill };
            ctlAcquire.CredentialSelected += (s, e) =>
            {
                Credential = IXLAVO.Util.HexConverter.ToHex(ctlAcquire.SelectedReview.Data ?? new byte[0]);
                DialogResult = DialogResult.OK;
                Close();
            };
            Controls.Add(ctlAcquire);
            Size = new System.Drawing.Size(800, 500);
            StartPosition = FormStartPosition.CenterParent;
            Load += (s, e) => ctlAcquire.RefreshResults();
        }

        public ReviewBase.ReviewTypes ReviewType { get => ctlAcquire.ReviewType; set => ctlAcquire.ReviewType = value; }
        public string HelpText { get => ctlAcquire.HelpLabel; set => ctlAcquire.HelpLabel = value; }
        public string ToDoText { get => ctlAcquire.ToDoLabel; set => ctlAcquire.ToDoLabel = value; }

        /// <summary>The selected event's raw data as hex.</summary>
        public string Credential { get; private set; }
    }
}
