/*
 * Plain data holders for access-log records, with no validation or behaviour beyond storing and
 * returning each field. AccessLogEntry gathers one logged event: its timestamp, event-type text,
 * the person and card involved, the device it happened on, and status and message text.
 * AccessEvent pairs an event-type string with a text. Every setter stores its value exactly as
 * given, so nulls, empty strings and out-of-range numbers all pass through unchanged. Nullable
 * fields separate "not supplied" from a real value: a null Intervention is not the same as false.
 */
using System;

namespace IXLAVO.Integriti.ServerCommon.Communication.Veldadex.DTOs
{
    public class AccessLogEntry
    {
        /// <summary>
        /// Plain long, so an entry that never had it set reads as 0, not as "missing".
        /// </summary>
        private long _LogIdInternal;
        /// <summary>
        /// If never assigned this stays default(DateTimeOffset), which is DateTimeOffset.MinValue
        /// with a zero offset. Callers cannot tell that apart from a real date except by its value.
        /// </summary>
        private DateTimeOffset _LogDate;
        private string _EventTypeInfo;
        /// <summary>
        /// Nullable, unlike LogIdInternal, so an event with no person attached can leave it null
        /// rather than use a sentinel id.
        /// </summary>
        private System.Nullable<int> _PersonIdInternal;
        private string _PersonalNr;
        private string _Name;
        private string _Hierarchy;
        private System.Nullable<PersonType> _PersType;
        private string _CardNr;
        /// <summary>
        /// Nullable enum: null means no role was supplied, which is distinct from the enum's zero
        /// member.
        /// </summary>
        private System.Nullable<MediaRoleTypeEnum> _CardRole;
        /// <summary>
        /// Three states: true, false, or null when the source gave no value.
        /// </summary>
        private System.Nullable<bool> _Intervention;
        private string _DeviceAddress;
        private string _DeviceName;
        private string _DataPointType;
        private string _SubstatFStat;
        private string _SubstatOnOff;
        private string _VariableText;
        private string _Info;
        /// <summary>
        /// Nullable byte, so any value from 0 to 255 or null can be held. Nothing here gives the
        /// numbers a meaning.
        /// </summary>
        private Nullable<byte> _DisplayMessage;

        /// <summary>
        /// Empty constructor: every field starts at its type default (null for strings and
        /// nullables, 0 for LogIdInternal), and the caller fills it in through the setters.
        /// </summary>
        public AccessLogEntry()
        {
        }

        
        /// <summary>
        /// Getter and setter pass straight through to the backing field with no conversion or
        /// check; all the properties below follow the same pattern.
        /// </summary>
        public long LogIdInternal
        {
            get
            {
                return this._LogIdInternal;
            }
            set
            {
                this._LogIdInternal = value;
            }
        }

        
        public DateTimeOffset LogDate
        {
            get
            {
                return this._LogDate;
            }
            set
            {
                this._LogDate = value;
            }
        }

        
        public string EventTypeInfo
        {
            get
            {
                return this._EventTypeInfo;
            }
            set
            {
                this._EventTypeInfo = value;
            }
        }

        
        public System.Nullable<int> PersonIdInternal
        {
            get
            {
                return this._PersonIdInternal;
            }
            set
            {
                this._PersonIdInternal = value;
            }
        }

        
        public string PersonalNr
        {
            get
            {
                return this._PersonalNr;
            }
            set
            {
                this._PersonalNr = value;
            }
        }

        
        public string Name
        {
            get
            {
                return this._Name;
            }
            set
            {
                this._Name = value;
            }
        }

        
        public string Hierarchy
        {
            get
            {
                return this._Hierarchy;
            }
            set
            {
                this._Hierarchy = value;
            }
        }

        
        public System.Nullable<PersonType> PersType
        {
            get
            {
                return this._PersType;
            }
            set
            {
                this._PersType = value;
            }
        }

        
        public string CardNr
        {
            get
            {
                return this._CardNr;
            }
            set
            {
                this._CardNr = value;
            }
        }

        
        public System.Nullable<MediaRoleTypeEnum> CardRole
        {
            get
            {
                return this._CardRole;
            }
            set
            {
                this._CardRole = value;
            }
        }

        
        public System.Nullable<bool> Intervention
        {
            get
            {
                return this._Intervention;
            }
            set
            {
                this._Intervention = value;
            }
        }

        
        public string DeviceAddress
        {
            get
            {
                return this._DeviceAddress;
            }
            set
            {
                this._DeviceAddress = value;
            }
        }

        
        public string DeviceName
        {
            get
            {
                return this._DeviceName;
            }
            set
            {
                this._DeviceName = value;
            }
        }

        
        public string DataPointType
        {
            get
            {
                return this._DataPointType;
            }
            set
            {
                this._DataPointType = value;
            }
        }

        
        public string SubstatFStat
        {
            get
            {
                return this._SubstatFStat;
            }
            set
            {
                this._SubstatFStat = value;
            }
        }

        
        public string SubstatOnOff
        {
            get
            {
                return this._SubstatOnOff;
            }
            set
            {
                this._SubstatOnOff = value;
            }
        }

        
        public string VariableText
        {
            get
            {
                return this._VariableText;
            }
            set
            {
                this._VariableText = value;
            }
        }

        
        public string Info
        {
            get
            {
                return this._Info;
            }
            set
            {
                this._Info = value;
            }
        }

        
        public Nullable<byte> DisplayMessage
        {
            get
            {
                return this._DisplayMessage;
            }
            set
            {
                this._DisplayMessage = value;
            }
        }
    }

    /// <summary>
    /// Holds just an event-type string and a text. The EventTypeInfo property has the same name and
    /// type as the one on AccessLogEntry.
    /// </summary>
    public class AccessEvent
    {

        private string _EventTypeInfo;

        private string _Text;

        /// <summary>
        /// Both strings stay null until they are set.
        /// </summary>
        public AccessEvent()
        {
        }

        public string EventTypeInfo
        {
            get
            {
                return this._EventTypeInfo;
            }
            set
            {
                this._EventTypeInfo = value;
            }
        }

        public string Text
        {
            get
            {
                return this._Text;
            }
            set
            {
                this._Text = value;
            }
        }
    }
}
