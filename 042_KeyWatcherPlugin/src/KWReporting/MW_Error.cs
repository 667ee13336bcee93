#pragma warning disable 1591

namespace KeyWatcherPlugin.KWReporting {
    using System.Runtime.Serialization;
    using System;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="MW_Error", Namespace="MorseWatchman")]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(MW_KWServerDB))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(MW_KWServerBusinessRuleError))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(MW_KWServerSQLError))]
    public class MW_Error : MW_DataContractCommon {
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int mCategoryField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int mCollectionTypeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string mDescriptionField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string mExceptionNameField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int mNumberField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int mRemainingErrorCntField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string mStackTraceField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int mSubNumberField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int mCategory {
            get {
                return this.mCategoryField;
            }
            set {
                if ((this.mCategoryField.Equals(value) != true)) {
                    this.mCategoryField = value;
                    this.RaisePropertyChanged(DelegateBinding.StringTable.GetString(26557));
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int mCollectionType {
            get {
                return this.mCollectionTypeField;
            }
            set {
                if ((this.mCollectionTypeField.Equals(value) != true)) {
                    this.mCollectionTypeField = value;
                    this.RaisePropertyChanged(DelegateBinding.StringTable.GetString(26576));
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string mDescription {
            get {
                return this.mDescriptionField;
            }
            set {
                if ((object.ReferenceEquals(this.mDescriptionField, value) != true)) {
                    this.mDescriptionField = value;
                    this.RaisePropertyChanged(DelegateBinding.StringTable.GetString(26607));
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string mExceptionName {
            get {
                return this.mExceptionNameField;
            }
            set {
                if ((object.ReferenceEquals(this.mExceptionNameField, value) != true)) {
                    this.mExceptionNameField = value;
                    this.RaisePropertyChanged(DelegateBinding.StringTable.GetString(26632));
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int mNumber {
            get {
                return this.mNumberField;
            }
            set {
                if ((this.mNumberField.Equals(value) != true)) {
                    this.mNumberField = value;
                    this.RaisePropertyChanged(DelegateBinding.StringTable.GetString(26661));
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int mRemainingErrorCnt {
            get {
                return this.mRemainingErrorCntField;
            }
            set {
                if ((this.mRemainingErrorCntField.Equals(value) != true)) {
                    this.mRemainingErrorCntField = value;
                    this.RaisePropertyChanged(DelegateBinding.StringTable.GetString(26676));
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string mStackTrace {
            get {
                return this.mStackTraceField;
            }
            set {
                if ((object.ReferenceEquals(this.mStackTraceField, value) != true)) {
                    this.mStackTraceField = value;
                    this.RaisePropertyChanged(DelegateBinding.StringTable.GetString(26713));
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int mSubNumber {
            get {
                return this.mSubNumberField;
            }
            set {
                if ((this.mSubNumberField.Equals(value) != true)) {
                    this.mSubNumberField = value;
                    this.RaisePropertyChanged(DelegateBinding.StringTable.GetString(26736));
                }
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="MW_KWServerSQLError", Namespace="MorseWatchman")]
    public class MW_KWServerSQLError : MW_Error {
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string mElementNameField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int mErrorCodeField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string mElementName {
            get {
                return this.mElementNameField;
            }
            set {
                if ((object.ReferenceEquals(this.mElementNameField, value) != true)) {
                    this.mElementNameField = value;
                    this.RaisePropertyChanged(DelegateBinding.StringTable.GetString(26757));
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int mErrorCode {
            get {
                return this.mErrorCodeField;
            }
            set {
                if ((this.mErrorCodeField.Equals(value) != true)) {
                    this.mErrorCodeField = value;
                    this.RaisePropertyChanged(DelegateBinding.StringTable.GetString(26782));
                }
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="MW_KWServerDB", Namespace="MorseWatchman")]
    public class MW_KWServerDB : MW_Error {
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="MW_KWServerBusinessRuleError", Namespace="MorseWatchman")]
    public class MW_KWServerBusinessRuleError : MW_Error {
    }
}

#pragma warning restore 1591
