/*
 * Edits one bound object, with extra handling when it is a User, inside a customizable layout
 * form. Setting DataSource runs ApplyDataSource, which binds the object to the binding source and
 * property grid. It also switches controls between new-entity and existing-entity modes, loads the
 * photo and fills the PIN boxes with mask text. Edits flow back two ways: OnPhotoChanged writes
 * image bytes into the entity as the photo changes, and SavePinsToEntity copies PIN text only when
 * called. The isRefreshing flag keeps the photo handler from writing back values that
 * ApplyDataSource itself is loading. Layout save, restore and customization go to the layout
 * control, and the explicit interface members forward to the public methods.
 */
#region Using

using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraLayout;
using DevExpress.XtraLayout.Utils;
using IXLAVO.Integriti.Client.UI.Editing;
using IXLAVO.Integriti.Client.UI.RepositoryItems;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.DbObjects.Permissions;
using IXLAVO.ORM;
using IXLAVO.ORM.Entity.Changes;

#endregion

namespace App.Schematics
{
    public partial class CardCredentialEditor : XtraUserControl, IDataBoundEditor, ILayoutEditor, IHighlightable
    {
        /// <summary>
        /// ApplyDataSource fills a PIN box with six of this character when a PIN exists, so
        /// SavePinsToEntity can tell an untouched box from a typed PIN by looking for it.
        /// </summary>
        private const char PinMaskChar = '*';
        /// <summary>
        /// Can be any object; only a User gets photo, PIN, card and relation handling.
        /// </summary>
        private object editedItem;
        private LayoutBinder layoutBinder;

        /// <summary>
        /// True only while ApplyDataSource pushes values into controls, so change events raised by
        /// that loading are not treated as user edits.
        /// </summary>
        private bool isRefreshing;
        /// <summary>
        /// Stored and returned through Changes only; nothing else in this class reads it.
        /// </summary>
        private ChangeToken changeToken;

        private IControlHighlighter highlighter;

        private IContainer components;
        private IRDataLayoutControl dataLayoutControl;
        private TextEdit nameEdit;
        private BindingSource bindingSource;
        private TextEdit descriptionEdit;
        private ButtonEdit securityPinEdit;
        private ButtonEdit qualifyPinEdit;
        private TextEdit usernameEdit;
        private MemoEdit notesEdit;
        private LayoutControlGroup rootGroup;
        private LayoutControlItem nameItem;
        private LayoutControlItem descriptionItem;
        private LayoutControlItem securityPinItem;
        private LayoutControlItem qualifyPinItem;
        private LayoutControlItem cardGridItem;
        private QPairEditor relationsPanel;
        private LayoutControlItem relationsItem;
        private PhotoEditor photoEdit;
        private LayoutControlItem photoItem;
        private SplitterItem leftSplitter;
        private LayoutControlGroup detailsGroup;
        private SplitterItem rightSplitter;
        private CardsControl cardRegistry;
        private SearchablePropertyGrid dataBinder;
        private SplitterItem middleSplitter;
        private LayoutControlItem gridItem;
        private LayoutControlGroup identityGroup;
        private LayoutControlGroup securityGroup;
        private LabelControl titleLabel;
        private LayoutControlItem titleItem;
        private CheckEdit enabledCheck;
        private LayoutControlItem enabledItem;
        private CheckEdit isAdminCheck;
        private LayoutControlItem isAdminItem;
        private CheckEdit canLogonCheck;
        private LayoutControlItem canLogonItem;
        private CheckEdit expiresCheck;
        private LayoutControlItem expiresItem;
        private CheckEdit passwordChangeCheck;
        private LayoutControlItem passwordChangeItem;
        private CheckEdit lockedCheck;
        private LayoutControlItem lockedItem;
        private CheckEdit twoFactorCheck;
        private LayoutControlItem twoFactorItem;
        private CheckEdit disabledCheck;
        private LayoutControlItem disabledItem;
        private IRHyperlinkEdit websiteLink;
        private LayoutControlItem websiteItem;
        private IRHyperlinkEdit emailLink;
        private LayoutControlItem emailItem;
        private TextEdit phoneEdit;
        private LayoutControlItem phoneItem;
        private SpinEdit priorityEdit;
        private LayoutControlItem priorityItem;
        private IRHyperlinkEdit helpLink;
        private SpinEdit levelEdit;
        private LayoutControlItem levelItem;
        private CheckEdit activeCheck;
        private LayoutControlItem activeItem;
        private SpinEdit limitEdit;
        private LayoutControlItem limitItem;
        private TextEdit referenceEdit;
        private LayoutControlItem referenceItem;
        private ImageComboBoxEdit statusEdit;
        private LayoutControlItem statusItem;
        private DateEdit startDateEdit;
        private LayoutControlItem startDateItem;
        private DateEdit endDateEdit;
        private LayoutControlItem endDateItem;
        private TextEdit codeEdit;
        private LayoutControlItem codeItem;
        private LayoutControlItem notesItem;
        private IRHyperlinkEdit faxLink;
        private IRHyperlinkEdit supportLink;
        private DateEdit issuedDateEdit;
        private DateEdit expiryDateEdit;
        private TextEdit commentEdit;
        private LayoutControlItem issuedDateItem;
        private LayoutControlItem expiryDateItem;
        private LayoutControlItem commentItem;
        private LayoutControlItem faxItem;
        private LayoutControlItem supportItem;
        private LayoutControlItem helpItem;
        private LayoutControlGroup contactGroup;
        private RfRemoteListControl cardList;
        private TabbedControlGroup tabs;
        private LayoutControlGroup cardsTab;
        private LayoutControlItem cardListItem;
        private LayoutControlGroup accessTab;
        private LayoutControlItem accessItem;
        private SimpleButton resetButton;
        private LayoutControlItem resetItem;

        public CardCredentialEditor()
        {
            InitializeComponent();

            relationsPanel.QpairType = typeof (IXLAVO.Integriti.DbObjects.UserPermission);

            // Built after InitializeComponent because it needs the layout control, property grid
            // and binding source to exist already.
            layoutBinder = new LayoutBinder(dataLayoutControl, dataBinder, bindingSource);
            dataLayoutControl.ShowCustomization += HandleCustomizationShown;

            // The permission is checked once, here; both PIN boxes stay read-only for this
            // control's lifetime unless the session may set any PIN.
            securityPinEdit.ReadOnly = qualifyPinEdit.ReadOnly = !ClientContext.ClientSession.Permissions.IsFeaturePermitted(PinPermissionFilters.Shared.CanSetAnyPin);
        }

        
        public event EventHandler CustomizationRequested;
        /// <summary>
        /// The event is raised with the customization form as sender, not the layout control.
        /// </summary>
        private void HandleCustomizationShown(object sender, EventArgs e)
        {
            if (CustomizationRequested != null)
            {
                CustomizationRequested(((LayoutControl)sender).CustomizationForm, new EventArgs());
            }
        }

        #region IDataBoundEditor Members

        public object DataSource
        {
            get { return editedItem; }
            // Every assignment, even of the same object, reruns ApplyDataSource and refreshes all
            // controls.
            set
            {
                editedItem = value;
                ApplyDataSource();
            }
        }

        public ChangeToken Changes
        {
            get { return changeToken; }
            set { changeToken = value; }
        }

        protected override void OnLoad(EventArgs e)
        {
            // Runs before base.OnLoad raises Load, so the default recorded here is the designer
            // layout that RestoreDefaultLayout3 later brings back.
            dataLayoutControl.SetDefaultLayout();

            base.OnLoad(e);
        }
        #endregion

        public DevExpress.XtraLayout.LayoutControl LayoutControl
        {
            get { return dataLayoutControl; }
        }

        public void RestoreDefaultLayout3()
        {
            dataLayoutControl.RestoreDefaultLayout();
        }

        public string SaveLayout()
        {
            return dataLayoutControl.SaveLayoutToString();
        }

        public void LoadLayout(string layout)
        {
            dataLayoutControl.RestoreLayoutFromString(layout);

            // A restored layout string can carry its own visibility for the card grid item, so
            // visibility is set again from the current item's new state.
            cardGridItem.Visibility = ORMUtilities.IsNew(editedItem) ? LayoutVisibility.Always : LayoutVisibility.Never;

            dataBinder.RefreshRows();
        }

        public void SetCustomizationAllowed(bool allow)
        {
            dataLayoutControl.AllowCustomization = allow;
        }

        public void ToggleCustomization()
        {
            // Shows the customization form when hidden and hides it when shown.
            if (((ILayoutControl)dataLayoutControl).EnableCustomizationMode)
                dataLayoutControl.HideCustomizationForm();
            else
                dataLayoutControl.ShowCustomizationForm();
        }

        public IControlHighlighter HighLighting
        {
            get { return highlighter; }
            set { highlighter = value; }
        }

        public void ReloadBindings()
        {
            bindingSource.ResetBindings(false);
        }

        /// <summary>
        /// Order matters: highlighting is applied first, then values are bound with isRefreshing
        /// set, and the finally block clears the flag even when the method returns early for a
        /// non-User item.
        /// </summary>
        protected virtual void ApplyDataSource()
        {
            if (HighLighting != null)
            {
                HighLighting.ApplyToControls(dataLayoutControl.Controls.Cast<Control>());

                dataBinder.HighLighting = this.HighLighting;
                relationsPanel.HighLighting = this.HighLighting;
            }

            isRefreshing = true;

            try
            {
                bindingSource.DataSource = editedItem;
                dataBinder.SelectedObject = editedItem;

                bool isnew = ORMUtilities.IsNew(editedItem);

                // A username can be typed only for a new entity; saved entities show it read-only.
                usernameEdit.Properties.ReadOnly = !isnew;
                cardGridItem.Visibility = isnew ? LayoutVisibility.Always : LayoutVisibility.Never;

                var user = editedItem as User;
                relationsPanel.ParentEntity = user;
                LoadUserPhoto(user);

                // For a non-User item, the reset button, card registry and PIN boxes keep whatever
                // state the previous item left.
                if (user == null)
                    return;

                // The reset button shows only when a scanner is configured.
                resetItem.Visibility = AddUserFromScannerForm.IsScannerConfigured() ? LayoutVisibility.Always : LayoutVisibility.Never;

                cardRegistry.AssociatedUser = user;

                // The real PIN is never shown. For example, a PIN of 1234 becomes ****** and an
                // empty or whitespace PIN becomes an empty box.
                securityPinEdit.Text = string.IsNullOrWhiteSpace(user.SecurityPin) ? "" : "".PadRight(6, '*');
                qualifyPinEdit.Text = string.IsNullOrWhiteSpace(user.QualifyPin) ? "" : "".PadRight(6, '*');

                ApplyPinPermissions(user);
            }
            finally
            {
                isRefreshing = false;
            }
        }

        /// <summary>
        /// Any exception while reading the photo clears the editor instead of stopping the
        /// data-source refresh.
        /// </summary>
        private void LoadUserPhoto(User user)
        {
            try
            {
                if (user == null || user.Photo == null || user.Photo.ImageData == null)
                {
                    photoEdit.EditValue = null;
                    return;
                }

                photoEdit.EditValue = user.Photo.ImageData;
            }
            catch
            {
                photoEdit.EditValue = null;
            }
        }

        private void OnPhotoEditClick(object sender, EventArgs e)
        {
            photoEdit.ShowImageEditorDialog();
        }

        private void OnPhotoChanged(object sender, EventArgs e)
        {
            if (isRefreshing) return;
            User user = editedItem as User;

            if (user == null)
                return;

            // Clearing the image removes the Photograph object, not just its bytes.
            if (photoEdit.Image == null)
            {
                user.Photo = null;
                return;
            }

            // An existing Photograph is reused, so only its ImageData changes.
            if (user.Photo == null)
                user.Photo = new Photograph();


            using (MemoryStream ms = new MemoryStream())
            {
                // The image is saved in the format it was loaded in where possible.
                ImageFormat iformat = photoEdit.Image.RawFormat;

                //Does not save MemoryBmp files correctly, but it is possible for the image load to return this format.
                if (photoEdit.Image.RawFormat.Equals(ImageFormat.MemoryBmp))
                    iformat = ImageFormat.Jpeg; //take the chance it will save correctly.

                photoEdit.Image.Save(ms, iformat);
                // The stream's bytes are copied out before the stream is disposed.
                user.Photo.ImageData = ms.ToArray();
            }
        }


        #region PIN Code Entry

        /// <summary>
        /// Both boxes are switched to password characters even when the item is not a User. A box
        /// still holding mask text leaves that PIN unchanged. Any other text, including an empty
        /// box, overwrites it: typing 5678 over ****** stores 5678, and an empty box stores an
        /// empty string.
        /// </summary>
        public void SavePinsToEntity()
        {
            securityPinEdit.Properties.UseSystemPasswordChar = true;
            qualifyPinEdit.Properties.UseSystemPasswordChar = true;

            if (!(editedItem is User))
                return;

            if (!securityPinEdit.Text.Contains(PinMaskChar))
                (editedItem as User).SecurityPin = securityPinEdit.Text;

            if (!qualifyPinEdit.Text.Contains(PinMaskChar))
                (editedItem as User).QualifyPin = qualifyPinEdit.Text;
        }
        #endregion

        #region Security Card Checks

        /// <summary>
        /// Returns Dirty as soon as any card matches the IsCardModified filter. A non-User item, or
        /// a user whose Cards is null, counts as Clean.
        /// </summary>
        public ValidationOutcome CheckUserCards()
        {
            var user = editedItem as User;

            if (user != null && user.Cards != null)
            {
                if (user.Cards.Exists(PinPermissionFilters.Shared.IsCardModified))
                    return ValidationOutcome.Dirty;
            }

            return ValidationOutcome.Clean;
        }
        #endregion

        #region Interface Members

        /// <summary>
        /// The explicit ILayoutEditor and IHighlightable members below only forward to the public
        /// methods of this class.
        /// </summary>
        void ILayoutEditor.RestoreDefaultLayout2()
        {
            RestoreDefaultLayout3();
        }

        void ILayoutEditor.ToggleCustomizationForm()
        {
            ToggleCustomization();
        }

        event EventHandler ILayoutEditor.CustomizationShown
        {
            add { CustomizationRequested += value; }
            remove { CustomizationRequested -= value; }
        }

        void IHighlightable.RefreshNested()
        {
            // This interface call writes the PIN boxes into the entity through SavePinsToEntity.
            SavePinsToEntity();
        }

        ValidationOutcome IHighlightable.GetLayoutOptions()
        {
            return CheckUserCards();
        }

        /// <summary>
        /// Returns whatever SaveUser returns, while GetPaddingOptions returns whatever SkipSave
        /// returns.
        /// </summary>
        SaveResult IHighlightable.GetMarginOptions() => SaveUser();

        SaveResult IHighlightable.GetPaddingOptions() => SkipSave();
        #endregion
    }
}
