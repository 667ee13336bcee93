using DevExpress.LookAndFeel;
using DevExpress.Utils.Drawing;
using DevExpress.Utils.Menu;
using DevExpress.Utils.Taskbar;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.DXErrorProvider;
using DevExpress.XtraEditors.Drawing;
using DevExpress.XtraEditors.Registrator;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors.ViewInfo;
using DevExpress.XtraLayout;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.StyleFormatConditions;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.SharedTypes;
using System.ComponentModel;
using System.Windows.Forms;
using IXLAVO.ORM;
using App.Schematics;

namespace IXLAVO.Integriti.Client.UI.RepositoryItems
{
    public class IRHyperlinkEdit : HyperLinkEdit
    {
        static IRHyperlinkEdit()
        {
            // Registering from the control's static constructor too means the editor name is known
            // even if the repository item type has not been touched yet.
            RepositoryItemIRHyperlinkEdit.Register();
        }

        public IRHyperlinkEdit() : base()
        {
            this.ShowToolTips = true;
        }
        
        /// <summary>
        /// Gets a RepositoryItemHyperlinkEdit object that stores the editor's settings and allows you to share these settings between several editors.
        /// </summary>
        [IXLAVO.Util.Translation.IRCategory("Properties")]
        [IXLAVO.Util.Translation.IRDescription("Contains settings specific to the IXLAVO Hyperlink Edit.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public new RepositoryItemIRHyperlinkEdit Properties
        {
            get
            {
                return base.Properties as RepositoryItemIRHyperlinkEdit;
            }
        }

        /// <summary>
        /// Avoids the workflow that was preventing the core IS DevEx AfterSelect callback being run.
        /// </summary>
        /// <returns></returns>
        protected override bool GetValidationCanceled()
        {
            return false;
        }

        /// <summary>
        /// Returns the name of the editor to be used on a Form.
        /// </summary>
        public override string EditorTypeName
        {
            get { return RepositoryItemIRHyperlinkEdit.EDITOR_NAME; }
        }

        /// <summary>
        /// Unwrap the edit value if required before setting this as the tooltip.
        /// </summary>
        public override string ToolTip
        {
            get
            {
                // An explicitly set tooltip wins. Otherwise the text is built from the unwrapped
                // value, with entities showing their address in brackets.
                if (!string.IsNullOrWhiteSpace(base.ToolTip))
                {
                    return base.ToolTip;
                }

                var value = Properties.GetActualEditValue(this.EditValue);

                if (value is DbObjects.Entity entity)
                {
                    return $"{entity} ({entity.Address})";
                }
                else
                {
                    // With no value the tooltip is an empty string, never null.
                    return value?.ToString() ?? "";
                }
            }
            set
            {
                base.ToolTip = value;
            }
        }

        /// <summary>
        /// Override to ensure that the selected entity can be shown in Entity Information.
        /// </summary>
        /// <param name="e"></param>
        /// <returns></returns>
        protected override bool CanShowBrowser(OpenLinkEventArgs e)
        {
            var value = Properties.GetActualEditValue(this.EditValue);

            // ORM entities open in the application's own entity browser. Returning false always
            // stops the base editor from treating the value as a URL.
            if (!e.Handled && ORMUtilities.IsORMEntity(value))
            {
                ClientMetadataHolder.Instance.EditEntityItem(value.GetType(), ORMUtilities.GetEntityIdentity(value), true);
            }
            return false;
        }

    }
}
