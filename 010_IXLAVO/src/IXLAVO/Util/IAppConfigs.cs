/*
 * Looks up configuration by key, either converted to a type or as a string, with optional
 * defaults. It can also override a setting with a string value.
 */
namespace IXLAVO.Util
{
    public interface IAppConfigs
    {
        T GetConfiguration<T>(AppConfigKeyName keyName, T defaultValue = default);
        T GetConfiguration<T>(AppConfigKeyName keyName);
        string GetConfiguration(AppConfigKeyName keyName);
        string GetConfiguration(AppConfigKeyName keyName, string defaultValue);
        void OverrideSetting(AppConfigKeyName keyName, string settingValue);
    }
}
