namespace KeyWatcherPlugin.KWAdminSite {
    using System.Runtime.Serialization;
    using System;
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="MW_KeyEx", Namespace="MorseWatchman")]
    [System.SerializableAttribute()]
    public class MW_KeyEx : MW_DataContractCommon {
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int mAttributesField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int mI1Field;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int mI1IDField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int mI2Field;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int mI2IDField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int mI3Field;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int mI3IDField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int mKeyIDField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string mS1Field;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int mS1IDField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string mS2Field;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int mS2IDField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string mS3Field;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int mS3IDField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string mS4Field;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int mS4IDField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string mS5Field;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int mS5IDField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string mS6Field;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int mS6IDField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int mAttributes {
            get {
                return this.mAttributesField;
            }
            set {
                if ((this.mAttributesField.Equals(value) != true)) {
                    this.mAttributesField = value;
                    this.RaisePropertyChanged("mAttributes");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Name="mI1")]
        public int Int1Value {
            get {
                return this.mI1Field;
            }
            set {
                if ((this.mI1Field.Equals(value) != true)) {
                    this.mI1Field = value;
                    this.RaisePropertyChanged("mI1");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Name="mI1ID")]
        public int Int1Id {
            get {
                return this.mI1IDField;
            }
            set {
                if ((this.mI1IDField.Equals(value) != true)) {
                    this.mI1IDField = value;
                    this.RaisePropertyChanged("mI1ID");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Name="mI2")]
        public int Int2Value {
            get {
                return this.mI2Field;
            }
            set {
                if ((this.mI2Field.Equals(value) != true)) {
                    this.mI2Field = value;
                    this.RaisePropertyChanged("mI2");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Name="mI2ID")]
        public int Int2Id {
            get {
                return this.mI2IDField;
            }
            set {
                if ((this.mI2IDField.Equals(value) != true)) {
                    this.mI2IDField = value;
                    this.RaisePropertyChanged("mI2ID");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Name="mI3")]
        public int Int3Value {
            get {
                return this.mI3Field;
            }
            set {
                if ((this.mI3Field.Equals(value) != true)) {
                    this.mI3Field = value;
                    this.RaisePropertyChanged("mI3");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Name="mI3ID")]
        public int Int3Id {
            get {
                return this.mI3IDField;
            }
            set {
                if ((this.mI3IDField.Equals(value) != true)) {
                    this.mI3IDField = value;
                    this.RaisePropertyChanged("mI3ID");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int mKeyID {
            get {
                return this.mKeyIDField;
            }
            set {
                if ((this.mKeyIDField.Equals(value) != true)) {
                    this.mKeyIDField = value;
                    this.RaisePropertyChanged("mKeyID");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Name="mS1")]
        public string String1Value {
            get {
                return this.mS1Field;
            }
            set {
                if ((object.ReferenceEquals(this.mS1Field, value) != true)) {
                    this.mS1Field = value;
                    this.RaisePropertyChanged("mS1");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Name="mS1ID")]
        public int String1Id {
            get {
                return this.mS1IDField;
            }
            set {
                if ((this.mS1IDField.Equals(value) != true)) {
                    this.mS1IDField = value;
                    this.RaisePropertyChanged("mS1ID");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Name="mS2")]
        public string String2Value {
            get {
                return this.mS2Field;
            }
            set {
                if ((object.ReferenceEquals(this.mS2Field, value) != true)) {
                    this.mS2Field = value;
                    this.RaisePropertyChanged("mS2");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Name="mS2ID")]
        public int String2Id {
            get {
                return this.mS2IDField;
            }
            set {
                if ((this.mS2IDField.Equals(value) != true)) {
                    this.mS2IDField = value;
                    this.RaisePropertyChanged("mS2ID");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Name="mS3")]
        public string String3Value {
            get {
                return this.mS3Field;
            }
            set {
                if ((object.ReferenceEquals(this.mS3Field, value) != true)) {
                    this.mS3Field = value;
                    this.RaisePropertyChanged("mS3");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Name="mS3ID")]
        public int String3Id {
            get {
                return this.mS3IDField;
            }
            set {
                if ((this.mS3IDField.Equals(value) != true)) {
                    this.mS3IDField = value;
                    this.RaisePropertyChanged("mS3ID");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Name="mS4")]
        public string String4Value {
            get {
                return this.mS4Field;
            }
            set {
                if ((object.ReferenceEquals(this.mS4Field, value) != true)) {
                    this.mS4Field = value;
                    this.RaisePropertyChanged("mS4");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Name="mS4ID")]
        public int String4Id {
            get {
                return this.mS4IDField;
            }
            set {
                if ((this.mS4IDField.Equals(value) != true)) {
                    this.mS4IDField = value;
                    this.RaisePropertyChanged("mS4ID");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Name="mS5")]
        public string String5Value {
            get {
                return this.mS5Field;
            }
            set {
                if ((object.ReferenceEquals(this.mS5Field, value) != true)) {
                    this.mS5Field = value;
                    this.RaisePropertyChanged("mS5");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Name="mS5ID")]
        public int String5Id {
            get {
                return this.mS5IDField;
            }
            set {
                if ((this.mS5IDField.Equals(value) != true)) {
                    this.mS5IDField = value;
                    this.RaisePropertyChanged("mS5ID");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Name="mS6")]
        public string String6Value {
            get {
                return this.mS6Field;
            }
            set {
                if ((object.ReferenceEquals(this.mS6Field, value) != true)) {
                    this.mS6Field = value;
                    this.RaisePropertyChanged("mS6");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Name="mS6ID")]
        public int String6Id {
            get {
                return this.mS6IDField;
            }
            set {
                if ((this.mS6IDField.Equals(value) != true)) {
                    this.mS6IDField = value;
                    this.RaisePropertyChanged("mS6ID");
                }
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="MW_VehicleKey", Namespace="MorseWatchman")]
    [System.SerializableAttribute()]
    public class MW_VehicleKey : MW_DataContractCommon {
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private MW_Key mKeyField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private MW_Vehicle mVehicleField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public MW_Key mKey {
            get {
                return this.mKeyField;
            }
            set {
                if ((object.ReferenceEquals(this.mKeyField, value) != true)) {
                    this.mKeyField = value;
                    this.RaisePropertyChanged("mKey");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public MW_Vehicle mVehicle {
            get {
                return this.mVehicleField;
            }
            set {
                if ((object.ReferenceEquals(this.mVehicleField, value) != true)) {
                    this.mVehicleField = value;
                    this.RaisePropertyChanged("mVehicle");
                }
            }
        }
    }
}
