using System;
using System.IO;

namespace App.Mqtt
{
    /// <summary>
    /// Holds the settings keys, display names and folder paths shared by the gateway and driver.
    /// Most names are rebuilt on each read from the current product family and launch location, so
    /// they change after SetProductFamily.
    /// </summary>
    public class ApplicationDefaults
    {
        #region Vars
        public const int DefaultAppServerPort = 44000;
        public const string DefaultAppServerAddress = "localhost";

        public const string AppServerAddressKey = "AppServerAddress";
        public const string AppServerPortKey = "AppServerPort";
        public const string AppServerAddressMruKey = "AppServerAddressMRU";
        public const string UseSpecifiedCredentialsKey = "UseSpecifiedCredentials";
        public const string OAuthProviderDataKey = "OAuthProviderData";

        public const string DatabaseConnectionStringKey = "DatabaseConnectionString";
        public const string DatabaseProviderStringKey = "DatabaseProviderString";

        public const string PacketDumpPrefix = "PacketDump_";
        public const int DefaultFlagValue = 0;
        public const string SystemFileLocationKey = "SystemFileLocation";
		public static string ResourceTextOne = "Zone Impact";

        public static string ResourceTextTwo = "Integriti";

        public static string ResourceTextThree = "Brarozo Mobile";

        public static string ResourceTextFour = "ZI";

        public static string ResourceTextFive = "INTEGRITI";

        public static string ResourceTextSix = "IRISMOBILE";

        public const string DatabaseReadyMessage = "Database Server Ready";
        public const string RpcReadyMessage = "RPC Server Ready";
        public const string EntityFileExtension = ".ir-entity";
        public const string ChangeFileExtension = ".ir-change";
        public const string DefaultEntitiesName = "DefaultEntities";

		[Obsolete]
        public static void InitializeDefaults()
        {
            // Marked obsolete because it initialises from whatever product family is already set.
            // Prefer SetProductFamily, which sets the family first.
            IXLAVO.Util.IRDefaults.Init(AppName);
        }
        public static void SetProductFamily(string productFamilyName)
        {
            // Matching is case-sensitive and must use an enum member name. Any other text throws
            // instead of keeping the previous family.
            if (Enum.TryParse(productFamilyName, false, out IXLAVO.Integriti.DbObjects.Defaults.ProductFamily parsed))
            {
                SetProductFamily(parsed);
            }
            else
            {
                throw new Exception("Invalid value for SetAppName: " + productFamilyName);
            }
        }
        /// <summary>
        /// Sets the Window app name .
        /// </summary>
        /// <param name="productFamily">Product family.</param>
        public static void SetProductFamily(IXLAVO.Integriti.DbObjects.Defaults.ProductFamily productFamily)
        {
            // The family has to be stored before Init runs, because AppName reads it. In the other
            // order, Init would get the name of the previous family.
            IXLAVO.Integriti.DbObjects.Defaults.Product_Family = productFamily;
            IXLAVO.Util.IRDefaults.Init(AppName);
        }

		private static string ProductDisplayName
        {
            get
            {
                // Only the Integriti and BrarozoMobile families have a display name. Any other value
                // throws here, and so does every name built on AppName.
                switch (IXLAVO.Integriti.DbObjects.Defaults.Product_Family)
                {
                    case IXLAVO.Integriti.DbObjects.Defaults.ProductFamily.Integriti:
                        return ResourceStrings.GetString(1319);
                    case IXLAVO.Integriti.DbObjects.Defaults.ProductFamily.Infiniti:
                        return ResourceStrings.GetString(1300);
                    default:
                        throw new Exception();
                }
            }
        }

        public static string AppName
        {
            get {
                // Adds " Cloud" only when the process was launched from the install directory. For
                // example, it gives "<display name> Cloud" there and "<display name>" elsewhere.
                return string.Format("{0}{1}", ProductDisplayName, ProcessHelper.IsLaunchedFromInstallDir() ? " Cloud" : "");
            }
        }

        public static string GatewayName
        {
            // This is the base for the server, tray, information, warning and error names, so
            // changing it renames all of them.
            get { return "Authorisation Gateway2 " + AppName; }
        }
        public static string GatewayServerName
        {
            get { return GatewayName + " Server"; }
        }
        public static string GatewayTrayName
        {
            get { return GatewayName + " Tray"; }
        }

        public static string DriverServerName
        {
            get { return "IXLAVO.Drivers " + AppName + " Server"; }
        }
        public static string GatewayServerInformation
        {
            get { return GatewayServerName + " Information"; }
        }

        public static string GatewayServerWarning
        {
            get { return GatewayServerName + " Warning"; }
        }
        public static string DatabaseSourceName
        {
            get { return "Database"; }
        }
        public static string GatewayError
        {
            get { return GatewayName + " Error"; }
        }
        #endregion

        #region Folders
        public static string LocationBaseDir
        {
            // The folder sits under CommonApplicationData, which is shared by all users. Its name
            // is a resource-string prefix followed by IRDefaults.PRODUCT_NAME, so it depends on
            // IRDefaults.Init having run.
            get { return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), ResourceStrings.GetString(1590) + IXLAVO.Util.IRDefaults.PRODUCT_NAME); }
        }

        public static string LocationBaseDirApp
        {
            get {
                switch (IXLAVO.Integriti.DbObjects.Defaults.Product_Family)
                {
                    case IXLAVO.Integriti.DbObjects.Defaults.ProductFamily.Integriti:
                        return ResourceStrings.GetString(1615);
                    case IXLAVO.Integriti.DbObjects.Defaults.ProductFamily.Infiniti:
                        return ResourceStrings.GetString(1652);
                }
                // Any family other than Integriti falls back to the BrarozoMobile folder name rather
                // than throwing.
                return ResourceStrings.GetString(1652);
            }
        }

        public static string ServerFilesFolder
        {
            get { return Path.Combine(LocationBaseDir, ResourceStrings.GetString(1671)); }
        }

		public static string ServiceName
        {
            get
            {
                // ServiceType is fixed to "Driver", so this branch always returns
                // DriverServiceName.
                if (ServiceType.Equals("Driver"))
                {
                    return DriverServiceName;
                }
                else
                {
                    return GatewayServiceName;
                }
            }
        }

        public static string DriverServiceName
        {
            get { return string.Format("Church IntegriTouch IXLAVO.Driver.{0}", ServiceInstanceName); }
        }
        public static string GatewayServiceName
        {
            get { return string.Format("Authorisation Gateway2 {0}", ServiceInstanceName); }
        }

        public static string ServiceType
        {
            get { return "Driver"; }
        }

        public static string ServiceInstanceName
        {
            // The service instance name follows AppName. A " Cloud" launch therefore gets a
            // different service name from a normal launch.
            get { return AppName; }
        }

        public static SoftwareEdition Edition
        {
            get
            {
                if(IXLAVO.Integriti.DbObjects.Defaults.Product_Family == IXLAVO.Integriti.DbObjects.Defaults.ProductFamily.Integriti)
                {
                    // Each family maps to two editions. An install-directory launch gives the
                    // commissioning edition, and any other launch gives the full edition.
                    return ProcessHelper.IsLaunchedFromInstallDir() ? SoftwareEdition.InfinitiCommissioningSoftware : SoftwareEdition.EnterpriseEdition;
                } 
                else
                {
                    return ProcessHelper.IsLaunchedFromInstallDir() ? SoftwareEdition.CommissioningSoftware : SoftwareEdition.ProfessionalEdition;
                }
            }
        }

        #endregion
    }
}
