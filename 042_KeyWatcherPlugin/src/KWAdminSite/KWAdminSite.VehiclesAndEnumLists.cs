namespace KeyWatcherPlugin.KWAdminSite {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="MorseWatchman", Name="MW_Vehicle")]
    public class MW_Vehicle : MW_DataContractCommon {
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int mActiveField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private decimal mAdvertisedPriceField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string mBodyStyleField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string mColorField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string mCreatedByField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.DateTime mCreatedDateField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string mCustomerDefined1Field;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string mCustomerDefined2Field;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string mCustomerDefined3Field;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string mCustomerDefined4Field;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int mDaysOnLotField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string mDeletedByField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.DateTime mDeletedDateField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string mEngineDescriptionField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.DateTime mEntryDateField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.DateTime mExitDateField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.DateTime mExpectedDeliveryDateField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string mFuelTypeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string mFullDescField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string mInteriorColorField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int mKeyIDField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string mLicenseStateField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string mLicenseTagNoField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string mLocationField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string mMakeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int mMileageField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string mModelField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string mModifiedByField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.DateTime mModifiedDateField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int mNumberOfDoorsField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string mStockNoField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string mStockTypeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string mSubModelField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string mVINField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int mVehicleAttributesField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int mYearField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int mActive {
            get {
                return this.mActiveField;
            }
            set {
                if ((this.mActiveField.Equals(value) != true)) {
                    this.mActiveField = value;
                    AppServices.ChangeNotifier.RaisePropertyChanged(this, AppServices.TextLookup.GetText(31047));
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public decimal mAdvertisedPrice {
            get {
                return this.mAdvertisedPriceField;
            }
            set {
                if ((this.mAdvertisedPriceField.Equals(value) != true)) {
                    this.mAdvertisedPriceField = value;
                    AppServices.ChangeNotifier.RaisePropertyChanged(this, AppServices.TextLookup.GetText(35714));
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string mBodyStyle {
            get {
                return this.mBodyStyleField;
            }
            set {
                if ((object.ReferenceEquals(this.mBodyStyleField, value) != true)) {
                    this.mBodyStyleField = value;
                    AppServices.ChangeNotifier.RaisePropertyChanged(this, AppServices.TextLookup.GetText(35747));
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string mColor {
            get {
                return this.mColorField;
            }
            set {
                if ((object.ReferenceEquals(this.mColorField, value) != true)) {
                    this.mColorField = value;
                    AppServices.ChangeNotifier.RaisePropertyChanged(this, AppServices.TextLookup.GetText(35768));
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string mCreatedBy {
            get {
                return this.mCreatedByField;
            }
            set {
                if ((object.ReferenceEquals(this.mCreatedByField, value) != true)) {
                    this.mCreatedByField = value;
                    AppServices.ChangeNotifier.RaisePropertyChanged(this, AppServices.TextLookup.GetText(35781));
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime mCreatedDate {
            get {
                return this.mCreatedDateField;
            }
            set {
                if ((this.mCreatedDateField.Equals(value) != true)) {
                    this.mCreatedDateField = value;
                    AppServices.ChangeNotifier.RaisePropertyChanged(this, AppServices.TextLookup.GetText(35802));
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string mCustomerDefined1 {
            get {
                return this.mCustomerDefined1Field;
            }
            set {
                if ((object.ReferenceEquals(this.mCustomerDefined1Field, value) != true)) {
                    this.mCustomerDefined1Field = value;
                    AppServices.ChangeNotifier.RaisePropertyChanged(this, AppServices.TextLookup.GetText(35827));
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string mCustomerDefined2 {
            get {
                return this.mCustomerDefined2Field;
            }
            set {
                if ((object.ReferenceEquals(this.mCustomerDefined2Field, value) != true)) {
                    this.mCustomerDefined2Field = value;
                    AppServices.ChangeNotifier.RaisePropertyChanged(this, AppServices.TextLookup.GetText(35862));
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string mCustomerDefined3 {
            get {
                return this.mCustomerDefined3Field;
            }
            set {
                if ((object.ReferenceEquals(this.mCustomerDefined3Field, value) != true)) {
                    this.mCustomerDefined3Field = value;
                    AppServices.ChangeNotifier.RaisePropertyChanged(this, AppServices.TextLookup.GetText(35897));
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string mCustomerDefined4 {
            get {
                return this.mCustomerDefined4Field;
            }
            set {
                if ((object.ReferenceEquals(this.mCustomerDefined4Field, value) != true)) {
                    this.mCustomerDefined4Field = value;
                    AppServices.ChangeNotifier.RaisePropertyChanged(this, AppServices.TextLookup.GetText(35932));
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int mDaysOnLot {
            get {
                return this.mDaysOnLotField;
            }
            set {
                if ((this.mDaysOnLotField.Equals(value) != true)) {
                    this.mDaysOnLotField = value;
                    AppServices.ChangeNotifier.RaisePropertyChanged(this, AppServices.TextLookup.GetText(35967));
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string mDeletedBy {
            get {
                return this.mDeletedByField;
            }
            set {
                if ((object.ReferenceEquals(this.mDeletedByField, value) != true)) {
                    this.mDeletedByField = value;
                    AppServices.ChangeNotifier.RaisePropertyChanged(this, AppServices.TextLookup.GetText(35988));
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime mDeletedDate {
            get {
                return this.mDeletedDateField;
            }
            set {
                if ((this.mDeletedDateField.Equals(value) != true)) {
                    this.mDeletedDateField = value;
                    AppServices.ChangeNotifier.RaisePropertyChanged(this, AppServices.TextLookup.GetText(36009));
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string mEngineDescription {
            get {
                return this.mEngineDescriptionField;
            }
            set {
                if ((object.ReferenceEquals(this.mEngineDescriptionField, value) != true)) {
                    this.mEngineDescriptionField = value;
                    AppServices.ChangeNotifier.RaisePropertyChanged(this, AppServices.TextLookup.GetText(36034));
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime mEntryDate {
            get {
                return this.mEntryDateField;
            }
            set {
                if ((this.mEntryDateField.Equals(value) != true)) {
                    this.mEntryDateField = value;
                    AppServices.ChangeNotifier.RaisePropertyChanged(this, AppServices.TextLookup.GetText(36071));
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime mExitDate {
            get {
                return this.mExitDateField;
            }
            set {
                if ((this.mExitDateField.Equals(value) != true)) {
                    this.mExitDateField = value;
                    AppServices.ChangeNotifier.RaisePropertyChanged(this, AppServices.TextLookup.GetText(36092));
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime mExpectedDeliveryDate {
            get {
                return this.mExpectedDeliveryDateField;
            }
            set {
                if ((this.mExpectedDeliveryDateField.Equals(value) != true)) {
                    this.mExpectedDeliveryDateField = value;
                    AppServices.ChangeNotifier.RaisePropertyChanged(this, AppServices.TextLookup.GetText(36111));
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string mFuelType {
            get {
                return this.mFuelTypeField;
            }
            set {
                if ((object.ReferenceEquals(this.mFuelTypeField, value) != true)) {
                    this.mFuelTypeField = value;
                    AppServices.ChangeNotifier.RaisePropertyChanged(this, AppServices.TextLookup.GetText(36154));
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string mFullDesc {
            get {
                return this.mFullDescField;
            }
            set {
                if ((object.ReferenceEquals(this.mFullDescField, value) != true)) {
                    this.mFullDescField = value;
                    AppServices.ChangeNotifier.RaisePropertyChanged(this, AppServices.TextLookup.GetText(36173));
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string mInteriorColor {
            get {
                return this.mInteriorColorField;
            }
            set {
                if ((object.ReferenceEquals(this.mInteriorColorField, value) != true)) {
                    this.mInteriorColorField = value;
                    AppServices.ChangeNotifier.RaisePropertyChanged(this, AppServices.TextLookup.GetText(36192));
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
                    AppServices.ChangeNotifier.RaisePropertyChanged(this, AppServices.TextLookup.GetText(26390));
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string mLicenseState {
            get {
                return this.mLicenseStateField;
            }
            set {
                if ((object.ReferenceEquals(this.mLicenseStateField, value) != true)) {
                    this.mLicenseStateField = value;
                    AppServices.ChangeNotifier.RaisePropertyChanged(this, AppServices.TextLookup.GetText(36221));
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string mLicenseTagNo {
            get {
                return this.mLicenseTagNoField;
            }
            set {
                if ((object.ReferenceEquals(this.mLicenseTagNoField, value) != true)) {
                    this.mLicenseTagNoField = value;
                    AppServices.ChangeNotifier.RaisePropertyChanged(this, AppServices.TextLookup.GetText(36248));
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string mLocation {
            get {
                return this.mLocationField;
            }
            set {
                if ((object.ReferenceEquals(this.mLocationField, value) != true)) {
                    this.mLocationField = value;
                    AppServices.ChangeNotifier.RaisePropertyChanged(this, AppServices.TextLookup.GetText(27717));
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string mMake {
            get {
                return this.mMakeField;
            }
            set {
                if ((object.ReferenceEquals(this.mMakeField, value) != true)) {
                    this.mMakeField = value;
                    AppServices.ChangeNotifier.RaisePropertyChanged(this, AppServices.TextLookup.GetText(36275));
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int mMileage {
            get {
                return this.mMileageField;
            }
            set {
                if ((this.mMileageField.Equals(value) != true)) {
                    this.mMileageField = value;
                    AppServices.ChangeNotifier.RaisePropertyChanged(this, AppServices.TextLookup.GetText(36286));
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string mModel {
            get {
                return this.mModelField;
            }
            set {
                if ((object.ReferenceEquals(this.mModelField, value) != true)) {
                    this.mModelField = value;
                    AppServices.ChangeNotifier.RaisePropertyChanged(this, AppServices.TextLookup.GetText(36303));
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string mModifiedBy {
            get {
                return this.mModifiedByField;
            }
            set {
                if ((object.ReferenceEquals(this.mModifiedByField, value) != true)) {
                    this.mModifiedByField = value;
                    AppServices.ChangeNotifier.RaisePropertyChanged(this, AppServices.TextLookup.GetText(36316));
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime mModifiedDate {
            get {
                return this.mModifiedDateField;
            }
            set {
                if ((this.mModifiedDateField.Equals(value) != true)) {
                    this.mModifiedDateField = value;
                    AppServices.ChangeNotifier.RaisePropertyChanged(this, AppServices.TextLookup.GetText(36339));
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int mNumberOfDoors {
            get {
                return this.mNumberOfDoorsField;
            }
            set {
                if ((this.mNumberOfDoorsField.Equals(value) != true)) {
                    this.mNumberOfDoorsField = value;
                    AppServices.ChangeNotifier.RaisePropertyChanged(this, AppServices.TextLookup.GetText(36366));
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string mStockNo {
            get {
                return this.mStockNoField;
            }
            set {
                if ((object.ReferenceEquals(this.mStockNoField, value) != true)) {
                    this.mStockNoField = value;
                    AppServices.ChangeNotifier.RaisePropertyChanged(this, AppServices.TextLookup.GetText(36395));
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string mStockType {
            get {
                return this.mStockTypeField;
            }
            set {
                if ((object.ReferenceEquals(this.mStockTypeField, value) != true)) {
                    this.mStockTypeField = value;
                    AppServices.ChangeNotifier.RaisePropertyChanged(this, AppServices.TextLookup.GetText(36412));
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string mSubModel {
            get {
                return this.mSubModelField;
            }
            set {
                if ((object.ReferenceEquals(this.mSubModelField, value) != true)) {
                    this.mSubModelField = value;
                    AppServices.ChangeNotifier.RaisePropertyChanged(this, AppServices.TextLookup.GetText(36433));
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string mVIN {
            get {
                return this.mVINField;
            }
            set {
                if ((object.ReferenceEquals(this.mVINField, value) != true)) {
                    this.mVINField = value;
                    AppServices.ChangeNotifier.RaisePropertyChanged(this, AppServices.TextLookup.GetText(36452));
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int mVehicleAttributes {
            get {
                return this.mVehicleAttributesField;
            }
            set {
                if ((this.mVehicleAttributesField.Equals(value) != true)) {
                    this.mVehicleAttributesField = value;
                    AppServices.ChangeNotifier.RaisePropertyChanged(this, AppServices.TextLookup.GetText(36461));
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int mYear {
            get {
                return this.mYearField;
            }
            set {
                if ((this.mYearField.Equals(value) != true)) {
                    this.mYearField = value;
                    AppServices.ChangeNotifier.RaisePropertyChanged(this, AppServices.TextLookup.GetText(36498));
                }
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="MorseWatchman", Name="MW_EnumList")]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(MW_EnumEventList))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(MW_EnumAlarmEventList))]
    public class MW_EnumList : MW_DataContractCommon {
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string mItemNameField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string mItemName {
            get {
                return this.mItemNameField;
            }
            set {
                if ((object.ReferenceEquals(this.mItemNameField, value) != true)) {
                    this.mItemNameField = value;
                    AppServices.ChangeNotifier.RaisePropertyChanged(this, AppServices.TextLookup.GetText(36613));
                }
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="MorseWatchman", Name="MW_EnumEventList")]
    public class MW_EnumEventList : MW_EnumList {
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int mEventCategoryField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int mTransRecTypeField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int mEventCategory {
            get {
                return this.mEventCategoryField;
            }
            set {
                if ((this.mEventCategoryField.Equals(value) != true)) {
                    this.mEventCategoryField = value;
                    AppServices.ChangeNotifier.RaisePropertyChanged(this, AppServices.TextLookup.GetText(30340));
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int mTransRecType {
            get {
                return this.mTransRecTypeField;
            }
            set {
                if ((this.mTransRecTypeField.Equals(value) != true)) {
                    this.mTransRecTypeField = value;
                    AppServices.ChangeNotifier.RaisePropertyChanged(this, AppServices.TextLookup.GetText(36632));
                }
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="MorseWatchman", Name="MW_EnumAlarmEventList")]
    public class MW_EnumAlarmEventList : MW_EnumList {
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int mAlarmCategoryField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int mAlarmFlagField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int mAlarmToGenerateField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int[] mAutoCancelEventsField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int mClientCancelFlagField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int mEventCodeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int mKWCancelFlagField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int mMustBeSameKWFlagField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int mSysCancelFlagField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int mAlarmCategory {
            get {
                return this.mAlarmCategoryField;
            }
            set {
                if ((this.mAlarmCategoryField.Equals(value) != true)) {
                    this.mAlarmCategoryField = value;
                    AppServices.ChangeNotifier.RaisePropertyChanged(this, AppServices.TextLookup.GetText(26962));
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int mAlarmFlag {
            get {
                return this.mAlarmFlagField;
            }
            set {
                if ((this.mAlarmFlagField.Equals(value) != true)) {
                    this.mAlarmFlagField = value;
                    AppServices.ChangeNotifier.RaisePropertyChanged(this, AppServices.TextLookup.GetText(36659));
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int mAlarmToGenerate {
            get {
                return this.mAlarmToGenerateField;
            }
            set {
                if ((this.mAlarmToGenerateField.Equals(value) != true)) {
                    this.mAlarmToGenerateField = value;
                    AppServices.ChangeNotifier.RaisePropertyChanged(this, AppServices.TextLookup.GetText(36680));
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int[] mAutoCancelEvents {
            get {
                return this.mAutoCancelEventsField;
            }
            set {
                if ((object.ReferenceEquals(this.mAutoCancelEventsField, value) != true)) {
                    this.mAutoCancelEventsField = value;
                    AppServices.ChangeNotifier.RaisePropertyChanged(this, AppServices.TextLookup.GetText(36713));
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int mClientCancelFlag {
            get {
                return this.mClientCancelFlagField;
            }
            set {
                if ((this.mClientCancelFlagField.Equals(value) != true)) {
                    this.mClientCancelFlagField = value;
                    AppServices.ChangeNotifier.RaisePropertyChanged(this, AppServices.TextLookup.GetText(36748));
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int mEventCode {
            get {
                return this.mEventCodeField;
            }
            set {
                if ((this.mEventCodeField.Equals(value) != true)) {
                    this.mEventCodeField = value;
                    AppServices.ChangeNotifier.RaisePropertyChanged(this, AppServices.TextLookup.GetText(30369));
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int mKWCancelFlag {
            get {
                return this.mKWCancelFlagField;
            }
            set {
                if ((this.mKWCancelFlagField.Equals(value) != true)) {
                    this.mKWCancelFlagField = value;
                    AppServices.ChangeNotifier.RaisePropertyChanged(this, AppServices.TextLookup.GetText(36783));
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int mMustBeSameKWFlag {
            get {
                return this.mMustBeSameKWFlagField;
            }
            set {
                if ((this.mMustBeSameKWFlagField.Equals(value) != true)) {
                    this.mMustBeSameKWFlagField = value;
                    AppServices.ChangeNotifier.RaisePropertyChanged(this, AppServices.TextLookup.GetText(36810));
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int mSysCancelFlag {
            get {
                return this.mSysCancelFlagField;
            }
            set {
                if ((this.mSysCancelFlagField.Equals(value) != true)) {
                    this.mSysCancelFlagField = value;
                    AppServices.ChangeNotifier.RaisePropertyChanged(this, AppServices.TextLookup.GetText(36845));
                }
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="MorseWatchman", Name="MW_ConfigType")]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(MW_ConfigEmail))]
    public class MW_ConfigType : MW_DataContractCommon {
    }
}
