/*
 * Carries a camera output name as a BaseCommand subclass, labelled Output Name in property grids,
 * stored unchanged.
 */
using System.ComponentModel;

namespace IXLAVO.Integriti.Integration.LegacyData
{
    public class MilestoneCameraOutputCommand : BaseCommand
    {
        private string _outputName;

        [DisplayName("Output Name")]
        public string OutputName
        {
            get => _outputName;
            set => _outputName = value;
        }
    }
}
