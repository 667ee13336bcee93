/*
 * Maps an external modem comms path to the ExternalModem table: two telephone number pairs and an
 * RS-232 serial interface held as composed many-to-one children, plus dial limits, modem type and
 * an init string. Preconstructor creates the three children, which ToString then reads to build a
 * slash-separated summary.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using IXLAVO.ORM;
using IXLAVO.ORM.Entity.Changes;
using IXLAVO.ORM.Mapping;
using IXLAVO.Util;
using IXLAVO.Util.Translation;
using Newtonsoft.Json;

namespace IXLAVO.Integriti.DbObjects
{
    [TypeConverter(typeof(DisplayNameExpandableObjectConverter))]
    [Table(Name = "ExternalModem")]
    public class EModem : DBObject
    {
        /// <summary>
        /// Key value is assigned by the database as an autonumber.
        /// </summary>
        [PrimaryKey(GeneratorType = IdentityGeneratorType.DBAutoNumber)]
        public int ID { get; set; }

        /// <summary>
        /// The base setup runs first, then each composed reference gets a fresh instance, so a new
        /// modem has children to edit and ToString finds no null child unless one is later set to
        /// null.
        /// </summary>
        protected override void Preconstructor()
        {
            base.Preconstructor();
            PhoneNumber1 = new TelephoneQPair();
            PhoneNumber2 = new TelephoneQPair();
            Rs232 = new Rs232();
        }

        /// <summary>
        /// Stored as a foreign key in Phone1_ID; Composition marks the pair as part of this modem.
        /// </summary>
        [ManyToOne(ColumnName = "Phone1_ID")]
        [Composition]
        [IRDescription("Select a Telephone Number or Telephone Number List to use as the primary Telephone Number in this Comms Path.")]
        [IRDisplayName("Telephone number 1")]
        public TelephoneQPair PhoneNumber1 { get; set; }

        [ManyToOne(ColumnName = "Phone2_ID")]
        [Composition]
        [IRDescription("Select a Telephone Number or Telephone Number List to use as the secondary Telephone Number in this Comms Path.")]
        [IRDisplayName("Telephone number 2")]
        public TelephoneQPair PhoneNumber2 { get; set; }

        [Column]
        [IRDescription("Determines the maximum time that the Integriti Management Software is allowed to remain connected via this Modem Path. ")]
        [IRDisplayName("Max Online Time")]
        public ushort MaxOnlineTime { get; set; }

        [Column]
        [IRDescription("Determines the maximum dial attempts this Comms Task will use to contact the Integriti software.\r\nWhen the maximum attempts is reached, the Backup Task, if defined, will be triggered.")]
        [IRDisplayName("Max Dial Attempts")]
        public byte MaxDialAttempts { get; set; }

        [ManyToOne(ColumnName = "SerialInterface")]
        [Composition]
        [IRDescription("Select the Port that the Modem is connected to.")]
        [IRDisplayName("RS-232 Serial Interface")]
        public Rs232 Rs232 { get; set; }

        [Column]
        [IRDescription("Select the type of modem used.")]
        [IRDisplayName("Modem Type")]
        public ExternalModemType EModemType { get; set; }

        [Column]
        [IRDescription("Enter a custom modem initialization string if required.")]
        [IRDisplayName("Modem Initialisation String")]
        public string InitString { get; set; }

        public override string ToString()
        {
            string phone1 = PhoneNumber1.ToString();
            string phone2 = PhoneNumber2.ToString();
            string port = Rs232.ToString();
            // Joins phone1, phone2 and port with '/' between each.
            string ret = "";
            ret += phone1;
            ret += "/";
            ret += phone2;
            ret += "/";
            ret += port;
            // Only trailing slashes are removed, including any ending the port text. For example,
            // "123" + "/" + "" + "/" + "" gives "123//", which trims to "123". But "" + "/" + "" +
            // "/" + "COM1" stays "//COM1".
            while (ret.Length > 0 && ret[ret.Length - 1] == '/')
            {
                ret = ret.Substring(0, ret.Length - 1);
            }
            return ret;
        }
    }
}
