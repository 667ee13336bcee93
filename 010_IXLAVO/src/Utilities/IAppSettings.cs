/*
 * Contract for reading settings by ConfigKey, typed or as string, with optional defaults, and for
 * writing strings back.
 */
namespace Utilities {
    public interface IAppSettings
    {
        /// <summary>
        /// A call that passes only a key binds to the overload below, since C# prefers candidates
        /// without omitted optional parameters.
        /// </summary>
        T GetValue<T>(ConfigKey key, T defaultValue = default(T));
        T GetValue<T>(ConfigKey key);
        string GetValue(ConfigKey key);
        string GetValue(ConfigKey key, string defaultValue);
        void SetValue(ConfigKey key, string value);
    }
}
