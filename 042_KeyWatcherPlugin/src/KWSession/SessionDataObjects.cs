using System;
using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Runtime.Serialization;
using DelegateBinding;
namespace KeyWatcherPlugin.KWSession
{
	[DataContract(Namespace = "MorseWatchman", Name = "MW_Alarm")]
	[Serializable]
	[GeneratedCode("System.Runtime.Serialization", "4.0.0.0")]
	[DebuggerStepThrough]
	public class MW_Alarm : MW_DataContractCommon
	{
		[OptionalField]
		private int mAlarmCategoryField;

		[OptionalField]
		private int mAlarmCodeField;

		[OptionalField]
		private int mBoxIDField;

		[OptionalField]
		private bool mCancellableField;

		[OptionalField]
		private string mCommentField;

		[OptionalField]
		private DateTime mDateTimeField;

		[OptionalField]
		private string mKWHostNameField;

		[OptionalField]
		private string mKWIpAddressField;

		[OptionalField]
		private string mKWNameField;

		[OptionalField]
		private int mKeyIDField;

		[OptionalField]
		private int mKeyNoField;

		[OptionalField]
		private int mSKRErrorCodeField;

		[OptionalField]
		private int mSlotIDField;

		[OptionalField]
		private string mUserFNameField;

		[OptionalField]
		private int mUserIDField;

		[OptionalField]
		private string mUserLNameField;

		[OptionalField]
		private int mUserNoField;

		[DataMember]
		public int mAlarmCategory
		{
			get { return mAlarmCategoryField; }
			set
			{
				if (!mAlarmCategoryField.Equals(value))
				{
					mAlarmCategoryField = value;
					StaticHolder079.RaisePropertyChanged(this, StringTable.GetString(26962));
				}
			}
		}

		[DataMember]
		public int mAlarmCode
		{
			get { return mAlarmCodeField; }
			set
			{
				if (!mAlarmCodeField.Equals(value))
				{
					mAlarmCodeField = value;
					StaticHolder079.RaisePropertyChanged(this, StringTable.GetString(26991));
				}
			}
		}

		[DataMember]
		public int mBoxID
		{
			get { return mBoxIDField; }
			set
			{
				if (!mBoxIDField.Equals(value))
				{
					mBoxIDField = value;
					StaticHolder079.RaisePropertyChanged(this, StringTable.GetString(27012));
				}
			}
		}

		[DataMember]
		public bool mCancellable
		{
			get { return mCancellableField; }
			set
			{
				if (!mCancellableField.Equals(value))
				{
					mCancellableField = value;
					StaticHolder079.RaisePropertyChanged(this, StringTable.GetString(27025));
				}
			}
		}

		[DataMember]
		public string mComment
		{
			get { return mCommentField; }
			set
			{
				if ((object)mCommentField != (object)value)
				{
					mCommentField = value;
					StaticHolder079.RaisePropertyChanged(this, StringTable.GetString(27050));
				}
			}
		}

		[DataMember]
		public DateTime mDateTime
		{
			get { return mDateTimeField; }
			set
			{
				if (!mDateTimeField.Equals(value))
				{
					mDateTimeField = value;
					StaticHolder079.RaisePropertyChanged(this, StringTable.GetString(27067));
				}
			}
		}

		[DataMember]
		public string mKWHostName
		{
			get { return mKWHostNameField; }
			set
			{
				if ((object)mKWHostNameField != (object)value)
				{
					mKWHostNameField = value;
					StaticHolder079.RaisePropertyChanged(this, StringTable.GetString(27086));
				}
			}
		}

		[DataMember]
		public string mKWIpAddress
		{
			get { return mKWIpAddressField; }
			set
			{
				if ((object)mKWIpAddressField != (object)value)
				{
					mKWIpAddressField = value;
					StaticHolder079.RaisePropertyChanged(this, StringTable.GetString(27109));
				}
			}
		}

		[DataMember]
		public string mKWName
		{
			get { return mKWNameField; }
			set
			{
				if ((object)mKWNameField != (object)value)
				{
					mKWNameField = value;
					StaticHolder079.RaisePropertyChanged(this, StringTable.GetString(27134));
				}
			}
		}

		[DataMember]
		public int mKeyID
		{
			get { return mKeyIDField; }
			set
			{
				if (!mKeyIDField.Equals(value))
				{
					mKeyIDField = value;
					StaticHolder079.RaisePropertyChanged(this, StringTable.GetString(26390));
				}
			}
		}

		[DataMember]
		public int mKeyNo
		{
			get { return mKeyNoField; }
			set
			{
				if (!mKeyNoField.Equals(value))
				{
					mKeyNoField = value;
					StaticHolder079.RaisePropertyChanged(this, StringTable.GetString(27149));
				}
			}
		}

		[DataMember]
		public int mSKRErrorCode
		{
			get { return mSKRErrorCodeField; }
			set
			{
				if (!mSKRErrorCodeField.Equals(value))
				{
					mSKRErrorCodeField = value;
					StaticHolder079.RaisePropertyChanged(this, StringTable.GetString(27162));
				}
			}
		}

		[DataMember]
		public int mSlotID
		{
			get { return mSlotIDField; }
			set
			{
				if (!mSlotIDField.Equals(value))
				{
					mSlotIDField = value;
					StaticHolder079.RaisePropertyChanged(this, StringTable.GetString(27189));
				}
			}
		}

		[DataMember]
		public string mUserFName
		{
			get { return mUserFNameField; }
			set
			{
				if ((object)mUserFNameField != (object)value)
				{
					mUserFNameField = value;
					StaticHolder079.RaisePropertyChanged(this, StringTable.GetString(27204));
				}
			}
		}

		[DataMember]
		public int mUserID
		{
			get { return mUserIDField; }
			set
			{
				if (!mUserIDField.Equals(value))
				{
					mUserIDField = value;
					StaticHolder079.RaisePropertyChanged(this, StringTable.GetString(27225));
				}
			}
		}

		[DataMember]
		public string mUserLName
		{
			get { return mUserLNameField; }
			set
			{
				if ((object)mUserLNameField != (object)value)
				{
					mUserLNameField = value;
					StaticHolder079.RaisePropertyChanged(this, StringTable.GetString(27240));
				}
			}
		}

		[DataMember]
		public int mUserNo
		{
			get { return mUserNoField; }
			set
			{
				if (!mUserNoField.Equals(value))
				{
					mUserNoField = value;
					StaticHolder079.RaisePropertyChanged(this, StringTable.GetString(27261));
				}
			}
		}
	}
	[DataContract(Namespace = "MorseWatchman", Name = "MW_KeyStatus")]
	[Serializable]
	[DebuggerStepThrough]
	[GeneratedCode("System.Runtime.Serialization", "4.0.0.0")]
	public class MW_KeyStatus : MW_DataContractCommon
	{
		[OptionalField]
		private DateTime mDueDateField;

		[OptionalField]
		private int mKWBoxNoField;

		[OptionalField]
		private string mKWHostNameField;

		[OptionalField]
		private int mKWSlotNoField;

		[OptionalField]
		private string mKeyWatcherNameField;

		[OptionalField]
		private bool mOverDueFlagField;

		[OptionalField]
		private int mStatusField;

		[OptionalField]
		private bool mStickyOverDueFlagField;

		[OptionalField]
		private int mUser1IDField;

		[OptionalField]
		private int mUser2IDField;

		[OptionalField]
		private int mUser3IDField;

		[OptionalField]
		private int mUserDept1Field;

		[OptionalField]
		private int mUserDept2Field;

		[OptionalField]
		private int mUserDept3Field;

		[DataMember]
		public DateTime mDueDate
		{
			get { return mDueDateField; }
			set
			{
				if (!mDueDateField.Equals(value))
				{
					mDueDateField = value;
					StaticHolder079.RaisePropertyChanged(this, StringTable.GetString(27276));
				}
			}
		}

		[DataMember]
		public int mKWBoxNo
		{
			get { return mKWBoxNoField; }
			set
			{
				if (!mKWBoxNoField.Equals(value))
				{
					mKWBoxNoField = value;
					StaticHolder079.RaisePropertyChanged(this, StringTable.GetString(27293));
				}
			}
		}

		[DataMember]
		public string mKWHostName
		{
			get { return mKWHostNameField; }
			set
			{
				if ((object)mKWHostNameField != (object)value)
				{
					mKWHostNameField = value;
					StaticHolder079.RaisePropertyChanged(this, StringTable.GetString(27086));
				}
			}
		}

		[DataMember]
		public int mKWSlotNo
		{
			get { return mKWSlotNoField; }
			set
			{
				if (!mKWSlotNoField.Equals(value))
				{
					mKWSlotNoField = value;
					StaticHolder079.RaisePropertyChanged(this, StringTable.GetString(27310));
				}
			}
		}

		[DataMember]
		public string mKeyWatcherName
		{
			get { return mKeyWatcherNameField; }
			set
			{
				if ((object)mKeyWatcherNameField != (object)value)
				{
					mKeyWatcherNameField = value;
					StaticHolder079.RaisePropertyChanged(this, StringTable.GetString(27329));
				}
			}
		}

		[DataMember]
		public bool mOverDueFlag
		{
			get { return mOverDueFlagField; }
			set
			{
				if (!mOverDueFlagField.Equals(value))
				{
					mOverDueFlagField = value;
					StaticHolder079.RaisePropertyChanged(this, StringTable.GetString(27360));
				}
			}
		}

		[DataMember]
		public int mStatus
		{
			get { return mStatusField; }
			set
			{
				if (!mStatusField.Equals(value))
				{
					mStatusField = value;
					StaticHolder079.RaisePropertyChanged(this, StringTable.GetString(27385));
				}
			}
		}

		[DataMember]
		public bool mStickyOverDueFlag
		{
			get { return mStickyOverDueFlagField; }
			set
			{
				if (!mStickyOverDueFlagField.Equals(value))
				{
					mStickyOverDueFlagField = value;
					StaticHolder079.RaisePropertyChanged(this, StringTable.GetString(27400));
				}
			}
		}

		[DataMember]
		public int mUser1ID
		{
			get { return mUser1IDField; }
			set
			{
				if (!mUser1IDField.Equals(value))
				{
					mUser1IDField = value;
					StaticHolder079.RaisePropertyChanged(this, StringTable.GetString(27437));
				}
			}
		}

		[DataMember]
		public int mUser2ID
		{
			get { return mUser2IDField; }
			set
			{
				if (!mUser2IDField.Equals(value))
				{
					mUser2IDField = value;
					StaticHolder079.RaisePropertyChanged(this, StringTable.GetString(27454));
				}
			}
		}

		[DataMember]
		public int mUser3ID
		{
			get { return mUser3IDField; }
			set
			{
				if (!mUser3IDField.Equals(value))
				{
					mUser3IDField = value;
					StaticHolder079.RaisePropertyChanged(this, StringTable.GetString(27471));
				}
			}
		}

		[DataMember]
		public int mUserDept1
		{
			get { return mUserDept1Field; }
			set
			{
				if (!mUserDept1Field.Equals(value))
				{
					mUserDept1Field = value;
					StaticHolder079.RaisePropertyChanged(this, StringTable.GetString(27488));
				}
			}
		}

		[DataMember]
		public int mUserDept2
		{
			get { return mUserDept2Field; }
			set
			{
				if (!mUserDept2Field.Equals(value))
				{
					mUserDept2Field = value;
					StaticHolder079.RaisePropertyChanged(this, StringTable.GetString(27509));
				}
			}
		}

		[DataMember]
		public int mUserDept3
		{
			get { return mUserDept3Field; }
			set
			{
				if (!mUserDept3Field.Equals(value))
				{
					mUserDept3Field = value;
					StaticHolder079.RaisePropertyChanged(this, StringTable.GetString(27530));
				}
			}
		}
	}
	[DataContract(Namespace = "MorseWatchman", Name = "MW_TimeRestriction")]
	[Serializable]
	[GeneratedCode("System.Runtime.Serialization", "4.0.0.0")]
	[DebuggerStepThrough]
	public class MW_TimeRestriction : MW_DataContractCommon
	{
		[OptionalField]
		private bool mDurationFlagField;

		[OptionalField]
		private int mDurationHrField;

		[OptionalField]
		private int mDurationMinField;

		[OptionalField]
		private int mEndHrField;

		[OptionalField]
		private int mEndMinField;

		[OptionalField]
		private string mNameField;

		[OptionalField]
		private int mStartHrField;

		[OptionalField]
		private int mStartMinField;

		[OptionalField]
		private int mTimeLimitMinField;

		[DataMember]
		public bool mDurationFlag
		{
			get { return mDurationFlagField; }
			set
			{
				if (!mDurationFlagField.Equals(value))
				{
					mDurationFlagField = value;
					StaticHolder079.RaisePropertyChanged(this, StringTable.GetString(27551));
				}
			}
		}

		[DataMember]
		public int mDurationHr
		{
			get { return mDurationHrField; }
			set
			{
				if (!mDurationHrField.Equals(value))
				{
					mDurationHrField = value;
					StaticHolder079.RaisePropertyChanged(this, StringTable.GetString(27578));
				}
			}
		}

		[DataMember]
		public int mDurationMin
		{
			get { return mDurationMinField; }
			set
			{
				if (!mDurationMinField.Equals(value))
				{
					mDurationMinField = value;
					StaticHolder079.RaisePropertyChanged(this, StringTable.GetString(27601));
				}
			}
		}

		[DataMember]
		public int mEndHr
		{
			get { return mEndHrField; }
			set
			{
				if (!mEndHrField.Equals(value))
				{
					mEndHrField = value;
					StaticHolder079.RaisePropertyChanged(this, StringTable.GetString(27626));
				}
			}
		}

		[DataMember]
		public int mEndMin
		{
			get { return mEndMinField; }
			set
			{
				if (!mEndMinField.Equals(value))
				{
					mEndMinField = value;
					StaticHolder079.RaisePropertyChanged(this, StringTable.GetString(27639));
				}
			}
		}

		[DataMember]
		public string mName
		{
			get { return mNameField; }
			set
			{
				if ((object)mNameField != (object)value)
				{
					mNameField = value;
					StaticHolder079.RaisePropertyChanged(this, StringTable.GetString(26321));
				}
			}
		}

		[DataMember]
		public int mStartHr
		{
			get { return mStartHrField; }
			set
			{
				if (!mStartHrField.Equals(value))
				{
					mStartHrField = value;
					StaticHolder079.RaisePropertyChanged(this, StringTable.GetString(27654));
				}
			}
		}

		[DataMember]
		public int mStartMin
		{
			get { return mStartMinField; }
			set
			{
				if (!mStartMinField.Equals(value))
				{
					mStartMinField = value;
					StaticHolder079.RaisePropertyChanged(this, StringTable.GetString(27671));
				}
			}
		}

		[DataMember]
		public int mTimeLimitMin
		{
			get { return mTimeLimitMinField; }
			set
			{
				if (!mTimeLimitMinField.Equals(value))
				{
					mTimeLimitMinField = value;
					StaticHolder079.RaisePropertyChanged(this, StringTable.GetString(27690));
				}
			}
		}
	}
	[DataContract(Namespace = "MorseWatchman", Name = "MW_KeyWatcher")]
	[KnownType(typeof(MW_KeyWatcherStatus))]
	[Serializable]
	[GeneratedCode("System.Runtime.Serialization", "4.0.0.0")]
	[DebuggerStepThrough]
	public class MW_KeyWatcher : MW_DataContractCommon
	{
		[OptionalField]
		private string mDescriptionField;

		[OptionalField]
		private string mKWHostNameField;

		[OptionalField]
		private string mKWIpAddressField;

		[OptionalField]
		private string mLocationField;

		[OptionalField]
		private string mNameField;

		[OptionalField]
		private string mSerialNumberField;

		[DataMember]
		public string mDescription
		{
			get { return mDescriptionField; }
			set
			{
				if ((object)mDescriptionField != (object)value)
				{
					mDescriptionField = value;
					StaticHolder079.RaisePropertyChanged(this, StringTable.GetString(26607));
				}
			}
		}

		[DataMember]
		public string mKWHostName
		{
			get { return mKWHostNameField; }
			set
			{
				if ((object)mKWHostNameField != (object)value)
				{
					mKWHostNameField = value;
					StaticHolder079.RaisePropertyChanged(this, StringTable.GetString(27086));
				}
			}
		}

		[DataMember]
		public string mKWIpAddress
		{
			get { return mKWIpAddressField; }
			set
			{
				if ((object)mKWIpAddressField != (object)value)
				{
					mKWIpAddressField = value;
					StaticHolder079.RaisePropertyChanged(this, StringTable.GetString(27109));
				}
			}
		}

		[DataMember]
		public string mLocation
		{
			get { return mLocationField; }
			set
			{
				if ((object)mLocationField != (object)value)
				{
					mLocationField = value;
					StaticHolder079.RaisePropertyChanged(this, StringTable.GetString(27717));
				}
			}
		}

		[DataMember]
		public string mName
		{
			get { return mNameField; }
			set
			{
				if ((object)mNameField != (object)value)
				{
					mNameField = value;
					StaticHolder079.RaisePropertyChanged(this, StringTable.GetString(26321));
				}
			}
		}

		[DataMember]
		public string mSerialNumber
		{
			get { return mSerialNumberField; }
			set
			{
				if ((object)mSerialNumberField != (object)value)
				{
					mSerialNumberField = value;
					StaticHolder079.RaisePropertyChanged(this, StringTable.GetString(27736));
				}
			}
		}
	}
}
