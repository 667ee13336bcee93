/*
 * Holds the serial line settings of one row of the Rs232Interface table: port, baud rate, data
 * bits, parity and stop bits. New objects start with a common default line format, and ToString
 * turns the settings into one short slash-separated summary.
 */
using System.ComponentModel;
using IXLAVO.ORM;
using IXLAVO.ORM.Mapping;
using IXLAVO.Util;
using IXLAVO.Util.Translation;
using PostSharp.Patterns.Contracts;

namespace IXLAVO.Integriti.DbObjects
{
    [TypeConverter(typeof(DisplayNameExpandableObjectConverter))]
    [Table(Name = "Rs232Interface")]
    public class Rs232 : DBObject
    {
        public Rs232()
        {
            
        }

        /// <summary>
        /// Sets the defaults of 9600 baud, 8 data bits, no parity and one stop bit; Channel is not
        /// given a value here.
        /// </summary>
        protected override void Preconstructor()
        {
            // Base setup runs first, so these defaults are applied on top of whatever it sets.
            base.Preconstructor();
            BaudRate = BaudRate.Baud9600;
            SerialDataBits = SerialDataBits.Bits8;
            SerialParity = SerialParity.None;
            SerialStopBits = SerialStopBits.Bits1;
            
        }

        #region Properties

        /// <summary>
        /// The database assigns this key itself.
        /// </summary>
        [PrimaryKey(GeneratorType = IdentityGeneratorType.DBAutoNumber)]
        public int ID { get; set; }

        [Column]
        [IRDisplayName("Serial Channel")]
        [IRDescription("Select the Port that the Modem is connected to.")]
        public SerialChannel Channel { get; set; }

        [Column]
        [IRDisplayName("Baud Rate")]
        [IRDescription("Select the baud rate used by the modem.")]
        public BaudRate BaudRate { get; set; }

        [Column]
        [IRDisplayName("Data Bits")]
        [IRDescription("Select the number of data bits transmitted.")]
        public SerialDataBits SerialDataBits { get; set; }

        [Column]
        [IRDisplayName("Parity")]
        [IRDescription("Select what parity bit is transmitted.")]
        public SerialParity SerialParity { get; set; }

        [Column]
        [IRDisplayName("Stop Bits")]
        [IRDescription("Select the number of stop bits transmitted.")]
        public SerialStopBits SerialStopBits { get; set; }

        #endregion

        public override string ToString()
        {
            // With no port chosen, the other settings are not shown, so an unset interface prints
            // as blank.
            if (Channel == SerialChannel.None)
                return string.Empty;

            // Each enum shows as its description, in the order port, baud rate, data bits, parity
            // and stop bits, separated by slashes.
            return TS.TranslateFS("{0}/{1}/{2}/{3}/{4}",EnumDescriptionTypeConverter.GetEnumDescription(Channel),EnumDescriptionTypeConverter.GetEnumDescription(BaudRate), EnumDescriptionTypeConverter.GetEnumDescription(SerialDataBits),
                    EnumDescriptionTypeConverter.GetEnumDescription(SerialParity), EnumDescriptionTypeConverter.GetEnumDescription(SerialStopBits));
        }

    }
}
