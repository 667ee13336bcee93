/*
 * Reads XML node attributes by name. GetAttribute returns the first attribute whose name compares
 * as 0 against the wanted name, or null. ReadServiceSetting reads the attribute named by the
 * settings, or else tries three fixed names in order. BuildFullName formats two attributes into
 * one string, with a fixed text when both are empty.
 */
using IXLAVO.Integriti.Common.Communication;
using System.Linq;
using System.Xml;

namespace Singletons
{
    public static class XmlNodeExtensions
    {
        public static XmlAttribute GetAttribute(this XmlNode node, string attributeName)
        {
            // FirstOrDefault gives null when nothing matches, so callers test for null before
            // reading a value.
            return InstanceHolder0122.Invoke(node).Cast<XmlAttribute>().FirstOrDefault(attribute => SharedHolder20.Call(AppendixIndex.Invoke(attribute), attributeName, true) == 0);
        }

        public static string ReadServiceSetting(this XmlNode node, SchindlerLiftIntegrationServiceSettings settings)
        {
            // When InstanceHolder0484 is false for the settings name, only that attribute is read,
            // a missing value becomes an empty string, and the fallback names below are never
            // tried.
            if (!InstanceHolder0484.Call(InstanceHolder1428.Invoke(settings)))
            {
                var attribute = GetAttribute(node, InstanceHolder1428.Invoke(settings));
                string value = attribute == null ? null : InstanceHolder1197.Invoke(attribute);
                return value ?? "";
            }
            // Fallback: the three fixed names are tried in this order, and a value is returned
            // only if InstanceHolder0484 is false for it and SingletonHolder0934 accepts it, so
            // the order decides which wins when several qualify.
            var xmlAttribute = GetAttribute(node, ResourceStrings.FromMilliseconds(163329));
            string text = xmlAttribute == null ? null : InstanceHolder1197.Invoke(xmlAttribute);
            if (!InstanceHolder0484.Call(text) && SingletonHolder0934.Call(text, ResourceStrings.FromMilliseconds(9954)))
            {
                return text;
            }
            var xmlAttribute2 = GetAttribute(node, ResourceStrings.FromMilliseconds(163350));
            text = xmlAttribute2 == null ? null : InstanceHolder1197.Invoke(xmlAttribute2);
            if (!InstanceHolder0484.Call(text) && SingletonHolder0934.Call(text, ResourceStrings.FromMilliseconds(9954)))
            {
                return text;
            }
            var xmlAttribute3 = GetAttribute(node, ResourceStrings.FromMilliseconds(92245));
            text = xmlAttribute3 == null ? null : InstanceHolder1197.Invoke(xmlAttribute3);
            if (!InstanceHolder0484.Call(text) && SingletonHolder0934.Call(text, ResourceStrings.FromMilliseconds(9954)))
            {
                return text;
            }
            // No fallback qualified; the result is empty, like the direct path's result for a
            // missing attribute.
            return string.Empty;
        }

        public static string BuildFullName(this XmlNode node)
        {
            var firstAttribute = SingletonHolder13018.Invoke(InstanceHolder0122.Invoke(node), ResourceStrings.FromMilliseconds(162443));
            // A missing attribute becomes an empty string, so the format call never receives null.
            string text = (firstAttribute == null ? null : InstanceHolder1197.Invoke(firstAttribute)) ?? string.Empty;
            var secondAttribute = SingletonHolder13018.Invoke(InstanceHolder0122.Invoke(node), ResourceStrings.FromMilliseconds(162462));
            string text2 = (secondAttribute == null ? null : InstanceHolder1197.Invoke(secondAttribute)) ?? string.Empty;
            // The fixed text is returned only when InstanceHolder0484 holds for both parts; with
            // one part present, the format string gets the other as an empty string.
            if (InstanceHolder0484.Call(text) && InstanceHolder0484.Call(text2))
            {
                return ResourceStrings.FromMilliseconds(163375);
            }
            return Sentinel1112.Call(ResourceStrings.FromMilliseconds(20552), text, text2);
        }
    }
}
