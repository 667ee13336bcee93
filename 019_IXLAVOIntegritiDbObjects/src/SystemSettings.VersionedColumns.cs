/*
 * Declares the database-mapped columns of this part of SystemSettings. Most properties carry a
 * DBColumn attribute that gives the stored column type and an AssemblyVersion value, and sometimes
 * an explicit column name that differs from the property name. Grouped regions cover two-factor
 * settings, security policies, user messaging and extra columns.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations.Schema;
using IXLAVO.ORM;
using IXLAVO.ORM.Mapping;
using IXLAVO.Util;
using IXLAVO.Util.Translation;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Table = IXLAVO.ORM.Mapping.TableAttribute;

namespace IXLAVO.Integriti.DbObjects
{
    public partial class SystemSettings : DBObject, IDynamicPropertyVisibility
    {
        /// <summary>
        /// Marked obsolete and LegacyOnly, this property holds a nullable enum but is declared to
        /// the column as int?, so a null value means no mode is set.
        /// </summary>
        [Obsolete("This property has been moved to Zone States -> Config. It is now defined there")]
        [InternalOnly, CodeSettable, DBColumn(typeof(int?), AssemblyVersion.AssemblyVersion_7_2_0_0), LegacyOnly]
        public ZoneStates.ZoneStateVisibilityMode? ZoneStateMode { get; set; }

        [CodeSettable, DBColumn(typeof(bool), AssemblyVersion.AssemblyVersion_7_5_0_6), SortableProperty]
        public bool LogActivationZoneState { get; set; }

        /// <summary>
        /// Unlike its neighbours, this property has no DBColumn or CodeSettable attribute.
        /// </summary>
        public string OAuthClientSecret_Encrypted { get; set; }

        /// <summary>
        /// The enum value is declared with a string column type rather than an integer type.
        /// </summary>
        [CodeSettable, DBColumn(typeof(string), AssemblyVersion.AssemblyVersion_7_3_0_0), SortableProperty]
        public TwoFactorAuthMode TwoFactorAuthMode { get; set; }

        [CodeSettable, DBColumn(typeof(string), AssemblyVersion.AssemblyVersion_7_3_0_0), SortableProperty]
        public string TwoFactorDuoAdminIKey { get; set; }

        /// <summary>
        /// The secret-key properties leave out SortableProperty, while the matching IKey and host
        /// properties keep it.
        /// </summary>
        [CodeSettable, DBColumn(typeof(string), AssemblyVersion.AssemblyVersion_7_3_0_0)]
        public string TwoFactorDuoAdminSKey { get; set; }

        [CodeSettable, DBColumn(typeof(string), AssemblyVersion.AssemblyVersion_7_3_0_0), SortableProperty]
        public string TwoFactorDuoAuthIKey { get; set; }

        [CodeSettable, DBColumn(typeof(string), AssemblyVersion.AssemblyVersion_7_3_0_0)]
        public string TwoFactorDuoAuthSKey { get; set; }

        [CodeSettable, DBColumn(typeof(string), AssemblyVersion.AssemblyVersion_7_3_0_0), SortableProperty]
        public string TwoFactorDuoHost { get; set; }

        #region Global And Default Security Policy

        /// <summary>
        /// The property name differs from its column, DefaultAccessCodeSecurityPolicyID. The column
        /// holds an ID while the property exposes a SecurityPolicy object.
        /// </summary>
        [InternalOnly]
        [DBColumn("DefaultAccessCodeSecurityPolicyID", typeof(SecurityPolicy), AssemblyVersion.AssemblyVersion_6_1_0_1), SortableProperty]
        public SecurityPolicy GlobalSecurityPolicy { get; set; }

        [InternalOnly]
        [DBColumn("DefaultSecurityPolicyID", typeof(SecurityPolicy), AssemblyVersion.AssemblyVersion_5_4_0_0), SortableProperty]
        public SecurityPolicy DefaultSecurityPolicy { get; set; }

        #endregion

        #region Communication Settings

        /// <summary>
        /// This maps to the CustomMsgForSendPIN column, so renaming the property leaves the stored
        /// column unchanged.
        /// </summary>
        [CodeSettable, DBColumn("CustomMsgForSendPIN", typeof(string), AssemblyVersion.AssemblyVersion_4_5_0_4), SortableProperty]
        public string CustomSendPINToUsersMessage { get; set; }

        [CodeSettable, DBColumn("UserMessageViaEmail", typeof(bool), AssemblyVersion.AssemblyVersion_2_7_2_2), SortableProperty]
        public bool UserMessageViaEmail { get; set; }

        /// <summary>
        /// The sender is declared as a CommunicationService column, named by its ID.
        /// </summary>
        [CodeSettable, DBColumn("UserMessageEmailSenderID", typeof(CommunicationService), AssemblyVersion.AssemblyVersion_6_2_0_0), SortableProperty]
        public CommunicationService UserMessageEmailSender { get; set; }
       
        [CodeSettable, DBColumn("UserMessageViaSMS", typeof(bool), AssemblyVersion.AssemblyVersion_2_7_2_2), SortableProperty]
        public bool UserMessageViaSMS { get; set; }

        [CodeSettable, DBColumn("UserMessageSMSSenderID", typeof(CommunicationService), AssemblyVersion.AssemblyVersion_6_2_0_0), SortableProperty]
        public CommunicationService UserMessageSMSSender { get; set; }


        #endregion

        #region ExtraColumns

        /// <summary>
        /// The whole list is declared as one string column. It starts as an empty list, so it is
        /// not null unless something assigns null. Browsable(false) hides it from property grids.
        /// </summary>
        [DBColumn("ExtraColumns", typeof(string), AssemblyVersion.AssemblyVersion_6_2_1_2), Browsable(false)]
        public List<ExtraColumnConfig> ExtraColumns { get; set; } = new List<ExtraColumnConfig>();

        #endregion
    }
}
