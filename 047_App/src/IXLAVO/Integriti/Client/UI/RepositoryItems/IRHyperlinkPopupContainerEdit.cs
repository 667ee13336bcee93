using System.ComponentModel;
using DevExpress.Accessibility;
using DevExpress.Data;
using DevExpress.Utils;
using DevExpress.Utils.Text;
using DevExpress.XtraEditors.Controls;
using IXLAVO.ORM;
using App.Schematics;

namespace IXLAVO.Integriti.Client.UI.RepositoryItems
{
    public class IRHyperlinkPopupContainerEdit : HyperlinkPopupContainerEdit
    {
        static IRHyperlinkPopupContainerEdit()
        {
            RepositoryItemIRHyperlinkPopupContainerEdit.Register();
        }

        public IRHyperlinkPopupContainerEdit() : base()
        {

        }

        /// <summary>
        /// Returns the name of the editor to be used on a Form. 
        /// </summary>
        [Browsable(false)]
        public override string EditorTypeName
        {
            // Must match RepositoryItemIRHyperlinkPopupContainerEdit.EDITOR_NAME, or the editor is
            // not matched to its registration.
            get { return "IRHyperlinkPopupContainerEdit"; }
        }

        protected override bool CanShowBrowser(OpenLinkEventArgs e)
        {
            if (!e.Handled)
            {
                // Browsing needs the client metadata to be loaded; without it the click does
                // nothing.
                if (ORMUtilities.IsORMEntity(this.EditValue) && ClientMetadataHolder.IsInitialized)
                {
                    //  We want to allow people to Browse to different entities from this field using the Hyperlink Editor.
                    ClientMetadataHolder.Instance.EditEntityItem(this.EditValue.GetType(), ORMUtilities.GetEntityIdentity(this.EditValue), true);
                }
            }
            // Always false, so the base editor never opens the value as a link itself.
            return false;
        }

    }
}
