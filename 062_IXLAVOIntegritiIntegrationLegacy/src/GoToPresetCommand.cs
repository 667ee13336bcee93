/*
 * Carries one preset number as a BaseCommand subclass; any int is accepted without range checks.
 */
using System.ComponentModel;

namespace IXLAVO.Integriti.Integration.LegacyData
{
    public class GoToPresetCommand : BaseCommand
    {
        private int _preset;

        [DisplayName("Preset")]
        public int Preset
        {
            get => _preset;
            set => _preset = value;
        }
    }
}
