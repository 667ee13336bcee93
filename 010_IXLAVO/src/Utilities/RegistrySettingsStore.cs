/*
 * Keeps one text value in the current user's registry, under the key named AppIdentity.MutexName
 * and the value DefaultTranslationLanguage, by calling RegistryHelper2.
 */
using Microsoft.Win32;
namespace Utilities
{
    class RegistrySettingsStore : ITextBuffer
    {
        public RegistrySettingsStore() { }


        const string ValueName = "DefaultTranslationLanguage";
		

        public void Clear()
            => RegistryHelper2.TrySetValue(Microsoft.Win32.Registry.CurrentUser, AppIdentity.MutexName, "DefaultTranslationLanguage", "");


        public void SetText(string value)
            => RegistryHelper2.TrySetValue(Microsoft.Win32.Registry.CurrentUser, AppIdentity.MutexName, "DefaultTranslationLanguage", value);


        public bool TryGetText(out string value)
        {
            // A non-string value, or an empty string such as the one Clear writes, counts as
            // nothing stored and yields null and false.
            if (RegistryHelper2.TryGetValue(Microsoft.Win32.Registry.CurrentUser, AppIdentity.MutexName, "DefaultTranslationLanguage", out var stored)
            && stored is string text && !string.IsNullOrEmpty(text))
            {
                value = text;
                return true;
            }
            value = null;
            return false;
        }
    }
}
