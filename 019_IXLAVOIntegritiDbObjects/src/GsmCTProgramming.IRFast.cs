/*
 * Holds part of GsmCTProgramming's stored settings: IRFast reporting flags, the dialler format, a
 * reporting-attempt limit and action-control switches. Each property passes straight through to
 * its own private field. Each also carries Column, display name, description and category
 * attributes, which group it under IRFast, Reporting, Options or Action Control Options. The
 * accessors do no validation, conversion or cross-checking, so no dependency between these
 * settings is enforced here.
 */
using System;
using System.Linq;
using IXLAVO.Util.Translation;
using IXLAVO.ORM.Mapping;
using PostSharp.Aspects;
using PostSharp.Aspects.Advices;
using PostSharp.Aspects.Dependencies;
using PostSharp.Extensibility;

namespace IXLAVO.Integriti.DbObjects
{
    public partial class GsmCTProgramming : CommsTaskProgramming, IDynamicPropertyVisibility
    {
        #region IRFast Support

        /// <summary>
        /// Like every bool field here, this starts false until a value is assigned, and the
        /// property adds no logic around it.
        /// </summary>
        private bool _iRFastTime;
        [Column]
        [IRDisplayName("Send Time")]
        [IRDescription("Send a text string of the Time/Date the event was recorded into review.")]
        [IRCategory("IRFast")]
        public bool IRFastTime
        {
            get { return _iRFastTime; }
            set { _iRFastTime = value; }
        }


        private bool _iRFastXmitReviewSource;
        [Column]
        [IRDisplayName("Xmit Review Source")]
        [IRDescription("When sending peer review text, include the prefix of Review from Controller...")]
        [IRCategory("IRFast")]
        public bool IRFastXmitReviewSource
        {
            get { return _iRFastXmitReviewSource; }
            set { _iRFastXmitReviewSource = value; }
        }

        private bool _iRFastC3KMap;
        [Column]
        [IRDisplayName("C3K Compatible")]
        [IRDescription("The C3K Compatible Map is implemented for reporting Input events to Receivers and/or Automation Software that have not yet been updated for Integriti IRFast mapping.")]
        [IRCategory("IRFast")]
        public bool IRFastC3Kmap
        {
            get { return _iRFastC3KMap; }
            set { _iRFastC3KMap = value; }
        }

        /// <summary>
        /// This is only a true/false flag. The choice between 300 and 1200 baud that the
        /// description mentions is not worked out in these accessors.
        /// </summary>
        private bool _iRFast300baud;
        [Column]
        [IRDisplayName("300 BAUD")]
        [IRDescription("Forces all communications to 300 Baud instead of the default 1200 Baud. This need only be set if there are communication difficulties at 1200 Baud")]
        [IRCategory("IRFast")]
        public bool IRFast300baud
        {
            get { return _iRFast300baud; }
            set { _iRFast300baud = value; }
        }


        private bool _iRxmit_info;
        [Column]
        [IRDisplayName("XMIT Info")]
        [IRDescription("Send miscellaneous panel information before hanging up, including panel " +
                       "serial number, software version and security option settings.")]
        [IRCategory("IRFast")]
        public bool IRFastxmit_info
        {
            get { return _iRxmit_info; }
            set { _iRxmit_info = value; }
        }

        private bool _iRFastsave_time;
        [Column]
        [IRDisplayName("Save Time")]
        [IRDescription("Causes the Receiver to Update the panel time and date from its system clock prior to "+
                       "hanging up.")]
        [IRCategory("IRFast")]
        public bool IRFastsave_time
        {
            get { return _iRFastsave_time; }
            set { _iRFastsave_time = value; }
        }


        #endregion

        /// <summary>
        /// Until assigned, this holds the DiallerFormat value that equals zero, as any enum field
        /// does by default.
        /// </summary>
        private CommsTask.DiallerFormat _Format;
        [Column]
        [IRCategory("Reporting")]
        [IRDisplayName("Format")]
        [IRDescription("Select Reporting Format for this Comms Task.")]
        public CommsTask.DiallerFormat Format
        {
            get { return _Format; }
            set { _Format = value; }
        }

        #region Friendly

        /// <summary>
        /// A byte allows 0 to 255. The setter stores the value as given, so 0 stays 0 here and does
        /// not become the single attempt the description mentions. Any such mapping happens outside
        /// these accessors.
        /// </summary>
        private byte _Max_Reporting_Attempts;
        [Column]
        [IRCategory("Options")]
        [IRDisplayName("Max Reporting Attempts")]
        [IRDescription("The maximum number of times to attempt reporting. (0 = the default of 1 attempt)")]
        public byte Max_Reporting_Attempts
        {
            get { return _Max_Reporting_Attempts; }
            set { _Max_Reporting_Attempts = value; }
        }

        /// <summary>
        /// This is the master action-control switch, but the Allow_* properties below neither read
        /// it nor are read by it in this code.
        /// </summary>
        private bool _Enable_sms_control;
        [Column]
        [IRCategory("Action Control Options")]
        [IRDisplayName("Enable Action Control")]
        [IRDescription("Enable action control commands (i.e. from IXLAVO Connect)")]
        public bool Enable_sms_control
        {
            get { return _Enable_sms_control; }
            set { _Enable_sms_control = value; }
        }

        #region Allow Custom Commands

        /// <summary>
        /// This flag is stored on its own. Setting it or Allow_area_cmnd to true does not change
        /// Enable_sms_control and is not checked against it.
        /// </summary>
        private bool _Allow_help_cmnd;
        [Column]
        [IRCategory("Action Control Options")]
        [IRDisplayName("Allow Help")]
        [IRDescription("Allow the help query")]
        public bool Allow_help_cmnd
        {
            get { return _Allow_help_cmnd; }
            set { _Allow_help_cmnd = value; }
        }

        private bool _Allow_area_cmnd;
        [Column]
        [IRCategory("Action Control Options")]
        [IRDisplayName("Allow area")]
        [IRDescription("Allow Area control")]
        public bool Allow_area_cmnd
        {
            get { return _Allow_area_cmnd; }
            set { _Allow_area_cmnd = value; }
        }

        #endregion

        #endregion
    }
}
