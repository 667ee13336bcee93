// The Skycommand control rights a menu group grants; the Skycommandship user sync (020 UserSyncService)
// links a user to Skycommand only when one of the user's menu groups allows one of them.
using IXLAVO.ORM.Mapping;

namespace IXLAVO.Integriti.DbObjects
{
    public partial class MenuGroup
    {
        [Column()]
        public bool SkycommandAreas { get; set; }

        [Column()]
        public bool SkycommandDoors { get; set; }

        [Column()]
        public bool SkycommandInputs { get; set; }

        [Column()]
        public bool SkycommandOutputs { get; set; }

        [Column()]
        public bool SkycommandAuxiliaries { get; set; }

        [Column()]
        public bool SkycommandLifts { get; set; }

        [Column()]
        public bool SkycommandVariables { get; set; }
    }
}
