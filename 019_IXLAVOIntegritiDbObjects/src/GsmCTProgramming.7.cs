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
        #endregion
        #region Enabled CommsTask methods
        #endregion
        #region Obsolete User Programming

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
