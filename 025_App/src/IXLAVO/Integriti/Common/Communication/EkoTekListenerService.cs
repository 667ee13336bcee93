/*
 * Holds the configuration of the EkoTek log listener and the data for hardware still waiting to be
 * associated. EkoTekListenerSettings carries the listening port, the four flag sets that decide
 * which alarm, maintenance and paging logs are processed, and switches for location updates. Its
 * static GetCustomFieldPredicate builds a query filter that finds Users, Areas or Locations whose
 * EkoTek custom field contains a given id. EkoTekServiceData keeps the unassociated pager fobs and
 * repeaters and looks one up by its combined hardware and serial number.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using App.Mqtt;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.ORM;
using IXLAVO.Util.Translation;

namespace IXLAVO.Integriti.Common.Communication
{
    public class EkoTekListenerSettings : CommunicationServiceSettings
    {
        [IRCategory("Connection Settings")]
        [IRDescription("The Port on which the Listener will listen for Logs from an EkoTek System. \nDefault Port: 514")]
        [IRDisplayName("Listening Port")]
        public Int32 ListeningPort { get; set; } = 514;
        /// <summary>
        /// Every flag in these sets starts false, so a fresh settings object processes no alarm,
        /// maintenance or paging log until flags are switched on.
        /// </summary>
        public EkoTekListenerSettings()
        {
            ValidAlarmReasons = new EkoTekAlarmReasons() as EkoTekAlarmReasons;
            ValidAlarmTypes = new EkoTekAlarmTypes() as EkoTekAlarmTypes;
            ValidMaintenanceTypes = new EkoTekMaintenanceTypes() as EkoTekMaintenanceTypes;
            ValidPagingTypes = new EkoTekPagingTypes() as EkoTekPagingTypes;
        }

        /// <summary>
        /// These are the custom field names read by GetCustomFieldPredicate: EkoTekSerialNo for
        /// Locations, EkoTekRepeaterList for Areas and EkoTekHardwareNo for Users. They are public,
        /// non-readonly statics looked up by name through reflection, so renaming one breaks the
        /// predicate, and reassigning one changes what later evaluations read.
        /// </summary>
        public static string EKOTEK_LOCATION_CF_KEYNAME = "EkoTekSerialNo";
        public static string EKOTEK_AREA_CF_KEYNAME = "EkoTekRepeaterList";
        public static string EKOTEK_USER_CF_KEYNAME = "EkoTekHardwareNo";
        /// <summary>
        /// Builds x =&gt; (x is User &amp;&amp; StringCF(x, user key).Contains(id)) || (x is Area
        /// &amp;&amp; StringCF(x, area key).Contains(id)) || (x is Location &amp;&amp; StringCF(x,
        /// location key).Contains(id)). The type test comes first in each branch, so StringCF is
        /// only reached for the matching type, and any other Entity gives false. Contains is a
        /// substring test, so id "12" matches a field value "A123", and one id can match an Area
        /// whose repeater list holds several entries.
        /// </summary>
        public static System.Linq.Expressions.Expression<Func<Entity, bool>> GetCustomFieldPredicate(string id)
        {
            // The id is stored in a field of a constant IdCapture object rather than as a plain
            // constant, so the tree reads it as a member access, the same shape a lambda closing
            // over a local variable would have.
            IdCapture capture = new IdCapture { id = id };
            System.Linq.Expressions.ParameterExpression param = System.Linq.Expressions.Expression.Parameter(typeof(Entity), "x");
            return System.Linq.Expressions.Expression.Lambda<Func<Entity, bool>>(
                System.Linq.Expressions.Expression.OrElse(
                    System.Linq.Expressions.Expression.OrElse(
                        System.Linq.Expressions.Expression.AndAlso(
                            System.Linq.Expressions.Expression.TypeIs(param, typeof(User)),
                            System.Linq.Expressions.Expression.Call(
                                    System.Linq.Expressions.Expression.Call(null, typeof(LinqHelper).GetMethod("StringCF", System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic, null, new Type[] { typeof(DBObject), typeof(string) }, null), param, System.Linq.Expressions.Expression.Field(null, typeof(EkoTekListenerSettings).GetField("EKOTEK_USER_CF_KEYNAME"))),
                                    typeof(string).GetMethod("Contains", new Type[] { typeof(string) }),
                                    System.Linq.Expressions.Expression.Field(System.Linq.Expressions.Expression.Constant(capture), "id"))),
                        System.Linq.Expressions.Expression.AndAlso(
                            System.Linq.Expressions.Expression.TypeIs(param, typeof(Area)),
                            System.Linq.Expressions.Expression.Call(
                                
                                    System.Linq.Expressions.Expression.Call(null, typeof(LinqHelper).GetMethod("StringCF", System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic, null, new Type[] { typeof(DBObject), typeof(string) }, null), param, System.Linq.Expressions.Expression.Field(null, typeof(EkoTekListenerSettings).GetField("EKOTEK_AREA_CF_KEYNAME"))),
                                    typeof(string).GetMethod("Contains", new Type[] { typeof(string) }),
                                    System.Linq.Expressions.Expression.Field(System.Linq.Expressions.Expression.Constant(capture), "id")))),
                    System.Linq.Expressions.Expression.AndAlso(
                        System.Linq.Expressions.Expression.TypeIs(param, typeof(Location)),
                        System.Linq.Expressions.Expression.Call(
                                    System.Linq.Expressions.Expression.Call(null, typeof(LinqHelper).GetMethod("StringCF", System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic, null, new Type[] { typeof(DBObject), typeof(string) }, null), param, System.Linq.Expressions.Expression.Field(null, typeof(EkoTekListenerSettings).GetField("EKOTEK_LOCATION_CF_KEYNAME"))),
                                    typeof(string).GetMethod("Contains", new Type[] { typeof(string) }),
                                    System.Linq.Expressions.Expression.Field(System.Linq.Expressions.Expression.Constant(capture), "id")))),
                    param
                );
        }
        [IRDescription("If set, Repeaters added to the Area/Repeater List are automatically associated with Areas whose name matches the beginning of the Repeater.\n\nAn Area's name is a match with a repeater if it starts with 'EkoTek', and is the beginning of a given repeater's name. The repeater's name can be followed by anything else")]
        [IRDisplayName("Auto Associate Areas With Repeaters")]
        [IRCategory("Mapping Settings")]
        public bool AutoAssociateAreasWithRepeaters { get; set; }

        [IRDescription("Select Alarm Reasons that, if enabled, will be received and processed by the Eko Tek Listener.")]
        [IRCategory("Log Settings")]
        [IRDisplayName("Alarm Log Reasons To Listen To")]
        public EkoTekAlarmReasons ValidAlarmReasons { get; set; }
        [IRCategory("Log Settings")]
        [IRDisplayName("Alarm Log Types To Listen To")]
        [IRDescription("Select Alarm Types that, if enabled, will be received and processed by the Eko Tek Listener.")]
        public EkoTekAlarmTypes ValidAlarmTypes { get; set; }

        [IRDisplayName("Maintenance Log Types To Listen To")]
        [IRCategory("Log Settings")]
        [IRDescription("Select Maintenance Types that, if enabled, will be received and processed by the Eko Tek Listener.")]
        public EkoTekMaintenanceTypes ValidMaintenanceTypes { get; set; }
        [IRCategory("Log Settings")]
        [IRDescription("Select Pager Types that, if enabled, will be received and processed by the Eko Tek Listener.")]
        [IRDisplayName("Pager Log Types To Listen To")]
        public EkoTekPagingTypes ValidPagingTypes { get; set; }

        [IRDescription("If enabled, the listener will receive and process Location Update logs.")]
        [IRDisplayName("Listen For Location Updates")]
        [IRCategory("Log Settings")]
        public bool ListenForLocationUpdates { get; set; }

        [IRDisplayName("Generate Review From Location Updates")]
        [IRCategory("Log Settings")]
        [IRDescription("If enabled, the listener will additionally generate Review when receiving Location Update Logs.")]
        public bool GenerateReviewFromLocationUpdates { get; set; }

        /// <summary>
        /// Holds the id captured by GetCustomFieldPredicate. Each call creates its own instance, so
        /// predicates built for different ids share no state.
        /// </summary>
        private sealed class IdCapture
        {
            public string id;
        }
    }

    [Serializable()]
    public class EkoTekServiceData
    {
        /// <summary>
        /// Both lists start empty so FindUnassociatedHardware can search a new instance without
        /// null checks; the public setters can still replace them.
        /// </summary>
        public EkoTekServiceData()
        {
            UnassociatedPagerFobs = new List<EkoTekUnassociatedPagerFob>();
            UnassociatedRepeaters = new List<EkoTekUnassociatedRepeater>();
        }
        public List<EkoTekUnassociatedPagerFob> UnassociatedPagerFobs { get; set; }
        public List<EkoTekUnassociatedRepeater> UnassociatedRepeaters { get; set; }


        /// <summary>
        /// Matches on HardwareNo followed directly by SerialNo, so HardwareNo "AB" with SerialNo
        /// "123" matches "AB123", and a null part counts as empty. Pager fobs are searched before
        /// repeaters and the first match wins, so an entry in both lists is returned as a pager
        /// fob. Null is returned when nothing matches.
        /// </summary>
        public UnassociatedHardware FindUnassociatedHardware(string hardwareSerialNumber)
        {

            var pairingInfo = UnassociatedPagerFobs.Where(p => p.HardwareNo + p.SerialNo == hardwareSerialNumber).FirstOrDefault();
            if (pairingInfo != null) return pairingInfo;
            return UnassociatedRepeaters.Where(p => p.HardwareNo + p.SerialNo == hardwareSerialNumber).FirstOrDefault();
        }
    }
}
