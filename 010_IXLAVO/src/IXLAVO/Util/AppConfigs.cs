using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using JetBrains.Annotations;

namespace IXLAVO.Util;

/// <summary>
/// Reads typed settings from the app settings section, checking in-memory overrides first so a key
/// set through OverrideSetting hides the config file value for this instance.
/// </summary>
public class AppConfigs : IAppConfigs
{
    private readonly bool throwIfSettingMissingAndNoDefaultValue;
    /// <summary>
    /// Holds OverrideSetting values keyed by the key name's ToString(). Entries are never removed,
    /// so an override lasts as long as the instance.
    /// </summary>
    private Dictionary<string, String> buildSettings = new Dictionary<string, string>();


    public AppConfigs(bool throwIfSettingMissingAndNoDefaultValue = true)
    {
        this.throwIfSettingMissingAndNoDefaultValue = throwIfSettingMissingAndNoDefaultValue;
    }

    /// <summary>
    /// Parses only string, short, int, long, bool, double, float and Guid. Any other type throws
    /// ArgumentException, which the GetConfiguration callers catch like a parse failure.
    /// </summary>
    private A CastToX<A>(string nominalValue)
    {
        Type type = typeof(A);
        if(type == typeof(string))
        {
            return (A)((object)nominalValue);
        }
        if(type == typeof(short))
        {
            return (A)((object)short.Parse(nominalValue));
        }
        if(type == typeof(int))
        {
            return (A)((object)int.Parse(nominalValue));
        }
        if(type == typeof(long))
        {
            return (A)((object)long.Parse(nominalValue));
        }
        if(type == typeof(bool))
        {
            return (A)((object)bool.Parse(nominalValue));
        }
        if(type == typeof(double))
        {
            // double.Parse and float.Parse use the current culture, so a setting of "1.5" can fail
            // or parse differently under a culture whose decimal separator is a comma.
            return (A)((object)double.Parse(nominalValue));
        }
        if(type == typeof(float))
        {
            return (A)((object)float.Parse(nominalValue));
        }
        if(type == typeof(Guid))
        {
            return (A)((object)Guid.Parse(nominalValue));
        }            
        throw new ArgumentException(string.Format("Unhandled configuration setting type: {0}", type));
    }

    private A AdjustAppConfig<A>(AppConfigKeyName key, A value)
    {
        var aIsString = typeof(A) == typeof(string);
        // sanity check that you aren't trying to use properties in the Url portion of the key name with anything but a string
        if(!aIsString && key.IsUrl) 
        {
            // This throws outside the callers' try blocks, so asking for a Url key as a non-string
            // type is never turned into a default.
            throw new ArgumentException($"{key} is flagged as an withUrl and can only return a string, but you attempted to return an {typeof(A).FullName}. Check for a typo in your key name.");
        }

        // if we are dealing with an Url
        if(aIsString && key.IsUrl)
        {
            var sValue = (string) (object) value;
            // Null or whitespace values are returned unchanged, so a missing Url with a null
            // default stays null.
            if (!string.IsNullOrWhiteSpace(sValue))
            {
                if (!sValue.EndsWith("/"))
                {
                    sValue += "/";
                }
            }

            return (A)(object)sValue;
        }
        
        return value;
    }

    /// <summary>
    ///     Read a value from the applications web.config file (or app.config in the case of a desktop app), using a default value if it doesn't exist
    /// </summary>
    public T GetConfiguration<T>(AppConfigKeyName keyName, [CanBeNull] T defaultValue)
    {
        var settingName = keyName.ToString();
        var nominalValue = buildSettings.ContainsKey(settingName) ? buildSettings[settingName] : ConfigurationManager.AppSettings[settingName];
        // An empty or whitespace value counts as missing, so a key present but blank still yields
        // the default.
        if(string.IsNullOrWhiteSpace(nominalValue))
        {
            return AdjustAppConfig(keyName, defaultValue);
        }
        try
        {
            return AdjustAppConfig(keyName, CastToX<T>(nominalValue));                       
        }
        catch
        {
            // Any parse failure, unsupported type included, falls back to the default silently,
            // with no log and no exception.
            return AdjustAppConfig(keyName, defaultValue);
        }
    }

    /// <summary>
    ///     Read a value from the applications web.config file (or app.config in the case of a desktop app)
    /// </summary>
    public T GetConfiguration<T>(AppConfigKeyName keyName)
    {
        var settingName = keyName.ToString();
        var nominalValue = buildSettings.ContainsKey(settingName) ? buildSettings[settingName] : ConfigurationManager.AppSettings[settingName];
        if(string.IsNullOrWhiteSpace(nominalValue))
        {
            // With the flag off, a missing or unparsable setting yields default(T), e.g. 0 for int
            // and null for string. Callers cannot tell that apart from a real value.
            if(throwIfSettingMissingAndNoDefaultValue)
            {
                throw new ArgumentException(string.Format("You requested configuration setting {0} but it doesn't exist and no default was provided.", keyName));
            }
           return default(T);
        }
        try
        {
            return AdjustAppConfig(keyName, CastToX<T>(nominalValue));
        }
        catch
        {
            if(throwIfSettingMissingAndNoDefaultValue)
            {
                throw new ArgumentException(string.Format("You requested configuration setting {0} but it has a value of {1} which cannot be parsed into the specified type.", keyName, nominalValue));
            }
            return default(T);
        }
    }


    /// <summary>
    ///     Read a value from the applications web.config file (or app.config in the case of a desktop app), using a default value if it doesn't exist
    /// </summary>
    public string GetConfiguration(AppConfigKeyName keyName, [CanBeNull] string defaultValue)
        => GetConfiguration<string>(keyName, defaultValue);

    /// <summary>
    ///     Read a value from the applications web.config file (or app.config in the case of a desktop app)
    /// </summary>
    public string GetConfiguration(AppConfigKeyName keyName)
        => GetConfiguration<string>(keyName);

    /// <summary>
    /// Override a setting in the config file. Generally only useful for short-lived build-actions like on a CI before start a
    /// compiler, test harness, or custom script. Not suitable for any scenario where you need the value to persist.
    /// </summary>
    public void OverrideSetting(AppConfigKeyName keyName, string settingValue)
    {
        // Setting null or whitespace here still hides the config file value, and readers then
        // treat the key as missing.
        buildSettings[keyName.ToString()] = settingValue;
    }
}
