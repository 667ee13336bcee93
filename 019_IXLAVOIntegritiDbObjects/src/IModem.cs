/*
 * Stores one modem comms path as an ORM entity in the InternalModem table: two telephone-number
 * pairs held as many-to-one references, plus dialling limits and dialler option flags as columns.
 * Preconstructor fills both phone pairs before use, and ToString relies on them to build a
 * "first/second" label.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

using IXLAVO.ORM;
using IXLAVO.ORM.Mapping;

using IXLAVO.Util.Translation;
using System.ComponentModel;

namespace IXLAVO.Integriti.DbObjects
{
    [System.ComponentModel.TypeConverter(typeof(DisplayNameExpandableObjectConverter))]
    [Table(Name = "InternalModem")] 
    public class IModem  : DBObject
    {
        /// <summary>
        /// The database's auto-numbering generates the key, so code does not choose it before the
        /// row is inserted.
        /// </summary>
        [PrimaryKey(GeneratorType= IdentityGeneratorType.DBAutoNumber)]
        public int ID { get; set; }

        /// <summary>
        /// The base setup runs first, then each phone slot gets a fresh empty pair, so a new modem
        /// starts with both references non-null and ToString can call them directly.
        /// </summary>
        protected override void Preconstructor()
        {
            base.Preconstructor();
            PhoneNumber1 = new TelephoneQPair();
            PhoneNumber2 = new TelephoneQPair();
        }

        /// <summary>
        /// This is stored as a foreign key in column Phone1_ID, and the Composition marker treats
        /// the pair as part of this modem rather than as a shared object.
        /// </summary>
        [IRDisplayName("Telephone number 1")]
        [IRDescription("Select a Telephone Number or Telephone Number List to use as the primary Telephone Number in this Comms Path.")]
        [ManyToOne(ColumnName = "Phone1_ID")]
        [IXLAVO.ORM.Entity.Changes.Composition]
        public TelephoneQPair PhoneNumber1 { get; set; }

        
        [IXLAVO.ORM.Entity.Changes.Composition]
        [IRDisplayName("Telephone number 2")]
        [IRDescription("Select a Telephone Number or Telephone Number List to use as the secondary Telephone Number in this Comms Path.")]
        [ManyToOne(ColumnName = "Phone2_ID")]
        public TelephoneQPair PhoneNumber2 { get; set; }
        

        [IRDescription("Determines the maximum time that the Integriti Management Software is allowed to remain connected via this Modem Path. ")]
        [IRDisplayName("Max Online Time")]
        [Column]
        public ushort MaxOnlineTime { get; set; }

        [IRDescription("Determines the maximum dial attempts this Comms Task will use to contact the Integriti software.\r\nWhen the maximum attempts is reached, the Backup Task, if defined, will be triggered.")]
        [Column]
        [IRDisplayName("Max Dial Attempts")]
        public byte MaxDialAttempts { get; set; }


        [IRDescription("Selects Pulse (“decadic”) dial when dialling, rather than tone (DTMF) dialing.")]
        [Column]
        [IRDisplayName("Decadic")]
        [IRCategory("Dialler Options")]
        public bool Decadic { get; set; }


        [IRDescription("Selects Dumb dialling.  Normally the Comms Task will monitor the line for line faults, dial-tone, busy etc. and make dialling decisions accordingly.  When Dumb dialling is selected, the Comms Task does not make “smart” decisions based on sensed tones.   All tones sensed and dialer progress are still recorded to review.")]
        [IRDisplayName("Dumb Dial")]
        [IRCategory("Dialler Options")]
        [Column]
        public bool DumbDial { get; set; }


       
        [IRDescription("This option forces the Comms Task to wait 60 seconds between any redial attempt.")]
        [IRDisplayName("Long Pace")]
        [Column]
        [IRCategory("Dialler Options")]
        public bool LongPace { get; set; }



        #region Misc
        public override string ToString()
        {
            // This throws if either phone pair has since been set to null, because no null check
            // is made.
            string controlled1 = PhoneNumber1.ToString();
            string controlled2 = PhoneNumber2.ToString();

            string output = "";
            output += controlled1;
            output += "/";
            output += controlled2;

            // Trailing slashes are stripped one at a time, so "123" and "" give "123/" and then
            // "123", and two empty numbers give "". A leading slash is kept, as in "/456".
            while (output.Length > 0 && output.Substring(output.Length - 1).Equals("/"))
            {
                output = output.Substring(0, output.Length - 1);
            }

            return output;
        }
        #endregion
    }
}
