using System;
using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Runtime.Serialization;

namespace KeyWatcherPlugin.KWReporting
{
	[Serializable]
	[DebuggerStepThrough]
	[DataContract(Namespace = "MorseWatchman", Name = "MW_VehicleKey")]
	[GeneratedCode("System.Runtime.Serialization", "4.0.0.0")]
	public class MW_VehicleKey : MW_DataContractCommon
	{
		[DataMember]
		public MW_Key mKey
		{
			get
			{
				return mKeyField;
			}
			set
			{
				if ((object)mKeyField != value)
				{
					mKeyField = value;
					RaisePropertyChanged("mKey");
				}
			}
		}

		[DataMember]
		public MW_Vehicle mVehicle
		{
			get
			{
				return mVehicleField;
			}
			set
			{
				if ((object)mVehicleField != value)
				{
					mVehicleField = value;
					RaisePropertyChanged("mVehicle");
				}
			}
		}

		[OptionalField]
		private MW_Key mKeyField;

		[OptionalField]
		private MW_Vehicle mVehicleField;
	}
}
