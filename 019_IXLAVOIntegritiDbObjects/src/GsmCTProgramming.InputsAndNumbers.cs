/*
 * Declares the GSM part of the comms-task programming record: the inputs, telephone numbers and
 * fast-transmit flags that the ORM persists and that data-contract serialization carries. Each
 * persisted property names its database column in its Mapping attribute. The class is tagged with
 * the GSM comms-task type, and the other partial declarations of it share this state.
 */
using System;
using System.Runtime.Serialization;
using IXLAVO.Util.Translation;
using IXLAVO.ORM;
using IXLAVO.ORM.Mapping;
using IXLAVO.Integriti.DbObjects;
using PostSharp.Aspects;
using PostSharp.Aspects.Internals;
using Mapping = IXLAVO.ORM.Mapping;

namespace IXLAVO.Integriti.DbObjects
{
    [Serializable]
    [IRDisplayName("Comms Task Programming")]
    [Table]
    [TypeId(CommsTask.CommsTaskType.GSM)]
    public partial class GsmCTProgramming : CommsTaskProgramming, IDynamicPropertyVisibility
    {
        /// <summary>
        /// Fault Input
        /// </summary>
        [Mapping("GSM_Fault_Input")]
        [DataMember]
        public virtual Input GsmFailInput { get; set; }

        /// <summary>
        /// Unlike the other GSM inputs here, this property has neither a Mapping nor a DataMember
        /// attribute, so this declaration gives it no column and no data-contract member.
        /// </summary>
        public virtual Input GsmBackupInput { get; set; }

        /// <summary>
        /// Input
        /// </summary>
        [Mapping("GSM_Online_Input")]
        [DataMember]
        public virtual Input GsmOnlineInput { get; set; }

        /// <summary>
        /// Register Input
        /// </summary>
        [Mapping("GSM_Reg_Input")]
        [DataMember]
        public virtual Input GsmRegInput { get; set; }

        /// <summary>
        /// Signal Input
        /// </summary>
        [Mapping("GSM_Signal_Input")]
        [DataMember]
        public virtual Input GsmSignalInput { get; set; }

        /// <summary>
        /// This property holds a TelephoneQPair rather than a single TelephoneNumber, and is stored
        /// under its own column.
        /// </summary>
        [Mapping("Qualified_SMS_Number2")]
        [DataMember]
        public virtual TelephoneQPair QualifiedSMSNumber2 { get; set; }

        /// <summary>
        /// The column comes from the Mapping string, not the property name, so renaming this
        /// lowercase property leaves the stored column unchanged.
        /// </summary>
        [Mapping("Cid_Number")]
        [DataMember]
        public virtual TelephoneNumber cid_number { get; set; }

        /// <summary>
        /// The same holds here: the column name stays Service_Number whatever the property is
        /// called.
        /// </summary>
        [Mapping("Service_Number")]
        [DataMember]
        public virtual TelephoneNumber service_number { get; set; }

        [Mapping("Sms_Control_Number")]
        [DataMember]
        public virtual TelephoneNumber sms_control_number { get; set; }

        /// <summary>
        /// Each fast-transmit flag below maps to its own boolean column and is serialized on its
        /// own.
        /// </summary>
        [Mapping("IR_Fast_CID")]
        [DataMember]
        public virtual bool IRFastCID { get; set; }

        [Mapping("IR_Fast_Text")]
        [DataMember]
        public virtual bool IRFastText { get; set; }

        [Mapping("IR_Fast_Time")]
        [DataMember]
        public virtual bool IRFastTime { get; set; }

        /// <summary>
        /// This is used by the client/server to determine user review mode.
        /// </summary>
        [Mapping("IR_Fast_Transmit")]
        [DataMember]
        public virtual bool IRFastXmitReviewSource { get; set; }

        /// <summary>
        /// Review Filter
        /// </summary>
        [Mapping("ReviewFilter", MappingOption.Bitfield)]
        [DataMember]
        public virtual CTReviewFilter ReviewFilter { get; set; }

        /// <summary>
        /// Review Filter
        /// </summary>
        [Mapping("SMSReviewFilter", MappingOption.Bitfield)]
        [DataMember]
        public virtual CTReviewFilter SMSReviewFilter { get; set; }
    }
}
