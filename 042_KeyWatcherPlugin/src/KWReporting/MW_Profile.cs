using System;
using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Runtime.Serialization;
using System.Windows.Forms;

namespace KeyWatcherPlugin.KWReporting
{
	[Serializable]
	[DataContract(Namespace = "MorseWatchman", Name = "MW_Profile")]
	[DebuggerStepThrough]
	[GeneratedCode("System.Runtime.Serialization", "4.0.0.0")]
	public class MW_Profile : MW_DataContractCommon
	{
		[DataMember]
		public int mAttributes
		{
			get
			{
				return mAttributesField;
			}
			set
			{
				if (!mAttributesField.Equals(value))
				{
					mAttributesField = value;
					RaisePropertyChanged("mAttributes");
				}
			}
		}

		[DataMember]
		public MW_AuthenticationPolicy[] mAuthPolicies
		{
			get
			{
				return mAuthPoliciesField;
			}
			set
			{
				if (mAuthPoliciesField != value)
				{
					mAuthPoliciesField = value;
					RaisePropertyChanged("mAuthPolicies");
				}
			}
		}

		[DataMember]
		public int mDeptID
		{
			get
			{
				return mDeptIDField;
			}
			set
			{
				if (!mDeptIDField.Equals(value))
				{
					mDeptIDField = value;
					RaisePropertyChanged("mDeptID");
				}
			}
		}

		[DataMember]
		public bool mEmerRelEnable
		{
			get
			{
				return mEmerRelEnableField;
			}
			set
			{
				if (!mEmerRelEnableField.Equals(value))
				{
					mEmerRelEnableField = value;
					RaisePropertyChanged("mEmerRelEnable");
				}
			}
		}

		[DataMember]
		public bool mInstantKeyRelEnable
		{
			get
			{
				return mInstantKeyRelEnableField;
			}
			set
			{
				if (!mInstantKeyRelEnableField.Equals(value))
				{
					mInstantKeyRelEnableField = value;
					RaisePropertyChanged("mInstantKeyRelEnable");
				}
			}
		}

		[DataMember]
		public int mKWTUserAccLevel
		{
			get
			{
				return mKWTUserAccLevelField;
			}
			set
			{
				if (!mKWTUserAccLevelField.Equals(value))
				{
					mKWTUserAccLevelField = value;
					RaisePropertyChanged("mKWTUserAccLevel");
				}
			}
		}

		[DataMember]
		public int mKeySelectionMethod
		{
			get
			{
				return mKeySelectionMethodField;
			}
			set
			{
				if (!mKeySelectionMethodField.Equals(value))
				{
					mKeySelectionMethodField = value;
					RaisePropertyChanged("mKeySelectionMethod");
				}
			}
		}

		[DataMember]
		public int mMultiKeyCt
		{
			get
			{
				return mMultiKeyCtField;
			}
			set
			{
				if (!mMultiKeyCtField.Equals(value))
				{
					mMultiKeyCtField = value;
					RaisePropertyChanged("mMultiKeyCt");
				}
			}
		}

		[DataMember]
		public string mName
		{
			get
			{
				return mNameField;
			}
			set
			{
				if ((object)mNameField != value)
				{
					mNameField = value;
					RaisePropertyChanged("mName");
				}
			}
		}

		[DataMember]
		public int[] mPermissionList
		{
			get
			{
				return mPermissionListField;
			}
			set
			{
				if (mPermissionListField != value)
				{
					mPermissionListField = value;
					RaisePropertyChanged("mPermissionList");
				}
			}
		}

		[DataMember]
		public bool mPermissionsRequired
		{
			get
			{
				return mPermissionsRequiredField;
			}
			set
			{
				if (!mPermissionsRequiredField.Equals(value))
				{
					mPermissionsRequiredField = value;
					RaisePropertyChanged("mPermissionsRequired");
				}
			}
		}

		[OptionalField]
		private int mAttributesField;

		[OptionalField]
		private MW_AuthenticationPolicy[] mAuthPoliciesField;

		[OptionalField]
		private int mDeptIDField;

		[OptionalField]
		private bool mEmerRelEnableField;

		[OptionalField]
		private bool mInstantKeyRelEnableField;

		[OptionalField]
		private int mKWTUserAccLevelField;

		[OptionalField]
		private int mKeySelectionMethodField;

		[OptionalField]
		private int mMultiKeyCtField;

		[OptionalField]
		private string mNameField;

		[OptionalField]
		private int[] mPermissionListField;

		[OptionalField]
		private bool mPermissionsRequiredField;
	}
}
