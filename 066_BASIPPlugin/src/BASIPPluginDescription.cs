/*
 * Describes an intercom integration to its host and adapts the host's callbacks to it. Initialize
 * must run first because it stores the static HostInterface, which the later licence checks in
 * BeginPersistedConnection read. Device settings are stored as a serialized BASIPIntercomData
 * wrapper, while the default editor only ever sees its IntercomConnectionDetails. Commands travel
 * as serialized BaseCommand data and are routed through BASIPCommandType to BASIPCommandInvoker.
 * Persisted connections are keyed by device id and handed to BASIPPersistedConnection, and the
 * intercom door and volume callbacks are turned into the same invoker calls, or refused with an
 * exception.
 */
using System;
using System.IO;
using System.Reflection;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;

using IXLAVO.Integriti.Integration.Interface;
using IXLAVO.Integriti.Integration.Interface.InterfaceTypes;
using IXLAVO.Integriti.DbObjects;

using IXLAVO.Integration.Util;

using IXLAVO.Util;
using PluginSupport;

namespace BASIPPlugin
{
    /// <summary>
    /// Entry point the host talks to for this integration. It is stateless apart from the static
    /// HostInterface, so every instance shares the host handle set by the most recent Initialize
    /// call. Every device-specific method accepts only DeviceType.Intercom, the one type
    /// RetrieveNewDeviceType hands out.
    /// </summary>
    public class BASIPPluginDescription :
        IPluginDescription,
        ISpecifyLicenseRequirements,
        ISpecifyTargetProcessorType,
        IUseDefaultConfigurationEditor,
        ISpecifySupportedTransitions,
        IPersistedConnection,
        ICommandProvider,
        IIntercomDoorCommandProvider,
        IIntercomVolumeControlCommandProvider
	{
        /// <summary>
        /// Define the host interface
        /// </summary>
        public static IHostInterface HostInterface { get; private set; }

        /// <summary>
        /// Define the version of the plugin
        /// </summary>
        public const int REQUIRED_VERSION_NUMBER = 21;

        // Plugin ID
        public Guid PluginId { get { return new Guid("3432E05B-E0FF-418A-85DA-2EDBA635C1C7"); } }

        /// <summary>
        /// Gets the name of the plugin.
        /// </summary>
        public static string IntegrationName { get { return "BASIP"; } }

        /// <summary>
        /// Joins the fixed integration name with the file name of the loaded assembly, for example
        /// "BASIP | Foo.dll" when the assembly sits at C:\plugins\Foo.dll. The same text is used in
        /// the start-up and shutdown log entries.
        /// </summary>
        public string PluginName { get { return IntegrationName + " | " + Path.GetFileName(Assembly.GetExecutingAssembly().Location); } }

        /// <summary>
        /// Load the plugin and do initialization steps like retrieving OEM extensions and subscribe to data notifications
        /// </summary>
        /// <param name="hostInterface">The interface to access other parts of the host software</param>
        public void Initialize(IHostInterface hostInterface)
        {
            // Initialize the host interface
            HostInterface = hostInterface;
            
            // make sure this version of the plugin works with the system that's trying to load it
            Licensing.EnsureVersionLicensed(HostInterface, REQUIRED_VERSION_NUMBER, true);

            // A new LoggingOracle is built for each log call, so no logger is kept between
            // Initialize and Unload.
            new LoggingOracle(IntegrationName, HostInterface).LogPluginInitialising(PluginName);
        }

        /// <summary>
        /// Unload the plugin and do shutdown steps like Unsubscribing from events and clean up any remaining resources
        /// </summary>
        public void Unload()
        {
            // Logging is the only shutdown step. HostInterface is left set and no persisted
            // connections are stopped here.
            new LoggingOracle(IntegrationName, HostInterface).LogPluginShuttingDown(PluginName);
        }

        /// <summary>
        /// When the the device is added to the device list in the Designer this function is called 
        /// to determine what type of device is to be added. For normal single type drivers this 
        /// should be a single call with a single type. For more complicated drivers that can have
        /// several different types selected depending on the device the user is adding, implement 
        /// dynamic type resolution here.
        /// </summary>
        /// <returns>The type of device that can be assigned to the driver.</returns>
        public DeviceType RetrieveNewDeviceType()
        {
            // Always Intercom, which is the only type that the connection, editor and
            // persisted-connection methods below act on.
            return DeviceType.Intercom;
        }

        /// <summary>
        /// This method can be implemented to specify any plugin specific configuration editor.
        /// If null is passed back #@PRODUCT_NAME@# builds the UI for this device in the Designer, 
        /// if a UserControl (or anything that can be loaded by the System.Windows.Forms.Control.Add) 
        /// is returned then #@PRODUCT_NAME@# uses this passed in control instead.
        /// </summary>
        /// <param name="context">Information about the device for which to retrieve the configuration editor for.</param>
        /// <returns> A link to a configuration editor that can edit the passed connection's configuration in the database or null.</returns>
        public Type RetrieveEditorType(DeviceInfo context)
        {
            // No custom editor, so editing goes through RetrieveAttributesForDefaultEditor and
            // SerializeDeviceAttributes.
            return null;
        }

        /// <summary>
        /// Callback from #@PRODUCT_NAME@# to convert a plugin command object to XML in order to store in the database. 
        /// If you are not providing an implementation for ICommandProvider you can return null (and will not need to override this method)
        /// </summary>
        /// <param name="data">The plugin command object if retrieving commands is supported and to serialize it.</param>
        /// <returns>An xml string representation of the provided object or null.</returns>
        public string SerializePluginObject(object data)
        {
            if (data is BaseCommand)
            {
                // Written as BaseCommand (its XmlInclude names the command types), so that InvokeCommand
                // and GetCommand read it back as BaseCommand.
                return IntegrationSerializeHelper.SerializeItem(data, typeof(BaseCommand), false);
            }

            // Any other object, including null (for which the is-test is false), produces no
            // stored XML.
            return null;        
        }

        /// <summary>
        /// This is called if we need a connection for this device from the host.
        /// </summary>
        /// <param name="deviceInfo">Information about the device that the connection belongs to.</param>
        /// <returns>The connection instance that implements the IDeviceConnection interface.</returns>
        public IDeviceConnection CreateDeviceConnection(DeviceInfo deviceInfo)
        {
            // Only intercom devices get a connection, and every call builds a new viewer rather
            // than reusing one.
            if (deviceInfo.DeviceType == DeviceType.Intercom)
            {
                return new BASIPDeviceViewer(deviceInfo);
            }
            else
            {
                return null;
            }            
        }

        /// <summary>
        /// This method can be implemented to specify any custom device connection that associates 
        /// with this device's connection instance. The instance of the object type returned must include a 
        /// 'public DeviceInfo Device" that can be used to identify which device the info is associated with.
        /// </summary>
        /// <param name="deviceInfo">Information about the device for which to retrieve the connection editor for.</param>
        /// <returns> A type implementing IDeviceViewer that can be used as to present control/monitoring information in the SC.</returns>
        public Type RetrieveDeviceConnectionType(DeviceInfo deviceInfo)
        {
            if (deviceInfo.DeviceType == DeviceType.Intercom)
            {
                // Must stay the same type that CreateDeviceConnection instantiates, so the host's
                // view of the connection type matches the object it receives.
                return typeof(BASIPDeviceViewer);
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// This method is used to detect if the version installed meets the version number the integration was 
        /// compiled against. For e.g. if the deivce or integration relies on a new feature in the panel/host
        /// then return the required version here. Compare this against the panel's reported version to determine
        /// if the integration is compatible.
        /// </summary>
        /// <returns>The required version number to ensure compatibility between the device and the host environment (SC/Panel).</returns>
        public int RequiredVersionLicense
        {
            // The same constant is checked in Initialize and BeginPersistedConnection, so the
            // reported and enforced versions cannot drift apart.
            get { return REQUIRED_VERSION_NUMBER; }
        }

        /// <summary>
        /// This function must return all licenses this driver requires to be executed and thus allow the host software to enforce the 
        /// appropriate license requirements.
        /// </summary>
        /// <returns>The license numbers that are required to be able to be loaded and executed.</returns>
        public List<int> RequiredFeatureLicenses
        {
            // A new list is built on every read, so a caller that changes the returned list does
            // not affect later reads.
            get { return new List<int> { 22 }; }
        }

        /// <summary>
        /// Convenience function that should return the targeted integration's processor type (Master, Auxilliary, SASCI)
        /// This is only useful if the driver only runs on one of these processors. If the driver can run on multiple
        /// processors then GetTargetProcessorType() should not be overriden and the attribute should not be set. 
        /// </summary>
        /// <returns>Processor Type</returns>
        public ProcessorType GetTargetProcessorType()
        {
            // Fixed to the auxiliary processor, so the driver declares a single target.
            return ProcessorType.Auxiliary;
        }

        /// <summary>
        /// Callback from #@PRODUCT_NAME@# to retrieve the current values in the plugin specific data of a device.
        /// If you are not providing a custom configuration editor using System.Type RetrieveEditorType(...) this 
        /// will not be used.
        /// </summary>
        /// <param name="context">Information about the device for which to retrieve the configuration.</param>
        /// <returns>The plugin specific data object instance that holds configuration options.</returns>
        public object RetrieveAttributesForDefaultEditor(DeviceInfo context)
        {
            // Non-intercom devices get no editable object.
            if (context.DeviceType != DeviceType.Intercom)
            {
                return null;
            }

            // If the stored attributes yield no object, a fresh wrapper is used instead. Its
            // constructor supplies default Details, so an intercom device always gets an editable
            // object, even on first configuration.
            var intercomData = IntegrationSerializeHelper.DeserializeItem<BASIPIntercomData>(context.Attributes) ?? new BASIPIntercomData();

            // Only the connection details are exposed to the editor. The wrapper stays an internal
            // storage format.
            return intercomData.Details;
        }

        /// <summary>
        /// Callback from #@PRODUCT_NAME@# to convert an instance of an object that was edited by the user to a serialized string format 
        /// to save to the database in the driver settings
        /// </summary>
        /// <param name="context">Information about the device for which to retrieve the configuration.</param>
        /// <param name="attributes">The plugin specific data object instance that holds configuration options or null.</param>
        /// <returns>The serialized string or null.</returns>
        public string SerializeDeviceAttributes(DeviceInfo context, object attributes)
        {
            // Both the device type and the edited object's type must match. A null attributes
            // value fails the is-test and returns null.
            if (context.DeviceType != DeviceType.Intercom || !(attributes is IntercomConnectionDetails))
            {
                return null;
            }

            // Starts from the currently stored wrapper, or a new default one, and replaces only
            // its Details. The saved shape therefore stays the BASIPIntercomData that
            // RetrieveAttributesForDefaultEditor reads back.
            var intercomData = IntegrationSerializeHelper.DeserializeItem<BASIPIntercomData>(context.Attributes) ?? new BASIPIntercomData();

            // The as-cast cannot yield null here, because the is-check above has already passed.
            intercomData.Details = attributes as IntercomConnectionDetails;

            return IntegrationSerializeHelper.SerializeItem(intercomData);
        }

        /// <summary>
        /// This is called when a property is about to be rendered in the SC. You can provide an alternate editor if you're using the 
        /// built in SC designer and returning a different value for filterAttributes="BUILT_IN". Note 'context' is null in this handler.
        /// </summary>
        /// <param name="context">This object will be null in this handler until the DataRepository is ready for consumption.</param>
        /// <param name="fieldName">The name of the field that is about to be rendered used to filter what attributes custom editors should be applied to the field.</param>
        /// <returns>If null is returned the standard attribute editor will be used to render the field in the grid. If it inherits off FilterUITypeEditor such as a CollectionEditor it will be displayed in the grid. Otherwise it will denote any custom editor should be used when the user edits the value.</returns>
        public object RetrieveCustomRepositoryEditorForField(DeviceInfo context, string fieldName)
        {
            // Returning null keeps the standard grid editor for every field.
            return null;
        }

        /// <summary>
        /// Called when the designer needs to know what trigger outputs are available for configuration.
        /// </summary>
        /// <returns>A list of transitions that can be programmed against. The 'transition' value in the TransitionEvent is unique on the DeviceType bound to the driver so multiple drivers can announce the same transition (i.e. ClientData) and if they are bound to different DeviceTypes there won't be a clash.</returns>
        public List<Transitions> GetSupportedTransitions()
        {
			// Starts from the host's generic integration transitions so that standard triggers are
			// always offered.
			List<Transitions> transitions = TransitionHelpers.GetDefaultGenericIntegrationTransitions();
            // Adds one transition per BASIPEventTypes member, bound to the Intercom device type.
            transitions.AddRange(TransitionHelpers.GetTransitionsFromEventEnum(typeof(BASIPEventTypes), DeviceType.Intercom));
			// Distinct relies on the equality defined by Transitions, so overlapping entries from
			// the two sources collapse only if that equality treats them as equal.
			return transitions.Distinct().ToList();
        }

        /// <summary>
        /// Called when the designer needs to know what trigger outputs are enabled for configuration on the device.
        /// </summary>
        /// <param name="device">The device for which to retrieve supported transitions.</param>
        /// <returns>A list of transitions that are currently enabled for configuration.</returns>
        public List<Transitions> GetEnabledTransitions(DeviceInfo device)
        {
            // No per-device filtering is offered.
            return null;
        }
        /// <summary>
        /// Called on an SC connection when the network connection to a panel goes online
        /// so the plugin can start communication with the devices of the panel.
        /// </summary>
        /// <param name="device">The device for which the connection should be started for.</param>
        public void BeginPersistedConnection(DeviceInfo device)
        {
            // Persisted connections are only started for intercom devices. Other devices are
            // ignored without error.
            if (device.DeviceType != DeviceType.Intercom)
            {
                return;
            }

            // The version is checked again, this time with false as the third argument, unlike the
            // true passed in Initialize. Both licence checks run before any connection is started.
            Licensing.EnsureVersionLicensed(HostInterface, REQUIRED_VERSION_NUMBER, false);
            Licensing.EnsurePersistedConnectionAllowed(HostInterface, device);

            // Starting the connection is delegated to BASIPPersistedConnection, keyed by this
            // device.
            BASIPPersistedConnection.BeginPersistedConnection(device);
        }

        /// <summary>
        /// Called on an SC connection when the network connection to a panel goes offline
        /// so the plugin can stop communication with the devices of the panel
        /// and clean up appropriately.
        /// </summary>
        /// <param name="deviceId">The unique device instance id which was supplied in StartPersistedConnection</param>
        public void StopPersistedConnection(Guid deviceId)
        {
            // Unlike BeginPersistedConnection, there is no device-type or licence check here; the
            // id is passed straight through.
            BASIPPersistedConnection.StopPersistedConnection(deviceId);
        }

        /// <summary>
        /// This method can be implemented to specify any device command attribute editor
        /// If null is passed back #@PRODUCT_NAME@# builds the UI for this device command in the Designer, 
        /// if a UserControl (or anything that can be loaded by the System.Windows.Forms.Control.Add) 
        /// is returned then #@PRODUCT_NAME@# uses this passed in control instead.
        /// </summary>
        /// <param name="commandId">Id of command to retrieve editor type</param>
        /// <returns> A link to a configuration editor that can edit the passed connection's configuration in the database or null.</returns>
        public Type RetrieveCommandEditorType(long commandId)
        {
            // Casting a long to the enum never fails, so an id that matches no BASIPCommandType
            // member still reaches GetCommandEditorType.
            return ((BASIPCommandType)commandId).GetCommandEditorType();
        }

        /// <summary>
        /// This method can be implemented to specify any plugin specific command that can be invoked 
        /// against the BASIP intercom. If no commands are supported don't override this and ICommandProvider 
        /// will not be called.
        /// </summary>
        /// <param name="device">Module to retrieve commands that are settable on the data point.</param>
        /// <returns>The plugin commands or null if no commands support.</returns>
        public List<PluginCommand> GetCommands(DeviceInfo device)
        {
            // The command list is built from BASIPCommandType for the device's type, so adding an
            // enum member changes what the designer offers.
            return CommandHelper.GeneratePluginCommands(typeof(BASIPCommandType), device.DeviceType);
        }

        /// <summary>
        /// Gets the command to invoke based on the id and serialized command data.
        /// </summary>
        /// <param name="commandId">Command to invoke.</param>
        /// <param name="serializedCommandData">The commands XML representation to serialize.</param>
        /// <returns></returns>
        public object GetCommand(long commandId, string serializedCommandData)
        {
            // The stored XML is read back as BaseCommand, matching how SerializePluginObject wrote
            // it. The enum member then picks the command object through GetCommandData.
            return ((BASIPCommandType)commandId).GetCommandData(IntegrationSerializeHelper.DeserializeItem<BaseCommand>(serializedCommandData));
        }

        /// <summary>
        /// Invoke the plugin command against the device
        /// </summary>
        /// <param name="deviceInfo">Provides information about the device to communicate with.</param>
        /// <param name="commandId">The id of the command that should be provided in the 'Options' property of BasePluginCommand instances returned as commands from GetCommands(...).</param>
        /// <param name="serializedCommandData">The plugin command instance that defines the attributes for the command with the 'Options' property for the command.</param>
        public bool InvokeCommand(DeviceInfo deviceInfo, long commandId, String serializedCommandData)
        {
            // Uses the same BaseCommand deserialization as GetCommand. The invoker's boolean is
            // returned unchanged as the command result.
            return BASIPCommandInvoker.InvokeCommand(deviceInfo, ((BASIPCommandType)commandId), IntegrationSerializeHelper.DeserializeItem<BaseCommand>(serializedCommandData));
        }

        /// <summary>
        /// Used by emitted transition logic to determine if the command handler can initialise a call using the provided device info.
        /// If unimplemented the default return value is false.
        /// </summary>
        public bool InitialiseCall(DeviceInfo device)
        {
            // Always throws; starting a call from this driver is refused. The message includes the
            // device type so the user knows which master devices to pick instead.
            throw new Exception("BASIP: this intercom driver cannot be used as the source for the 'Initialise call' command, or any other action that modifies the intercom. Instead, choose one of the " + device.DeviceType + " devices on the master as the source. You'll find these available in the action or command device selectors");
        }

        /// <summary>
        /// Used by emitted transition logic to determine if the command handler can answer an incoming call using the provided device info and call id.
        /// If unimplemented the default return value is false.
        /// </summary>
        public bool AnswerCall(DeviceInfo device, object callId)
        {
            // Always throws; answering a call is not offered by this driver.
            throw new Exception("BASIP: the BAS IP panel cannot be used to 'Answer' a call from the panel");
        }

        /// <summary>
        /// Used by emitted transition logic to determine if the command handler can end a call using the provided device info and call id.
        /// If unimplemented the default return value is false.
        /// </summary>
        public bool EndCall(DeviceInfo device, object callId)
        {
            // Sends EndCall with no command data. The callId argument is not used, so whatever
            // call the device has is targeted.
            return BASIPCommandInvoker.InvokeCommand(device, BASIPCommandType.EndCall, null);

        }

        /// <summary>
        /// Used by emitted transition logic to determine if the command handler can unlock an associated door using the provided device info.
        /// If unimplemented the default return value is false.
        /// </summary>
        public bool UnlockAssociatedDoor(DeviceInfo device)
        {
            // Unlocking always targets the first lock; the host supplies no lock choice through
            // this callback.
            return BASIPCommandInvoker.InvokeCommand(device, BASIPCommandType.ControlIntercomDoor, new BASIPControlIntercomDoorCommandData { Lock = LockNumber.FirstLock });
        }

        /// <summary>
        /// Used by emitted transition logic to determine if the command handler can lock an associated door using the provided device info.
        /// If unimplemented the default return value is false.
        /// </summary>
        public bool LockAssociatedDoor(DeviceInfo device)
        {
            // Always throws; the message tells the user to program the Unlock transition against a
            // mapped door instead.
            throw new Exception("BASIP: The BAS IP panel cannot directly lock a door, you'll need to program the activation of the 'Unlock' transition against this intercom panel as the input and the output being the mapped door");
        }

        /// <summary>
        /// Maps a 0–100 percentage onto the device's 0–6 volume steps using integer arithmetic that
        /// truncates. For example, 50 gives 300/100 = 3, 99 gives 594/100 = 5 and 100 gives 6.
        /// Multiplying before dividing matters, because percent/100*6 would give 0 for everything
        /// below 100. Values outside 0–100 are passed on unclamped, so 150 gives 9.
        /// </summary>
        public bool SetIntercomPointVolume(DeviceInfo device, int percent)
        {
            //For simplicity we'll simply convert the percent here to actual device valid values
            var intVol = percent * 6 / 100;

            return BASIPCommandInvoker.InvokeCommand(device, BASIPCommandType.SetVolume, new BASIPSetVolumeCommandData { Volume = intVol });
        }
    }

    /// <summary>
    /// Storage wrapper that is serialized into the device's attributes. The default editor only
    /// works on its Details.
    /// </summary>
    public class BASIPIntercomData
    {
        public BASIPIntercomData()
        {
            // Ensures a new wrapper never has null Details. Deserialization may later replace this
            // value.
            Details = new IntercomConnectionDetails();
        }

        public IntercomConnectionDetails Details { get; set; }
    }

    /// <summary>
    /// Connection settings edited in the default property grid. The attributes set grouping, labels
    /// and whether a field shows when a device is added, and IsPropertyVisible hides fields
    /// depending on other values.
    /// </summary>
    public class IntercomConnectionDetails : ServerConnectionDetailsBase, IHttpConnectionOptions, IClientInfo, IDynamicPropertyVisibility
    {
        /// <summary>
        /// The chosen device type selects the API prefix that Prefix returns and decides whether
        /// ApiPath is shown.
        /// </summary>
        [Display(GroupName = "Connection/")]
        [Category("Connection")]
        [Label("Specify the BAS IP intercom point type to connect to")]
        [DisplayName("Connecting to")]
        public BASIPDeviceType DeviceType { get; set; } = BASIPDeviceType.MultiApartmentPanel;

        /// <summary>
        /// Only used, and only shown, when DeviceType is Other. For the other device types, Prefix
        /// ignores it.
        /// </summary>
        [Label("Specify the BAS IP Api version path for Integriti to use to connect to the intercom endpoint with")]
        [DisplayName("Api Version Path")]
        [Category("Connection")]
        [Display(GroupName = "Connection/")]
        public string ApiPath { get; set; } = "/bas-ip/api/v1.0";

        /// <summary>
        /// Each details object gets its own listener URL instance, so edits to one device do not
        /// leak into another.
        /// </summary>
        [Display(GroupName = "Connection/")]
        [Category("Connection")]
        [DisplayName("Event Listener Base URL")]
        [Label("Specify the base URL #@PRODUCT_NAME@# should be listening to events on")]
        public BASIPURL ListenerBaseURLPath { get; set; } = new BASIPURL();

        /// <summary>
        /// Hidden when a device is added, so a new device keeps the AcceptAll default until it is
        /// edited afterwards.
        /// </summary>
        [Display(GroupName = "Connection/")]
        [Visibility(VisLevel.InvisibleInAdd)]
        [DisplayName("Certificate Validation Mode")]
        [Category("Connection")]
        public HttpRequestManager.CertificateValidationMode CertificateValidationMode { get; set; } = HttpRequestManager.CertificateValidationMode.AcceptAll;

        /// <summary>
        /// Getter-only with a fixed 30-second value. It cannot be edited, and a read-only property
        /// is not written by XML serialization.
        /// </summary>
        public TimeSpan RequestTimeout { get; } = TimeSpan.FromSeconds(30);

        /// <summary>
        /// Fixed at 80 and read-only. It does not follow UseHttps.
        /// </summary>
        public int Port { get; } = 80;

        /// <summary>
        /// The parameterless constructor leaves all defaults to the property initializers above.
        /// </summary>
        public IntercomConnectionDetails()
        {
        }

        /// <summary>
        /// Besides its own meaning, this flag also controls whether RtspUsername is shown.
        /// </summary>
        [Label("If set #@PRODUCT_NAME@# will use the Bearer authentication scheme to authenticate the BAS IP intercom user before receiving events")]
        [Category("Connection")]
        [Display(GroupName = "Connection/")]
        [DisplayName("Require Event Monitoring Authentication")]
        public bool RequireClientAuthentication { get; set; }

        [Label("Optionally specify the password of the user to listen to the BAS IP intercom device events with. If authentication is required for event monitoring this password should be configured in the device's Web Interface 'Password' field under 'Network -> Management System' in order to receive events")]
        [Category("Connection")]
        [DisplayName("Event Monitoring Password")]
        [Display(GroupName = "Connection/")]
        [PasswordPropertyText(true)]
        public string ServerPassword
        {
            // Every read unprotects the stored EncryptedServerPassword, so the plain value is
            // never kept in a field.
            get => Protection.Unprotect(this, EncryptedServerPassword);
            set
            {
                // A value longer than 25 characters that does not unprotect back to itself is
                // taken as already protected and stored as given. Anything else, including null or
                // a 10-character password, is protected first. This keeps an already-protected
                // value from being protected a second time when it is assigned back.
                if (((value ?? "").Length > 25) && !Protection.Unprotect(this, value).Equals(value))
                {
                    EncryptedServerPassword = value;
                    return;
                }

                EncryptedServerPassword = Protection.Protect(this, value);
            }
        }

        /// <summary>
        /// Hidden from the grid but public, so the protected form is what gets saved with the
        /// details.
        /// </summary>
        [Browsable(false)]
        public string EncryptedServerPassword { get; set; }

        /// <summary>
        /// The project the panel's login names.
        /// </summary>
        [Browsable(false)]
        public string ProjectNumber { get; set; }

        /// <summary>
        /// Defaults to false. Nothing in this file sets it.
        /// </summary>
        public bool IsLoggedIn { get; set; } = false;

        /// <summary>
        /// Shown only while RequireClientAuthentication is on, as decided in IsPropertyVisible.
        /// </summary>
        [Display(GroupName = "Connection/")]
        [Category("Connection")]
        [DisplayName("Optional RTSP Username")]
        [Label("The RTSP Username to retrieve the video stream with. This username can be configured in the device's Web Interface 'RTSP Username' field under 'Panel -> Device settings' in order to view video. If left empty the Login Name will be used instead")]
        public string RtspUsername { get; set; }

        /// <summary>
        /// Not named in IsPropertyVisible, so it falls to the default case and is always visible.
        /// </summary>
        [Display(GroupName = "Connection/")]
        [Label("The RTSP Password to retrieve the video stream with. This password can be configured in the device's Web Interface 'RTSP Password' field under 'Panel -> Device settings' in order to view video. If left empty the Password will be used instead")]
        [Category("Connection")]
        [DisplayName("Optional RTSP Password")]
        [PasswordPropertyText(true)]
        public string RtspPassword { get; set; }

        /// <summary>
        /// Getter-only with no initializer, so it is always false. It is separate from the settable
        /// UseHttps on BASIPURL.
        /// </summary>
        [DisplayName("Use HTTPS")]
        [Category("Connection")]
        [Visibility(VisLevel.InvisibleInAdd)]
        [Display(GroupName = "Connection/")]
        public bool UseHttps { get; }

        /// <summary>
        /// Getter-only and never assigned, so it is always null.
        /// </summary>
        [Display(GroupName = "Connection/")]
        [Visibility(VisLevel.InvisibleInAdd)]
        [DisplayName("Certificate Thumbprint")]
        [Category("Connection")]
        public string CertificateThumbprint { get; }

        /// <summary>
        /// Chooses the API path from DeviceType. Other returns the user's ApiPath,
        /// MultiApartmentPanel returns the entrance-panels path, and every remaining value returns
        /// the same path as ApiPath's default. For example, a MultiApartmentPanel with ApiPath set
        /// to "/x" still yields "/entrance-panels/api/v1.0".
        /// </summary>
        public string Prefix => DeviceType switch
        {
            BASIPDeviceType.Other => ApiPath,
            BASIPDeviceType.MultiApartmentPanel => "/entrance-panels/api/v1.0",
            _ => "/bas-ip/api/v1.0",
        };

        public bool IsPropertyVisible(string propertyName)
        {
            // Matches on property names, so renaming ApiPath or RtspUsername stays in sync through
            // nameof. Every property not listed here is always visible.
            switch (propertyName)
            {
                case nameof(ApiPath):
                    return DeviceType == BASIPDeviceType.Other;
                case nameof(RtspUsername):
                    return RequireClientAuthentication;
                default:
                    return true;
            }
        }
    }

    /// <summary>
    /// The converter makes the listener URL an expandable object in the grid instead of a single
    /// text field.
    /// </summary>
    [TypeConverter(typeof(DisplayNameExpandableObjectConverter))]
    public class BASIPURL
    {
        /// <summary>
        /// The default is looked up each time an instance is constructed, including when a new
        /// details object is created.
        /// </summary>
        [Label("The Address that #@PRODUCT_NAME@# will listen on for events from the intercom point")]
        [DisplayName("Address")]
        public string Address { get; set; } = QueryLocalEnvironment.LocalIPAddress();

        /// <summary>
        /// Kept as a string, so nothing here checks that it is numeric or within the port range.
        /// </summary>
        [DisplayName("Port")]
        [Label("The Port that #@PRODUCT_NAME@# will listen on for events from the intercom point")]
        public string Port { get; set; } = "3532";

        [Label("The Base Path that #@PRODUCT_NAME@# will listen on for events from the intercom point")]
        [DisplayName("Base Path")]
        public string BasePath { get; set; } = "/bas-ip/api/v1.0";

        public BASIPURL()
        {
        }

        /// <summary>
        /// Hidden when a device is added, so new devices start on plain http.
        /// </summary>
        [Visibility(VisLevel.InvisibleInAdd)]
        [DisplayName("Use HTTPS")]
        public bool UseHttps { get; set; }

        public override string ToString() => ( UseHttps ? "https://" : "http://") + $"{Address}:{Port}{BasePath}";
    }
    /// <summary>
    /// Empty base for all command payloads. The XmlInclude list names the derived types that XML
    /// serialization accepts when the declared type is BaseCommand, so a new command data class
    /// must be added here as well.
    /// </summary>
    [XmlInclude(typeof(BASIPCallIntercomCommandData))]
	[XmlInclude(typeof(BASIPControlIntercomDoorCommandData))]
	[XmlInclude(typeof(BASIPSetVolumeCommandData))]
    public class BaseCommand
    {
    }

    /// <summary>
    /// Payload for the call-intercom command, carrying the number of the endpoint to call.
    /// </summary>
    public class BASIPCallIntercomCommandData : BaseCommand
    {

        /// <summary>
        /// A public parameterless constructor lets XML deserialization create the object.
        /// </summary>
        public BASIPCallIntercomCommandData() { }

        /// <summary>
        /// A free-form string with no format check in this file. It is null until the user sets it
        /// in the command editor.
        /// </summary>
        [DisplayName("Destination Intercom Number")]
        [Label("The intercom endpoint number to call from this intercom.")]
        [Category( "Command Settings")]
        public string DestinationIntercomId { get; set; }
    }
}
