/*
 * Registers a popup-container hyperlink editor under its own name and gives it the same 16x16
 * entity image list as the plain hyperlink item. Icon indexes are looked up from the runtime type
 * of the raw edit value. The static constructor runs Register, which connects the editor control,
 * this repository item, a view info and a painter.
 */
using System.ComponentModel;
using DevExpress.Utils;
using DevExpress.Utils.Drawing;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Drawing;
using DevExpress.XtraEditors.Registrator;
using DevExpress.XtraEditors.ViewInfo;
using App.Schematics;

namespace IXLAVO.Integriti.Client.UI.RepositoryItems
{
    [DevExpress.XtraEditors.Registrator.UserRepositoryItem("Register")]
    public class RepositoryItemIRHyperlinkPopupContainerEdit : RepositoryItemHyperlinkPopupContainerEdit
    {

        /// <summary>
        /// Also returned by EditorTypeName; the name used for registration and the name returned
        /// there must match for the designer to find this editor.
        /// </summary>
        public const string EDITOR_NAME = "IRHyperlinkPopupContainerEdit";

        static RepositoryItemIRHyperlinkPopupContainerEdit()
        {
            Register();
        }

        public RepositoryItemIRHyperlinkPopupContainerEdit() : base()
        {
        }

        public static void Register()
        {
            // Adds the four-part editor description to the default DevExpress registry, together
            // with a painter instance created here.
            DevExpress.XtraEditors.Registrator.EditorRegistrationInfo.Default.Editors.Add(new DevExpress.XtraEditors.Registrator.EditorClassInfo(RepositoryItemIRHyperlinkPopupContainerEdit.EDITOR_NAME, typeof(IRHyperlinkPopupContainerEdit), typeof(RepositoryItemIRHyperlinkPopupContainerEdit), typeof(IRHyperlinkPopupContainerEditViewInfo), new IRHyperlinkPopupContainerEditPainter(), true));
        }

        /// <summary>
        /// Returns the name of the editor to be used on a Form. 
        /// </summary>
        [Browsable(false)]
        public override string EditorTypeName
        {
            get { return EDITOR_NAME; }
        }

        [DefaultValue(null)]
        [IXLAVO.Util.Translation.IRDescription("Gets source of small images.")]
        [IXLAVO.Util.Translation.IRCategory("Appearance")]
        [TypeConverter(typeof(DevExpress.Utils.Design.ImageCollectionImagesConverter))]
        public virtual object SmallImages
        {
            get
            {
                // Null when no registry is loaded; otherwise the list shared with the plain
                // hyperlink item.
                if (!EntityInfo.HasRegistry) return null;

                return EntityInfo.Registry.Images16x16;
            }
        }

        protected override void RaiseButtonPressed(DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
        {
            // Only forwards to the base, so subscribed handlers run as normal and no built-in
            // delete or search behaviour is added.
            base.RaiseButtonPressed(e);
        }

        public virtual int GetImageIndex(object editValue)
        {
            // Unlike the plain hyperlink item, the value is not unwrapped, so a stub provider is
            // looked up by its own type.
            if (editValue == null || !EntityInfo.HasRegistry) return -1;

            var iconInfo = EntityInfo.Registry.GetTypeInfo(editValue.GetType());
            return iconInfo.ImageIndex;
        }


    }
}
