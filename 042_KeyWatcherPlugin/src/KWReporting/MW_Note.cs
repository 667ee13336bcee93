using System;
using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Runtime.Serialization;

namespace KeyWatcherPlugin.KWReporting
{
	[Serializable]
	[DataContract(Namespace = "MorseWatchman", Name = "MW_Note")]
	[GeneratedCode("System.Runtime.Serialization", "4.0.0.0")]
	[DebuggerStepThrough]
	public class MW_Note : MW_DataContractCommon
	{
		[DataMember]
		public string mText
		{
			get
			{
				return mTextField;
			}
			set
			{
				if ((object)mTextField != value)
				{
					mTextField = value;
					RaisePropertyChanged("mText");
				}
			}
		}

		[DataMember]
		public int mType
		{
			get
			{
				return mTypeField;
			}
			set
			{
				if (!mTypeField.Equals(value))
				{
					mTypeField = value;
					RaisePropertyChanged("mType");
				}
			}
		}

		[OptionalField]
		private string mTextField;

		[OptionalField]
		private int mTypeField;
	}
}
