/*
 * Exposes to COM a permission set in which every flag reads false and every edit, add and delete
 * level reads 0.
 */
using System.Runtime.InteropServices;
using IXLAVO.Integriti;

namespace InsightInterfaceW
{
    [Guid("062C6C48-5A6C-44F9-850C-133357EBA5C5")]
    [ClassInterface(ClassInterfaceType.None)]
    public class SpecialPermissionW : ISpecialPermissionW
    {
        public SpecialPermissionW() { }

        public bool CanAdd { get { return false; } }
        public bool CanEdit { get { return false; } }
        public bool CanDelete { get { return false; } }

        public bool InstallerMode { get { return false; } }

        public bool CanEditRestricted { get { return false; } }

        public bool CanViewRestricted { get { return false; } }

        /// <summary>
        /// The three level properties are bytes, so they range 0..255, and here each one returns 0.
        /// </summary>
        public byte PE_EditLevel { get { return 0; } }

        public byte PE_AddLevel { get { return 0; } }

        public byte PE_DeleteLevel { get { return 0; } }
    }
}
