/*
 * Lets an operator attach a credential from a cloud credential pool to a user record, as a saved
 * Card. LoadPoolDetails runs once: it resolves the pool from the user's site defaults, or asks the
 * operator to pick one. UpdateUI then binds the pool details, caches the pool's communication
 * settings, fills the email and mobile fields from the user's custom fields, and lists the assign
 * options in the grid. The assign button and a row double-click share one path: it validates the
 * pool and template, checks the licence and dispatches on the focused row's option. On success it
 * saves the pool as the site default, links the template to the pool and raises CardAssigned.
 * AssociatedUser must be set before LoadPoolDetails, because every step reads the user's site,
 * partition, address or custom fields.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;

using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraLayout;

using IXLAVO.Integriti.Client.UI.RepositoryItems;
using IXLAVO.Integriti.Common;
using IXLAVO.Integriti.Common.Communication;
using IXLAVO.Integriti.Common.Licensing;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.SharedTypes.DTO;
using IXLAVO.Integriti.SharedTypes.Exceptions;
using IXLAVO.Logging;
using IXLAVO.Util;
using IXLAVO.Util.Translation;
using CustomFieldDescriptors = IXLAVO.Integriti.DbObjects.CustomFieldDescriptors;

namespace App.Schematics
{
    /// <summary>
    /// Hosting code sets AssociatedUser, calls LoadPoolDetails once the control sits on a form
    /// (FindForm is used for the wait dialogs), and listens to CardAssigned for the resulting card.
    /// </summary>
    public class CloudCredentialAcquireControl : DevExpress.XtraEditors.XtraUserControl
    {
        #region EVENTS

        /// <summary>
        /// Raised only after a card has been saved and the pool configuration persisted; cancelled
        /// or failed assignments never raise it.
        /// </summary>
        public event EventHandler<CardNotificationArgs> CardAssigned;

        private void OnCardAssigned( Card card )
        {
            // The null-conditional invoke makes raising with no subscribers a no-op.
            CardAssigned?.Invoke( this, new CardNotificationArgs( card ) );
        }

        #endregion

        #region PRIVATE VARIABLES

        /// <summary>
        /// Backing field for AssociatedUser; its Site, Partition, Address, names and custom fields
        /// are read throughout, so it must be set before any loading or assigning.
        /// </summary>
        private User _associatedUser;
        /// <summary>
        /// Null until a pool is looked up or picked; UpdateUI, the field editors and
        /// SelectCloudCredentialInfo all check it before using pool data.
        /// </summary>
        private CloudCredentialPoolDetails _selectedPool;
        /// <summary>
        /// Parsed service settings keyed by communication handler id, filled only by UpdateUI;
        /// CheckCloudLicence reads it through the indexer, so it relies on UpdateUI having added
        /// the entry for the selected pool.
        /// </summary>
        private Dictionary<Guid, CloudCredentialServiceSettings> _cloudCredentialCommsCache = new Dictionary<Guid, CloudCredentialServiceSettings>();

        /// <summary>
        /// Loaded lazily on the first lookup and reused afterwards; PersistPoolConfiguration
        /// compares against it to decide whether the site properties need saving.
        /// </summary>
        private SiteDefaults _siteDefaults;

        /// <summary>
        /// Set before the try in LoadPoolDetails, so a failed first load is not retried by later
        /// calls.
        /// </summary>
        private bool _isFirstShown;

        #endregion

        #region PUBLIC PROPERTIES

        public User AssociatedUser
        {
            get => _associatedUser;
            set
            {
                _associatedUser = value;
            }
        }

        #endregion

        #region CONSTRUCTORS

        public CloudCredentialAcquireControl()
        {
            // Must run first, because it creates imageCollectionAssignOptions and acAssignOption,
            // which the following lines fill.
            InitializeComponent();

            //Add all images to the image collection
            imageCollectionAssignOptions.InsertImage( new DevExpress.Utils.Svg.SvgBitmap( ImageResources.Icon_Plus ).Render( new Size( 16, 16 ),
                DevExpress.Utils.Svg.SvgPaletteHelper.GetSvgPalette( DevExpress.LookAndFeel.UserLookAndFeel.Default, DevExpress.Utils.Drawing.ObjectState.Normal ),
                DefaultBoolean.Default, DefaultBoolean.Default ),
                nameof( ImageResources.Icon_Plus ),
                typeof( ImageResources ),
                0 );
            // The images are inserted at indices 0, 1 and 2; the combo items below refer to them
            // by index. The plus icon at index 0 is rendered from an SVG at 16x16 using the
            // default look-and-feel palette.
            imageCollectionAssignOptions.InsertImage( ImageResources.DBEdit_Card_16x16,
                nameof( ImageResources.DBEdit_Card_16x16 ),
                typeof( ImageResources ),
                1 );
            imageCollectionAssignOptions.InsertImage( ImageResources.SendInvitation_16x16,
                nameof( ImageResources.SendInvitation_16x16 ),
                typeof( ImageResources ),
                2 );

            // Gives the assign button the initial focus within the control.
            btnAssignCard.Select();

            // Each item maps an AssignOption value to its description text and an image index. The
            // Option grid column edits through acAssignOption, so each row shows that icon and
            // text. The image index is not the enum's numeric value: AddExistingCredential is 2
            // but uses image 1.
            acAssignOption.Items.Add( new ImageComboBoxItem(
                EnumDescriptionTypeConverter.GetEnumDescription( CredentialAssignRow.AssignOption.AssignNewCredential ),
                CredentialAssignRow.AssignOption.AssignNewCredential, 0 ) );
            acAssignOption.Items.Add( new ImageComboBoxItem(
                EnumDescriptionTypeConverter.GetEnumDescription( CredentialAssignRow.AssignOption.AddExistingCredential ),
                CredentialAssignRow.AssignOption.AddExistingCredential, 1 ) );
            acAssignOption.Items.Add( new ImageComboBoxItem(
                EnumDescriptionTypeConverter.GetEnumDescription( CredentialAssignRow.AssignOption.ResendInvitationOption ),
                CredentialAssignRow.AssignOption.ResendInvitationOption, 2 ) );
        }

        #endregion

        #region CLOUD STUFS


        /// <summary>
        /// The first call does the work and every later call returns at once. The lookup runs under
        /// a wait dialog, and UpdateUI is called only if a pool was found. If the site has a
        /// default comms service but no pool resolved, the pool picker is shown instead. Any
        /// exception is logged and shown in the error label rather than thrown.
        /// </summary>
        public void LoadPoolDetails()
        {
            if ( _isFirstShown )
            {
                return;
            }

            _isFirstShown = true;

            try
            {
                // loadign the card pool
                using ( new WaitFormScope( FindForm(), TS.Translate( "Loading Cloud Credentials" ), TS.Translate( "Loading Pool details, please wait..." ) ) )
                {
                    // Returns null both when the site has no stored pool and when the lookup
                    // failed, so both cases lead to the same branches below.
                    _selectedPool = LookupCredentialPoolFromIntegriti();

                    //Otherwise we will display the default wait before the user chooses a Credential.
                    if ( _selectedPool != null )
                    {
                        // Without a pool the grid and fields keep their designer state and the
                        // assign button stays as it was, until the operator picks a pool.
                        UpdateUI();
                    }
                }

                //No default Cloud Credential service has been set for the site, so there is nothing more to load
                if ( _siteDefaults.DefaultCloudCredentialCommsService.Value?.ID == null )
                {
                    // With no default comms service the picker is not opened automatically; the
                    // operator can still use the change-pool button.
                    return;
                }

                //We haven't managed to lookup a pool yet so lets ask the user to pick one.
                if ( _selectedPool == null )
                {
                    // Reached when defaults name a comms service but the pool id was blank or the
                    // lookup failed. If the picker returns null, UpdateUI disables the assign
                    // button and returns.
                    CloudCredentialPoolDetails poolDetails = CloudCredentialPoolPicker.PickPoolDetails();

                    _selectedPool = poolDetails;

                    using ( new WaitFormScope( FindForm(), TS.Translate( "Loading Cloud Credentials" ), TS.Translate( "Loading Pool, please wait..." ) ) )
                    {
                        UpdateUI();
                    }
                }
            }
            catch ( Exception ex )
            {
                // The user's name and ID are read with null-conditionals, so logging still works
                // if AssociatedUser is null.
                Log.WriteException( LogLevel.Error, ex, "Error loading Credential Pool on User {0} ({1})", AssociatedUser?.Name, AssociatedUser?.ID );
                lblErrorMessage.Text = TS.TranslateFS( "Error Loading Credential Pool: {0}", ex.Message );
                itemErrorMessage.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Always;
            }
        }

        /// <summary>
        /// Loads the site defaults for the user's site once, then asks the utility service for the
        /// stored pool using the default comms service id and pool id. Any exception is logged as a
        /// warning and turns into null, so the caller falls back to the picker instead of failing.
        /// </summary>
        private CloudCredentialPoolDetails LookupCredentialPoolFromIntegriti()
        {
            try
            {
                if ( _siteDefaults == null )
                {
                    _siteDefaults = ClientContext.ClientSession.GetSiteDefaults( AssociatedUser.Site.ID );
                }

                // if we have no comms handler guid or serviceId, no pool so no credentials
                if ( _siteDefaults.DefaultCloudCredentialCommsService.Value?.ID == null ||
                     string.IsNullOrWhiteSpace( _siteDefaults.DefaultCloudCredentialPoolId ) )
                {
                    // Both the comms service id and a non-blank pool id are needed to identify a
                    // pool.
                    return null;
                }

                // otherwise, we have a pool for this controler, so lets get the details
                return ClientContext.ClientSession.Services.UtilityServices.GetCloudCredentialPoolDetails( _siteDefaults.DefaultCloudCredentialCommsService.Value.ID, _siteDefaults.DefaultCloudCredentialPoolId );
            }
            catch ( Exception ex )
            {
                Log.WriteException( LogLevel.Warning, ex, "Error retrieving saved Credential Pool on User {0} ({1})", AssociatedUser?.Name, AssociatedUser?.ID );
                return null;
            }
        }

        /// <summary>
        /// A null pick means the operator cancelled, and the current pool and UI are left as they
        /// were. After a successful reload the error label is hidden again.
        /// </summary>
        private void btnChangeSelectedPool_Click( object sender, EventArgs e )
        {
            try
            {
                //Lets spawn the Credentials pool selection window.. Since the user will be expecting a pop up of sort's.
                CloudCredentialPoolDetails poolDetails = CloudCredentialPoolPicker.PickPoolDetails();

                // if the pool is null, don't do anything
                if ( poolDetails == null )
                {
                    return;
                }
                _selectedPool = poolDetails;

                //Once they have seletected one, we need to load up the UI with it's values.
                //Since it might take a second or 2 to handle, I have decided to do it on the UI side via a WaitFrom box
                using ( new WaitFormScope( FindForm(), TS.Translate( "Loading Cloud Credentials" ), TS.Translate( "Loading Pool, please wait..." ) ) )
                {
                    UpdateUI();
                }
                itemErrorMessage.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
            }
            catch ( Exception ex )
            {
                Log.WriteException( LogLevel.Error, ex, "Error changing Credential Pool on User {0} ({1})", this.AssociatedUser?.Name, this.AssociatedUser?.ID );
                lblErrorMessage.Text = TS.TranslateFS( "Error Changing Credential Pool: {0}", ex.Message );
                itemErrorMessage.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Always;
            }
        }

        /// <summary>
        /// Rebuilds the whole UI for _selectedPool. It binds the pool details, gets the pool's
        /// service settings (from the cache or by loading the comms service), preselects a matching
        /// card template and fills the email and mobile fields. It then shows the pool-type logo
        /// and rebuilds the grid rows from the service's existing credentials. A null pool only
        /// disables the assign button.
        /// </summary>
        private void UpdateUI()
        {
            //they didn't select anything, either change their mind or didn't find one linked up to a stored one.
            btnAssignCard.Enabled = _selectedPool != null;
            if ( _selectedPool == null )
            {
                return;
            }

            // Feeds the read-only Name, Description, AvailableQuantity and PoolId text boxes
            // through their designer bindings.
            cloudCredentialPoolDetailsBindingSource.DataSource = _selectedPool;

            CloudCredentialServiceSettings poolSettings;
            // On a cache hit the settings come from the cache and no comms service is loaded
            // again.
            if ( !_cloudCredentialCommsCache.TryGetValue( _selectedPool.CommunicationHandlerId, out poolSettings ) )
            {
                CommunicationService cloudCommsService = ClientContext.ClientSession.DataServices.GetObjectById<CommunicationService>( _selectedPool.CommunicationHandlerId );
                if ( cloudCommsService == null )
                {
                    // An unknown handler id stops the refresh here, so the template, contact
                    // fields and grid keep their previous contents.
                    return;
                }
                // The settings are stored as XML on the comms service record; the `as` cast yields
                // null when they are not cloud credential settings.
                poolSettings = SerializeHelper.DeserializeItem<CommunicationServiceSettings>( cloudCommsService.XmlSenderSettings ) as CloudCredentialServiceSettings;
                // Stored under the loaded service's ID, the same key used for the TryGetValue
                // above and in the field editors.
                _cloudCredentialCommsCache[ cloudCommsService.ID ] = poolSettings;
            }

            // get card templates with matching pool id, only select ones that match the pool ID set in admin
            CardTemplate cloudCredentialTemplate = ClientContext.ClientSession.DataServices.Query<CardTemplate>()
                .FirstOrDefault( ct => ct.AssociatedCloudCredentialPoolId == _selectedPool.PoolId );
            // When no template is linked to this pool, whatever template was already chosen stays.
            // PersistPoolConfiguration writes the link after an assignment, so the template used
            // last time is preselected next time.
            if ( cloudCredentialTemplate != null )
            {
                hyperLinkEditCardTemplate.EditValue = cloudCredentialTemplate;
            }

            // The layout item caption takes the custom field's name, and the value is read from
            // the user's field; a non-string value ends up as null text.
            if ( poolSettings.EmailCustomField != null )
            {
                itemEmailAddress.Text = poolSettings.EmailCustomField.Name;
                txtEmailAddress.Text = AssociatedUser.CustomFieldAccessor.GetValue( poolSettings.EmailCustomField.ID ) as string;
            }

            if ( poolSettings.MobileNumberCustomField != null )
            {
                itemMobileNumber.Text = poolSettings.MobileNumberCustomField.Name;
                txtMobileNumber.Text = AssociatedUser.CustomFieldAccessor.GetValue( poolSettings.MobileNumberCustomField.ID ) as string;
            }

            // update logo to show the selected pool type
            pictureEdit1.Image = GetCloudCredentialIcon( poolSettings.Settings.CredentialServiceType );

            // hide sms field if disabled.
            itemMobileNumber.Visibility = poolSettings.SMSInvitationEnabled ? DevExpress.XtraLayout.Utils.LayoutVisibility.Always : DevExpress.XtraLayout.Utils.LayoutVisibility.Never;

            try
            {
                // The list always begins with one AssignNewCredential row. Its empty id and null
                // number make the grid show the column's NullText, "Use Next Available Number",
                // and its state is Active.
                List<CredentialAssignRow> assignOptionSources = new List<CredentialAssignRow>()
                {
                    new CredentialAssignRow( String.Empty, CredentialAssignRow.AssignOption.AssignNewCredential, null, CredentialState.Active )
                };


                // Looked up by the pool's PoolAccessor, not its PoolId, together with the user's
                // address and partition.
                ExistingCredentialsContainer existingCredentials = ClientContext.ClientSession.Services.UtilityServices.GetExistingCloudCredentials( _selectedPool.CommunicationHandlerId,
                                                                       AssociatedUser.Address,
                                                                       AssociatedUser.Partition,
                                                                       _selectedPool.PoolAccessor );

                if (existingCredentials?.PendingInvitations != null)
                {
                    // Each pending invitation becomes a re-send row. Its Id holds the invitation
                    // id, the number column holds the invitation code and the state is
                    // ActiveIssueInitiated.
                    assignOptionSources.AddRange(existingCredentials.PendingInvitations.Select(i => new CredentialAssignRow(i.Id, CredentialAssignRow.AssignOption.ResendInvitationOption, i.InvitationCode, CredentialState.ActiveIssueInitiated)));
                }

                if (existingCredentials?.ExistingCredentials != null)
                {
                    // Each existing credential becomes an add-existing row carrying its card
                    // number and its own state. Rows therefore run in this order: new row, then
                    // invitations, then existing credentials.
                    assignOptionSources.AddRange(existingCredentials.ExistingCredentials.Select(c => new CredentialAssignRow(c.Id, CredentialAssignRow.AssignOption.AddExistingCredential, c.CardNumber, c.State)));
                }

                // Replaces the grid rows only when the whole lookup succeeded; on an exception the
                // earlier rows stay and the error label is shown.
                assignOptionSourceBindingSource.DataSource = assignOptionSources;
            }
            catch ( Exception ex )
            {
                Log.WriteException( LogLevel.Error, ex, "Error loading Existing Credentials on User {0} ({1})", AssociatedUser?.Name, AssociatedUser?.ID );
                lblErrorMessage.Text = TS.TranslateFS( "Error Loading Existing Credentials: {0}", ex.Message );
                itemErrorMessage.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Always;
            }
        }

        /// <summary>
        /// Only HIDMobileCredential has its own logo; every other type gets the generic 32x32 card
        /// image.
        /// </summary>
        private Bitmap GetCloudCredentialIcon( CloudCredentialType type )
        {
            if ( type == CloudCredentialType.HIDMobileCredential )
            {
                return ImageResources.CloudCredential_SeosByAssaAbloy;
            }

            return ImageResources.DBEdit_Card_32x32;
        }

        /// <summary>
        /// A null result means the find dialog was cancelled and the current template is kept. The
        /// pick is written to the sender's EditValue, which is where SelectCloudCredentialInfo and
        /// PersistPoolConfiguration read the template from.
        /// </summary>
        private void hyperLinkEditCardTemplate_ButtonPressed( object sender, ButtonPressedEventArgs e )
        {
            CardTemplate selectedCardTemplate = FindEntityForm.SelectObject<CardTemplate>( null,
                FindEntityForm.CategoryLoadMode.Combined, null, 0 );

            if ( selectedCardTemplate == null )
            {
                return;
            }

            ( sender as BaseEdit ).EditValue = selectedCardTemplate;
        }

        private void acAssignOption_GridView_FocusedRowChanged( object sender, DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventArgs e )
        {
            // Keeps the assign button caption in step with the focused row, e.g. "Re-Send
            // Invitation" when an invitation row is focused.
            CredentialAssignRow row = linkedItemsView.GetRow( e.FocusedRowHandle ) as CredentialAssignRow;
            btnAssignCard.Text = EnumDescriptionTypeConverter.GetEnumDescription( row.Option );
        }

        /// <summary>
        /// The email box is read-only, so this button is the only way to change it. It needs a
        /// selected pool with cached settings. The input box starts from the current text, and the
        /// new value goes to the text box and, when the pool maps an email field, to the user's
        /// custom field through the accessor. This method does not save the user itself.
        /// </summary>
        private void txtEmailAddress_ButtonClick( object sender, ButtonPressedEventArgs e )
        {
            CloudCredentialServiceSettings poolSettings;
            if ( _selectedPool == null || !_cloudCredentialCommsCache.TryGetValue( _selectedPool.CommunicationHandlerId, out poolSettings ) )
            {
                return;
            }

            string emailAddress = DevExpress.XtraEditors.XtraInputBox.Show(
                TS.TranslateFS( "Enter a new value for {0}", itemEmailAddress.Text ),
                TS.TranslateFS( "Edit {0}", itemEmailAddress.Text ),
                txtEmailAddress.Text );

            // Null or empty input (including cancel) changes nothing, so the value cannot be
            // cleared from here.
            if ( string.IsNullOrEmpty( emailAddress ) )
            {
                return;
            }

            // The text box value, not the custom field, is what GetCloudCredentialRequestDetails
            // and SendCloudCredentialInvitation send.
            txtEmailAddress.Text = emailAddress;

            if ( poolSettings.EmailCustomField != null )
            {
                AssociatedUser.CustomFieldAccessor.SetValue(
                    poolSettings.EmailCustomField.ID,
                    txtEmailAddress.Text,
                    CustomFieldDescriptors.FieldType.String );
            }
        }

        /// <summary>
        /// Same flow as the email editor, for the mobile number and the pool's mobile custom field;
        /// the text box value feeds SendCloudCredentialInvitation.
        /// </summary>
        private void txtMobileNumber_ButtonClick( object sender, ButtonPressedEventArgs e )
        {
            CloudCredentialServiceSettings commsSettings;
            if ( _selectedPool == null || !_cloudCredentialCommsCache.TryGetValue( _selectedPool.CommunicationHandlerId, out commsSettings ) )
            {
                return;
            }

            string mobileNumber = DevExpress.XtraEditors.XtraInputBox.Show(
                TS.TranslateFS( "Enter a new value for {0}", itemMobileNumber.Text ),
                TS.TranslateFS( "Edit {0}", itemMobileNumber.Text ),
                txtMobileNumber.Text );

            if ( string.IsNullOrEmpty( mobileNumber ) )
            {
                return;
            }

            txtMobileNumber.Text = mobileNumber;

            if ( commsSettings.MobileNumberCustomField != null )
            {
                AssociatedUser.CustomFieldAccessor.SetValue(
                    commsSettings.MobileNumberCustomField.ID,
                    txtMobileNumber.Text,
                    CustomFieldDescriptors.FieldType.String );
            }
        }

        /// <summary>
        /// Both the button and a row double-click end in SelectCloudCredentialInfo.
        /// </summary>
        private void btnAssignCard_Click( object sender, EventArgs e )
        {
            SelectCloudCredentialInfo();
        }

        private void linkedItemsView_DoubleClick( object sender, EventArgs e )
        {
            DXMouseEventArgs mouseArgs = e as DXMouseEventArgs;
            // Double-clicks on headers or empty grid space are ignored; only a hit inside a row
            // triggers assignment.
            if ( !( sender as GridView ).CalcHitInfo( mouseArgs.Location ).InRow )
            {
                return;
            }

            SelectCloudCredentialInfo();
        }

        /// <summary>
        /// The checks run in this order: pool selected, template selected, licence held, focused
        /// row present. CheckCloudLicence throws LicensingException, which this method does not
        /// catch, so nothing is sent or saved when the licence is missing. Only a non-null card
        /// leads to persisting the pool configuration and raising CardAssigned.
        /// </summary>
        private void SelectCloudCredentialInfo()
        {
            if ( _selectedPool == null )
            {
                XtraMessageBox.Show( TS.Translate( "Please select a Credential pool before assigning a credential" ) );
                return;
            }

            CardTemplate selectedCardTemplate = hyperLinkEditCardTemplate.EditValue as CardTemplate;
            if ( selectedCardTemplate == null )
            {
                XtraMessageBox.Show( TS.Translate( "Please select a Card Template before assigning a credential" ) );
                return;
            }

            CheckCloudLicence();

            Card card = null;
            // The focused row decides the action, so a double-click first moves focus and then
            // assigns that row.
            CredentialAssignRow row = linkedItemsView.GetRow( linkedItemsView.FocusedRowHandle ) as CredentialAssignRow;
            if ( row == null )
            {
                Log.Write( LogLevel.Error, "Unable to Assign Card to User {0} ({1}): No row selected", AssociatedUser?.Name, AssociatedUser?.ID );
                lblErrorMessage.Text = TS.TranslateFS( "Unable to Assign Card: No row selected" );
                itemErrorMessage.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Always;
                return;
            }

            switch ( row.Option )
            {
                case CredentialAssignRow.AssignOption.AssignNewCredential:
                    // A new credential is requested from the service and then saved locally; see
                    // ProcessSelectedAssignOption.
                    card = ProcessSelectedAssignOption( row, selectedCardTemplate );
                    break;
                case CredentialAssignRow.AssignOption.ResendInvitationOption:
                    card = ReSendInvitation( row, selectedCardTemplate );
                    break;
                case CredentialAssignRow.AssignOption.AddExistingCredential:
                    // An existing credential is saved locally with null invitation id and code, so
                    // those fields are cleared on a reused card.
                    card = AssignCardToUser( row.Id, row.CardNumberInvitationCode, null, null, row.State, selectedCardTemplate );
                    break;
            }

            // Null covers both cancellations shown through message boxes and failures shown in the
            // error label; nothing is persisted in either case.
            if ( card == null )
            {
                return;
            }

            // Runs before the event, so handlers see the site defaults and template link already
            // saved.
            PersistPoolConfiguration();
            OnCardAssigned( card );
        }


        // do neccessary license checks, throw ex if the right license is not found
        private void CheckCloudLicence()
        {
            // The credential type comes from the cached settings of the selected pool. A null
            // settings object or null Settings yields the default CloudCredentialType value
            // through GetValueOrDefault.
            FeatureType feature = GetLicenseFeature(
                ( _cloudCredentialCommsCache[ _selectedPool.CommunicationHandlerId ]?.Settings?.CredentialServiceType ).GetValueOrDefault() );

            // Types that map to None need no licence and pass without checking.
            if ( feature == FeatureType.None )
            {
                return;
            }

            // Throws with the feature's description in the message, so the operator sees which
            // licence is missing.
            if ( !global::App.Mqtt.LicenseExtensions.HasFeature( ClientContext.ClientSession.SoftwareLicenseInfo, feature ) )
            {
                throw new LicensingException( TS.TranslateFS( "Unable to add Cloud Credential: No '{0}' license found.", EnumDescriptionTypeConverter.GetEnumDescription( feature ) ) );
            }
        }

        /// <summary>
        /// Gets the Licnece featuretype for the specified cloud type
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        public FeatureType GetLicenseFeature( CloudCredentialType type )
        {
            // types of licences to check, currently only one
            if ( type == CloudCredentialType.HIDMobileCredential )
            {
                return FeatureType.MobileCredentialIntegration;
            }

            // Every type except HIDMobileCredential maps to None, i.e. no licence check.
            return FeatureType.None;
        }

        /// <summary>
        /// The request is sent inside a wait dialog, and a blank returned card number counts as
        /// failure. The returned card is saved locally; when the service also returned an
        /// invitation code, an invitation is sent straight away. Exceptions are logged and shown in
        /// the error label, and null is returned.
        /// </summary>
        private Card ProcessSelectedAssignOption( CredentialAssignRow optionSource, CardTemplate selectedCardTemplate )
        {
            try
            {
                // For the new-credential row the number is null, so the request carries no card
                // number.
                CloudCredentialRequestDetails credentialRequestDetails = GetCloudCredentialRequestDetails( optionSource );

                CloudCredentialAssignCardResponse result;
                using ( new WaitFormScope( FindForm(), TS.TranslateFS( "Assigning Cloud Credential", AssociatedUser.Name ),
                    TS.TranslateFS( "Assigning Cloud Credential, please wait...", AssociatedUser.Name ) ) )
                {
                    result = ClientContext.ClientSession.Services.UtilityServices.AssignCloudCredential( credentialRequestDetails );

                    // A null response and a blank card number both show the same message and
                    // return null before anything is saved.
                    if ( String.IsNullOrWhiteSpace( result?.CardNumber ) )
                    {
                        XtraMessageBox.Show( TS.TranslateFS( "Unable to assign a Cloud Credential to the selected pool" ) );
                        return null;
                    }

                    //Create the card obejct
                    Card cardPendingAssignmentForUser = AssignCardToUser( result.CardId, result.CardNumber, result.InvitationId, result.InvitationCode, result.CardState, selectedCardTemplate );

                    //If an invitation code has been supplied then we will automatically signal the Cloud credential to send an invitation using both Email and SMS.
                    if ( !string.IsNullOrWhiteSpace( result.InvitationCode ) )
                    {
                        // The send result is ignored here; the card is returned even if sending is
                        // not configured.
                        SendCloudCredentialInvitation( cardPendingAssignmentForUser, result.InvitationId, result.InvitationCode );
                    }
                    return cardPendingAssignmentForUser;
                }
            }
            catch ( Exception ex )
            {
                Log.WriteException( LogLevel.Error, ex, "Error Assigning Card to User {0} ({1})", AssociatedUser?.Name, AssociatedUser?.ID );
                lblErrorMessage.Text = TS.TranslateFS( "Error Assigning Card: {0}", ex.Message );
                itemErrorMessage.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Always;
            }
            return null;
        }

        /// <summary>
        /// Reuses a card with the same number and template that does not belong to another
        /// partition than the user's; otherwise it builds a new card. The partition filter runs in
        /// memory after ToList, on the cards the number and template query returned. The cloud
        /// fields are then overwritten and the card saved at once. So a later failed invitation or
        /// persist step still leaves the card stored.
        /// </summary>
        private Card AssignCardToUser( string cardId, string cardNumber, string invitationId, string invitationCode, CredentialState state, CardTemplate selectedCardTemplate )
        {
            string cardNumberCapture = cardNumber;
            CardTemplate cardTemplateCapture = selectedCardTemplate;

            //Lets lookup the card they have assigned if any.. This allows us to update and refresh the card number.
            Card card = ClientContext.ClientSession.DataServices.Query<Card>().Where(
                            c => c.CardNumber == cardNumberCapture && c.CardType == cardTemplateCapture )
                        .ToList().Where( c => !IXLAVO.Integriti.Common.Util.IsObjectForAnotherPartition( c, AssociatedUser.Partition ) ).FirstOrDefault();

            //Card was not found so we need to create a new one, otherwise we will update it to have the latest details.
            if ( card == null )
            {
                card = new Card
                {
                    CardNumber = cardNumberCapture,
                    CardType = cardTemplateCapture
                };
            }

            // The focused site is used unless it lies in a different partition from the user and
            // the user has a site, in which case the user's site wins.
            SiteKeyword site = NavigationState.Instance.FocussedSite;
            if ( AssociatedUser != null && site.PartitionID != AssociatedUser.Partition && AssociatedUser.Site != null )
            {
                site = AssociatedUser.Site;
            }

            card.Site = site;
            // These assignments apply to reused cards too; for example, adding an existing
            // credential passes null invitation id and code, which clears them on the reused card.
            card.CloudCredentialId = cardId;
            card.CloudCredentialPoolId = _selectedPool.PoolId;
            // A comms service object carrying only the handler ID links the card to the pool's
            // handler.
            card.CloudCredentialCommunicationHandler = new CommunicationService() { ID = _selectedPool.CommunicationHandlerId };
            card.CloudCredentialInvitationId = invitationId;
            card.CloudCredentialInvitationCode = invitationCode;
            card.State = state;

            ClientContext.ClientSession.DataServices.SaveEntity( card );

            return card;
        }

        private CloudCredentialRequestDetails GetCloudCredentialRequestDetails( CredentialAssignRow optionSource )
        {
            // Sends PoolAccessor as the pool id, the email from the text box and the user's
            // address, partition, FirstName and SecondName.
            return new CloudCredentialRequestDetails()
            {
                PoolId = _selectedPool.PoolAccessor,
                CardNumber = optionSource.CardNumberInvitationCode,
                CommunicationHandlerId = _selectedPool.CommunicationHandlerId,
                EmailAddress = txtEmailAddress.Text,
                UserAddress = AssociatedUser.Address,
                Partition = AssociatedUser.Partition,
                UserGivenName = AssociatedUser.FirstName,
                UserSurname = AssociatedUser.SecondName
            };
        }

        /// <summary>
        /// Looks up every card whose invitation code equals the row's code, then takes the first
        /// whose template ID matches the selected template. Each miss shows its own message and
        /// returns null. When sending reports false a message is shown, but the card is still
        /// returned, so the caller goes on to persist the pool configuration and raise
        /// CardAssigned.
        /// </summary>
        private Card ReSendInvitation( CredentialAssignRow optionSource, CardTemplate selectedCardTemplate )
        {
            //We already have an invitation for the user that we can send. It's in the Comms settings
            var lookupCards = ClientContext.ClientSession.DataServices.Query<Card>().Where( c => c.CloudCredentialInvitationCode == optionSource.CardNumberInvitationCode ).ToList();

            if ( !lookupCards.Any() )
            {
                XtraMessageBox.Show( TS.Translate( "A Card with a matching Invitation Code could not be found.\n\nUnable to re-send inviation without matching Card." ), TS.Translate( "Unable to Send Invitation" ) );
                return null;
            }

            var selectedCard = lookupCards.FirstOrDefault( c => c.CardType.ID == selectedCardTemplate.ID );

            if ( selectedCard == null )
            {
                XtraMessageBox.Show( TS.Translate( "No Cards with a matching Invitation Code matched the selected Card Template.\n\nUnable to re-send inviation without matching Card." ), TS.Translate( "Unable to Send Invitation" ) );
                return null;
            }

            // The row's Id is the invitation id here, because UpdateUI built invitation rows from
            // the invitation's Id.
            if ( !SendCloudCredentialInvitation( selectedCard, optionSource.Id, optionSource.CardNumberInvitationCode ) )
            {
                XtraMessageBox.Show( TS.Translate( "Sending Invitations is not configured for this Cloud Credential Pool" ), TS.Translate( "Unable To Send Invitation" ) );
            }
            return selectedCard;
        }

        /// <summary>
        /// Sends the Cloud Credential Invitation based of the configuration added on the Cloud Credential comms.
        /// </summary>
        private bool SendCloudCredentialInvitation( Card cardAssociated, string invitationId, string invitationCode )
        {
            // Collects the invitation id and code, the card, the user and a handler reference
            // carrying only the pool's handler ID. Email and mobile come from the text boxes, even
            // when the mobile field is hidden. ReSendInvitation reads a false result as "sending
            // not configured for this pool".
            CloudCredentialSendInvitationParameters invitationParams = new CloudCredentialSendInvitationParameters();
            invitationParams.InvitationId = invitationId;
            invitationParams.InvitationCode = invitationCode;
            invitationParams.Card.StubValue = cardAssociated;
            invitationParams.User.StubValue = AssociatedUser;
            invitationParams.Handler.StubValue = new CommunicationService() { ID = _selectedPool.CommunicationHandlerId };
            invitationParams.EmailAddress = txtEmailAddress.Text;
            invitationParams.MobileNumber = txtMobileNumber.Text;

            return ClientContext.ClientSession.Services.UtilityServices.SendCloudCredentialInvitations( invitationParams );
        }

        /// <summary>
        /// Stores the metadata in the siteProperties
        /// </summary>
        private void PersistPoolConfiguration()
        {
            //Lets store the Pool configuration on the SiteProperties
            if ( string.IsNullOrWhiteSpace( _siteDefaults.DefaultCloudCredentialPoolId ) || (string)_siteDefaults.DefaultCloudCredentialPoolId != _selectedPool?.PoolId || _siteDefaults.DefaultCloudCredentialCommsService?.Value?.ID == null || _siteDefaults.DefaultCloudCredentialCommsService?.Value?.ID != _selectedPool.CommunicationHandlerId )
            {
                // Reached only when the stored pool id or comms service id is blank or differs
                // from the selection. For example, a stored pool "A" with "B" selected rewrites
                // both values. The user's site properties are loaded, or created for the site ID
                // if none exist.
                SiteProperties sp = ClientContext.ClientSession.DataServices.GetObjectById<SiteProperties>( AssociatedUser.Site.ID ) ?? new SiteProperties( AssociatedUser.Site.ID );
                sp.DefaultCloudCredentialCommsService = new CommunicationService() { ID = _selectedPool.CommunicationHandlerId };
                sp.DefaultCloudCredentialPoolId = _selectedPool.PoolId;

                ClientContext.ClientSession.DataServices.SaveEntity( sp );
            }

            // SelectCloudCredentialInfo already rejected a null template, so this cast yields the
            // template just used.
            CardTemplate cardTemplate = hyperLinkEditCardTemplate.EditValue as CardTemplate;

            // Links the template to the pool, so UpdateUI preselects it for this pool next time;
            // an unchanged link is not saved again.
            if ( cardTemplate.AssociatedCloudCredentialPoolId != _selectedPool.PoolId )
            {
                cardTemplate.AssociatedCloudCredentialPoolId = _selectedPool.PoolId;
                ClientContext.ClientSession.DataServices.SaveEntity( cardTemplate );
            }
        }

        #endregion

        protected override void Dispose( bool disposing )
        {
            // Disposes the designer container, which owns the binding sources and image collection
            // created with it.
            if ( disposing && components != null )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        #region Component Designer generated code

        private System.ComponentModel.IContainer components;
        private SimpleButton btnAssignCard;
        private IRHyperlinkEdit hyperLinkEditCardTemplate;
        private LayoutControl layoutControl1;
        private LayoutControlGroup layoutControlGroup1;
        private LayoutControlItem layoutItemCardTemplate;
        private LayoutControlItem itemEmailAddress;
        private LayoutControlItem itemAssignButton;
        private TextEdit txtPoolName;
        private LayoutControlItem layoutItemPoolName;
        private SimpleButton btnChangeSelectedPool;
        private TextEdit txtPoolId;
        private TextEdit txtPoolAvailableQuantity;
        private TextEdit txtPoolDescription;
        private LayoutControlItem layoutItemPoolDescription;
        private LayoutControlItem layoutItemPoolAvailableQuantity;
        private LayoutControlItem layoutItemPoolId;
        private LayoutControlItem itemChangeSelectedPoolButton;
        private System.Windows.Forms.BindingSource cloudCredentialPoolDetailsBindingSource;
        private EmptySpaceItem emptySpaceItem1;
        private EmptySpaceItem emptySpaceItem2;
        private GridControl gridControl1;
        /// <summary>
        /// The grid's only view; its focused row picks the assign action, and its FocusedRowChanged
        /// and DoubleClick events are wired in InitializeComponent.
        /// </summary>
        private GridView linkedItemsView;
        private LayoutControlItem layoutControlItem4;
        private System.Windows.Forms.BindingSource assignOptionSourceBindingSource;
        private LabelControl lblErrorMessage;
        /// <summary>
        /// Starts as OnlyInCustomization, i.e. hidden at run time, until an error path sets it to
        /// Always.
        /// </summary>
        private LayoutControlItem itemErrorMessage;
        private LayoutControlItem itemMobileNumber;
        private GridColumn colId;
        private GridColumn colOption;
        private GridColumn colCardNumberInvitationCode;
        /// <summary>
        /// Its NullText is what the new-credential row shows in place of a card number.
        /// </summary>
        private RepositoryItemTextEdit txtEditCardNumberInvitationCode;
        private GridColumn colState;
        private ButtonEdit txtEmailAddress;
        private ButtonEdit txtMobileNumber;
        private RepositoryItemTextEdit imageAssignOption;
        private RepositoryItemImageComboBoxEx acAssignOption;
        private ImageCollection imageCollectionAssignOptions;
        private PictureEdit pictureEdit1;
        private LayoutControlItem layoutItemLogo;

        /// <summary>
        /// Designer layout. Points to note: the four pool text boxes bind to the pool binding
        /// source's PoolId, AvailableQuantity, Description and Name; the Id column exists but is
        /// not visible; the grid is not editable; the email and mobile editors are read-only and
        /// change only through their buttons; the email editor carries a mask pattern and the
        /// mobile editor a numeric mask.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager( typeof( CloudCredentialAcquireControl ) );
            layoutControl1 = new LayoutControl();
            pictureEdit1 = new PictureEdit();
            lblErrorMessage = new LabelControl();
            gridControl1 = new GridControl();
            assignOptionSourceBindingSource = new System.Windows.Forms.BindingSource( components );
            linkedItemsView = new GridView();
            colId = new GridColumn();
            colOption = new GridColumn();
            acAssignOption = new RepositoryItemImageComboBoxEx();
            imageCollectionAssignOptions = new ImageCollection( components );
            colCardNumberInvitationCode = new GridColumn();
            txtEditCardNumberInvitationCode = new RepositoryItemTextEdit();
            colState = new GridColumn();
            imageAssignOption = new RepositoryItemTextEdit();
            btnChangeSelectedPool = new SimpleButton();
            txtPoolId = new TextEdit();
            cloudCredentialPoolDetailsBindingSource = new System.Windows.Forms.BindingSource( components );
            txtPoolAvailableQuantity = new TextEdit();
            txtPoolDescription = new TextEdit();
            txtPoolName = new TextEdit();
            btnAssignCard = new SimpleButton();
            hyperLinkEditCardTemplate = new IRHyperlinkEdit();
            txtEmailAddress = new ButtonEdit();
            txtMobileNumber = new ButtonEdit();
            layoutControlGroup1 = new LayoutControlGroup();
            itemEmailAddress = new LayoutControlItem();
            itemAssignButton = new LayoutControlItem();
            layoutItemPoolName = new LayoutControlItem();
            layoutItemPoolDescription = new LayoutControlItem();
            layoutItemPoolAvailableQuantity = new LayoutControlItem();
            layoutItemPoolId = new LayoutControlItem();
            emptySpaceItem2 = new EmptySpaceItem();
            itemChangeSelectedPoolButton = new LayoutControlItem();
            emptySpaceItem1 = new EmptySpaceItem();
            layoutControlItem4 = new LayoutControlItem();
            layoutItemCardTemplate = new LayoutControlItem();
            itemErrorMessage = new LayoutControlItem();
            itemMobileNumber = new LayoutControlItem();
            layoutItemLogo = new LayoutControlItem();
            ( (System.ComponentModel.ISupportInitialize)layoutControl1 ).BeginInit();
            layoutControl1.SuspendLayout();
            ( (System.ComponentModel.ISupportInitialize)pictureEdit1.Properties ).BeginInit();
            ( (System.ComponentModel.ISupportInitialize)gridControl1 ).BeginInit();
            ( (System.ComponentModel.ISupportInitialize)assignOptionSourceBindingSource ).BeginInit();
            ( (System.ComponentModel.ISupportInitialize)linkedItemsView ).BeginInit();
            ( (System.ComponentModel.ISupportInitialize)acAssignOption ).BeginInit();
            ( (System.ComponentModel.ISupportInitialize)imageCollectionAssignOptions ).BeginInit();
            ( (System.ComponentModel.ISupportInitialize)txtEditCardNumberInvitationCode ).BeginInit();
            ( (System.ComponentModel.ISupportInitialize)imageAssignOption ).BeginInit();
            ( (System.ComponentModel.ISupportInitialize)txtPoolId.Properties ).BeginInit();
            ( (System.ComponentModel.ISupportInitialize)cloudCredentialPoolDetailsBindingSource ).BeginInit();
            ( (System.ComponentModel.ISupportInitialize)txtPoolAvailableQuantity.Properties ).BeginInit();
            ( (System.ComponentModel.ISupportInitialize)txtPoolDescription.Properties ).BeginInit();
            ( (System.ComponentModel.ISupportInitialize)txtPoolName.Properties ).BeginInit();
            ( (System.ComponentModel.ISupportInitialize)hyperLinkEditCardTemplate.Properties ).BeginInit();
            ( (System.ComponentModel.ISupportInitialize)txtEmailAddress.Properties ).BeginInit();
            ( (System.ComponentModel.ISupportInitialize)txtMobileNumber.Properties ).BeginInit();
            ( (System.ComponentModel.ISupportInitialize)layoutControlGroup1 ).BeginInit();
            ( (System.ComponentModel.ISupportInitialize)itemEmailAddress ).BeginInit();
            ( (System.ComponentModel.ISupportInitialize)itemAssignButton ).BeginInit();
            ( (System.ComponentModel.ISupportInitialize)layoutItemPoolName ).BeginInit();
            ( (System.ComponentModel.ISupportInitialize)layoutItemPoolDescription ).BeginInit();
            ( (System.ComponentModel.ISupportInitialize)layoutItemPoolAvailableQuantity ).BeginInit();
            ( (System.ComponentModel.ISupportInitialize)layoutItemPoolId ).BeginInit();
            ( (System.ComponentModel.ISupportInitialize)emptySpaceItem2 ).BeginInit();
            ( (System.ComponentModel.ISupportInitialize)itemChangeSelectedPoolButton ).BeginInit();
            ( (System.ComponentModel.ISupportInitialize)emptySpaceItem1 ).BeginInit();
            ( (System.ComponentModel.ISupportInitialize)layoutControlItem4 ).BeginInit();
            ( (System.ComponentModel.ISupportInitialize)layoutItemCardTemplate ).BeginInit();
            ( (System.ComponentModel.ISupportInitialize)itemErrorMessage ).BeginInit();
            ( (System.ComponentModel.ISupportInitialize)itemMobileNumber ).BeginInit();
            ( (System.ComponentModel.ISupportInitialize)layoutItemLogo ).BeginInit();
            SuspendLayout();
            // 
            // layoutControl1
            // 
            layoutControl1.Controls.Add( pictureEdit1 );
            layoutControl1.Controls.Add( lblErrorMessage );
            layoutControl1.Controls.Add( gridControl1 );
            layoutControl1.Controls.Add( btnChangeSelectedPool );
            layoutControl1.Controls.Add( txtPoolId );
            layoutControl1.Controls.Add( txtPoolAvailableQuantity );
            layoutControl1.Controls.Add( txtPoolDescription );
            layoutControl1.Controls.Add( txtPoolName );
            layoutControl1.Controls.Add( btnAssignCard );
            layoutControl1.Controls.Add( hyperLinkEditCardTemplate );
            layoutControl1.Controls.Add( txtEmailAddress );
            layoutControl1.Controls.Add( txtMobileNumber );
            layoutControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            layoutControl1.Location = new Point( 0, 0 );
            layoutControl1.Margin = new System.Windows.Forms.Padding( 4, 4, 4, 4 );
            layoutControl1.Name = "layoutControl1";
            layoutControl1.Root = layoutControlGroup1;
            layoutControl1.Size = new Size( 970, 550 );
            layoutControl1.TabIndex = 3;
            layoutControl1.Text = TS.Translate( "layoutControl1" );
            // 
            // pictureEdit1
            // 
            pictureEdit1.EditValue = ImageResources.CloudCredential_SeosByAssaAbloy;
            pictureEdit1.Location = new Point( 3, 54 );
            pictureEdit1.Margin = new System.Windows.Forms.Padding( 4, 4, 4, 4 );
            pictureEdit1.Name = "pictureEdit1";
            pictureEdit1.Properties.ReadOnly = true;
            pictureEdit1.Properties.ShowCameraMenuItem = CameraMenuItemVisibility.Auto;
            pictureEdit1.Properties.SizeMode = PictureSizeMode.Stretch;
            pictureEdit1.Size = new Size( 124, 105 );
            pictureEdit1.StyleController = layoutControl1;
            pictureEdit1.TabIndex = 13;
            // 
            // lblErrorMessage
            // 
            lblErrorMessage.Appearance.Font = new Font( "Tahoma", 10F );
            lblErrorMessage.Appearance.ForeColor = Color.Red;
            lblErrorMessage.Appearance.Options.UseFont = true;
            lblErrorMessage.Appearance.Options.UseForeColor = true;
            lblErrorMessage.Location = new Point( 3, 523 );
            lblErrorMessage.Margin = new System.Windows.Forms.Padding( 4, 4, 4, 4 );
            lblErrorMessage.Name = "lblErrorMessage";
            lblErrorMessage.Size = new Size( 43, 24 );
            lblErrorMessage.StyleController = layoutControl1;
            lblErrorMessage.TabIndex = 11;
            lblErrorMessage.Text = TS.Translate( "Error" );
            // 
            // gridControl1
            // 
            gridControl1.DataSource = assignOptionSourceBindingSource;
            gridControl1.EmbeddedNavigator.Margin = new System.Windows.Forms.Padding( 6, 6, 6, 6 );
            gridControl1.Location = new Point( 3, 165 );
            gridControl1.MainView = linkedItemsView;
            gridControl1.Margin = new System.Windows.Forms.Padding( 4, 4, 4, 4 );
            gridControl1.Name = "gridControl1";
            gridControl1.RepositoryItems.AddRange( new RepositoryItem[] { txtEditCardNumberInvitationCode, imageAssignOption, acAssignOption } );
            gridControl1.Size = new Size( 964, 256 );
            gridControl1.TabIndex = 9;
            gridControl1.ViewCollection.AddRange( new DevExpress.XtraGrid.Views.Base.BaseView[] { linkedItemsView } );
            // 
            // assignOptionSourceBindingSource
            // 
            assignOptionSourceBindingSource.DataSource = typeof( CredentialAssignRow );
            // 
            // linkedItemsView
            // 
            linkedItemsView.Columns.AddRange( new GridColumn[] { colId, colOption, colCardNumberInvitationCode, colState } );
            linkedItemsView.DetailHeight = 512;
            linkedItemsView.GridControl = gridControl1;
            linkedItemsView.Name = "gridView1";
            linkedItemsView.OptionsBehavior.Editable = false;
            linkedItemsView.OptionsView.ShowGroupPanel = false;
            linkedItemsView.OptionsView.ShowIndicator = false;
            linkedItemsView.FocusedRowChanged += acAssignOption_GridView_FocusedRowChanged;
            linkedItemsView.DoubleClick += linkedItemsView_DoubleClick;
            // 
            // colId
            // 
            colId.FieldName = "Id";
            colId.MinWidth = 30;
            colId.Name = "colId";
            colId.Width = 112;
            // 
            // colOption
            // 
            colOption.ColumnEdit = acAssignOption;
            colOption.FieldName = "Option";
            colOption.MinWidth = 30;
            colOption.Name = "colOption";
            colOption.Visible = true;
            colOption.VisibleIndex = 0;
            colOption.Width = 306;
            // 
            // acAssignOption
            // 
            acAssignOption.AutoHeight = false;
            acAssignOption.Name = "cboAssignOption";
            acAssignOption.SmallImages = imageCollectionAssignOptions;
            // 
            // imageCollectionAssignOptions
            // 
            imageCollectionAssignOptions.ImageStream = (ImageCollectionStreamer)resources.GetObject( "imageCollectionAssignOptions.ImageStream" );
            // 
            // colCardNumberInvitationCode
            // 
            colCardNumberInvitationCode.ColumnEdit = txtEditCardNumberInvitationCode;
            colCardNumberInvitationCode.FieldName = "CardNumberInvitationCode";
            colCardNumberInvitationCode.MinWidth = 30;
            colCardNumberInvitationCode.Name = "colCardNumberInvitationCode";
            colCardNumberInvitationCode.Visible = true;
            colCardNumberInvitationCode.VisibleIndex = 1;
            colCardNumberInvitationCode.Width = 306;
            // 
            // txtEditCardNumberInvitationCode
            // 
            txtEditCardNumberInvitationCode.AutoHeight = false;
            txtEditCardNumberInvitationCode.Name = "txtEditCardNumberInvitationCode";
            txtEditCardNumberInvitationCode.NullText = "Use Next Available Number";
            // 
            // colState
            // 
            colState.FieldName = "State";
            colState.MinWidth = 30;
            colState.Name = "colState";
            colState.Visible = true;
            colState.VisibleIndex = 2;
            colState.Width = 312;
            // 
            // imageAssignOption
            // 
            imageAssignOption.AutoHeight = false;
            imageAssignOption.Name = "imageAssignOption";
            // 
            // btnChangeSelectedPool
            // 
            btnChangeSelectedPool.Location = new Point( 7, 7 );
            btnChangeSelectedPool.Margin = new System.Windows.Forms.Padding( 4, 4, 4, 4 );
            btnChangeSelectedPool.Name = "btnChangeSelectedPool";
            btnChangeSelectedPool.Size = new Size( 956, 37 );
            btnChangeSelectedPool.StyleController = layoutControl1;
            btnChangeSelectedPool.TabIndex = 8;
            btnChangeSelectedPool.Text = TS.Translate( "Change Selected Credential Pool" );
            btnChangeSelectedPool.Click += btnChangeSelectedPool_Click;
            // 
            // txtPoolId
            // 
            txtPoolId.DataBindings.Add( new System.Windows.Forms.Binding( "Text", cloudCredentialPoolDetailsBindingSource, "PoolId", true ) );
            txtPoolId.Location = new Point( 817, 92 );
            txtPoolId.Margin = new System.Windows.Forms.Padding( 4, 4, 4, 4 );
            txtPoolId.Name = "txtPoolId";
            txtPoolId.Properties.Appearance.Font = new Font( "Tahoma", 10F, FontStyle.Bold );
            txtPoolId.Properties.Appearance.Options.UseFont = true;
            txtPoolId.Properties.ReadOnly = true;
            txtPoolId.Size = new Size( 150, 30 );
            txtPoolId.StyleController = layoutControl1;
            txtPoolId.TabIndex = 7;
            // 
            // cloudCredentialPoolDetailsBindingSource
            // 
            cloudCredentialPoolDetailsBindingSource.DataSource = typeof( CloudCredentialPoolDetails );
            // 
            // txtPoolAvailableQuantity
            // 
            txtPoolAvailableQuantity.DataBindings.Add( new System.Windows.Forms.Binding( "Text", cloudCredentialPoolDetailsBindingSource, "AvailableQuantity", true ) );
            txtPoolAvailableQuantity.Location = new Point( 679, 92 );
            txtPoolAvailableQuantity.Margin = new System.Windows.Forms.Padding( 4, 4, 4, 4 );
            txtPoolAvailableQuantity.Name = "txtPoolAvailableQuantity";
            txtPoolAvailableQuantity.Properties.Appearance.Font = new Font( "Tahoma", 10F, FontStyle.Bold );
            txtPoolAvailableQuantity.Properties.Appearance.Options.UseFont = true;
            txtPoolAvailableQuantity.Properties.ReadOnly = true;
            txtPoolAvailableQuantity.Size = new Size( 132, 30 );
            txtPoolAvailableQuantity.StyleController = layoutControl1;
            txtPoolAvailableQuantity.TabIndex = 6;
            // 
            // txtPoolDescription
            // 
            txtPoolDescription.DataBindings.Add( new System.Windows.Forms.Binding( "Text", cloudCredentialPoolDetailsBindingSource, "Description", true ) );
            txtPoolDescription.Location = new Point( 356, 92 );
            txtPoolDescription.Margin = new System.Windows.Forms.Padding( 4, 4, 4, 4 );
            txtPoolDescription.Name = "txtPoolDescription";
            txtPoolDescription.Properties.Appearance.Font = new Font( "Tahoma", 10F, FontStyle.Bold );
            txtPoolDescription.Properties.Appearance.Options.UseFont = true;
            txtPoolDescription.Properties.ReadOnly = true;
            txtPoolDescription.Size = new Size( 317, 30 );
            txtPoolDescription.StyleController = layoutControl1;
            txtPoolDescription.TabIndex = 5;
            // 
            // txtPoolName
            // 
            txtPoolName.DataBindings.Add( new System.Windows.Forms.Binding( "Text", cloudCredentialPoolDetailsBindingSource, "Name", true ) );
            txtPoolName.Location = new Point( 133, 92 );
            txtPoolName.Margin = new System.Windows.Forms.Padding( 4, 4, 4, 4 );
            txtPoolName.Name = "txtPoolName";
            txtPoolName.Properties.Appearance.Font = new Font( "Tahoma", 10F, FontStyle.Bold );
            txtPoolName.Properties.Appearance.Options.UseFont = true;
            txtPoolName.Properties.ReadOnly = true;
            txtPoolName.Size = new Size( 217, 30 );
            txtPoolName.StyleController = layoutControl1;
            txtPoolName.TabIndex = 4;
            // 
            // btnAssignCard
            // 
            btnAssignCard.Location = new Point( 490, 431 );
            btnAssignCard.Margin = new System.Windows.Forms.Padding( 4, 4, 4, 4 );
            btnAssignCard.Name = "btnAssignCard";
            btnAssignCard.Size = new Size( 473, 82 );
            btnAssignCard.StyleController = layoutControl1;
            btnAssignCard.TabIndex = 1;
            btnAssignCard.Text = TS.Translate( "Assign Card" );
            btnAssignCard.Click += btnAssignCard_Click;
            // 
            // hyperLinkEditCardTemplate
            // 
            hyperLinkEditCardTemplate.Location = new Point( 150, 427 );
            hyperLinkEditCardTemplate.Margin = new System.Windows.Forms.Padding( 4, 4, 4, 4 );
            hyperLinkEditCardTemplate.Name = "hyperLinkEditCardTemplate";
            hyperLinkEditCardTemplate.Properties.Buttons.AddRange( new EditorButton[] { new EditorButton() } );
            hyperLinkEditCardTemplate.Properties.NullText = "Please Select a Card Template";
            hyperLinkEditCardTemplate.Properties.ReadOnly = false;
            hyperLinkEditCardTemplate.Size = new Size( 330, 26 );
            hyperLinkEditCardTemplate.StyleController = layoutControl1;
            hyperLinkEditCardTemplate.TabIndex = 2;
            hyperLinkEditCardTemplate.ButtonPressed += hyperLinkEditCardTemplate_ButtonPressed;
            // 
            // txtEmailAddress
            // 
            txtEmailAddress.Location = new Point( 150, 459 );
            txtEmailAddress.Margin = new System.Windows.Forms.Padding( 4, 4, 4, 4 );
            txtEmailAddress.Name = "txtEmailAddress";
            txtEmailAddress.Properties.Buttons.AddRange( new EditorButton[] { new EditorButton() } );
            txtEmailAddress.Properties.Mask.EditMask = "(\\w|[\\.\\-])+@(\\w|[\\-]+\\.)*(\\w|[\\-]){2,63}\\.[a-zA-Z]{2,4}";
            txtEmailAddress.Properties.NullValuePrompt = "No Email Address Configured";
            txtEmailAddress.Properties.ReadOnly = true;
            txtEmailAddress.Size = new Size( 330, 26 );
            txtEmailAddress.StyleController = layoutControl1;
            txtEmailAddress.TabIndex = 0;
            txtEmailAddress.ButtonClick += txtEmailAddress_ButtonClick;
            // 
            // txtMobileNumber
            // 
            txtMobileNumber.Location = new Point( 150, 491 );
            txtMobileNumber.Margin = new System.Windows.Forms.Padding( 4, 4, 4, 4 );
            txtMobileNumber.Name = "txtMobileNumber";
            txtMobileNumber.Properties.Buttons.AddRange( new EditorButton[] { new EditorButton() } );
            txtMobileNumber.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.Numeric;
            txtMobileNumber.Properties.NullValuePrompt = "No Mobile Number Configured";
            txtMobileNumber.Properties.ReadOnly = true;
            txtMobileNumber.Size = new Size( 330, 26 );
            txtMobileNumber.StyleController = layoutControl1;
            txtMobileNumber.TabIndex = 12;
            txtMobileNumber.ButtonClick += txtMobileNumber_ButtonClick;
            // 
            // layoutControlGroup1
            // 
            layoutControlGroup1.EnableIndentsWithoutBorders = DefaultBoolean.True;
            layoutControlGroup1.GroupBordersVisible = false;
            layoutControlGroup1.Items.AddRange( new BaseLayoutItem[] {
                itemEmailAddress,
                itemAssignButton,
                layoutItemPoolName,
                layoutItemPoolDescription,
                layoutItemPoolAvailableQuantity,
                layoutItemPoolId,
                emptySpaceItem2,
                itemChangeSelectedPoolButton,
                emptySpaceItem1,
                layoutControlItem4,
                layoutItemCardTemplate,
                itemErrorMessage,
                itemMobileNumber,
                layoutItemLogo } );
            layoutControlGroup1.Name = "layoutControlGroup1";
            layoutControlGroup1.Padding = new DevExpress.XtraLayout.Utils.Padding( 0, 0, 0, 0 );
            layoutControlGroup1.Size = new Size( 970, 550 );
            layoutControlGroup1.TextVisible = false;
            // 
            // itemEmailAddress
            // 
            itemEmailAddress.Control = txtEmailAddress;
            itemEmailAddress.Location = new Point( 0, 456 );
            itemEmailAddress.Name = "itemEmailAddress";
            itemEmailAddress.Size = new Size( 483, 32 );
            itemEmailAddress.Text = TS.Translate( "Email Address" );
            itemEmailAddress.TextSize = new Size( 129, 19 );
            // 
            // itemAssignButton
            // 
            itemAssignButton.Control = btnAssignCard;
            itemAssignButton.Location = new Point( 483, 424 );
            itemAssignButton.MinSize = new Size( 105, 38 );
            itemAssignButton.Name = "itemAssignButton";
            itemAssignButton.Padding = new DevExpress.XtraLayout.Utils.Padding( 7, 7, 7, 7 );
            itemAssignButton.Size = new Size( 487, 96 );
            itemAssignButton.SizeConstraintsType = SizeConstraintsType.Custom;
            itemAssignButton.TextSize = new Size( 0, 0 );
            itemAssignButton.TextVisible = false;
            // 
            // layoutItemPoolName
            // 
            layoutItemPoolName.BestFitWeight = 25;
            layoutItemPoolName.Control = txtPoolName;
            layoutItemPoolName.Location = new Point( 130, 66 );
            layoutItemPoolName.Name = "layoutItemPoolName";
            layoutItemPoolName.Size = new Size( 223, 59 );
            layoutItemPoolName.SizeConstraintsType = SizeConstraintsType.SupportHorzAlignment;
            layoutItemPoolName.Text = TS.Translate( "Pool Name" );
            layoutItemPoolName.TextLocation = Locations.Top;
            layoutItemPoolName.TextSize = new Size( 129, 19 );
            // 
            // layoutItemPoolDescription
            // 
            layoutItemPoolDescription.BestFitWeight = 50;
            layoutItemPoolDescription.Control = txtPoolDescription;
            layoutItemPoolDescription.Location = new Point( 353, 66 );
            layoutItemPoolDescription.Name = "layoutItemPoolDescription";
            layoutItemPoolDescription.Size = new Size( 323, 59 );
            layoutItemPoolDescription.SizeConstraintsType = SizeConstraintsType.SupportHorzAlignment;
            layoutItemPoolDescription.Text = TS.Translate( "Pool Description" );
            layoutItemPoolDescription.TextLocation = Locations.Top;
            layoutItemPoolDescription.TextSize = new Size( 129, 19 );
            // 
            // layoutItemPoolAvailableQuantity
            // 
            layoutItemPoolAvailableQuantity.BestFitWeight = 25;
            layoutItemPoolAvailableQuantity.Control = txtPoolAvailableQuantity;
            layoutItemPoolAvailableQuantity.Location = new Point( 676, 66 );
            layoutItemPoolAvailableQuantity.Name = "layoutItemPoolAvailableQuantity";
            layoutItemPoolAvailableQuantity.Size = new Size( 138, 59 );
            layoutItemPoolAvailableQuantity.SizeConstraintsType = SizeConstraintsType.SupportHorzAlignment;
            layoutItemPoolAvailableQuantity.Text = TS.Translate( "Available Quantity" );
            layoutItemPoolAvailableQuantity.TextLocation = Locations.Top;
            layoutItemPoolAvailableQuantity.TextSize = new Size( 129, 19 );
            // 
            // layoutItemPoolId
            // 
            layoutItemPoolId.BestFitWeight = 25;
            layoutItemPoolId.Control = txtPoolId;
            layoutItemPoolId.Location = new Point( 814, 66 );
            layoutItemPoolId.Name = "layoutItemPoolId";
            layoutItemPoolId.Size = new Size( 156, 59 );
            layoutItemPoolId.SizeConstraintsType = SizeConstraintsType.SupportHorzAlignment;
            layoutItemPoolId.Text = TS.Translate( "Pool Id" );
            layoutItemPoolId.TextLocation = Locations.Top;
            layoutItemPoolId.TextSize = new Size( 129, 19 );
            // 
            // emptySpaceItem2
            // 
            emptySpaceItem2.AllowHotTrack = false;
            emptySpaceItem2.Location = new Point( 130, 125 );
            emptySpaceItem2.MinSize = new Size( 156, 35 );
            emptySpaceItem2.Name = "emptySpaceItem2";
            emptySpaceItem2.Size = new Size( 840, 37 );
            emptySpaceItem2.SizeConstraintsType = SizeConstraintsType.Custom;
            emptySpaceItem2.TextSize = new Size( 0, 0 );
            // 
            // itemChangeSelectedPoolButton
            // 
            itemChangeSelectedPoolButton.Control = btnChangeSelectedPool;
            itemChangeSelectedPoolButton.Location = new Point( 0, 0 );
            itemChangeSelectedPoolButton.MaxSize = new Size( 0, 51 );
            itemChangeSelectedPoolButton.MinSize = new Size( 253, 51 );
            itemChangeSelectedPoolButton.Name = "itemChangeSelectedPoolButton";
            itemChangeSelectedPoolButton.Padding = new DevExpress.XtraLayout.Utils.Padding( 7, 7, 7, 7 );
            itemChangeSelectedPoolButton.Size = new Size( 970, 51 );
            itemChangeSelectedPoolButton.SizeConstraintsType = SizeConstraintsType.Custom;
            itemChangeSelectedPoolButton.TextSize = new Size( 0, 0 );
            itemChangeSelectedPoolButton.TextVisible = false;
            // 
            // emptySpaceItem1
            // 
            emptySpaceItem1.AllowHotTrack = false;
            emptySpaceItem1.Location = new Point( 130, 51 );
            emptySpaceItem1.Name = "emptySpaceItem1";
            emptySpaceItem1.Size = new Size( 840, 15 );
            emptySpaceItem1.TextSize = new Size( 0, 0 );
            // 
            // layoutControlItem4
            // 
            layoutControlItem4.Control = gridControl1;
            layoutControlItem4.Location = new Point( 0, 162 );
            layoutControlItem4.Name = "layoutControlItem4";
            layoutControlItem4.Size = new Size( 970, 262 );
            layoutControlItem4.TextLocation = Locations.Top;
            layoutControlItem4.TextSize = new Size( 0, 0 );
            layoutControlItem4.TextVisible = false;
            // 
            // layoutItemCardTemplate
            // 
            layoutItemCardTemplate.Control = hyperLinkEditCardTemplate;
            layoutItemCardTemplate.Location = new Point( 0, 424 );
            layoutItemCardTemplate.Name = "layoutItemCardTemplate";
            layoutItemCardTemplate.Size = new Size( 483, 32 );
            layoutItemCardTemplate.Text = TS.Translate( "Card Template" );
            layoutItemCardTemplate.TextSize = new Size( 129, 19 );
            // 
            // itemErrorMessage
            // 
            itemErrorMessage.Control = lblErrorMessage;
            itemErrorMessage.Location = new Point( 0, 520 );
            itemErrorMessage.Name = "itemErrorMessage";
            itemErrorMessage.Size = new Size( 970, 30 );
            itemErrorMessage.TextSize = new Size( 0, 0 );
            itemErrorMessage.TextVisible = false;
            itemErrorMessage.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.OnlyInCustomization;
            // 
            // itemMobileNumber
            // 
            itemMobileNumber.Control = txtMobileNumber;
            itemMobileNumber.Location = new Point( 0, 488 );
            itemMobileNumber.Name = "itemMobileNumber";
            itemMobileNumber.Size = new Size( 483, 32 );
            itemMobileNumber.Text = TS.Translate( "Mobile Number" );
            itemMobileNumber.TextSize = new Size( 129, 19 );
            // 
            // layoutItemLogo
            // 
            layoutItemLogo.Control = pictureEdit1;
            layoutItemLogo.Location = new Point( 0, 51 );
            layoutItemLogo.MinSize = new Size( 1, 1 );
            layoutItemLogo.Name = "layoutItemLogo";
            layoutItemLogo.Size = new Size( 130, 111 );
            layoutItemLogo.SizeConstraintsType = SizeConstraintsType.Custom;
            layoutItemLogo.TextSize = new Size( 0, 0 );
            layoutItemLogo.TextVisible = false;
            // 
            // CloudCredentialAcquireControl
            // 
            AutoScaleDimensions = new SizeF( 9F, 19F );
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            Controls.Add( layoutControl1 );
            Margin = new System.Windows.Forms.Padding( 4, 4, 4, 4 );
            Name = "ctlCloudCredentialAcquire";
            Size = new Size( 970, 550 );
            ( (System.ComponentModel.ISupportInitialize)layoutControl1 ).EndInit();
            layoutControl1.ResumeLayout( false );
            layoutControl1.PerformLayout();
            ( (System.ComponentModel.ISupportInitialize)pictureEdit1.Properties ).EndInit();
            ( (System.ComponentModel.ISupportInitialize)gridControl1 ).EndInit();
            ( (System.ComponentModel.ISupportInitialize)assignOptionSourceBindingSource ).EndInit();
            ( (System.ComponentModel.ISupportInitialize)linkedItemsView ).EndInit();
            ( (System.ComponentModel.ISupportInitialize)acAssignOption ).EndInit();
            ( (System.ComponentModel.ISupportInitialize)imageCollectionAssignOptions ).EndInit();
            ( (System.ComponentModel.ISupportInitialize)txtEditCardNumberInvitationCode ).EndInit();
            ( (System.ComponentModel.ISupportInitialize)imageAssignOption ).EndInit();
            ( (System.ComponentModel.ISupportInitialize)txtPoolId.Properties ).EndInit();
            ( (System.ComponentModel.ISupportInitialize)cloudCredentialPoolDetailsBindingSource ).EndInit();
            ( (System.ComponentModel.ISupportInitialize)txtPoolAvailableQuantity.Properties ).EndInit();
            ( (System.ComponentModel.ISupportInitialize)txtPoolDescription.Properties ).EndInit();
            ( (System.ComponentModel.ISupportInitialize)txtPoolName.Properties ).EndInit();
            ( (System.ComponentModel.ISupportInitialize)hyperLinkEditCardTemplate.Properties ).EndInit();
            ( (System.ComponentModel.ISupportInitialize)txtEmailAddress.Properties ).EndInit();
            ( (System.ComponentModel.ISupportInitialize)txtMobileNumber.Properties ).EndInit();
            ( (System.ComponentModel.ISupportInitialize)layoutControlGroup1 ).EndInit();
            ( (System.ComponentModel.ISupportInitialize)itemEmailAddress ).EndInit();
            ( (System.ComponentModel.ISupportInitialize)itemAssignButton ).EndInit();
            ( (System.ComponentModel.ISupportInitialize)layoutItemPoolName ).EndInit();
            ( (System.ComponentModel.ISupportInitialize)layoutItemPoolDescription ).EndInit();
            ( (System.ComponentModel.ISupportInitialize)layoutItemPoolAvailableQuantity ).EndInit();
            ( (System.ComponentModel.ISupportInitialize)layoutItemPoolId ).EndInit();
            ( (System.ComponentModel.ISupportInitialize)emptySpaceItem2 ).EndInit();
            ( (System.ComponentModel.ISupportInitialize)itemChangeSelectedPoolButton ).EndInit();
            ( (System.ComponentModel.ISupportInitialize)emptySpaceItem1 ).EndInit();
            ( (System.ComponentModel.ISupportInitialize)layoutControlItem4 ).EndInit();
            ( (System.ComponentModel.ISupportInitialize)layoutItemCardTemplate ).EndInit();
            ( (System.ComponentModel.ISupportInitialize)itemErrorMessage ).EndInit();
            ( (System.ComponentModel.ISupportInitialize)itemMobileNumber ).EndInit();
            ( (System.ComponentModel.ISupportInitialize)layoutItemLogo ).EndInit();
            ResumeLayout( false );
        }

        #endregion

        /// <summary>
        /// One grid row per assign choice. Id holds the credential id or invitation id.
        /// CardNumberInvitationCode holds a card number or an invitation code depending on Option,
        /// and null for the new-credential row.
        /// </summary>
        private class CredentialAssignRow
        {
            public CredentialAssignRow( string id, AssignOption assignOption, string cardNumberlnvitationCode, CredentialState state )
            {
                this.Id = id;
                this.Option = assignOption;
                this.CardNumberInvitationCode = cardNumberlnvitationCode;
                this.State = state;
            }

            public string Id { get; set; }

            [IRDisplayName("Assign Option")]
            public AssignOption Option { get; set; }

            [IRDisplayName( "Card Number/Invitation Code" )]
            public string CardNumberInvitationCode { get; set; }

            [IRDisplayName( "State" )]
            public CredentialState State { get; set; }

            /// <summary>
            /// The descriptions supply the combo item text and the assign button caption through
            /// EnumDescriptionTypeConverter; the numeric values do not match the image indices used
            /// for the combo icons.
            /// </summary>
            [TypeConverter( typeof( EnumDescriptionTypeConverter ) )]
            public enum AssignOption
            {
                [IRDescription( "Assign New Credential" )]
                AssignNewCredential = 0,
                [IRDescription( "Re-Send Invitation" )]
                ResendInvitationOption = 1,
                [IRDescription( "Add Existing Cloud Credential" )]
                AddExistingCredential = 2
            }
        }
    }
}
