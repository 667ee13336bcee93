using IXLAVO.Integriti.Common.Licensing;
using IXLAVO.Integriti.SharedTypes.Exceptions;
using IXLAVO.Util;
using Scheduling;

namespace IXLAVO.Integriti.Scheduler.Actions
{
    /// <summary>
    /// The licence the actions check features against: the scheduler host's (IServiceContext.IsFeatureEnabled).
    /// </summary>
    internal sealed class IntegritiLicense
    {
        internal static IntegritiLicense CurrentValidatedLicense { get; } = new IntegritiLicense();

        internal void RequiresFeature(FeatureType feature)
        {
            if (!SchedulerService.Instance.SchedulerEnvironment.IsFeatureEnabled(feature))
            {
                throw new LicensingException(TS.TranslateFS("Your License does not allow this feature: '{0}'", EnumDescriptionTypeConverter.GetEnumDescription(feature)));
            }
        }
    }
}
