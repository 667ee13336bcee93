/*
 * Adds four plain auto-property booleans for door tongues 5 through 8 to ControlModule, each with
 * the same pair of PropertyVisibility attributes keyed on ModuleType and DeviceType.
 */
using System.ComponentModel.DataAnnotations.Schema;
using IXLAVO.ORM.Mapping;
using IXLAVO.Util.Translation;
using PostSharp.Patterns.Diagnostics;


namespace IXLAVO.Integriti.DbObjects
{
    public partial class ControlModule : LANModuleBase, IDoorAccessModule, IDynamicPropertyVisibility
    {

        /// <summary>
        /// The two attributes stack, one per dependency property, and the ModuleType rule lists
        /// DOOR_ACCESS and STANDARD_I_O in one semicolon-separated string.
        /// </summary>
        [PropertyVisibility(DependencyProperty = "ModuleType", RequiredValues = "DOOR_ACCESS;STANDARD_I_O")]
        [PropertyVisibility(DependencyProperty = "DeviceType", RequiredValues = "CONTROL")]
        public bool depricated_Door5Tongue { get; set; }

        [PropertyVisibility(DependencyProperty = "ModuleType", RequiredValues = "DOOR_ACCESS;STANDARD_I_O")]
        [PropertyVisibility(DependencyProperty = "DeviceType", RequiredValues = "CONTROL")]
        public bool depricated_Door6Tongue { get; set; }

        [PropertyVisibility(DependencyProperty = "ModuleType", RequiredValues = "DOOR_ACCESS;STANDARD_I_O")]
        [PropertyVisibility(DependencyProperty = "DeviceType", RequiredValues = "CONTROL")]
        public bool depricated_Door7Tongue { get; set; }

        /// <summary>
        /// The visibility rules match doors 5 to 7, so changing a condition means editing all four
        /// properties alike.
        /// </summary>
        [PropertyVisibility(DependencyProperty = "ModuleType", RequiredValues = "DOOR_ACCESS;STANDARD_I_O")]
        [PropertyVisibility(DependencyProperty = "DeviceType", RequiredValues = "CONTROL")]
        public bool depricated_Door8Tongue { get; set; }
    }
}
