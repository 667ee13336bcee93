namespace Utilities
{
    using System;
    using System.Collections.Generic;
    using System.Configuration;

    /// <summary>
    /// This class provides the ability to obtain settings from the ".config" files or set 
    /// them for each common code principal. This allows for an extensible plugin style environment
    /// for an arbitrary number of plugin applications.
    /// </summary>
    public class SettingsReader : IAppSettings
    {
        /// <summary>
        /// Flag indicates if should throw exception if Key value not specified. Default is true
        /// indicating throw exeception, set to false to return null instead.
        /// </summary>
        private bool m_throwOnMissingSetting = true;
        
        /// <summary>
        /// Override dictionary for specialised settings.
        /// </summary>
        private Dictionary<string, string> m_AppSettingsOverride = new Dictionary<string, string>();

        /// <summary>
        /// Constructor allows client to indicate if exceptions should be thrown when the Keys are not found.
        /// </summary>
        /// <param name="throwOnMissingSetting">set to true to allow exceptions, false to supress</param>
        public SettingsReader(bool throwOnMissingSetting = true)
        {
            // Only affects the GetValue overloads without a default value; the defaulted overloads
            // never throw for a missing or unparsable value.
            this.m_throwOnMissingSetting = throwOnMissingSetting;            
        }

        /// <summary>
        /// Get an object from AppSetting override settings or from the application settings.  
        /// Application settings are stored in the ".config" xml file.  The DefaultValue
        /// must be specified.
        /// </summary>        
        /// <typeparam name="T">The target type to convert to, like int</typeparam>
        /// <param name="propName">the AppSetting value to acquire from the application settings.</param>        
        /// <param name="defaultValue">default cannot be null and must be above zero for T</param>
        /// <returns>the typed value of the settings.</returns>
        public T GetValue<T>(ConfigKey propName, T defaultValue)
        {
            // An override hides the config file entry even when the override is empty, and then
            // the default is returned.
            string appSetting = this.m_AppSettingsOverride.ContainsKey(propName.ToString()) ? 
                         this.m_AppSettingsOverride[propName.ToString()] : 
                         ConfigurationManager.AppSettings[propName.ToString()];

            // Null, empty or whitespace-only values count as missing.
            if (string.IsNullOrWhiteSpace(appSetting))
            {
                return this.CastAs(propName, defaultValue);
            }
            else
            {
                try
                {
                    // A parse failure or unsupported T falls back to the default. A non-string T
                    // on a URL key throws again from the CastAs below, because that call is
                    // outside the try.
                    return this.CastAs(propName, this.typedConvert<T>(appSetting));
                }
                catch
                {
                    return this.CastAs(propName, defaultValue);
                }
            }
        }

        /// <summary>
        /// Get a typed object from AppSetting overrides or falls back to default.
        /// </summary>
        /// <typeparam name="T">the value to return as below:
        /// string        
        /// bool
        /// short 
        /// int 
        /// long 
        /// bool 
        /// double 
        /// float 
        /// Guid
        /// </typeparam>
        /// <param name="propName">the IAppSetting or Enum value</param>
        /// <returns>the type cast value</returns>
        public T GetValue<T>(ConfigKey propName)
        {
            // Same lookup order as above: override first, then ConfigurationManager.AppSettings.
            string appSetting = this.m_AppSettingsOverride.ContainsKey(propName.ToString()) ? 
                          this.m_AppSettingsOverride[propName.ToString()] : ConfigurationManager.AppSettings[propName.ToString()];

            if (string.IsNullOrWhiteSpace(appSetting))
            {
                // if throws on missing property return exception
                if (this.m_throwOnMissingSetting) 
                {
                   // The message is formatted with the key, which goes through ConfigKey.ToString.
                   throw new ArgumentException(string.Format(AppSettingsError.SettingValueNotFound, propName)); 
                }
                else
                {
                    // if not throwing on missing property then return default for T
                    return default(T);
                }
            }
            else
            {
                try
                {
                    // Any failure in here, including the URL type check in CastAs, is reported as
                    // a value mismatch.
                    return this.CastAs(propName, this.typedConvert<T>(appSetting));
                }
                catch
                {
                    // if throws on missing property return exception
                    if (this.m_throwOnMissingSetting)
                    {
                        // The raw string value goes into the message along with the key.
                        throw new ArgumentException(string.Format(AppSettingsError.SpecifiedSettingValueDoesNotMatch, propName, appSetting)); 
                    }
                    else
                    {
                        // if not throwing on missing property then return default for T
                        return default(T);
                    }
                }
            }
        }

        /// <summary>
        /// Get a string from settings or AppSetting overrides or falls back to default.
        /// </summary>
        /// <param name="propName">the IAppSetting or Enum value</param>
        /// <param name="defaultValue">the default value if not found</param>
        /// <returns>the string</returns>
        public string GetValue(ConfigKey propName, string defaultValue)
        {
            // A URL key gets a trailing slash added to both the stored value and the default.
            return this.GetValue<string>(propName, defaultValue);
        }

        /// <summary>
        /// Get a string from settings or AppSetting overrides.
        /// </summary>
        /// <param name="propName">the IAppSetting or Enum value</param>
        /// <returns>the string</returns>
        public string GetValue(ConfigKey propName)
        {
            return this.GetValue<string>(propName);
        }

        /// <summary>
        /// Override a setting to a new value usable in applications like TESTS
        /// this override will take priority
        /// </summary>
        /// <param name="propName">the IAppSetting or Enum value</param>
        /// <param name="overrideValue">   the new value like file path</param>
        public void SetValue(ConfigKey propName, string overrideValue)
        {
            // Overrides can be replaced but never removed. They apply only to this instance and
            // take effect on the next GetValue call.
            this.m_AppSettingsOverride[propName.ToString()] = overrideValue;
        }

        /// <summary>
        /// Performs a conversion of a string settings value to the requested type.
        /// </summary>
        /// <typeparam name="T">generic return type</typeparam>
        /// <param name="appSetting">the string settings value</param>
        /// <returns>the typed version of this object</returns>
        private T typedConvert<T>(string appSetting)
        {
            // Only the types below are supported. double and float parse by the current culture,
            // so "1.5" depends on its decimal separator. bool accepts only "true" or "false", in
            // any case.
            Type type = typeof(T);
            
            if (type == typeof(string))
            {
                return (T)(object)appSetting;
            }

            if (type == typeof(short))
            {
                return (T)(object)short.Parse(appSetting);
            }

            if (type == typeof(int))
            {
                return (T)(object)int.Parse(appSetting);
            }

            if (type == typeof(long))
            {
                return (T)(object)long.Parse(appSetting);
            }

            if (type == typeof(bool))
            {
                return (T)(object)bool.Parse(appSetting);
            }

            if (type == typeof(double))
            {
                return (T)(object)double.Parse(appSetting);
            }

            if (type == typeof(float))
            {
                return (T)(object)float.Parse(appSetting);
            }

            if (type == typeof(Guid))
            {
                return (T)(object)Guid.Parse(appSetting);
            }

            // Callers catch this and treat it like an unparsable value.
            throw new ArgumentException(string.Format(AppSettingsError.GenericType, type));
        }

        /// <summary>
        /// Helper method to CastAs string and handle null and empty strings.
        /// </summary>
        /// <typeparam name="T">generic return type</typeparam>
        /// <param name="IAppSetting">used by settings editor</param>
        /// <param name="value">the object to cast</param>
        /// <returns>the typed version of this object</returns>
        private T CastAs<T>(ConfigKey IAppSetting, T value)
        {
            // Checks that URL keys are read as strings and gives URL values a trailing slash.
            var t = typeof(T) == typeof(string);
            if (!t)
            {
                if (IAppSetting.IsUrl)
                {
                   throw new ArgumentException(string.Format(AppSettingsError.IsUrlNotType, IAppSetting, typeof(T).FullName)); 
                }
            }
           
            if (t)
            {
                if (IAppSetting.IsUrl)
                {
                    string tmp = value as string;
                    // Null or blank values are returned unchanged, without a slash.
                    if (!string.IsNullOrWhiteSpace(tmp))
                    {
                        if (!tmp.EndsWith("/"))
                        {
                            tmp += "/";
                        }
                    }

                    return (T)(object)tmp;
                }
            }

            return value;
        }
    }
}
