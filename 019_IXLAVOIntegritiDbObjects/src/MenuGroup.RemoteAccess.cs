using IXLAVO.ORM.Mapping;
using IXLAVO.Util.Translation;
using IXLAVO.ORM.Entity.Changes;

namespace IXLAVO.Integriti.DbObjects
{
    public partial class MenuGroup : GlobalEntity
    {
        //--------------------------------------------------

        [Column, IRDisplayName("Lock Door"), IRDescription("This user has permission to lock doors remotely."), IRCategory("Remote Access Permissions")]
        public bool DoorLock { get; set; }

        //--------------------------------------------------

        [Column, IRDisplayName("Unlock Door"), IRDescription("This user has permission to unlock doors remotely."), IRCategory("Remote Access Permissions")]
        public bool DoorUnlock { get; set; }

        //--------------------------------------------------

        [Column, IRDisplayName("Siren"), IRDescription("This user has permission to control sirens remotely."), IRCategory("Remote Access Permissions")]
        public bool Siren { get; set; }

        //--------------------------------------------------

        [Column, IRDisplayName("CommsTask Control"), IRDescription("This user has permission to enable or disable communications tasks remotely."), IRCategory("Remote Access Permissions")]
        public bool CommsTaskControl { get; set; }

        //--------------------------------------------------

        [Column, IRDisplayName("Adjust Count"), IRDescription("This user has permission to adjust count values remotely."), IRCategory("Remote Access Permissions")]
        public bool AdjustCount { get; set; }

        //--------------------------------------------------

        [Column, IRDisplayName("Secure Allowed"), IRDescription("This user has permission to secure lift floors remotely."), IRCategory("Remote Access Permissions")]
        public bool SecureAllowed { get; set; }

        //--------------------------------------------------

        [Column, IRDisplayName("Free Access Allowed"), IRDescription("This user has permission to put lift floors in to free access remotely."), IRCategory("Remote Access Permissions")]
        public bool FreeAccessAllowed { get; set; }

        //--------------------------------------------------

        [Column, IRDisplayName("Installer Access"), IRDescription("This user has permission to access Installer programming."), IRCategory("Remote Access Permissions")]
        public bool InstallerAccess { get; set; }

        //-------------------------------------------------- 
        
        [Column, IRDisplayName("Review Level"), IRDescription("Select the Review Level required for Users with this Menu Group.   This option determines the amount of detail that will be included in the Review log."), IRCategory("Review")]
        public ReviewBase.Levels ReviewLevel { get; set; }

        //--------------------------------------------------

        [IRDisplayName("Review Classification"), IRDescription("This further filters displayed review based on type of review event."), Composition, ManyToOne(ColumnName = "ReviewClassificationFlags_ID"), IRCategory("Review")]
        public ReviewClassificationFlags ReviewClassification { get; set; }

        //--------------------------------------------------

        [Column, IRDisplayName("Ack Message"), IRDescription("The User is allowed to acknowledge alarm messages in the Areas that they have permission to turn Off."), IRCategory("Message Acknowledge")]
        public bool AckClearLatch { get; set; }
    }
}
