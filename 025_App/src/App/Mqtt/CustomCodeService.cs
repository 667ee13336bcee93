/*
 * Compiles a custom enhancement's source into a callable entry point, and uses a settings entry
 * point to turn settings objects into XML and back. BuildEntryPoint picks the source text and
 * encryption key from the provider's encryption mode and usings, then asks CustomCodeManager for
 * the method. SerializeToXml and DeserializeFromXml both call it, invoke the returned static
 * method with no arguments, and treat its return value as the settings Type. Both catch and log
 * every exception and return a fallback value instead of throwing.
 */
namespace App.Mqtt
{
    using System;
    using IXLAVO.Integriti.DbObjects;
    using IXLAVO.CompilerServices;
    using IXLAVO.Logging;
    using System.Xml.Serialization;
    using IXLAVO.Integriti.Web;
    using System.IO;
    using System.Xml;

    public class CustomCodeService
    {
        public static CustomCodeManager.GetEntryPointResult BuildEntryPoint(ICustomEnhancementCodeProvider codeProvider, string entryMethod, bool allowHttpServicesSettingsMethod = false)
        {
            // Source is passed unchanged when Usings is blank or the code is encrypted; only
            // unencrypted code with usings is wrapped by ConstructSource with the namespace.
            var source = string.IsNullOrWhiteSpace(codeProvider.Usings) || codeProvider.EncryptionMode != CustomEnhancementLicenseType.None ? codeProvider.SrcCode : CustomCodeManager.ConstructSource(codeProvider.Usings, codeProvider.CodeNameSpace, codeProvider.SrcCode);
            // The fully qualified class name is built by formatting a resource string with the
            // namespace and class name.
            var request = new CallPointRequest(entryMethod, source, codeProvider.ReferencedAssemblies)
            {
                ClassName = string.Format(ResourceStrings.GetString(1037), codeProvider.CodeNameSpace, codeProvider.ClassName), MethodName = entryMethod
            };

            switch (codeProvider.EncryptionMode)
            {
                // Covers None and any other mode not named below; a key is set only when Usings is
                // blank, and the flag chooses the product key over the resource key.
                default:
                    if (string.IsNullOrWhiteSpace(codeProvider.Usings))
                    {
                        if (allowHttpServicesSettingsMethod)
                        {
                            request.EncryptionKey = Licensing2.ProductKey;
                        }
                        else
                        {
                            request.EncryptionKey = ResourceStrings.GetString(1052);
                        }
                    }

                    break;

                case CustomEnhancementLicenseType.Default:
                    request.EncryptionKey = ResourceStrings.GetString(1052);
                    break;

                case CustomEnhancementLicenseType.WithProductKey:
                    request.EncryptionKey = Licensing2.ProductKey;
                    break;
            }

            var entryPoint = CustomCodeManager.GetEntryPoint(request);
            return entryPoint;
        }

        public static string SerializeToXml(ICustomEnhancementCodeProvider codeProvider, object settings,
            string entryMethod)
        {
            try
            {
                var entryPoint = BuildEntryPoint(codeProvider, entryMethod);

                // A failed compile ends serialization here with null, before anything is invoked.
                if (entryPoint == null
                    || entryPoint.Result != CustomCodeManager.GetEntryPointResult.Results.OK)
                {
                    return null;
                }

                // The entry method must be static and parameterless; whatever it returns is taken
                // as the settings type.
                var typeResult = entryPoint.Method.Invoke(null, new object[] { });
                var settingsType = typeResult as Type;

                // IsInstanceOfType is false for null, so a null settings object also returns null,
                // as does a type mismatch.
                if (null == settingsType || !settingsType.IsInstanceOfType(settings))
                {
                    return null;
                }

                var serializer = new XmlSerializer(settingsType);
                using (var stringWriter = new StringWriter())
                {
                    // Entitize writes newline characters as character references, so they survive
                    // a later read; without a declaration the output is just the root element.
                    var writerSettings = new XmlWriterSettings
                    {
                        NewLineHandling = NewLineHandling.Entitize,
                        OmitXmlDeclaration = true,
                    };

                    using (var xmlWriter = XmlWriter.Create(stringWriter, writerSettings))
                    {
                        serializer.Serialize(xmlWriter, settings);
                        return stringWriter.ToString();
                    }
                }
            }
            catch (Exception ex)
            {
                Log.WriteException(LogLevel.ERROR, ex, ResourceStrings.GetString(1067));
            }

            return null;
        }

        public static object DeserializeFromXml(ICustomEnhancementCodeProvider codeProvider, string xml,
            string entryMethod)
        {
            // A plain object, not null, is what every failure path returns.
            var settings = new Object();
            try
            {
                var entryPoint = BuildEntryPoint(codeProvider, entryMethod);

                if (entryPoint == null
                    || entryPoint.Result != CustomCodeManager.GetEntryPointResult.Results.OK)
                {
                    return settings;
                }

                var typeResult = entryPoint.Method.Invoke(null, new object[] { });
                var settingsType = typeResult as Type;

                // If the entry method returns something that is not a Type, settings stays the
                // plain object.
                if (null != settingsType)
                {
                    settings = Activator.CreateInstance(settingsType);
                }

                // Blank XML yields the freshly constructed default instance; otherwise the
                // deserialized object replaces it.
                if (!string.IsNullOrWhiteSpace(xml))
                {
                    var serializer = new XmlSerializer(settingsType);
                    using (var stringReader = new StringReader(xml))
                    {
                        // Normalization off keeps text and attribute values as written; with DTDs
                        // prohibited, a DOCTYPE in the input throws and is logged below.
                        using (var xmlReader = new XmlTextReader(stringReader)
                               {
                                   Normalization = false,
                                   DtdProcessing = DtdProcessing.Prohibit,
                               })
                        {
                            settings = serializer.Deserialize(xmlReader);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // After a logged exception, the caller gets whatever settings held last, such as
                // the default instance if only Deserialize threw.
                Log.WriteException(LogLevel.ERROR, ex, ResourceStrings.GetString(1162));
            }

            return settings;
        }
    }
}
