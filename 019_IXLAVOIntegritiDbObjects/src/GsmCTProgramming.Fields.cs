namespace IXLAVO.Integriti.DbObjects
{
    using System;

    #region GsmCommsTaskProgramming
    /// <summary>
    /// GSM Comms task programming class
    /// </summary>
    public partial class GsmCTProgramming : CommsTaskProgramming, IDynamicPropertyVisibility
    {
        #region Private data

        #endregion


        #region Properties

        #region SMS Control Bits

        /// <summary>
        /// The literal 0 converts to any enum type, so a new record starts with no event type bits
        /// set, meaning nothing is mapped to a CID value.
        /// </summary>
        private CommsTask.CIDMapType _cidmap = 0;
        /// <summary>
        /// User settable bitfield with bits for each type of event that can
        /// be mapped to a CID value.
        /// </summary>
        public CommsTask.CIDMapType CidMap
        {
            get => _cidmap;
            // Every setter in this class goes through SetProperty rather than assigning the field
            // directly. New properties should follow the same pattern so that changes are handled
            // consistently.
            set => this.SetProperty(ref _cidmap, value);
        }

        private bool _general_OC = false;
        /// <summary>
        /// Indicates that General Open/Close Events should be sent
        /// </summary>
        public bool General_OC
        {
            get => _general_OC;
            set => this.SetProperty(ref _general_OC, value);
        }

        private bool _need_pin = false;
        /// <summary>
        /// Indicates that the login procedure
        /// should be used when accessing the PC
        /// </summary>
        public bool Need_pin
        {
            get => _need_pin;
            set => this.SetProperty(ref _need_pin, value);
        }

        private bool _sms_look_ahead = false;
        /// <summary>
        /// You are required to only xmit to the same destination as the
        /// one that is being received from
        /// </summary>
        public bool Sms_look_ahead
        {
            get => _sms_look_ahead;
            set => this.SetProperty(ref _sms_look_ahead, value);
        }

        private bool _sms_error_reply = false;
        /// <summary>
        /// The SMS is send/receive with address header and response
        /// This shouldn't be used realy as it's not idle format
        /// </summary>
        public bool Sms_error_reply
        {
            get => _sms_error_reply;
            set => this.SetProperty(ref _sms_error_reply, value);
        }

        private bool _sms_general_OC = false;
        /// <summary>
        /// Alarms are to be sent to the same number as the one we are currently
        /// talking to
        /// </summary>
        public bool Sms_general_OC
        {
            get => _sms_general_OC;
            set => this.SetProperty(ref _sms_general_OC, value);
        }

        /// <summary>
        /// This flag is independent of XmitHistoric. Each has its own field and setter.
        /// </summary>
        private bool _sms_xmit_historic = false;
        /// <summary>
        /// This will transmit the historic queue for non connect
        /// events.
        /// </summary>
        public bool Sms_xmit_historic
        {
            get => _sms_xmit_historic;
            set => this.SetProperty(ref _sms_xmit_historic, value);
        }

        private bool _update_time = false;
        /// <summary>
        /// This will cause GSM module to get its time
        /// from the GSM when available.
        /// </summary>
        public bool Update_time
        {
            get => _update_time;
            set => this.SetProperty(ref _update_time, value);
        }

        private bool _save_rssi = false;
        /// <summary>
        /// This will save rssi on idle call out and display under statistics
        /// page
        /// </summary>
        public bool Save_rssi
        {
            get => _save_rssi;
            set => this.SetProperty(ref _save_rssi, value);
        }

        /// <summary>
        /// Defaults to off. Turning it on makes alarm sending depend on an incoming call arriving
        /// first.
        /// </summary>
        private bool _alarm_look_ahead = false;
        /// <summary>
        /// This enables look ahead of single incoming call before
        /// sending alarm outgoing call. This forces the panel to 
        /// wait for the incoming call if there was once before 
        /// sending an outgoing.
        /// NOTE: There may be issues if you cannot receive the incoming 
        /// call as the panel will always expect a call before 
        /// submitting alarms!
        /// </summary>
        public bool Alarm_look_ahead
        {
            get => _alarm_look_ahead;
            set => this.SetProperty(ref _alarm_look_ahead, value);
        }
        #endregion

        #region Enabled CommsTask methods

        /// <summary>
        /// Defaults to off, so a new record sends no SMS until this is set.
        /// </summary>
        private bool _enableSMS = false;
        /// <summary>
        /// Gets a value indicating whether we can send SMS
        /// </summary>
        /// <remarks>
        /// Requirements: GSM module or MOD15 compatible OPM-000 module
        /// </remarks>
        public bool EnableSMS
        {
            get => _enableSMS;
            set => this.SetProperty(ref _enableSMS, value);
        }

        /// <summary>
        /// Defaults to off, so a new record sends no CID alarms until this is set.
        /// </summary>
        private bool _enableAlarms = false;
        /// <summary>
        /// Gets a value indicating whether we can CID alarms
        /// </summary>
        /// <remarks>
        /// Requirements: Comms task type "GSM" and CID routes programmed
        /// </remarks>
        public bool EnableAlarms
        {
            get => _enableAlarms;
            set => this.SetProperty(ref _enableAlarms, value);
        }

        /// <summary>
        /// This flag has its own backing field, separate from _sms_xmit_historic. The two can be
        /// set independently, and changing one never changes the other.
        /// </summary>
        private bool _xmitHistoric = false;
        /// <summary>
        /// Marries to bit Update time in controls2 reg (bit 7)
        /// Transmits historic
        /// </summary>
        public bool XmitHistoric
        {
            get => _xmitHistoric;
            set => this.SetProperty(ref _xmitHistoric, value);
        }

        #endregion


        #region Obsolete User Programming

        /// <summary>
        /// The Obsolete attribute only produces warnings at compile time. The value is still held
        /// and set through SetProperty.
        /// </summary>
        private uint _obsoleteClientCode;
        /// <summary>
        /// Gets/sets he obsolete Client code.
        /// </summary>
        [Obsolete("Client code is deprecated. Use alarm instead")]
        public uint ObsoleteClientCode { get => _obsoleteClientCode; set => this.SetProperty(ref _obsoleteClientCode, value); }

        /// <summary>
        /// Defaults to false, so a new record does not use the OPM-000 support this flag
        /// represents.
        /// </summary>
        public bool _telcom_opm000 = false;
        /// <summary>
        /// Native support for OPM-000 comms module.
        /// </summary>
        [System.Obsolete( "Use GSM_OPM000 Comms Type Instead" )]
        public bool Telcom_opm000
        {
            get { return _telcom_opm000; }
            set { SetProperty( ref _telcom_opm000, value ); }
        }

        /// <summary>
        /// The value still goes through SetProperty, so it is stored and changed like any current
        /// property even though the attribute marks it obsolete.
        /// </summary>
        private uint _qualifiedNum = 0;
        /// <summary>
        /// Qualified Local Number for pad 1.
        /// This is the local number to reply to qualified calls.
        /// </summary>
        [Obsolete("Use QualifiedSMSNumber1 property instead")]
        public uint QualifiedNum
        {
            get => _qualifiedNum;
            set => this.SetProperty(ref _qualifiedNum, value);
        }

        /// <summary>
        /// Unlike the other numeric fields here, which start at 0, the security code starts at 10.
        /// A new record therefore carries 10 until it is explicitly set.
        /// </summary>
        private uint _qualifiedSec = 10;
        /// <summary>
        /// Remote security code for pad 1.
        /// This is the required security code to qualify a remote call.
        /// </summary>
        [Obsolete("Use QualifiedSMSNumber1 property instead")]
        public uint QualifiedSec
        {
            get => _qualifiedSec;
            set => this.SetProperty(ref _qualifiedSec, value);
        }

        /// <summary>
        /// Each of the four pad fields starts null and the getter returns the stored field
        /// unchanged, so a pad that was never assigned reads as null. Callers must check for null
        /// before reading the number or security code.
        /// </summary>
        private TelephoneQPair _QualifiedSMSNumber1 = null;
        /// <summary>
        /// Gets/Sets the falied number and security code pair for first pad
        /// </summary>
        /// <remarks> 
        /// First returns a new empty if not set
        /// Securty code is from 0 to 9999
        /// Phone number is from 0 to 999999999999999
        /// </remarks>
        [Obsolete("Use NumberAndSecurities instead")]
        public TelephoneQPair QualifiedSMSNumber1
        {
            get => _QualifiedSMSNumber1;
            set => this.SetProperty(ref _QualifiedSMSNumber1, value);
        }

        /// <summary>
        /// Second pad. Same null-until-assigned rule as the first pad.
        /// </summary>
        private TelephoneQPair _QualifiedSMSNumber2 = null;
        [Obsolete("Use NumberAndSecurities instead")]
        /// <summary>
        /// Gets/Sets the falied number and security code pair for second pad
        /// </summary>
        /// <remarks> 
        /// First returns a new empty if not set
        /// Securty code is from 0 to 9999
        /// Phone number is from 0 to 999999999999999
        /// </remarks>
        public TelephoneQPair QualifiedSMSNumber2
        {
            get => _QualifiedSMSNumber2;
            set => this.SetProperty(ref _QualifiedSMSNumber2, value);
        }

        /// <summary>
        /// Third pad. Same null-until-assigned rule as the first pad.
        /// </summary>
        private TelephoneQPair _QualifiedSMSNumber3 = null;
        [Obsolete("Use NumberAndSecurities instead")]
        /// <summary>
        /// Gets/Sets the falied number and security code pair for third pad
        /// </summary>
        /// <remarks> 
        /// First returns a new empty if not set
        /// Securty code is from 0 to 9999
        /// Phone number is from 0 to 999999999999999
        /// </remarks>
        public TelephoneQPair QualifiedSMSNumber3
        {
            get => _QualifiedSMSNumber3;
            set => this.SetProperty(ref _QualifiedSMSNumber3, value);
        }

        /// <summary>
        /// Fourth pad. Same null-until-assigned rule as the first pad.
        /// </summary>
        private TelephoneQPair _QualifiedSMSNumber4 = null;
        [Obsolete("Use NumberAndSecurities instead")]
        /// <summary>
        /// Gets/Sets the falied number and security code pair for fourth pad
        /// </summary>
        /// <remarks> 
        /// First returns a new empty if not set
        /// Securty code is from 0 to 9999
        /// Phone number is from 0 to 999999999999999
        /// </remarks>
        public TelephoneQPair QualifiedSMSNumber4
        {
            get => _QualifiedSMSNumber4;
            set => this.SetProperty(ref _QualifiedSMSNumber4, value);
        }

        #endregion

        #endregion
    }

    #endregion
}
