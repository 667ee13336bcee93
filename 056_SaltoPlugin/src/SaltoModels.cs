/*
 * Plain data classes define how users, zones and groups, plus their door, zone and group links,
 * are written to and read from XML by XmlSerializer. Each scalar property becomes a child element
 * named after the property, unless an XmlElement attribute gives it a dotted name. Each list
 * becomes a wrapper element named by its XmlArray attribute, holding one element per entry named
 * by the entry class's XmlType. Flags are stored as ints and dates as strings. The XmlIgnore
 * helpers in the user class turn these into bool and DateTimeOffset values in memory without
 * adding any elements.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;

namespace SaltoPlugin
{
    [QueueForSaltoSync("users")]
    public partial class SaltoDBUser
    {
        #region XML properties (public, Exported)

        public string ExtUserID { get; set; }
        public string Title { get; set; }
        public string FirstName { get; set; } 
        public string LastName { get; set; }
        public int UseADA { get; set; }
        public int UseAntipassback { get; set; } 
        public int UseLockCalendar { get; set; }
        public int CalendarID { get; set; }
        public string UserActivation { get; set; }
        /// <summary>
        /// The dotted element name replaces the property name in the XML. Renaming the C# property
        /// leaves the XML unchanged, but changing ElementName breaks both reading and writing of
        /// existing documents.
        /// </summary>
        [XmlElement(ElementName = "UserExpiration.Enabled")]
        public int UserExpirationEnabled { get; set; }
        public string UserExpiration { get; set; }  
        public int KeyExpirationDifferentFromUserExpiration { get; set; }
        [XmlElement(ElementName = "KeyRevalidation.UpdatePeriod")]
        public int KeyRevalidationUpdatePeriod { get; set; }
        [XmlElement(ElementName = "KeyRevalidation.UnitOfUpdatePeriod")]
        public int KeyRevalidationUnitOfUpdatePeriod { get; set; } 
        public int PINEnabled { get; set; }
        public string PINCode { get; set; }
        [XmlElement(ElementName = "AutoKeyEdit.ROMCode")]
        public string ROMCode { get; set; }
        public int CurrentKeyStatus { get; set; }
        public string PhoneNumber { get; set; }
        public int MobileAppType { get; set; }
        #endregion

        #region XML properties (syntactic sugar)

        /// <summary>
        /// XmlIgnore keeps these helpers out of both writing and reading. Each getter and setter
        /// goes straight through to an int property above, so the int stays the single stored
        /// value. Without XmlIgnore the same data would appear as an extra element.
        /// </summary>
        [XmlIgnore]
        public bool UseLockCalendarBool { get => UseLockCalendar == 0; set => UseLockCalendar = value ? 0 : 1; }
        [XmlIgnore]
        public bool UseADABool { get => UseADA == 1; set => UseADA = value ? 1 : 0; }
        [XmlIgnore]
        public bool UseAntipassbackBool { get => UseAntipassback == 1; set => UseAntipassback = value ? 1 : 0; }
        [XmlIgnore]
        public bool UserExpirationEnabledBool { get => UserExpirationEnabled == 1; set => UserExpirationEnabled = value ? 1 : 0; }
        /// <summary>
        /// The getter calls DateTimeOffset.Parse on the stored string, so reading this throws when
        /// UserExpiration is null or cannot be parsed. The setter converts to UTC first, then
        /// writes milliseconds and a literal Z. The quoted colons keep the separator fixed under
        /// any culture. For example, a time of 14:30:05.250 at offset +02:00 is stored as
        /// T12:30:05.250Z.
        /// </summary>
        [XmlIgnore]
        public DateTimeOffset UserExpirationDTO { get => DateTimeOffset.Parse(UserExpiration); set => UserExpiration = value.ToUniversalTime().ToString("yyyy-MM-ddTHH':'mm':'ss.fff'Z'"); }
        [XmlIgnore]
        public bool KeyExpirationDifferentBool { get => KeyExpirationDifferentFromUserExpiration == 1; set => KeyExpirationDifferentFromUserExpiration = value ? 1 : 0; }
        #endregion

        #region XML mapping members (public, Exported)
        /// <summary>
        /// The list is null by default, so XmlSerializer leaves out the wrapper element entirely.
        /// An empty list would instead write an empty wrapper element. Each entry is written under
        /// the element name given by the XmlType on its class.
        /// </summary>
        [XmlArray("SaltoDB.AccessPermissionList.User_Door")]
        public List<SaltoDBUserDoorAccessPermission> DoorAccessPermissions { get; set; } = null;

        [XmlArray("SaltoDB.AccessPermissionList.User_Zone")]
        public List<SaltoDBUserZoneAccessPermission> ZoneAccessPermissions { get; set; } = null;

        [XmlArray("SaltoDB.MembershipList.User_Group")]
        public List<SaltoDBUserGroupMembership> GroupMemberships { get; set; } = null;
        #endregion
    }

    /// <summary>
    /// TypeName sets the element name of each entry inside the user's door permission wrapper.
    /// Incoming XML must use this same name, or those entries are not read back into the list.
    /// </summary>
    [XmlType(TypeName = "SaltoDB.AccessPermission.User_Door")]
    public class SaltoDBUserDoorAccessPermission
    {
        #region XML properties (public, Exported)

        public string ExtDoorID { get; set; }
        public int TimezoneTableID { get; set; }

        #endregion
    }

    [XmlType(TypeName = "SaltoDB.AccessPermission.User_Zone")]
    public class SaltoDBUserZoneAccessPermission
    {
        #region XML properties (public, Exported)

        public string ExtZoneID { get; set; }
        public int TimezoneTableID { get; set; }

        #endregion
    }

    [XmlType(TypeName = "SaltoDB.Membership.User_Group")]
    public class SaltoDBUserGroupMembership
    {
        #region XML properties (public, Exported)

        public string ExtGroupID { get; set; }

        #endregion
    }


    /// <summary>
    /// Zones follow the same shape as users: a string key, text fields, and a null-by-default list
    /// that ties doors to the zone by ExtDoorID.
    /// </summary>
    [QueueForSaltoSync("zones")]
    public class SaltoDBZone
    {
        #region XML properties (public, Exported)

        public string ExtZoneID { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }

        #endregion

        #region XML mapping members (public, Exported)

        [XmlArray("SaltoDB.MembershipList.Door_Zone")]
        public List<SaltoDBZoneDoorMembership> DoorMemberships { get; set; } = null;

        #endregion
    }

    [XmlType(TypeName = "SaltoDB.Membership.Door_Zone")]
    public class SaltoDBZoneDoorMembership
    {
        #region XML properties (public, Exported)

        public string ExtDoorID { get; set; }

        #endregion
    }


    [QueueForSaltoSync("groups")]
    public class SaltoDBGroup
    {
        #region XML properties (public, Exported)

        public string ExtGroupID { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }

        #endregion

        #region XML mapping members (public, Exported)

        /// <summary>
        /// Group permissions mirror the user's door and zone lists. They use Group_ wrapper and
        /// entry names, so the same ExtDoorID, ExtZoneID and TimezoneTableID fields appear under
        /// different element names.
        /// </summary>
        [XmlArray("SaltoDB.AccessPermissionList.Group_Door")]
        public List<SaltoDBGroupDoorAccessPermission> DoorAccessPermissions { get; set; } = null;

        [XmlArray("SaltoDB.AccessPermissionList.Group_Zone")]
        public List<SaltoDBGroupZoneAccessPermission> ZoneAccessPermissions { get; set; } = null;

        #endregion
    }

    [XmlType(TypeName = "SaltoDB.AccessPermission.Group_Door")]
    public class SaltoDBGroupDoorAccessPermission
    {
        #region XML properties (public, Exported)

        public string ExtDoorID { get; set; }
        public int TimezoneTableID { get; set; }

        #endregion
    }

    [XmlType(TypeName = "SaltoDB.AccessPermission.Group_Zone")]
    public class SaltoDBGroupZoneAccessPermission
    {
        #region XML properties (public, Exported)

        public string ExtZoneID { get; set; }
        public int TimezoneTableID { get; set; }

        #endregion
    }
}
