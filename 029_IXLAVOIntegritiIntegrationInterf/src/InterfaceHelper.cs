using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using IXLAVO.Util;
using IXLAVO.Integriti.Integration.Interface.InterfaceTypes;

namespace IXLAVO.Integriti.Integration.Interface
{
    public static class InterfaceHelper
    {
        /// <summary>
        /// The text a streaming profile is shown by: its name, or its id when it has no name.
        /// </summary>
        public static string ToString(StreamingProfileDetails profile)
        {
            return string.IsNullOrEmpty(profile.Name) ? profile.ID : profile.Name;
        }
    }

    /// <summary>
    /// Marks a property of a plugin's settings object that the default configuration editor shows
    /// with a special editor.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class CustomEditorAttribute : Attribute
    {
        public CustomEditorAttribute(EditorType editorType)
        {
            EditorType = editorType;
        }

        public EditorType EditorType { get; }
    }

    /// <summary>
    /// The XML serialisation that plugins use for their settings and commands; the work is done by
    /// IXLAVO.Util.SerializeHelper.
    /// </summary>
    public static class IntegrationSerializeHelper
    {
        /// <summary>
        /// An item that SerializeItem wrote under its own type reads back through the base class
        /// that lists that type with XmlInclude (a command read as its plugin's BaseCommand).
        /// </summary>
        public static T DeserializeItem<T>(string xmlString) where T : class
        {
            var includes = (XmlIncludeAttribute[])typeof(T).GetCustomAttributes(typeof(XmlIncludeAttribute), true);
            if (includes.Length > 0 && !string.IsNullOrEmpty(xmlString))
            {
                var root = System.Xml.Linq.XElement.Parse(xmlString).Name.LocalName;
                foreach (var include in includes)
                {
                    if (include.Type.Name == root)
                    {
                        using (var reader = new StringReader(xmlString))
                            return new XmlSerializer(include.Type).Deserialize(reader) as T;
                    }
                }
            }
            return SerializeHelper.DeserializeItem<T>(xmlString);
        }

        public static List<T> DeserializeItems<T>(string xmlString) where T : class
        {
            return SerializeHelper.DeserializeItem<List<T>>(xmlString) ?? new List<T>();
        }

        /// <summary>
        /// Serialises by the item's own type, so an item passed as object or as a base class
        /// reads back with DeserializeItem of its own type.
        /// </summary>
        public static string SerializeItem<T>(T item) where T : class
        {
            return item == null ? null : SerializeItem(item, item.GetType(), false);
        }

        /// <summary>
        /// Serialises by the item's own type, with the types it holds beyond those its members name
        /// (the lock plug-in 077 passes the gateway info its system data keeps).
        /// </summary>
        public static string SerializeItem(object item, params Type[] extraTypes)
        {
            return item == null ? null : Write(new XmlSerializer(item.GetType(), extraTypes), item, false);
        }

        public static string SerializeItem(object item, Type type, bool includeXmlDeclaration)
        {
            return Write(new XmlSerializer(type), item, includeXmlDeclaration);
        }

        private static string Write(XmlSerializer serializer, object item, bool includeXmlDeclaration)
        {
            using (var stringWriter = new StringWriter())
            {
                using (var xmlWriter = XmlWriter.Create(stringWriter, new XmlWriterSettings { NewLineHandling = NewLineHandling.None, OmitXmlDeclaration = !includeXmlDeclaration }))
                {
                    serializer.Serialize(xmlWriter, item);
                }
                return stringWriter.ToString();
            }
        }
    }

    /// <summary>
    /// Names that plugins use for the calls of <see cref="IHostInterface"/>.
    /// </summary>
    public static class HostInterfaceExtensions
    {
        public static void WriteReview(this IHostInterface host, EventData data) => host.RaiseEvent(data);
        public static void LogEvent(this IHostInterface host, EventData data) => host.RaiseEvent(data);
        public static void CreateEvent(this IHostInterface host, EventData data) => host.RaiseEvent(data);
        public static void InsertLogMessage(this IHostInterface host, LoggingLevel level, string message) => host.LogMessage(level, message);
        public static void SetMonitoredObjectState(this IHostInterface host, Guid deviceId, DeviceState state, string status) => host.NotifyState(deviceId, state, status);
        public static void UpdateDeviceState(this IHostInterface host, Guid deviceId, DeviceState state, string status) => host.NotifyState(deviceId, state, status);
        public static void SetDeviceState(this IHostInterface host, Guid deviceId, DeviceState state, string status) => host.NotifyState(deviceId, state, status);
        public static string FetchPluginSetting(this IHostInterface host, int keyNumber) => host.RequestLicenseInfo(keyNumber);
        public static void PersistStateData(this IHostInterface host, Guid deviceId, string data) => host.SetStateCache(deviceId, data);

        // The host's plug-in manager keeps each loaded plug-in by its id and reads its device types
        // through IIntegrationSummary itself, so these calls leave it nothing more to record.
        public static void RegisterPlugin(this IHostInterface host, string name, Guid pluginId) { }
        public static void UnregisterPlugin(this IHostInterface host, string name, Guid pluginId) { }
        public static void UpdateOrCreateDeviceType(this IHostInterface host, IPluginDescription plugin, bool initialising) { }

        // The host keeps no feed of its log lines for plug-ins to subscribe to, so no line reaches the hook.
        public static void SubscribeToLogEvents(this IHostInterface host, string subscriber, Action<LoggingLevel, string> hook) { }
        public static void UnsubscribeToLogEvents(this IHostInterface host, string subscriber, Action<LoggingLevel, string> hook) { }
    }
}
