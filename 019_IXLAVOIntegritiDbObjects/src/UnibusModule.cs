using System;
using System.ComponentModel;
using IXLAVO.ORM.Mapping;
using IXLAVO.ORM;
using IXLAVO.Util;
using IXLAVO.Util.Translation;

namespace IXLAVO.Integriti.DbObjects
{
	/// <summary>
	/// Represents a <see cref="UnibusModule"/> device in the Integriti system
	/// </summary>
	[Serializable]
	[EntityDisplayName("Unibus Device", "Unibus Devices")]
#if !NOORM
	[Table]
#endif
	public partial class UnibusModule : DBObject, IProvideDisplayHint
	{
		
        public static UnibusType[] NotUniBusDevices = new UnibusType[] { UnibusType.ELM, UnibusType.Sifer, UnibusType.Siferpass };

		public UnibusModule()
		{
			SerialNumber = "";
		}

#if !NOORM
		[PrimaryKey]
#endif
		public long ID { get; set; }

		UnibusType btl;
		[ColumnAttribute]
		[ReadOnly(true)]
		[IRDisplayName("Peripheral Device Type")]
		public UnibusType UnibusType
		{
			get
			{
				return btl;
			}
			
			set
			{
				btl = value;
			}
		}

		LANModuleBase btm;
#if !WCF_CLIENT && !JAVASCRIPT_CLIENT && !NOORM
		[ManyToOne(ColumnName = "LANModule_ID", CascadeDelete = CascadeType.Cascade, CascadeUpdate = CascadeType.Cascade)]
#endif
		public LANModuleBase LANModule
		{
			get
			{
				return btm;
			}
			
			set
			{
				btm = value;
			}
		}

		int btn;
		[IRDisplayName("Unibus Device Number")]
		[ColumnAttribute]
		[ReadOnly(true)]
		public int UnibusNumber
		{
			get
			{
				return btn;
			}
			
			set
			{
				btn = value;
			}
		}

		string bto;
		[ColumnAttribute]
		[ReadOnly(true)]
		[IRDisplayName("Serial Number")]
		public string SerialNumber
		{
			get
			{
				return bto;
			}
			
			set
			{
				bto = value;
			}
		}

		string btp;
		[ColumnAttribute(FieldLength = 32)]
		[IRDisplayName("Current Firmware Version")]
		[IRCategory("Extended status")]
		[ReadOnly(true)]
		public string FirmwareVersion
		{
			get
			{
				return btp;
			}
			
			set
			{
				btp = value;
			}
		}

		string btq;
		[IRDisplayName("MAC Address")]
		[ColumnAttribute]
		[ReadOnly(true)]
		public string MacAddress
		{
			get
			{
				return btq;
			}
			
			set
			{
				btq = value;
			}
		}
		
		/// <summary>
		/// The fully qualified address of this device
		/// </summary>
		public string Address 
		{ 
			get
			{
				return EntityManager.GetUnibusModuleAddress(this.UnibusType, UnibusNumber);
			}
		}

		bool btr;
		[ColumnAttribute]
		[IRDisplayName("Present")]
		[ReadOnly(true)]
		public bool PresentOnBus
		{
			get
			{
				return btr;
			}
			
			set
			{
				btr = value;
			}
		}
		
        bool bts;
        [IRDisplayName("Disabled")]
        [ColumnAttribute]
        [ReadOnly(true)]
        public bool Disabled
        {
	        get
	        {
		        return bts;
	        }
	        
	        set
	        {
		        bts = value;
	        }
        }

		 bool btt;
		[IRDisplayName("Secured")]
		[ColumnAttribute]
		[ReadOnly(true)]
		public bool Secured
		{
			get
			{
				return btt;
			}
			
			set
			{
				btt = value;
			}
		}

		bool btu;
		[IRDisplayName("Licensed")]
		[ColumnAttribute]
		[ReadOnly(true)]
		public bool Licensed
		{
			get
			{
				return btu;
			}
			
			set
			{
				btu = value;
			}
		}
		
		bool btv;
		[IRDisplayName("Power Supply 1 Present")]
		[ColumnAttribute]
		[ReadOnly(true)]
		public bool PowerSupply1Present
		{
			get
			{
				return btv;
			}
			
			set
			{
				btv = value;
			}
		}

		bool btw;
		[ColumnAttribute]
		[ReadOnly(true)]
		public bool PowerSupply2Present
		{
			get
			{
				return btw;
			}
			
			set
			{
				btw = value;
			}
		}

		bool btx;
		[ColumnAttribute]
		public bool SaveInfo
		{
			get
			{
				return btx;
			}
			
			set
			{
				btx = value;
			}
		}

		bool bty;
		[IRDisplayName("Updating Firmware")]
		[ColumnAttribute]
		[ReadOnly(true)]
		public bool UpdateFirmware
		{
			get
			{
				return bty;
			}
			
			set
			{
				bty = value;
			}
		}

		bool btz;
		[ColumnAttribute]
		public bool FCastFBack
		{
			get
			{
				return btz;
			}
			
			set
			{
				btz = value;
			}
		}

	    ModuleState.FirmwareUpdateState bua;
	    [IRDisplayName("Download State")]
	    [ColumnAttribute]
		[ReadOnly(true)]
	    public ModuleState.FirmwareUpdateState DownloadState
	    {
	        get
	        {
	            return bua;
	        }
			
	        set
	        {
	            bua = value;
	        }
	    }

	    ModuleState.FirmwareUpdateError bub;
	    [IRDisplayName("Download Error")]
	    [ColumnAttribute]
		[ReadOnly(true)]
	    public ModuleState.FirmwareUpdateError DownloadError
	    {
	        get
	        {
	            return bub;
	        }
			
	        set
	        {
	            bub = value;
	        }
	    }

	    int buc;
	    [ColumnAttribute]
	    [ReadOnly(true)]
	    public int DownloadPercent
	    {
	        get
	        {
	            return buc;
	        }
			
	        set
	        {
	            buc = value;
	        }
	    }

	    uint bud;
	    [ColumnAttribute]
		[ReadOnly(true)]
	    public uint DownloadedPackets
	    {
	        get
	        {
	            return bud;
	        }
			
	        set
	        {
	            bud = value;
	        }
	    }

	    uint bue;
	    [ColumnAttribute]
		[ReadOnly(true)]
	    public uint AlternateVersion
	    {
	        get
	        {
	            return bue;
	        }
			
	        set
	        {
	            bue = value;
	        }
	    }

        public String Status
        {
            get
            {
                if (!PresentOnBus)
                {
                    return TS.Translate("Offline");
                }
                else
                {
                    return TS.Translate("Online");
                }
            }
        }

        public string FeatureSummary
        {
            get
            {
                return FormatFeatureSummary(UnibusType, UnibusNumber);
            }
        }

        public StatusDisplayHint DisplayHint(string property)
        {
            if (property.Equals("Status"))
            {
                StatusDisplayHint newStatusOverride = new StatusDisplayHint();
                if (PresentOnBus)
                    newStatusOverride.Intensity = StatusIntensity.High;
                else
                    newStatusOverride.Intensity = StatusIntensity.Notice;
                return newStatusOverride;
            }
            else
            {
                return new StatusDisplayHint() { Intensity = StatusIntensity.Normal };
            }
        }

        public static string FormatFeatureSummary(UnibusType unibusType, int unibusNumber)
        {
            switch (unibusType)
            {
                case UnibusType.Auxiliary:
                case UnibusType.Aux8:
                    return FormatFeatureSummary(TS.Translate("Auxes"), FindNumUnibusPoints(unibusType), unibusNumber);
                case UnibusType.Input:
                case UnibusType.Analog:
                    return FormatFeatureSummary(TS.Translate("Inputs"), FindNumUnibusPoints(unibusType), unibusNumber);
                case UnibusType.UART:
                    return (TS.TranslateFS("UART {0}: 1 - Modem Port, 2 - Comm Port", unibusNumber));
                case UnibusType.Door:
                    return FormatFeatureSummary(TS.Translate("Door Locks"), 2, unibusNumber);
                case UnibusType.LiftControl:
                    return FormatFeatureSummary(TS.Translate("Lift Floors"), 16, unibusNumber);
                case UnibusType.TcpIp:
                    return TS.TranslateFS("Ethernet Port {0}", unibusNumber+15); 
            }
            return "";
        }

        static string FormatFeatureSummary(string featureType, int numFeatures, int unibusNumber)
        {
            return TS.TranslateFS("{0} {1} to {2}", featureType, (unibusNumber - 1) * numFeatures + 1,  numFeatures + (unibusNumber - 1) * numFeatures);
        }

        public static int FindNumUnibusPoints(UnibusType ubType)
        {
            switch (ubType)
            {
                case UnibusType.Auxiliary:
                    return 4;
                case UnibusType.Aux8:
                    return 8;
                case UnibusType.Input:
                    return 8;
                case UnibusType.Analog:
                    return 4;
            }
            return 0;
        }

        public override string ToString()
        {
            return Address;
        }
	}
}
