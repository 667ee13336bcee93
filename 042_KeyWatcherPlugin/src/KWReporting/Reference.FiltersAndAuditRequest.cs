namespace KeyWatcherPlugin.KWReporting
{
	using System.Runtime.Serialization;

	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
	[System.SerializableAttribute()]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.Runtime.Serialization.DataContractAttribute(Name="MW_Field", Namespace="MorseWatchman")]
	[System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWReporting.MW_FilterSimple))]
	[System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWReporting.MW_TransAlarm))]
	[System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWReporting.base_object))]
	[System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWReporting.MW_Group))]
	[System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWReporting.MW_Transaction))]
	[System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWReporting.MW_DataContractCommon))]
	[System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWReporting.MW_KeyWatcher))]
	[System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWReporting.MW_Recurrence))]
	[System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWReporting.MW_Reservation))]
	[System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWReporting.MW_Site))]
	[System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWReporting.MW_ScheduledReport))]
	[System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWReporting.MW_ReportingLiveRequest))]
	[System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWReporting.MW_Report))]
	[System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWReporting.MW_Profile))]
	[System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWReporting.MW_ReportingHistoryRequest))]
	[System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWReporting.MW_ReportingAuditRequest))]
	[System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWReporting.MW_SiteInitialConfiguration))]
	[System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWReporting.MW_KeyWatcherStatus))]
	[System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWReporting.MW_UserSiteAccessList))]
	[System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWReporting.MW_User))]
	[System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWReporting.MW_KeyAuthorization))]
	[System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWReporting.MW_Key))]
	[System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWReporting.MW_AuthenticationPolicy[]))]
	[System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWReporting.MW_ReportingBasicRequest))]
	[System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWReporting.MW_AuthenticationPolicy))]
	[System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWReporting.MW_KWServerBusinessRuleError))]
	[System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWReporting.MW_KWServerDB))]
	[System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWReporting.MW_KeyRingGroup))]
	[System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWReporting.MW_TimeRestriction))]
	[System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWReporting.MW_SystemUser))]
	[System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWReporting.MW_KWServerSQLError))]
	[System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWReporting.MW_KeyStatus))]
	[System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWReporting.MW_Transaction[]))]
	[System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWReporting.MW_RptLive))]
	[System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWReporting.MW_TransDBCreate))]
	[System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWReporting.MW_RptLiveKeyStatus))]
	[System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWSession.MW_ErrorCategories))]
	[System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWSession.ReportAuditTypes))]
	[System.Runtime.Serialization.KnownTypeAttribute(typeof(int[]))]
	[System.Runtime.Serialization.KnownTypeAttribute(typeof(object[]))]
	[System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWReporting.MW_Permission))]
	[System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWReporting.MW_Biometric))]
	[System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWReporting.MW_Alarm))]
	[System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWReporting.MW_Error))]
	[System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWReporting.MW_Department))]
	[System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWReporting.MW_FilterList))]
	[System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWReporting.MW_Notification))]
	[System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWSession.MW_ContinueFindEnum))]
	[System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWReporting.MW_TransDBDelete))]
	[System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWReporting.MW_TransDBUpdate))]
	[System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWReporting.MW_TransSystem))]
	[System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWReporting.MW_TransKey))]
	[System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWReporting.MW_NotifySimpleTrigger[]))]
	[System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWReporting.MW_Note))]
	[System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWReporting.MW_NotifyTrigger))]
	[System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWReporting.MW_NotifySimpleTrigger))]
	[System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWReporting.MW_FilterSimple[]))]
	[System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWReporting.KeyStatus))]
	[System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWReporting.MW_VehicleKey))]
	[System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWReporting.MW_Vehicle))]
	[System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWReporting.RequestPeriods))]
	[System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWReporting.ReportOrderByItems))]
	[System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWSession.MW_ErrorCodes))]
	[System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWSession.ReportCategories))]
	[System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWSession.ReportLiveTypes))]
	[System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWReporting.SKRType_Return))]
	[System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWReporting.SKRType_Remove))]
	[System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWReporting.KWEventCategories))]
	[System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWReporting.KWEventCodes))]
	[System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWSession.ReportListTypes))]
	[System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWReporting.SKRErrorCodes))]
	[System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWReporting.ReportHistoryTypes))]
	[System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWReporting.MW_FindInfo))]
	[System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWSession.MW_ContinueStatusEnum))]
	[System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWReporting.MW_FindNameInfo))]
	[System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWReporting.MW_RptObjs))]
	[System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWReporting.MW_TransUndefined))]
	[System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWReporting.MW_FindIDInfo))]
	[System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWReporting.MW_Field[]))]
	public class MW_Field : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged
	{
		
		[System.NonSerializedAttribute()]
		private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
		
		[System.Runtime.Serialization.OptionalFieldAttribute()]
		private int mCollectionField;
		
		[System.Runtime.Serialization.OptionalFieldAttribute()]
		private string mNameField;
		
		[System.Runtime.Serialization.OptionalFieldAttribute()]
		private object mValueField;

		public MW_Field()
		{
		}

		[System.ComponentModel.BrowsableAttribute(false)]
		public System.Runtime.Serialization.ExtensionDataObject ExtensionData
		{
			get
			{
				return this.extensionDataField;
			}
			set
			{
				this.extensionDataField = value;
			}
		}
		
		[System.Runtime.Serialization.DataMemberAttribute()]
		public int mCollection
		{
			get
			{
				return this.mCollectionField;
			}
			set
			{
				if ((this.mCollectionField.Equals(value) != true))
				{
					this.mCollectionField = value;
					this.RaisePropertyChanged("mCollection");
				}
			}
		}
		
		[System.Runtime.Serialization.DataMemberAttribute()]
		public string mName
		{
			get
			{
				return this.mNameField;
			}
			set
			{
				if ((object.ReferenceEquals(this.mNameField, value) != true))
				{
					this.mNameField = value;
					this.RaisePropertyChanged("mName");
				}
			}
		}
		
		[System.Runtime.Serialization.DataMemberAttribute()]
		public object mValue
		{
			get
			{
				return this.mValueField;
			}
			set
			{
				if ((object.ReferenceEquals(this.mValueField, value) != true))
				{
					this.mValueField = value;
					this.RaisePropertyChanged("mValue");
				}
			}
		}
		
		public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
		
		protected void RaisePropertyChanged(string propertyName)
		{
			System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
			if ((propertyChanged != null))
			{
				propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
			}
		}
	}
	
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
	[System.SerializableAttribute()]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.Runtime.Serialization.DataContractAttribute(Name="MW_FilterSimple", Namespace="MorseWatchman")]
	public class MW_FilterSimple : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged
	{
		
		[System.NonSerializedAttribute()]
		private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
		
		[System.Runtime.Serialization.OptionalFieldAttribute()]
		private int mCollectionNoField;
		
		[System.Runtime.Serialization.OptionalFieldAttribute()]
		private string mFieldField;
		
		[System.Runtime.Serialization.OptionalFieldAttribute()]
		private string mListField;
		
		[System.Runtime.Serialization.OptionalFieldAttribute()]
		private int mStrOpField;

		public MW_FilterSimple()
		{
		}

		[System.ComponentModel.BrowsableAttribute(false)]
		public System.Runtime.Serialization.ExtensionDataObject ExtensionData
		{
			get
			{
				return this.extensionDataField;
			}
			set
			{
				this.extensionDataField = value;
			}
		}
		
		[System.Runtime.Serialization.DataMemberAttribute()]
		public int mCollectionNo
		{
			get
			{
				return this.mCollectionNoField;
			}
			set
			{
				if ((this.mCollectionNoField.Equals(value) != true))
				{
					this.mCollectionNoField = value;
					this.RaisePropertyChanged("mCollectionNo");
				}
			}
		}
		
		[System.Runtime.Serialization.DataMemberAttribute()]
		public string mField
		{
			get
			{
				return this.mFieldField;
			}
			set
			{
				if ((object.ReferenceEquals(this.mFieldField, value) != true))
				{
					this.mFieldField = value;
					this.RaisePropertyChanged("mField");
				}
			}
		}
		
		[System.Runtime.Serialization.DataMemberAttribute()]
		public string mList
		{
			get
			{
				return this.mListField;
			}
			set
			{
				if ((object.ReferenceEquals(this.mListField, value) != true))
				{
					this.mListField = value;
					this.RaisePropertyChanged("mList");
				}
			}
		}
		
		[System.Runtime.Serialization.DataMemberAttribute()]
		public int mStrOp
		{
			get
			{
				return this.mStrOpField;
			}
			set
			{
				if ((this.mStrOpField.Equals(value) != true))
				{
					this.mStrOpField = value;
					this.RaisePropertyChanged("mStrOp");
				}
			}
		}
		
		public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
		
		protected void RaisePropertyChanged(string propertyName)
		{
			System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
			if ((propertyChanged != null))
			{
				propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
			}
		}
	}
	
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
	[System.SerializableAttribute()]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.Runtime.Serialization.DataContractAttribute(Name="MW_ReportingAuditRequest", Namespace="MorseWatchman")]
	public class MW_ReportingAuditRequest : KeyWatcherPlugin.KWReporting.MW_ReportingBasicRequest
	{
		
		[System.Runtime.Serialization.OptionalFieldAttribute()]
		private int mDOWField;
		
		[System.Runtime.Serialization.OptionalFieldAttribute()]
		private System.DateTime mDailyEndTimeField;
		
		[System.Runtime.Serialization.OptionalFieldAttribute()]
		private System.DateTime mDailyStartTimeField;
		
		[System.Runtime.Serialization.OptionalFieldAttribute()]
		private System.DateTime mEndDateTimeField;
		
		[System.Runtime.Serialization.OptionalFieldAttribute()]
		private int mPastPeriodField;
		
		[System.Runtime.Serialization.OptionalFieldAttribute()]
		private int mPastPeriodCntField;
		
		[System.Runtime.Serialization.OptionalFieldAttribute()]
		private string mReportTimeZoneIdField;
		
		[System.Runtime.Serialization.OptionalFieldAttribute()]
		private System.DateTime mStartDateTimeField;

		public MW_ReportingAuditRequest()
		{
		}

		[System.Runtime.Serialization.DataMemberAttribute()]
		public int mDOW
		{
			get
			{
				return this.mDOWField;
			}
			set
			{
				if ((this.mDOWField.Equals(value) != true))
				{
					this.mDOWField = value;
					this.RaisePropertyChanged("mDOW");
				}
			}
		}
		
		[System.Runtime.Serialization.DataMemberAttribute()]
		public System.DateTime mDailyEndTime
		{
			get
			{
				return this.mDailyEndTimeField;
			}
			set
			{
				if ((this.mDailyEndTimeField.Equals(value) != true))
				{
					this.mDailyEndTimeField = value;
					this.RaisePropertyChanged("mDailyEndTime");
				}
			}
		}
		
		[System.Runtime.Serialization.DataMemberAttribute()]
		public System.DateTime mDailyStartTime
		{
			get
			{
				return this.mDailyStartTimeField;
			}
			set
			{
				if ((this.mDailyStartTimeField.Equals(value) != true))
				{
					this.mDailyStartTimeField = value;
					this.RaisePropertyChanged("mDailyStartTime");
				}
			}
		}
		
		[System.Runtime.Serialization.DataMemberAttribute()]
		public System.DateTime mEndDateTime
		{
			get
			{
				return this.mEndDateTimeField;
			}
			set
			{
				if ((this.mEndDateTimeField.Equals(value) != true))
				{
					this.mEndDateTimeField = value;
					this.RaisePropertyChanged("mEndDateTime");
				}
			}
		}
		
		[System.Runtime.Serialization.DataMemberAttribute()]
		public int mPastPeriod
		{
			get
			{
				return this.mPastPeriodField;
			}
			set
			{
				if ((this.mPastPeriodField.Equals(value) != true))
				{
					this.mPastPeriodField = value;
					this.RaisePropertyChanged("mPastPeriod");
				}
			}
		}
		
		[System.Runtime.Serialization.DataMemberAttribute()]
		public int mPastPeriodCnt
		{
			get
			{
				return this.mPastPeriodCntField;
			}
			set
			{
				if ((this.mPastPeriodCntField.Equals(value) != true))
				{
					this.mPastPeriodCntField = value;
					this.RaisePropertyChanged("mPastPeriodCnt");
				}
			}
		}
		
		[System.Runtime.Serialization.DataMemberAttribute()]
		public string mReportTimeZoneId
		{
			get
			{
				return this.mReportTimeZoneIdField;
			}
			set
			{
				if ((object.ReferenceEquals(this.mReportTimeZoneIdField, value) != true))
				{
					this.mReportTimeZoneIdField = value;
					this.RaisePropertyChanged("mReportTimeZoneId");
				}
			}
		}
		
		[System.Runtime.Serialization.DataMemberAttribute()]
		public System.DateTime mStartDateTime
		{
			get
			{
				return this.mStartDateTimeField;
			}
			set
			{
				if ((this.mStartDateTimeField.Equals(value) != true))
				{
					this.mStartDateTimeField = value;
					this.RaisePropertyChanged("mStartDateTime");
				}
			}
		}
	}
}
