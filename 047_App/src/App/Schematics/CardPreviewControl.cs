/*
 * Shows a preview of one card's front and back in two designer views, each on its own tab. Setting
 * CurrentCard gives both views one shared context built from the card and its user. Setting
 * PhotoIdDesign loads the design's front and back template XML into the views and redraws them.
 */
using System.Windows.Forms;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.ORM;
using IXLAVO.Util;
using IXLAVO.Integriti.Client.UI.Modules.PhotoID;

namespace App.Schematics
{
    public partial class CardPreviewControl : DevExpress.XtraEditors.XtraUserControl
    {
        private Card m_card;
        /// <summary>
        /// The card to be shown in the control
        /// </summary>
        public Card CurrentCard
        {
            set
            {
                m_card = value;
                // The context is rebuilt on every assignment, even when the same card is assigned
                // again.
                UpdateCard();
            }
            get { return m_card; }
        }

        private void UpdateCard()
        {
            // When the card is null, both views keep whatever context they had before.
            if (CurrentCard != null)
            {
                // Both views receive this same instance, so the two sides draw from the same card
                // and user.
                var menu = new CardModelContext() { Card = m_card, User = m_card.User };
                viewingWorkspaceFront.CardModelContext = menu;
                viewingWorkspaceBack.CardModelContext = menu;
            }
        }

        private PhotoIDDesign m_design;
        public PhotoIDDesign PhotoIdDesign
        {
            set
            {
                // ignore this if this is exactly what we already have
                if (m_design != null && value != null && Misc.NullSafeEquals((m_design as DBObject).GetIdentity(), (value as DBObject).GetIdentity()))
                    return;

                m_design = value;
                RefreshDesign();
            }
            get { return m_design; }
        }

        /// <summary>
        /// Update the view to reflect what the design wants us to show
        /// </summary>
        private void RefreshDesign()
        {
            // A null design, or a design with no template data, clears both sides and leaves the
            // views empty.
            if (PhotoIdDesign == null || PhotoIdDesign.CardTemplateData == null)
            {
                viewingWorkspaceFront.LoadedxmlString = null;
                viewingWorkspaceBack.LoadedxmlString = null;
            }
            else
            {
                viewingWorkspaceFront.LoadedxmlString = PhotoIdDesign.CardTemplateData.FrontTemplateDataXML;
                viewingWorkspaceBack.LoadedxmlString = PhotoIdDesign.CardTemplateData.BackTemplateDataXML;
            }
            // Both views are redrawn in every branch, so a cleared template also clears what is
            // shown.
            viewingWorkspaceFront.Refresh();
            viewingWorkspaceBack.Refresh();
        }

        public CardPreviewControl()
        {
            InitializeComponent();
            // The views are created in InitializeComponent, so InitUI can only run after it.
            viewingWorkspaceFront.InitUI();
            viewingWorkspaceBack.InitUI();
        }
    }
}
