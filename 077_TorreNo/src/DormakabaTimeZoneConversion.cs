/*
 * Pairs a .NET TimeZoneInfo with the name of one entry in a fixed table of time-zone display names
 * and opaque encoded strings, so that each instance records which table entry stands in for a
 * given system time zone. The TimeZoneInfo is kept only as its serialized string, and the typed
 * property converts it on every read and write, falling back to the machine's local zone when the
 * string is missing or unreadable. The table is static and shared by every instance. The
 * constructor picks a default entry name from the table's keys, and ToString joins both halves for
 * display.
 */
using IXLAVO.Integriti.DbObjects;
using Support;
using System;
using System.Collections.Generic;
using System.Linq;

namespace TorreNo
{
    /// <summary>
    /// Holds one mapping: the TimeZoneInfo read through IntegritiTimeZone and the table key chosen
    /// in DormakabaTimeZone; the two halves are independent and neither setter checks the other.
    /// </summary>
    public class DormakabaTimeZoneConversion
    {
        /// <summary>
        /// Holds a key of DormakabaTimeZones, stored as plain text with no check that it exists in
        /// the table. The initializer value below is always replaced, because the constructor body
        /// runs after property initializers and assigns this property again.
        /// </summary>
        [ComboBoxEditor]
        [System.ComponentModel.DataAnnotations.Display(Name = "Dormakaba Time Zone")]
        [Label("When a Dormakaba Controller uses 'Integriti Time Zone', this Time Zone will be used in BCOMM for Keyplans and Doors")]
        public string DormakabaTimeZone { get; set; } = "GMT -05:00 Eastern Time (USA & Canada)";

        /// <summary>
        /// Static and shared by all instances, so any change to it is seen everywhere. Each key is
        /// a display name and each value is an opaque string, kept verbatim and never parsed in
        /// this class. Keys must stay unique: the collection initializer calls Add, so a repeated
        /// key throws while the type initializes and makes the whole class unusable. Keys that
        /// differ only in their offset prefix, such as the two "Minsk" entries, count as different
        /// keys.
        /// </summary>
        public static Dictionary<string, string> DormakabaTimeZones = new Dictionary<string, string>() {
            { "GMT -12:00 (other)", "D;-720;11;7;7;2;50400|0;0|D;-660;3;1;7;2;7200|0;0|" },
            { "GMT -11:00 (other)", "D;-660;3;1;7;2;7200|0;0|" },
            { "GMT -10:00 (other)", "D;-600;10;5;7;2;39600|0;0|D;-540;3;2;7;2;75600|0;0|" },
            { "GMT -09:00 (other)", "D;-540;3;2;7;2;75600|0;0|D;-600;11;5;7;2;7200|0;0|" },
            { "GMT -09:00 Alaska", "D;-540;3;1;7;2;7200|0;0|D;-600;11;5;7;2;7200|0;0|" },
            { "GMT -08:00 Pacific Time (US & Canada)", "D;-480;3;1;7;2;7200|0;0|D;-540;11;5;7;2;7200|0;0|" },
            { "GMT -08:00 Tijuana, Baja California", "D;-480;11;5;7;2;7200|0;0|D;-420;4;1;7;2;7200|0;0|" },
            { "GMT -07:00 Arizona", "D;0;0;0;0;0;0|0;0|D;0;0;0;0;0;0|0;0|" },
            { "GMT -07:00 Chihuahua, La Paz, Mazatlan", "D;-420;4;1;7;2;7200|0;0|D;-360;11;5;7;2;7200|0;0|" },
            { "GMT -07:00 Mountain Time (US & Canada)", "D;-420;3;1;7;2;7200|0;0|D;-360;11;5;7;2;7200|0;0|" },
            { "GMT -06:00 Central America", "D;-360;0;0;0;0;0|0;0|D;-300;0;0;0;0;7200|0;0|" },
            { "GMT -06:00 Central Time (US & Canada)", "D;-360;3;1;7;2;7200|0;0|D;-300;11;5;7;2;7200|0;0|" },
            { "GMT -06:00 Guadalajara, Mexico City, Monterrey", "D;-360;4;1;7;2;7200|0;0|D;-300;4;5;7;2;7200|0;0|" },
            { "GMT -06:00 Saskatchewan", "D;0;0;0;0;0;0|0;0|D;0;0;0;0;0;0|0;0|" },
            { "GMT -05:00 Bogota, Lima, Quito, Rio Branco", "D;0;0;0;0;0;0|0;0|D;0;0;0;0;0;0|0;0|" },
            { "GMT -05:00 Chetumal", "D;0;0;0;0;0;0|0;0|D;0;0;0;0;0;0|0;0|" },
            { "GMT -05:00 Eastern Time (US & Canada)", "D;-300;3;1;7;2;7200|0;0|D;-240;11;5;7;2;7200|0;0|" },
            { "GMT -05:00 Indiana (East)", "D;-300;3;1;7;2;7200|0;0|D;-240;11;5;7;2;7200|0;0|" },
            { "GMT -04:30 Caracas", "D;-270;0;0;0;0;0|0;0|D;-210;0;0;0;0;7200|0;0|" },
            { "GMT -04:00 (other)", "D;0;0;0;0;0;0|0;0|D;0;0;0;0;0;0|0;0|" },
            { "GMT -04:00 Atlantic Time (Canada)", "D;-240;3;1;7;2;7200|0;0|D;-180;11;5;7;2;7200|0;0|" },
            { "GMT -04:00 La Paz", "D;-240;3;6;7;2;3600|0;0|D;-180;6;2;7;2;3600|0;0|" },
            { "GMT -04:00 Manaus", "D;-240;0;0;0;0;0|0;0|D;-180;0;0;0;0;3600|0;0|" },
            { "GMT -04:00 Santiago", "D;-240;4;2;7;2;3600|0;0|D;-180;9;1;7;2;3600|0;0|" },
            { "GMT -03:30 Newfoundland", "D;-210;0;0;0;0;0|0;0|D;-150;0;0;0;0;7200|0;0|" },
            { "GMT -03:00 Brasilia", "D;-180;10;3;7;2;3600|0;0|D;-120;2;2;7;2;3600|0;0|" },
            { "GMT -03:00 Buenos Aires", "D;0;0;0;0;0;0|0;0|D;0;0;0;0;0;0|0;0|" },
            { "GMT -03:00 Cayenne, Fortaleza", "D;0;0;0;0;0;0|0;0|D;0;0;0;0;0;0|0;0|" },
            { "GMT -03:00 Greenland", "D;-180;10;6;7;2;3600|0;0|D;-120;3;6;7;2;3600|0;0|" },
            { "GMT -03:00 Montevideo", "D;-180;8;5;7;2;7200|0;0|D;-120;3;5;7;2;7200|0;0|" },
            { "GMT -03:00 Salvador", "D;0;0;0;0;0;0|0;0|D;0;0;0;0;0;0|0;0|" },
            { "GMT -03:00 Santa Isabel", "D;0;0;0;0;0;0|0;0|D;0;0;0;0;0;0|0;0|" },
            { "GMT -02:00 Mid-Atlantic", "D;-120;10;1;7;2;7200|0;0|D;-120;3;6;7;2;21600|0;0|" },
            { "GMT -01:00 Cabo Verde Is.", "D;-60;10;6;7;2;0|0;0|D;0;3;6;7;2;3600|0;0|" },
            { "GMT -01:00 Azores", "D;0;0;0;0;0;0|0;0|D;0;0;0;0;0;0|0;0|" },
            { "GMT +00:00 Casablanca", "D;0;0;0;0;0;0|0;0|D;0;0;0;0;0;0|0;0|" },
            { "GMT +00:00 Coordinated Universal Time", "D;0;10;6;7;2;3600|0;0|D;60;3;6;7;2;7200|0;0|" },
            { "GMT +00:00 Dublin, Edinburgh, Lisbon, London", "D;0;0;0;0;0;0|0;0|D;0;0;0;0;0;0|0;0|" },
            { "GMT +00:00 Monrovia, Reykjavik", "D;0;0;0;0;0;0|0;0|D;0;0;0;0;0;0|0;0|" },
            { "GMT +01:00 Amsterdam, Berlin, Bern, Rome, Stockholm, Vienna", "D;0;10;6;7;2;3600|0;0|D;60;3;6;7;2;7200|0;0|" },
            { "GMT +01:00 Belgrade, Bratislava, Budapest, Ljubljana, Prague", "D;0;10;6;7;2;3600|0;0|D;60;3;6;7;2;7200|0;0|" },
            { "GMT +01:00 Brussels, Copenhagen, Madrid, Paris", "D;0;10;6;7;2;3600|0;0|D;60;3;6;7;2;7200|0;0|" },
            { "GMT +01:00 Sarajevo, Skopje, Warsaw, Zagreb", "D;0;10;6;7;2;3600|0;0|D;60;3;6;7;2;7200|0;0|" },
            { "GMT +01:00 West Central Africa", "D;0;4;6;7;2;0|0;0|D;60;3;6;7;2;3600|0;0|" },
            { "GMT +02:00 Amman", "D;0;10;0;4;2;0|0;0|D;120;4;4;1;2;0|0;0|" },
            { "GMT +02:00 Athens, Bucharest", "D;0;10;5;8;2;3600|0;0|D;120;3;5;7;2;7200|0;0|" },
            { "GMT +02:00 Beirut", "D;0;10;0;0;2;0|0;0|D;120;3;4;7;2;1200|0;0|" },
            { "GMT +02:00 Cairo", "D;0;0;0;0;0;0|0;0|D;0;0;0;0;0;0|0;0|" },
            { "GMT +02:00 Chisinau", "D;0;10;5;3;2;9000|0;0|D;120;3;5;2;2;9000|0;0|" },
            { "GMT +02:00 Damascus", "D;0;0;0;0;0;0|0;0|D;120;10;5;7;2;7200|0;0|" },
            { "GMT +02:00 E. Europe", "D;0;0;0;0;0;0|0;0|D;120;3;5;7;2;7200|0;0|" },
            { "GMT +02:00 Eastern Standard Time (Mexico)", "D;-300;4;1;7;2;7200|0;0|D;-240;4;5;7;2;7200|0;0|" },
            { "GMT +02:00 Gaza, Hebron", "D;0;10;0;3;2;1200|0;0|D;120;4;4;1;2;1200|0;0|" },
            { "GMT +02:00 Harare, Pretoria", "D;0;0;0;0;0;0|0;0|D;120;3;4;7;2;7200|0;0|" },
            { "GMT +02:00 Helsinki, Kyiv, Riga, Sofia, Tallinn, Vilnius", "D;0;10;5;7;2;10800|0;0|D;120;3;5;6;2;14400|0;0|" },
            { "GMT +02:00 Jerusalem", "D;0;10;5;5;2;7200|0;0|D;120;3;5;5;2;7200|0;0|" },
            { "GMT +02:00 Kaliningrad", "D;0;10;6;7;2;10800|0;0|D;120;3;5;7;2;10800|0;0|" },
            { "GMT +02:00 Minsk", "D;0;10;6;7;2;10800|0;0|D;120;3;5;7;2;10800|0;0|" },
            { "GMT +02:00 Syria", "D;0;0;0;0;0;0|0;0|D;0;0;0;0;0;0|0;0|" },
            { "GMT +02:00 Tripoli", "D;0;10;5;5;2;3600|0;0|D;120;3;5;1;2;7200|0;0|" },
            { "GMT +02:00 Windhoek", "D;0;9;0;7;2;9000|0;0|D;120;4;0;1;2;9000|0;0|" },
            { "GMT +03:00 Baghdad", "D;0;10;0;4;2;10800|0;0|D;180;4;0;1;2;10800|0;0|" },
            { "GMT +03:00 Istanbul", "D;0;0;0;0;0;0|0;0|D;0;0;0;0;0;0|0;0|" },
            { "GMT +03:00 Kuwait, Riyadh", "D;0;0;0;0;0;0|0;0|D;0;0;0;0;0;0|0;0|" },
            { "GMT +03:00 Minsk", "D;0;0;0;0;0;0|0;0|D;0;0;0;0;0;0|0;0|" },
            { "GMT +03:00 Moscow, St. Petersburg, Volgograd", "D;0;10;6;5;2;10800|0;0|D;180;3;0;1;2;10800|0;0|" },
            { "GMT +03:00 Nairobi", "D;0;0;0;0;0;0|0;0|D;0;0;0;0;0;0|0;0|" },
            { "GMT +03:30 Teheran", "D;210;0;0;0;0;0|0;0|D;270;0;0;0;0;0|0;0|" },
            { "GMT +04:00 Abu Dhabi, Muscat", "D;0;0;0;0;0;0|0;0|D;0;0;0;0;0;0|0;0|" },
            { "GMT +04:00 Astrakhan, Ulyanovsk", "D;0;0;0;0;0;0|0;0|D;0;0;0;0;0;0|0;0|" },
            { "GMT +04:00 Baku", "D;0;10;6;7;2;14400|0;0|D;240;2;0;7;2;14400|0;0|" },
            { "GMT +04:00 Izhevsk, Samara", "D;0;0;0;0;0;0|0;0|D;0;0;0;0;0;0|0;0|" },
            { "GMT +04:00 Port Louis", "D;0;0;0;0;0;0|0;0|D;0;0;0;0;0;0|0;0|" },
            { "GMT +04:00 Tbilisi", "D;0;10;5;7;2;14400|0;0|D;240;3;6;7;2;100800|0;0|" },
            { "GMT +04:00 Yerevan", "D;0;0;0;0;0;0|0;0|D;0;0;0;0;0;0|0;0|" },
            { "GMT +04:30 Kabul", "D;270;0;0;0;0;0|0;0|D;330;0;0;0;0;0|0;0|" },
            { "GMT +05:00 Ashgabat, Tashkent", "D;0;0;0;0;0;0|0;0|D;0;0;0;0;0;0|0;0|" },
            { "GMT +05:00 Ekaterinburg", "D;0;0;0;0;0;0|0;0|D;0;0;0;0;0;0|0;0|" },
            { "GMT +05:00 Islamabad, Karachi", "D;0;0;0;0;0;0|0;0|D;0;0;0;0;0;0|0;0|" },
            { "GMT +05:00 Qyzylorda", "D;0;0;0;0;0;0|0;0|D;0;0;0;0;0;0|0;0|" },
            { "GMT +05:30 Chennai, Kolkata, Mumbai, New Delhi", "D;0;0;0;0;0;0|0;0|D;0;0;0;0;0;0|0;0|" },
            { "GMT +05:30 Sri Jayawardenepura", "D;0;0;0;0;0;0|0;0|D;0;0;0;0;0;0|0;0|" },
            { "GMT +05:45 Kathmandu", "D;0;0;0;0;0;0|0;0|D;0;0;0;0;0;0|0;0|" },
            { "GMT +06:00 Astana", "D;0;0;0;0;0;0|0;0|D;0;0;0;0;0;0|0;0|" },
            { "GMT +06:00 Dhaka", "D;0;0;0;0;0;0|0;0|D;0;0;0;0;0;0|0;0|" },
            { "GMT +06:00 Omsk", "D;0;0;0;0;0;0|0;0|D;0;0;0;0;0;0|0;0|" },
            { "GMT +06:30 Yangon (Rangoon)", "D;0;0;0;0;0;0|0;0|D;0;0;0;0;0;0|0;0|" },
            { "GMT +07:00 Bangkok, Hanoi, Jakarta", "D;0;0;0;0;0;0|0;0|D;0;0;0;0;0;0|0;0|" },
            { "GMT +07:00 Barnaul, Gorno-Altaysk", "D;0;0;0;0;0;0|0;0|D;0;0;0;0;0;0|0;0|" },
            { "GMT +07:00 Hovd", "D;0;9;6;7;2;3600|0;0|D;60;3;7;7;2;3600|0;0|" },
            { "GMT +07:00 Krasnoyarsk", "D;0;0;0;0;0;0|0;0|D;0;0;0;0;0;0|0;0|" },
            { "GMT +07:00 Novosibirsk", "D;0;0;0;0;0;0|0;0|D;0;0;0;0;0;0|0;0|" },
            { "GMT +07:00 Tomsk", "D;0;0;0;0;0;0|0;0|D;0;0;0;0;0;0|0;0|" },
            { "GMT +08:00 Beijing, Chongqing, Hong Kong, Urumqi", "D;0;0;0;0;0;0|0;0|D;0;0;0;0;0;0|0;0|" },
            { "GMT +08:00 Irkutsk", "D;0;0;0;0;0;0|0;0|D;0;0;0;0;0;0|0;0|" },
            { "GMT +08:00 Kuala Lumpur, Singapore", "D;0;0;0;0;0;0|0;0|D;0;0;0;0;0;0|0;0|" },
            { "GMT +08:00 Perth", "D;0;0;0;0;0;0|0;0|D;0;0;0;0;0;0|0;0|" },
            { "GMT +08:00 Taipei", "D;0;0;0;0;0;0|0;0|D;0;0;0;0;0;0|0;0|" },
            { "GMT +08:00 Ulaanbaatar", "D;480;3;6;7;2;7200|0;0|D;540;3;7;7;2;7200|0;0|" },
            { "GMT +08:45 Eucla", "D;0;0;0;0;0;0|0;0|D;0;0;0;0;0;0|0;0|" },
            { "GMT +09:00 Chita", "D;0;0;0;0;0;0|0;0|D;0;0;0;0;0;0|0;0|" },
            { "GMT +09:00 Osaka, Sapporo, Tokyo", "D;0;0;0;0;0;0|0;0|D;0;0;0;0;0;0|0;0|" },
            { "GMT +09:00 Pyongyang", "D;0;0;0;0;0;0|0;0|D;0;0;0;0;0;0|0;0|" },
            { "GMT +09:00 Seoul", "D;540;3;6;7;2;7200|0;0|D;600;11;7;1;2;10800|0;0|" },
            { "GMT +09:00 Yakutsk", "D;0;0;0;0;0;0|0;0|D;0;0;0;0;0;0|0;0|" },
            { "GMT +09:30 Adelaide", "D;570;11;7;1;2;9000|0;0|D;630;3;5;1;2;10800|0;0|" },
            { "GMT +09:30 Darwin", "D;0;0;0;0;0;0|0;0|D;0;0;0;0;0;0|0;0|" },
            { "GMT +10:00 Brisbane", "D;0;0;0;0;0;0|0;0|D;0;0;0;0;0;0|0;0|" },
            { "GMT +10:00 Guam, Port Moresby", "D;0;0;0;0;0;0|0;0|D;0;0;0;0;0;0|0;0|" },
            { "GMT +10:00 Hobart", "D;600;9;7;2;2;3600|0;0|D;660;3;7;1;2;10800|0;0|" },
            { "GMT +10:00 Solomon Is., New Caledonia", "D;0;0;0;0;0;0|0;0|D;0;0;0;0;0;0|0;0|" },
            { "GMT +10:00 Vladivostok", "D;0;0;0;0;0;0|0;0|D;0;0;0;0;0;0|0;0|" },
            { "GMT +11:00 Canberra, Melbourne, Sydney", "D;0;0;0;0;0;0|0;0|D;0;0;0;0;0;0|0;0|" },
            { "GMT +11:00 Chokurdakh", "D;0;0;0;0;0;0|0;0|D;0;0;0;0;0;0|0;0|" },
            { "GMT +11:00 Magadan", "D;0;0;0;0;0;0|0;0|D;0;0;0;0;0;0|0;0|" },
            { "GMT +11:00 Norfolk Is.", "D;0;0;0;0;0;0|0;0|D;0;0;0;0;0;0|0;0|" },
            { "GMT +11:00 Sakhalin", "D;0;0;0;0;0;0|0;0|D;0;0;0;0;0;0|0;0|" },
            { "GMT +12:00 Anadyr, Petropavlovsk-Kamchatsky", "D;0;0;0;0;0;0|0;0|D;0;0;0;0;0;0|0;0|" },
            { "GMT +12:00 Auckland, Wellington", "D;0;9;6;7;2;3600|0;0|D;60;4;1;1;2;10800|0;0|" },
            { "GMT +13:00 Fiji", "D;0;11;1;1;2;7200|0;0|D;0;1;3;1;2;7200|0;0|" },
            { "GMT +13:00 Nukualofa", "D;0;4;0;1;2;0|0;0|D;780;10;0;1;2;7200|0;0|" },
            { "GMT +13:00 Samoa", "D;0;9;6;7;2;7200|0;0|D;60;2;1;7;2;7200|0;0|" },
            { "GMT +14:00 Kiritimati", "D;0;0;0;0;0;0|0;0|D;0;0;0;0;0;0|0;0|" },
        };

        /// <summary>
        /// The only stored form of the system time zone; IntegritiTimeZone is marked XmlIgnore, so
        /// XML serialization writes and reads this string instead. Any text may be stored here, and
        /// bad text is not rejected until IntegritiTimeZone is read.
        /// </summary>
        public string IntegritiTimeZoneSerialized { get; set; }

        /// <summary>
        /// Computed on every access from IntegritiTimeZoneSerialized, so each read parses the
        /// string again and returns a fresh object rather than a cached one.
        /// </summary>
        [Label("When a Dormakaba Controller uses this Time Zone, 'Dormakaba Time Zone' will be used in BCOMM for Keyplans and Doors")]
        [System.Xml.Serialization.XmlIgnore]
        [System.ComponentModel.DataAnnotations.Display(Name = "Integriti Time Zone")]
        public TimeZoneInfo IntegritiTimeZone
        {
            // Never throws: every failing path returns TimeZoneInfo.Local, so a missing or corrupt
            // value silently reads as the machine's own zone while the stored string stays
            // unchanged.
            get
            {
                // Both null and blank or whitespace text fall back to the local zone; the second
                // test also covers null on its own.
                if (IntegritiTimeZoneSerialized == null)
                    return TimeZoneInfo.Local;
                if (string.IsNullOrWhiteSpace(IntegritiTimeZoneSerialized))
                    return TimeZoneInfo.Local;
                // The catch swallows every exception type from parsing, not only format errors.
                try
                {
                    // Expects text in the format produced by ToSerializedString, as written by the
                    // setter below.
                    return TimeZoneInfo.FromSerializedString(IntegritiTimeZoneSerialized);
                }
                catch (Exception)
                {
                    // Falling back here means the value round-trips differently: reading and then
                    // setting the property would overwrite the unreadable string with the local
                    // zone's serialized form.
                    return TimeZoneInfo.Local;
                }
            }
            // Assigning null throws a NullReferenceException from the ToSerializedString call;
            // there is no path that resets the stored string to null through this property.
            set { IntegritiTimeZoneSerialized = value.ToSerializedString(); }
        }

        /// <summary>
        /// Used wherever the object is shown as text; it reads IntegritiTimeZone, so it shows the
        /// local zone whenever the stored string is missing or bad.
        /// </summary>
        public override String ToString()
        {
            // TimeZoneInfo.ToString returns the zone's display name, and the table key follows in
            // parentheses; for example, with DormakabaTimeZone set to "GMT -06:00 Saskatchewan"
            // the result ends in " (GMT -06:00 Saskatchewan)". A null table key leaves the
            // parentheses empty.
            return String.Format("{0} ({1})", IntegritiTimeZone, DormakabaTimeZone);
        }


        /// <summary>
        /// Parameterless, so XML deserialization can create the object; the deserializer then sets
        /// the stored properties, and those values replace this default.
        /// </summary>
        public DormakabaTimeZoneConversion()
        {
            // Searches the table's display names for the text "Eastern", matched case-sensitively.
            // Two keys match, the US & Canada entry and the Mexico entry, and FirstOrDefault takes
            // whichever the enumeration yields first. If no key contained "Eastern", the property
            // would be set to null.
            DormakabaTimeZone = DormakabaTimeZones.ToDictionary(k => k.Key, k => k.Key).Keys.Where(x => x.Contains("Eastern")).FirstOrDefault();
        }
    }
}
