using Integration.Common;
using PluginSupport;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using IXLAVO.Util.Translation;

namespace BASIPPlugin
{
    /// <summary>
    /// Command data for opening one door lock on the intercom station, with the lock chosen by the
    /// operator in the command settings.
    /// </summary>
    public class BASIPControlIntercomDoorCommandData : BaseCommand
    {
        public BASIPControlIntercomDoorCommandData()
        {
        }

        [Category("Command Settings")]
        [IRDisplayName("Select which lock to open.")]
        [DisplayName("Lock Number")]
        public LockNumber Lock { get; set; }
    }
}
