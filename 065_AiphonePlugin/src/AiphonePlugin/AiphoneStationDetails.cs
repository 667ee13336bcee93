/*
 * Describes Aiphone intercom stations and workstation-to-station mappings as settings objects
 * whose properties carry designer attributes for display, grouping and read-only state. Station
 * details are built either empty with default credentials or from a discovered device description,
 * and the password is held only in encrypted form. Whether some connection properties are shown
 * depends on the HTTPS settings. Literal text such as defaults, format strings and property names
 * is read through ResourceTable.ReadString, which decodes length-prefixed UTF-16 entries from a
 * byte array that a static constructor loads once from an embedded manifest resource.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Text;
using App.Holders;
using IXLAVO.Integration.Util;
using IXLAVO.Integriti.DbObjects;
using DisplayNameAttribute = App.Holders.DisplayNameAttribute;
using IXLAVO.Util.Translation;

namespace AiphonePlugin
{
    /// <summary>
    /// Settings for one intercom station; through IDynamicPropertyVisibility it decides at runtime
    /// whether certificate-related properties are shown.
    /// </summary>
    public class AiphoneStationDetails : IDynamicPropertyVisibility
    {
        public AiphoneStationDetails()
        {
            // Username and Password get the same table string, but Password goes through its
            // setter, so only its encrypted form is stored.
            this.Username = ResourceTable.ReadString(3389);
            this.Password = ResourceTable.ReadString(3389);
        }

        /// <summary>
        /// Copies the discovered values, then takes station type, model, camera and IXG flags from
        /// the device description and logs the finished object.
        /// </summary>
        public AiphoneStationDetails(string stationNumber, AiPhoneDeviceDescription dvcDescription, string stationName, string location, string ipAddress, string unitNumber, string username, string password)
        {
            this.StationNumber = stationNumber;
            this.StationName = stationName;
            this.Location = location;
            this.IPAddress = ipAddress;
            // Only an exact match of DoorOrMaster with the table string gives Master; every other
            // value, including null, gives Door.
            this.StationType = dvcDescription.DoorOrMaster == ResourceTable.ReadString(1988) ? StationType.Master : StationType.Door;
            this.UnitNumber = unitNumber;
            this.Username = username;
            this.Password = password;
            this.ModelType = dvcDescription.ModelType;
            this.HasCamera = dvcDescription.HasCamera;
            this.IsIXG = dvcDescription.IXG;
            // For non-IXG devices an empty unit number is replaced by the station name, with a
            // trace message. A null unit number is not equal to "" and is left as it is.
            if (!this.IsIXG)
            {
                if (this.UnitNumber == "")
                {
                    Trace.WriteLine(ResourceTable.ReadString(3404) + this.StationName);
                    this.UnitNumber = this.StationName;
                }
            }
            // Runs last so the logged ToString text reflects every assigned field, including the
            // unit-number fallback.
            Trace.WriteLine(this.ToString());
        }

        [IRDescription("The IP Address of the Intercom.")]
        [DisplayName("IP Address")]
        [IRCategory("Connection")]
        [IpAddress]
        public string IPAddress { get; set; }

        [IRCategory("Connection")]
        [DisplayName("Use HTTPS")]
        [IRDescription("Set to true to use HTTPS rather than HTTP for connections to this device.")]
        [Display(GroupName = "Connection/")]
        public bool UseHttps { get; set; }

        [DisplayName("Certificate Validation Mode")]
        [Display(GroupName = "Connection/")]
        [IRCategory("Connection")]
        [IRDescription("Select the validation mode to use when connecting to an Aiphone Intercom with an invalid certificate.")]
        public CertificateValidationMode CertificateValidationMode { get; set; }

        [IRDescription("Enter the thumbprint of the certificate used by the Aiphone Intercom HTTPS connection.")]
        [Display(GroupName = "Connection/")]
        [IRCategory("Connection")]
        [DisplayName("Certificate Thumbprint")]
        public string CertificateThumbprint { get; set; }

        [IRCategory("Connection")]
        [IRDescription("The Username to use to connect to the selected Intercom when loading video streams.")]
        [DisplayName("Login Name")]
        public string Username { get; set; }

        [IRDescription("The Password of the Aiphone User to authenticate loading video streams from the selected Intercom with.")]
        [PasswordPropertyText(true)]
        [IRCategory("Connection")]
        [DisplayName("Password")]
        public string Password
        {
            get
            {
                // Every read decrypts the stored EncryptedPassword, so the plain value is never
                // kept in a field.
                return Encryption.DecryptIntegrationPassword(this.EncryptedPassword);
            }
            set
            {
                if (value != null)
                {
                    // A value longer than 25 characters that changes when decrypted is treated as
                    // already encrypted and stored unchanged. This stops an encrypted password
                    // from being encrypted a second time when it is assigned back.
                    if (value.Length > 25)
                    {
                        if (!Encryption.DecryptIntegrationPassword(value).Equals(value))
                        {
                            this.EncryptedPassword = value;
                            return;
                        }
                    }
                }
                // Null, short values and values that decrypt to themselves are encrypted before
                // storing.
                this.EncryptedPassword = Encryption.EncryptIntegrationPassword(value);
            }
        }

        /// <summary>
        /// Follows the ShouldSerialize naming pattern, so serializers and designers that honour it
        /// never write the plain Password; only EncryptedPassword is persisted.
        /// </summary>
        public bool ShouldSerializePassword()
        {
            return false;
        }

        [Browsable(false)]
        public string EncryptedPassword { get; set; }

        /// <summary>
        /// The station's last reported error; 14 shows it as idle.
        /// </summary>
        [Browsable(false)]
        public int StationErrorReason { get; set; }

        [IRDescription("The name of the Intercom device")]
        [ReadOnly(true)]
        [Display(GroupName = "Intercom Details/")]
        [IRCategory("Intercom Details")]
        [DisplayName("Station Name")]
        public string StationName { get; set; }

        [IRDescription("The Station Number that identifies the device.  This is the number that can be dialled to call the Intercom.")]
        [ReadOnly(true)]
        [Display(GroupName = "Intercom Details/")]
        [IRCategory("Intercom Details")]
        [DisplayName("Station Number")]
        public string StationNumber { get; set; }

        [ReadOnly(true)]
        [DisplayName("Unit Number")]
        [IRCategory("Intercom Details")]
        [Display(GroupName = "Intercom Details/")]
        [IRDescription("The Unit Number that identifies the device. ")]
        public string UnitNumber { get; set; }

        [ReadOnly(true)]
        [IRDescription("The type of the selected Intercom Station")]
        [Visibility(Level = VisLevel.Developer)]
        [Display(GroupName = "Intercom Details/")]
        [IRCategory("Intercom Details")]
        [DisplayName("Station Type")]
        public StationType StationType { get; set; }

        [IRCategory("Intercom Details")]
        [Display(GroupName = "Intercom Details/")]
        [ReadOnly(true)]
        [DisplayName("Location")]
        [IRDescription("The physical location allocated to the Intercom.")]
        public string Location { get; set; }

        [IRCategory("Intercom Details")]
        [Display(GroupName = "Intercom Details/")]
        [DisplayName("HasCamera")]
        [IRDescription("Defines if the device has a built-in camera or not")]
        [ReadOnly(true)]
        public bool HasCamera { get; set; }

        [ReadOnly(true)]
        [IRDescription("Defines if the device belongs to IX or IXG family")]
        [DisplayName("IXG")]
        [IRCategory("Intercom Details")]
        [Visibility(Level = VisLevel.Developer)]
        [Display(GroupName = "Intercom Details/")]
        public bool IsIXG { get; set; }

        [DisplayName("ModelType (internal)")]
        [ReadOnly(true)]
        [IRDescription("Defines internal model type reference number")]
        [IRCategory("Intercom Details")]
        [Display(GroupName = "Intercom Details/")]
        public int ModelType { get; set; }

        /// <summary>
        /// The first table name is visible only while UseHttps is true. The second also needs
        /// CertificateValidationMode set to SpecifiedThumbprint. Any other property name is always
        /// visible.
        /// </summary>
        public bool IsPropertyVisible(string propertyName)
        {
            if (propertyName == ResourceTable.ReadString(2990))
            {
                return this.UseHttps;
            }
            if (propertyName == ResourceTable.ReadString(3041))
            {
                return this.UseHttps && this.CertificateValidationMode == CertificateValidationMode.SpecifiedThumbprint;
            }
            return true;
        }

        public override string ToString()
        {
            // The format string comes from the table and receives eight arguments in the listed
            // order, indices 0 to 7, from StationName to ModelType.
            return string.Format(ResourceTable.ReadString(3087), new object[]
            {
                this.StationName,
                this.StationNumber,
                this.UnitNumber,
                this.IsIXG,
                this.StationType,
                this.IPAddress,
                this.HasCamera,
                this.ModelType
            });
        }
    }

    /// <summary>
    /// Pairs one workstation host name with one intercom station number.
    /// </summary>
    public class AiphoneWorkstationToStationNumberMapping
    {
        [IRDescription("Select the host name of the workstation to associate with the selected intercom station number. This is the value that should be entered for the 'Workstation Host Name' property of any Workstation related commands.")]
        [IRCategory("Mapping")]
        [DisplayName("Workstation Host Name")]
        public string Workstation { get; set; }

        [IRDescription("Select the Station Number of the Aiphone Intercom Point to associate with the selected Workstation Host Name. When the selected Workstation Host Name is selected in a Workstation related command, this is the tag that the command should be performed upon.")]
        [DisplayName("Intercom Station Number")]
        [IRCategory("Mapping")]
        public string StationNumber { get; set; }

        public override string ToString()
        {
            // Joins the workstation and the station number with a separator string from the table;
            // null parts become empty text.
            return this.Workstation + ResourceTable.ReadString(3499) + this.StationNumber;
        }
    }
}
namespace App.Holders
{
    /// <summary>
    /// Table of strings packed in one byte array; each entry is addressed by its byte offset, not
    /// by an ordinal.
    /// </summary>
    internal class ResourceTable
    {
        static ResourceTable()
        {
            if (ResourceTable.ResourceBytes == null)
            {
                string s = "SVIuSW50ZWdyYXRpb24uQWlwaG9uZVBsdWdpbiQ=";
                byte[] bytes = Convert.FromBase64String(s);
                s = Encoding.UTF8.GetString(bytes, 0, bytes.Length);
                // The resource name is decoded from Base64 to UTF-8 text, then the resource stream
                // is read from the executing assembly and decompressed into ResourceBytes.
                Stream manifestResourceStream = Assembly.GetExecutingAssembly().GetManifestResourceStream(s);
                ResourceTable.ResourceBytes = ResourceStreamDecompressor.Decompress(97L, manifestResourceStream);
            }
        }

        /// <summary>
        /// Reads the length prefix at the given byte offset, then decodes that many following bytes
        /// as UTF-16 text. Throws MissingManifestResourceException if the table was not loaded.
        /// </summary>
        internal static string ReadString(int index)
        {
            if (ResourceTable.ResourceBytes == null)
            {
                throw new System.Resources.MissingManifestResourceException("Hidden string " + index + " of " + typeof(ResourceTable).Assembly.GetName().Name + " is not shipped.");
            }
            int length = 0;
            // The top bits of the first byte choose the prefix size. If bit 7 is clear, one byte
            // holds a length from 0 to 127.
            if ((ResourceTable.ResourceBytes[index] & 128) == 0)
            {
                length = (int)ResourceTable.ResourceBytes[index];
                index++;
            }
            else if ((ResourceTable.ResourceBytes[index] & 64) == 0)
            {
                // Bits 10 give a two-byte length with bit 7 masked off; for example 0x81 0x04
                // gives (0x01 << 8) | 0x04 = 260.
                length = (((int)ResourceTable.ResourceBytes[index] & -129) << 8 | (int)ResourceTable.ResourceBytes[index + 1]);
                index += 2;
            }
            else
            {
                // Bits 11 give a four-byte big-endian length with bits 7 and 6 of the first byte
                // masked off.
                length = (((int)ResourceTable.ResourceBytes[index] & -193) << 24 | (int)ResourceTable.ResourceBytes[index + 1] << 16 | (int)ResourceTable.ResourceBytes[index + 2] << 8);
                length |= (int)ResourceTable.ResourceBytes[index + 3];
                index += 4;
            }
            // A zero length returns the empty string without reading any bytes.
            if (length < 1)
            {
                return string.Empty;
            }
            // The length counts bytes, so 260 bytes give 130 UTF-16 characters. Interning makes
            // repeated reads of one entry return a shared instance.
            string str = Encoding.Unicode.GetString(ResourceTable.ResourceBytes, index, length);
            return string.Intern(str);
        }

        internal static readonly byte[] ResourceBytes;

        internal readonly int ResourceCount;
    }
}
