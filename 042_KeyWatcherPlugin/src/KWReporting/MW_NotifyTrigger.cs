using System;
using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Runtime.Serialization;
using System.Windows.Forms;

namespace KeyWatcherPlugin.KWReporting
{
	[Serializable]
	[DataContract(Namespace = "MorseWatchman", Name = "MW_NotifyTrigger")]
	[DebuggerStepThrough]
	[GeneratedCode("System.Runtime.Serialization", "4.0.0.0")]
	public class MW_NotifyTrigger : MW_DataContractCommon
	{
		[DataMember]
		public int mNotifyID
		{
			get
			{
				return mNotifyIDField;
			}
			set
			{
				if (!mNotifyIDField.Equals(value))
				{
					mNotifyIDField = value;
					RaisePropertyChanged("mNotifyID");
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
		public int mNotifyValue
		{
			get
			{
				return mNotifyValueField;
			}
			set
			{
				if (!mNotifyValueField.Equals(value))
				{
					mNotifyValueField = value;
					RaisePropertyChanged("mNotifyValue");
				}
			}
		}

		[OptionalField]
		private int mNotifyIDField;

		[OptionalField]
		private int mNotifyTypeField;

		[OptionalField]
		private int mNotifyValueField;
	}
}
