/*
 * Holds the SMS command permissions, the SMS alarm rate limit and the SIA sending flags for a GSM
 * comms task as plain settable properties with no logic of their own. Every one of the eleven
 * properties carries a Column attribute plus category, display name and description attributes, so
 * each member serves both the ORM mapping and the property display. The members fall under two
 * categories, "Action Control Options" and "SIA".
 */
namespace IXLAVO.Integriti.DbObjects;

using IXLAVO.ORM.Mapping;
using IXLAVO.Util.Translation;
using IXLAVO.ORM;

/// <summary>
/// Provides configurable control options for a GSM Comms Task.
/// </summary>
public partial class GsmCTProgramming : CommsTaskProgramming, IDynamicPropertyVisibility
{
    /// <summary>
    /// Each flag in this category is an independent boolean, and nothing in this class links one to
    /// another; for example, Allow_restricted_status is set apart from Allow_status_query.
    /// </summary>
    [IRCategory("Action Control Options")]
    [IRDisplayName("Allow isolate")]
    [Column]
    [IRDescription("Allow Input Isolate control")]
    public bool Allow_isolate_cmnd { get; set; }
    
    [IRCategory("Action Control Options")]
    [IRDisplayName("Allow Reset")]
    [Column]
    [IRDescription("Allow the SMS alarms queue to be reset. This will skip all buffered SMS alarms")]
    public bool Allow_reset_sms_cmnd { get; set; }
    
    [IRCategory("Action Control Options")]
    [IRDisplayName("Allow Named Actions")]
    [Column]
    [IRDescription("Allow Named Action (paction) control")]
    public bool Allow_paction_cmnd { get; set; }
    
    [IRCategory("Action Control Options")]
    [IRDisplayName("Allow Aux Control")]
    [Column]
    [IRDescription("Allow AUX control")]
    public bool Allow_aux_cmnd { get; set; }
    
    [IRCategory("Action Control Options")]
    [IRDisplayName("Allow Status Query")]
    [Column]
    [IRDescription("Allow querying the status of any entity")]
    public bool Allow_status_query { get; set; }
    
    [IRCategory("Action Control Options")]
    [IRDisplayName("Allow On Control")]
    [Column]
    [IRDescription("Allow controlling entities ON")]
    public bool Allow_on_control { get; set; }
    
    [IRCategory("Action Control Options")]
    [IRDisplayName("Allow Off Control")]
    [Column]
    [IRDescription("Allow controlling entities OFF")]
    public bool Allow_off_control { get; set; }
    
    [IRCategory("Action Control Options")]
    [IRDisplayName("Allow Restricted Status")]
    [Column]
    [IRDescription("Allow status query of entities that the user has permission to")]
    public bool Allow_restricted_status { get; set; }
    
    /// <summary>
    /// Stored as a byte, so the limit ranges only from 0 to 255 messages per 60 seconds; an
    /// unchecked cast of 300 would store 44.
    /// </summary>
    [IRCategory("Action Control Options")]
    [IRDisplayName("Maximum Messages")]
    [Column]
    [IRDescription("Maximum SMS Alarm messages allowed to be sent in a 60 second period. Note that messages will bank up if they are occurring faster than this rate.")]
    public byte MaximumMessages { get; set; }
    
    /// <summary>
    /// The SIA flags form their own category, separate from the SMS command options above.
    /// </summary>
    [IRCategory("SIA")]
    [IRDisplayName("Real Time Clock Modifier")]
    [Column]
    [IRDescription("Enable to send real time clock modifier.")]
    public bool SIASendRTC { get; set; }
    
    [IRCategory("SIA")]
    [IRDisplayName("ASCII")]
    [Column]
    [IRDescription("Enable to send data in the ASCII form.")]
    public bool SIASendASCII { get; set; }

}
