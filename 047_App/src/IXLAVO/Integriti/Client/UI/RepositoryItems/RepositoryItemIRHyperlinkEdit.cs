/*
 * Adds entity-aware hyperlink editing to DevExpress: the repository item holds the settings and
 * button handling, the view info lays out an entity icon beside the link text, and the painter
 * draws that icon. Register ties the editor control, repository item, view info and painter
 * together under EDITOR_NAME; the static constructor calls it. Pressing Ellipsis opens
 * FindEntityForm, and the chosen entity is written back to OwnerEdit.EditValue, wrapped in an
 * IDBObjectStubProvider when the bound property needs one. Edit values may arrive wrapped, so
 * GetActualEditValue unwraps them before icon lookup.
 */
using System;
using System.Collections.Generic;

using System.ComponentModel;
using System.Reflection;
using DevExpress.LookAndFeel;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.DXErrorProvider;
using DevExpress.XtraEditors.Registrator;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors.ViewInfo;
using DevExpress.Utils.Drawing;
using DevExpress.XtraEditors.Drawing;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.ORM;
using DevExpress.XtraEditors.Controls;
using DevExpress.Utils;
using System.Drawing;
using IXLAVO.Integriti.SharedTypes.DTO;
using IXLAVO.Integriti.Client.UI.RepositoryItems;
using App.Schematics;

namespace IXLAVO.Integriti.Client.UI.RepositoryItems
{
    /// <summary>
    /// The attribute names Register as the static method DevExpress calls to register this
    /// repository item.
    /// </summary>
    [UserRepositoryItem("Register")]
    public class RepositoryItemIRHyperlinkEdit : RepositoryItemHyperLinkEdit
    {
        /// <summary>
        /// Key of the inherited ButtonPressed event in the Events list, read by reflection because
        /// the base class keeps it private.
        /// </summary>
        private static object s_eventKeyButtonPress;

        /// <summary>
        /// The key is fetched first so that RaiseButtonPressed can find subscribers from the first
        /// button press onward.
        /// </summary>
        static RepositoryItemIRHyperlinkEdit()
        {
            GetButtonClickKey();
            Register();
        }

        public RepositoryItemIRHyperlinkEdit() : base()
        {
        }

        /// <summary>
        /// Returns the name of the editor to be used on a Form. 
        /// </summary>
        public override string EditorTypeName
        {
            get { return EDITOR_NAME; }
        }

        /// <summary>
        /// Required to have the buttons invoke the core IS button press event.
        /// </summary>
        private static void GetButtonClickKey()
        {
            // Reads the private static field "buttonPressed" of RepositoryItemButtonEdit;
            // GetValue(null) works because the field is static.
            s_eventKeyButtonPress = typeof(RepositoryItemButtonEdit).GetField("buttonPressed", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
        }

        public const string EDITOR_NAME = "IRHyperlinkEntityEdit2";

        public static void Register()
        {
            // Maps EDITOR_NAME to the editor control, this repository item, the custom view info
            // and a shared painter instance in the default registry.
            EditorRegistrationInfo.Default.Editors.Add(new EditorClassInfo(RepositoryItemIRHyperlinkEdit.EDITOR_NAME, typeof(IRHyperlinkEdit), typeof(RepositoryItemIRHyperlinkEdit), typeof(IRHyperlinkEditViewInfo), new IRHyperlinkEditPainter(), true));
        }

        [DefaultValue(null)]
        [IXLAVO.Util.Translation.IRDescription("Gets source of small images.")]
        [IXLAVO.Util.Translation.IRCategory("Appearance")]
        [TypeConverter(typeof(DevExpress.Utils.Design.ImageCollectionImagesConverter))]
        public virtual object SmallImages
        {
            get
            {
                // Without a registry there are no icons, and ImageSize then treats a null list
                // like any other image source.
                if (!EntityInfo.HasRegistry) return null;

                return EntityInfo.Registry.Images16x16;
            }
        }

        public override bool ReadOnly
        {
            get
            {
                return base.ReadOnly;
            }
            set
            {
                base.ReadOnly = value;
                // Buttons follow the read-only state, so Delete and Ellipsis cannot change a
                // read-only value.
                foreach (EditorButton button in this.Buttons)
                {
                    button.Enabled = !value;
                }
            }
        }

        /// <summary>
        /// Hook to setup default functionality for a DB Object hyperlink edit
        /// </summary>
        /// <param name="e"></param>
        protected override void RaiseButtonPressed(ButtonPressedEventArgs e)
        {
            // Built-in Delete and Ellipsis behaviour runs only when nobody has subscribed to
            // ButtonPressed and the item is attached to an editor. If a handler exists, the base
            // raises the event and the built-in behaviour is skipped.
            var buttonEvent = Events[s_eventKeyButtonPress];
            if (buttonEvent == null && OwnerEdit != null)
            {
                if (e.Button.Kind == ButtonPredefines.Delete)
                {
                    // Return here so the Ellipsis check below is not reached.
                    DeleteEditValue();
                    return;
                }

                if (e.Button.Kind == ButtonPredefines.Ellipsis)
                {
                    ShowFindEntityForm();
                }
            }
            else
            {
                base.RaiseButtonPressed(e);
            }
        }

        public void ShowFindEntityForm()
        {
            // Only the first data binding is used; an unbound editor cannot tell which property to
            // fill, so nothing opens.
            if (OwnerEdit.DataBindings.Count == 0)
            {
                return;
            }

            var binding = OwnerEdit.DataBindings[0];

            //  Extract Property Descriptor and Type

            var source = ActionHelpers.UnwrapBindingSource(binding.DataSource);
            // The property descriptor is looked up by the bound field name on the unwrapped
            // source; its type later decides whether a stub provider is needed.
            var property = TypeDescriptor.GetProperties(source)[binding.BindingMemberInfo.BindingField];

            if (property == null)
            {
                return;
            }

            // The context object passed to the search form is the source itself if it is a
            // DBObject, otherwise the door of a DoorReaderAssociation, otherwise the stub value of
            // a stub provider, and null in any other case.
            var dbObject = source as DBObject;

            if (dbObject == null && source is DoorReaderAssociation)
            {
                dbObject = (source as DoorReaderAssociation).GetDoor();
            }
            else if (dbObject == null && source is IDBObjectStubProvider)
            {
                dbObject = (source as IDBObjectStubProvider).StubValue;
            }
            
            // A false result means the form was closed without a choice, so the edit value is left
            // unchanged.
            if (!FindEntityForm.SelectObject(property, out var value, dbObject, null, 0, null, FindEntityForm.CategoryLoadMode.Combined))
            {
                return;
            }
            else
            {
                //  We need to extract the actual edit type!

                if (typeof(IDBObjectStubProvider).IsAssignableFrom(property.PropertyType))
                {
                    // Properties typed as a stub provider need a fresh instance of that exact
                    // type, built with its parameterless constructor, holding the chosen object.
                    // Assigning the raw entity would not match the property type.
                    var provider = Activator.CreateInstance(property.PropertyType) as IDBObjectStubProvider;
                    provider.StubValue = value as DBObject;
                    OwnerEdit.EditValue = provider;
                }
                else
                {
                    OwnerEdit.EditValue = value;
                }

            }

        }

        /// <summary>
        /// Provide an override to ignore the binding field.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="filterPresets"></param>
        /// <param name="useBuiltInPresets"></param>
        public void ShowFindEntityForm<T>(IEnumerable<FindEntityForm.EntityCategory> filterPresets, FindEntityForm.CategoryLoadMode useBuiltInPresets = FindEntityForm.CategoryLoadMode.Combined) where T : DBObject
        {
            // This overload searches by the type argument instead of the binding field, so it also
            // works on an unbound editor. A null result means nothing was picked.
            var entity = FindEntityForm.SelectObject<T>(filterPresets, useBuiltInPresets, null, 0);
            if(entity == null) { return; }

            if (OwnerEdit.DataBindings.Count == 0)
            {
                OwnerEdit.EditValue = entity;
            }
            else
            {
                var binding = OwnerEdit.DataBindings[0];
                var source = ActionHelpers.UnwrapBindingSource(binding.DataSource);
                var property = TypeDescriptor.GetProperties(source)[binding.BindingMemberInfo.BindingField];

                // The binding is used here only to decide whether the entity must be wrapped; a
                // missing property descriptor falls through to passing the entity unchanged.
                if(property != null && typeof(IDBObjectStubProvider).IsAssignableFrom(property.PropertyType))
                {
                    var provider = Activator.CreateInstance(property.PropertyType) as IDBObjectStubProvider;
                    provider.StubValue = entity as DBObject;
                    OwnerEdit.EditValue = provider;

                }
                else
                {
                    // Default to passing entity..

                    OwnerEdit.EditValue = entity;
                }
                
            }
        }

        /// <summary>
        /// Clears the edit value.
        /// </summary>
        public void DeleteEditValue()
        {
            OwnerEdit.EditValue = null;
        }

        /// <summary>
        /// Iconize.
        /// </summary>
        /// <param name="editValue"></param>
        /// <returns></returns>
        public virtual int GetImageIndex(object editValue)
        {
            // -1 means "no image", which makes ImageSize empty in the view info, so no space is
            // reserved for an icon.
            if (editValue == null || editValue is DBNull || !EntityInfo.HasRegistry) return -1;

            var value = GetActualEditValue(editValue);
            // A stub provider whose StubValue is null also gives -1.
            if(value == null) { return -1; }

            // The icon comes from the runtime type of the unwrapped value, so a subclass uses its
            // own registry entry.
            var iconInfo = EntityInfo.Registry.GetTypeInfo(value.GetType());
            return iconInfo.ImageIndex;
        }

        /// <summary>
        /// Adds the delete and ellipsis buttons.
        /// </summary>
        public override void CreateDefaultButton()
        {
            // The base default button is kept. Delete is added before Ellipsis, and Ellipsis is
            // marked as the default button.
            base.CreateDefaultButton();

            var deleteButton = new EditorButton(ButtonPredefines.Delete);
            var button = new EditorButton(ButtonPredefines.Ellipsis);
            button.IsDefaultButton = true;
            this.Buttons.AddRange(new EditorButton[] { deleteButton, button });

        }

        /// <summary>
        /// Override to bypass Validation.SingleClick which never seems to get set for this editor so single clicking to follow a hyperlink was never working.
        /// </summary>
        protected override bool DefaultSingleClick
        {
            get
            {
                // Always true, so a single click follows the link whatever the validation
                // settings.
                return true;
            }
        }

        /// <summary>
        /// Provides the extraction of the Edit Value if a type implementing IDBObjectStubProvider is used.
        /// </summary>
        /// <param name="editValue"></param>
        /// <returns></returns>
        public object GetActualEditValue(object editValue)
        {
            // Anything that is not a stub provider, including null, is returned unchanged.
            var specialValue = editValue as IDBObjectStubProvider;
            if (specialValue == null) { return editValue; }
            return specialValue.StubValue;
        }
    }
}

namespace App.Schematics
{
    /// <summary>
    /// Lays out a 16x16 entity icon next to the hyperlink text. The image index is cached when the
    /// edit value changes, and imageRect is worked out during content layout.
    /// </summary>
    public class IRHyperlinkEditViewInfo : HyperLinkEditViewInfo
    {
        private Rectangle imageRect;
        private int imageIndex = -1;

        public IRHyperlinkEditViewInfo(RepositoryItem item) : base(item)
        {
        }

        public RepositoryItemIRHyperlinkEdit EditItem
        {
            get
            {
                // Null if the view info belongs to some other repository item type.
                return this.Item as RepositoryItemIRHyperlinkEdit;
            }
        }

        /// <summary>
        /// Pixel gap between the icon and the text area.
        /// </summary>
        public override int HorzImageIndent => 3;
        public override Size ImageSize
        {
            get
            {
                // Without an image index the editor gets no icon space at all, even when
                // SmallImages is available.
                if (this.imageIndex < 0)
                    return Size.Empty;
                return ImageCollection.GetImageListSize(EditItem.SmallImages, null);
            }
        }
        public Rectangle ImageBounds
        {
            get
            {
                return this.imageRect;
            }
        }

        public override int ImageIndex
        {
            get
            {
                return this.imageIndex;
            }
        }

        protected override void OnEditValueChanged()
        {
            // The index is refreshed before the base handler runs, so any layout the base triggers
            // already sees the new icon.
            this.imageIndex = EditItem.GetImageIndex(EditValue);
            base.OnEditValueChanged();
        }

        public override void Offset(int x, int y)
        {
            base.Offset(x, y);
            // The icon rectangle moves with the rest of the layout; an empty rectangle is left
            // alone.
            if (!this.ImageBounds.IsEmpty)
                this.imageRect.Offset(x, y);
        }

        protected override bool CanFastRecalcViewInfo(Rectangle bounds, Point mousePosition)
        {
            // The fast path is allowed only when the icon bounds and the icon size are both empty
            // or both non-empty. If one of them has just changed, the text area must be rebuilt.
            if (base.CanFastRecalcViewInfo(bounds, mousePosition))
            {
                // Fast recalculation cannot be performed if the size becomes empty, i.e. images are shown when the editor has no size, and vice versa.
                return !this.ImageBounds.Size.IsEmpty && !this.ImageSize.IsEmpty || (this.ImageSize.IsEmpty && this.ImageBounds.Size.IsEmpty);
            }
            return false;
        }

        public override void Clear()
        {
            base.Clear();
            // The icon bounds are reset together with the base layout, so a stale rectangle is
            // never drawn.
            this.imageRect = Rectangle.Empty;
        }

        protected override void CalcContentRect(Rectangle bounds)
        {
            base.CalcContentRect(bounds);
            // When the text editor is disabled the base layout is kept and no icon is placed.
            if (this.EditItem.TextEditStyle == TextEditStyles.DisableTextEditor)
                return;
            if (this.EditItem.ImageAlignment == HorzAlignment.Center && this.EditItem.Image != null)
            {
                this.imageRect = CalcImageRect(this.ContentRect, this.EditItem.ImageAlignment);
                // With a centred Image set, the icon fills the centre and the text box is emptied,
                // so no link text shows.
                this.fMaskBoxRect = Rectangle.Empty;
            }
            else
            {
                // The text keeps the whole width when there is no icon, or when the icon plus
                // indent would not fit. For example, a 16-pixel icon needs 19 pixels, so a content
                // width of 18 gets no icon.
                if (this.ImageSize.IsEmpty || this.ImageSize.Width + this.HorzImageIndent > this.ContentRect.Width)
                    return;
                // For example, with a 100-pixel content area and a 16-pixel icon, the text box
                // shrinks by 19 to 81.
                this.fMaskBoxRect.Width -= this.ImageSize.Width + this.HorzImageIndent;
                if (this.EditItem.ImageAlignment == HorzAlignment.Far)
                {
                    // Far alignment places the icon 3 pixels to the right of the shrunken text
                    // box, using the full content height.
                    this.imageRect = CalcImageRect(new Rectangle(this.MaskBoxRect.Right + this.HorzImageIndent, this.ContentRect.Top, this.ImageSize.Width, this.ContentRect.Height), this.EditItem.ImageAlignment);
                }
                else
                {
                    // Near or default alignment moves the text 19 pixels right, for a 16-pixel
                    // icon, and puts the icon at the left edge of the content.
                    this.fMaskBoxRect.X += this.ImageSize.Width + this.HorzImageIndent;
                    this.imageRect = CalcImageRect(new Rectangle(this.ContentRect.Location, new Size(this.ImageSize.Width, this.ContentRect.Height)), this.EditItem.ImageAlignment);
                }
            }
        }

        private Rectangle CalcImageRect(Rectangle contentRect, HorzAlignment imageAlignment)
        {
            // An empty icon size gives an empty rectangle, which the painter skips.
            if (this.ImageSize.Equals(Size.Empty))
                return Rectangle.Empty;
            var num1 = 0;
            var num2 = 0;
            switch (this.PaintAppearance.GetTextOptions().VAlignment)
            {
                case DevExpress.Utils.VertAlignment.Default:
                case DevExpress.Utils.VertAlignment.Center:
                    // Centred both ways, using integer division. For example, a 16x20 slot with a
                    // 16x16 icon gives offsets 0 and 2.
                    num1 = (contentRect.Width - this.ImageSize.Width) / 2;
                    num2 = (contentRect.Height - this.ImageSize.Height) / 2;
                    break;
                case DevExpress.Utils.VertAlignment.Bottom:
                    // Bottom text alignment pins the icon to the bottom, centred horizontally for
                    // Center and pushed to the right edge otherwise.
                    num1 = imageAlignment == DevExpress.Utils.HorzAlignment.Center ? (contentRect.Width - this.ImageSize.Width) / 2 : contentRect.Width - this.ImageSize.Width;
                    num2 = contentRect.Height - this.ImageSize.Height;
                    break;
                case DevExpress.Utils.VertAlignment.Top:
                    // Top alignment keeps a vertical offset of 0 and shifts horizontally only for
                    // Center; otherwise the icon sits at the top-left.
                    if (imageAlignment == DevExpress.Utils.HorzAlignment.Center)
                    {
                        num1 = (contentRect.Width - this.ImageSize.Width) / 2;
                        break;
                    }
                    break;
            }
            return new Rectangle(contentRect.Left + num1, contentRect.Top + num2, this.ImageSize.Width, this.ImageSize.Height);
        }
    }

    /// <summary>
    /// Draws the entity icon instead of the stock hyperlink picture.
    /// </summary>
    public class IRHyperlinkEditPainter : HyperLinkEditPainter
    {
        public IRHyperlinkEditPainter()
        {
        }

        protected override void DrawPicture(ControlGraphicsInfoArgs info)
        {
            // Assumes the registered view info type, which Register pairs with this painter.
            var irInfo = info.ViewInfo as IRHyperlinkEditViewInfo;
            if (irInfo.ImageBounds.IsEmpty)
                return;
            // The icon comes from the shared 16x16 list at the cached index and is drawn disabled
            // when the editor is disabled.
            info.Cache.Paint.DrawImage(info.Cache, irInfo.EditItem.SmallImages, irInfo.ImageIndex, irInfo.ImageBounds, irInfo.Enabled);
        }
    }
}
