/*
 * Pairs a status intensity with a percent-complete value for display.
 */
namespace IXLAVO.Integriti.DbObjects
{
    public class StatusDisplayHint
    {
        public StatusDisplayHint(){}

        public StatusIntensity Intensity { get; set; }
        public int PercentComplete { get; set; }
    }
}
