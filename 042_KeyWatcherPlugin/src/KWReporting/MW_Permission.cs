using System;
using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Runtime.Serialization;

namespace KeyWatcherPlugin.KWReporting
{
	[Serializable]
	[DataContract(Namespace = "MorseWatchman", Name = "MW_Permission")]
	[GeneratedCode("System.Runtime.Serialization", "4.0.0.0")]
	[DebuggerStepThrough]
	public class MW_Permission : MW_DataContractCommon
	{
		[DataMember]
		public int mDOW
		{
			get
			{
				return mDOWField;
			}
			set
			{
				if (!mDOWField.Equals(value))
				{
					mDOWField = value;
					RaisePropertyChanged("mDOW");
				}
			}
		}

		[DataMember]
		public int mKeyOrGroup
		{
			get
			{
				return mKeyOrGroupField;
			}
			set
			{
				if (!mKeyOrGroupField.Equals(value))
				{
					mKeyOrGroupField = value;
					RaisePropertyChanged("mKeyOrGroup");
				}
			}
		}

		[DataMember]
		public int mKeyOrGroupID
		{
			get
			{
				return mKeyOrGroupIDField;
			}
			set
			{
				if (!mKeyOrGroupIDField.Equals(value))
				{
					mKeyOrGroupIDField = value;
					RaisePropertyChanged("mKeyOrGroupID");
				}
			}
		}

		[DataMember]
		public int mTimeRestID
		{
			get
			{
				return mTimeRestIDField;
			}
			set
			{
				if (!mTimeRestIDField.Equals(value))
				{
					mTimeRestIDField = value;
					RaisePropertyChanged("mTimeRestID");
				}
			}
		}

		[DataMember]
		public int mUserOrProfile
		{
			get
			{
				return mUserOrProfileField;
			}
			set
			{
				if (!mUserOrProfileField.Equals(value))
				{
					mUserOrProfileField = value;
					RaisePropertyChanged("mUserOrProfile");
				}
			}
		}

		[DataMember]
		public int mUserOrProfileID
		{
			get
			{
				return mUserOrProfileIDField;
			}
			set
			{
				if (!mUserOrProfileIDField.Equals(value))
				{
					mUserOrProfileIDField = value;
					RaisePropertyChanged("mUserOrProfileID");
				}
			}
		}

		[OptionalField]
		private int mDOWField;

		[OptionalField]
		private int mKeyOrGroupField;

		[OptionalField]
		private int mKeyOrGroupIDField;

		[OptionalField]
		private int mTimeRestIDField;

		[OptionalField]
		private int mUserOrProfileField;

		[OptionalField]
		private int mUserOrProfileIDField;
	}
}
