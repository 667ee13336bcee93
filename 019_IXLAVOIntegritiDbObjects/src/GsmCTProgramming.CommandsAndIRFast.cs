/*
 * Stores the GSM comms-task programming settings: a dialler format, a reporting-attempt limit, SMS
 * command permission flags and IRFast option flags, plus a list of comment references. Through
 * IDynamicPropertyVisibility it gives out, by name, the properties that may be hidden: the comment
 * references and every IRFast flag.
 */
using IXLAVO.DbObjects.ViewModels;
using IXLAVO.Integriti.DbObjects.Presentation;
using IXLAVO.Integriti.Services.Localhost.ApplicationObjects.Admin.Schedules;
using IXLAVO.Integriti.Services.Host.Commands;
using IXLAVO.ORM.Mapping;
using IXLAVO.Util.Translation;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Xml.Serialization;

namespace IXLAVO.Integriti.DbObjects
{
    [Serializable]
    [TypeId(CommsTask.CommsTaskType.GSM)]
    [Table]
    [IRDisplayName("Comms Task Programming")]
	public partial class GsmCTProgramming : CommsTaskProgramming, IDynamicPropertyVisibility
	{
        /// <summary>
        /// Initialised to an empty list, so a newly built instance never holds null here.
        /// </summary>
        [Aggregated(typeof(CommsTaskCommentRef))]
	    public List<CommsTaskCommentRef> CommentReferences { get; set; } = new List<CommsTaskCommentRef>();

        public CommsTask.DiallerFormat Format { get; set; }
        /// <summary>
        /// Byte, so the stored limit runs from 0 to 255.
        /// </summary>
        public Byte Max_Reporting_Attempts { get; set; }
        /// <summary>
        /// A plain flag; nothing in this class makes the Allow_ flags below depend on it.
        /// </summary>
        public Boolean Enable_sms_control { get; set; }
        public Boolean Allow_help_cmnd { get; set; }
        public Boolean Allow_area_cmnd { get; set; }
        public Boolean Allow_isolate_cmnd { get; set; }
        public Boolean Allow_reset_sms_cmnd { get; set; }
        public Boolean Allow_paction_cmnd { get; set; }
        public Boolean Allow_aux_cmnd { get; set; }
        public Boolean Allow_status_query { get; set; }
        public Boolean Allow_on_control { get; set; }
        public Boolean IRFastKissDead300baud { get; set; }
        public Boolean IRFastKissDead { get; set; }
        public Boolean IRFastKissDead128 { get; set; }
        public Boolean IRFastCheckKiss { get; set; }
        public Boolean IRFast2300baud { get; set; }
        public Boolean IRFast300baud { get; set; }
        public Boolean IRFastC3Kmap { get; set; }
        public Boolean IRFastxmit_info { get; set; }
        public Boolean IRFastsave_time { get; set; }

        /// <summary>
        /// XmlSerializer skips this property, so it is neither written nor restored from XML.
        /// </summary>
        [XmlIgnore]
        public Boolean _V32_StartUpPass { get; set; }

        /// <summary>
        /// XmlSerializer needs a public parameterless constructor; defaults come from the property
        /// initialisers.
        /// </summary>
        public GsmCTProgramming()
        {
            
        }

        #region IDynamicPropertyVisibility Members

        /// <summary>
        /// Names are matched as strings, so renaming a listed property without updating its entry
        /// here breaks the match. Format, Max_Reporting_Attempts and the SMS flags are left out. A
        /// new list is built on each call.
        /// </summary>
        public List<string> GetHideableProperties()
        {
            return new List<string>
            {
                "CommentReferences",
                "IRFastKissDead300baud",
                "IRFastKissDead",
                "IRFastKissDead128",
                "IRFastCheckKiss",
                "IRFast2300baud",
                "IRFast300baud",
                "IRFastC3Kmap",
                "IRFastxmit_info",
                "IRFastsave_time"
            };
        }

        #endregion
    }
}
