using System.Threading.Tasks;
using IXLAVO.ORM.Mapping;
using PostSharp.Patterns.Model;
using IXLAVO.Util.Translation;
using IXLAVO.ORM;
using IXLAVO.Util;
using System.ComponentModel.DataAnnotations;

namespace IXLAVO.Integriti.DbObjects
{
    ///<summary>
    /// The Comms Task Programming definition for the Dialler CT
    ///</summary>
    public partial class DiallerCTProgramming : CommsTaskProgramming, IDynamicPropertyVisibility {
        private ushort tertiaryTimeout;
        private TelephoneNumber primaryTelephoneNumber;
        private TelephoneNumber secondaryTelephoneNumber;

        /// <summary>
        /// Stored under the column for this property, but the value lives in the shared field
        /// tertiaryTimeout, so anything else that reads or writes that field sees the same wait
        /// time. Being a ushort, it is limited to 0 to 65535 ms.
        /// </summary>
        [IRCategory("Advanced")]
        [IRDisplayName("Maximum Time until Backup Task (ms)")]
        [IRDescription("The maximum amount of time before the backup task is performed.")]
        [Column]
        public ushort MaxBackupWaitTimeMS
        {
            get { return tertiaryTimeout; }
            set { tertiaryTimeout = value; }
        }

        ///<summary>
        ///Select a Telephone Number to use for the Callback function in this Comms Task.
        ///</summary>
        [IRCategory("Advanced")]
        [IRDisplayName("Callback telephone number")]
        [IRDescription("Select a Telephone Number to use for the Callback function in this Comms Task.")]
        [ManyToOne(ColumnName = "CallbackTelnum_ID")]
        public TelephoneNumber CallbackTelnum
        {
            // Reads and writes the shared field primaryTelephoneNumber, so the callback number is
            // the primary number and is persisted through the CallbackTelnum_ID column.
            get { return primaryTelephoneNumber; }
            set { primaryTelephoneNumber = value; }
        }

        ///<summary>
        ///Record the Panel’s telephone number here for reference.
        ///</summary>
        [IRCategory("Advanced")]
        [IRDisplayName("Client telephone number")]
        [IRDescription("Record the Panel’s telephone number here for reference.")]
        [ManyToOne(ColumnName = "ClientTelnum_ID")]
        public TelephoneNumber ClientTelnum
        {
            // Backed by the shared field secondaryTelephoneNumber and persisted through
            // ClientTelnum_ID; changing the field elsewhere changes this reference number.
            get { return secondaryTelephoneNumber; }
            set { secondaryTelephoneNumber = value; }
        }
    }
}
