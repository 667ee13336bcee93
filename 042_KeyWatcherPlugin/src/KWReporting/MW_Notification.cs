using System;
using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Runtime.Serialization;

namespace KeyWatcherPlugin.KWReporting
{
	[Serializable]
	[DataContract(Namespace = "MorseWatchman", Name = "MW_Notification")]
	[DebuggerStepThrough]
	[GeneratedCode("System.Runtime.Serialization", "4.0.0.0")]
	public class MW_Notification : MW_DataContractCommon
	{
		[DataMember]
		public string mBCC
		{
			get
			{
				return mBCCField;
			}
			set
			{
				if ((object)mBCCField != value)
				{
					mBCCField = value;
					RaisePropertyChanged("mBCC");
				}
			}
		}

		[DataMember]
		public string mCC
		{
			get
			{
				return mCCField;
			}
			set
			{
				if ((object)mCCField != value)
				{
					mCCField = value;
					RaisePropertyChanged("mCC");
				}
			}
		}

		[DataMember]
		public bool mDisable
		{
			get
			{
				return mDisableField;
			}
			set
			{
				if (!mDisableField.Equals(value))
				{
					mDisableField = value;
					RaisePropertyChanged("mDisable");
				}
			}
		}

		[DataMember]
		public MW_NotifySimpleTrigger[] mList
		{
			get
			{
				return mListField;
			}
			set
			{
				if (mListField != value)
				{
					mListField = value;
					RaisePropertyChanged("mList");
				}
			}
		}

		[DataMember]
		public int mListSize
		{
			get
			{
				return mListSizeField;
			}
			set
			{
				if (!mListSizeField.Equals(value))
				{
					mListSizeField = value;
					RaisePropertyChanged("mListSize");
				}
			}
		}

		[DataMember]
		public string mMsmqQueue
		{
			get
			{
				return mMsmqQueueField;
			}
			set
			{
				if ((object)mMsmqQueueField != value)
				{
					mMsmqQueueField = value;
					RaisePropertyChanged("mMsmqQueue");
				}
			}
		}

		[DataMember]
		public string mNotifyName
		{
			get
			{
				return mNotifyNameField;
			}
			set
			{
				if ((object)mNotifyNameField != value)
				{
					mNotifyNameField = value;
					RaisePropertyChanged("mNotifyName");
				}
			}
		}

		[DataMember]
		public int mNotifyNo
		{
			get
			{
				return mNotifyNoField;
			}
			set
			{
				if (!mNotifyNoField.Equals(value))
				{
					mNotifyNoField = value;
					RaisePropertyChanged("mNotifyNo");
				}
			}
		}

		[DataMember]
		public int mNotifyProperty
		{
			get
			{
				return mNotifyPropertyField;
			}
			set
			{
				if (!mNotifyPropertyField.Equals(value))
				{
					mNotifyPropertyField = value;
					RaisePropertyChanged("mNotifyProperty");
				}
			}
		}

		[DataMember]
		public int mNotifyType
		{
			get
			{
				return mNotifyTypeField;
			}
			set
			{
				if (!mNotifyTypeField.Equals(value))
				{
					mNotifyTypeField = value;
					RaisePropertyChanged("mNotifyType");
				}
			}
		}

		[DataMember]
		public int mNotifyView
		{
			get
			{
				return mNotifyViewField;
			}
			set
			{
				if (!mNotifyViewField.Equals(value))
				{
					mNotifyViewField = value;
					RaisePropertyChanged("mNotifyView");
				}
			}
		}

		[DataMember]
		public int mOperation
		{
			get
			{
				return mOperationField;
			}
			set
			{
				if (!mOperationField.Equals(value))
				{
					mOperationField = value;
					RaisePropertyChanged("mOperation");
				}
			}
		}

		[DataMember]
		public string mPrinterQueue
		{
			get
			{
				return mPrinterQueueField;
			}
			set
			{
				if ((object)mPrinterQueueField != value)
				{
					mPrinterQueueField = value;
					RaisePropertyChanged("mPrinterQueue");
				}
			}
		}

		[DataMember]
		public int[] mRecipientIDs
		{
			get
			{
				return mRecipientIDsField;
			}
			set
			{
				if (mRecipientIDsField != value)
				{
					mRecipientIDsField = value;
					RaisePropertyChanged("mRecipientIDs");
				}
			}
		}

		[DataMember]
		public string mRecipients
		{
			get
			{
				return mRecipientsField;
			}
			set
			{
				if ((object)mRecipientsField != value)
				{
					mRecipientsField = value;
					RaisePropertyChanged("mRecipients");
				}
			}
		}

		[DataMember]
		public int[] mSMSRecipientIDs
		{
			get
			{
				return mSMSRecipientIDsField;
			}
			set
			{
				if (mSMSRecipientIDsField != value)
				{
					mSMSRecipientIDsField = value;
					RaisePropertyChanged("mSMSRecipientIDs");
				}
			}
		}

		[DataMember]
		public string mSavePath
		{
			get
			{
				return mSavePathField;
			}
			set
			{
				if ((object)mSavePathField != value)
				{
					mSavePathField = value;
					RaisePropertyChanged("mSavePath");
				}
			}
		}

		[OptionalField]
		private string mBCCField;

		[OptionalField]
		private string mCCField;

		[OptionalField]
		private bool mDisableField;

		[OptionalField]
		private MW_NotifySimpleTrigger[] mListField;

		[OptionalField]
		private int mListSizeField;

		[OptionalField]
		private string mMsmqQueueField;

		[OptionalField]
		private string mNotifyNameField;

		[OptionalField]
		private int mNotifyNoField;

		[OptionalField]
		private int mNotifyPropertyField;

		[OptionalField]
		private int mNotifyTypeField;

		[OptionalField]
		private int mNotifyViewField;

		[OptionalField]
		private int mOperationField;

		[OptionalField]
		private string mPrinterQueueField;

		[OptionalField]
		private int[] mRecipientIDsField;

		[OptionalField]
		private string mRecipientsField;

		[OptionalField]
		private int[] mSMSRecipientIDsField;

		[OptionalField]
		private string mSavePathField;
	}
}
