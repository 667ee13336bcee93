using Integration.Common;
using PluginSupport;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using IXLAVO.Util.Translation;

namespace BASIPPlugin
{
    public class BASIPSetVolumeCommandData : BaseCommand
    {
        /// <summary>
        /// Volume is limited to 1 to 6 and defaults to 3, the middle of that range.
        /// </summary>
        [Range(1, 6)]
        [Category("Command Settings")]
        [IRDisplayName("Select the value to set the volume of the selected Intercom Station to.")]
        [DisplayName("Volume")]
        public int Volume
        {
            get;
            set;
        } = 3;
        public BASIPSetVolumeCommandData()
        {
        }
    }
}
