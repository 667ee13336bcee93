using System.ComponentModel;
using System.ComponentModel.DataAnnotations;

namespace SaltoPlugin
{
    public partial class SaltoGenericDeviceData
    {
        [DisplayName("Remove Leading Zeros From Hex Card")]
        [Category("Entity Syncing")]
        [Display(GroupName = "Entity Syncing/")]
        [Description("If set, leading zeros are removed from the hex Card Serial Number of a User's card when synchronised to the Salto System.")]
        public bool RemoveLeadingZeroFromHexCard { get; set; }
    }
}
