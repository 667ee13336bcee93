using System;
using IXLAVO.ORM.Mapping;
using IXLAVO.Util.Translation;

namespace IXLAVO.Integriti.DbObjects
{
    /// <summary>
    /// This QPair type can refer to only Menu Groups or Door Types or Areas or Custom LCD Terminal messages
    /// </summary>
    [Serializable]
    [Table]
    public class TerminalQPair : PermissionQPair
    {
        public TerminalQPair()
        {
        }

        /// <summary>
        /// Only Menu Groups, Door Types, Areas/Area lists and LCD Terminal Custom Messages may be referenced by the key
        /// </summary>
        [TypeFilter(typeof(MenuGroup), typeof(DoorType), typeof(Area), typeof(AreaList), typeof(LCDMessage))]
        public new Entity What
        {
            get { return base.What; }
            set
            {
                // The setter adds no checks of its own and stores the value through the base
                // property.
                base.What = value;
            }
        }
    }
}
