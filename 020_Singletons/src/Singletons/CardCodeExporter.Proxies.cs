using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using IXLAVO.Integriti.Common.Communication;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.DbObjects.CustomFieldDescriptors;
using IXLAVO.Integriti.DbObjects.Integrations;
using IXLAVO.Logging;
using IXLAVO.ORM;

namespace Singletons
{
    // The lift user/card exporter's joins and call proxies (the other pieces of CardCodeExporter); each proxy hides one
    // call. The card code and the three badge fields follow the PORT user sync of SchindlerLiftCardSync.
    internal partial class CardCodeExporter
    {
        /// <summary>The lift access service the time patterns are formatted and sent through.</summary>
        private ILiftAccessService PatternFormatter => errorHandler;

        /// <summary>The lift service the review entries go to.</summary>
        private SchindlerLiftService AuditTrail => reviewService;

        /// <summary>The time period sync's position: the exporter's last synced entity.</summary>
        private long lastPeriodId { get => lastEntityId; set => lastEntityId = value; }

        private void AppendReviewNote(ReviewBuilder builder, EntityChangeRecord record) => new ReviewItemContext { card = record, owner = this }.AppendReviewNote(builder);

        private static class SingletonHolder12811
        {
            internal static void Invoke(LogLevel level, string filterKey, string message) => IXLAVO.Logging.Log.WriteNamed(level, filterKey, message, Array.Empty<object>());
            internal static void Invoke(LogLevel level, string filterKey, string message, object[] args) => IXLAVO.Logging.Log.WriteNamed(level, filterKey, message, args);
            internal static void Log(LogLevel level, string filterKey, string message, object[] args) => IXLAVO.Logging.Log.WriteNamed(level, filterKey, message, args);
        }

        private static class TabStrip
        {
            internal static void Invoke(LogLevel level, string filterKey, Exception ex, string message) => IXLAVO.Logging.Log.WriteExceptionNamed(level, filterKey, ex, message, Array.Empty<object>());
            internal static void Invoke(LogLevel level, string filterKey, Exception ex, string message, object[] args) => IXLAVO.Logging.Log.WriteExceptionNamed(level, filterKey, ex, message, args);
            internal static void Log(LogLevel level, string filterKey, Exception ex, string message, object[] args) => IXLAVO.Logging.Log.WriteExceptionNamed(level, filterKey, ex, message, args);
        }

        private static class SingletonHolder11911 { internal static bool Invoke(string value) => string.IsNullOrEmpty(value); }
        private static class SingletonHolder0934 { internal static bool Invoke(string a, string b) => a != b; }
        private static class SelfHolder109 { internal static int Call<T>(List<T> list) => list.Count; }
        private static class SelfHolder007 { internal static int Call(List<string> list) => list.Count; }
        private static class SingletonHolder12111 { internal static string Call(ThirdPartyEntityId id) => id.ThirdPartyId; }
        private static class StateHolder100 { internal static void Call(ThirdPartyEntityId id, string thirdPartyId) => id.ThirdPartyId = thirdPartyId; }
        private static class InstanceHolder65 { internal static ThirdPartyEntityId Invoke() => new ThirdPartyEntityId(); }
        private static class SingletonHolder0483 { internal static void Call(ThirdPartyEntityId id, long entityId) => id.Entity_ID = entityId; }
        private static class SyncGuidSetter { internal static void Call(ThirdPartyEntityId id, Guid deviceId) => id.IntegratedDevice_ID = deviceId; }
        private static class SingletonHolder0252 { internal static void Call(ThirdPartyEntityId id, ThirdPartySyncDirection direction) => id.SyncDirection = direction; }
        private static class SingletonHolder0609 { internal static long Call(Entity entity) => entity.ID; }
        private static class SingletonHolder03810 { internal static bool Call(ISession session, object entity) => session.Delete(entity); }
        private static class SingletonHolder12113 { internal static int Call(Dictionary<string, int> map, string key) => map[key]; }
        private static class InstanceHolder75 { internal static CustomValueAccessor Call(Entity entity) => entity.CustomFieldAccessor; }
        private static class InstanceHolder10713 { internal static object Call(CustomValueAccessor values, string field) => values.GetValue(field); }
        private static class SingletonHolder0249 { internal static void Call(CustomValueAccessor values, int fieldId, object value, FieldType type) => values.SetValue(fieldId, value, type); }
        private static class InstanceHolder0364 { internal static bool Invoke(ref bool? value) => value.GetValueOrDefault(); }
        private static class Holder0233 { internal static string Call(Entity entity) => entity.Address; }
        private static class DualHolder111 { internal static string Invoke(object value) => value.ToString(); }
        private static class LiftHolder73 { internal static UserCardSyncMode Call(SchindlerBaseLiftIntegrationServiceSettings settings) => settings.SDLdb_Mode; }
        private static class SingletonHolder13716 { internal static string Call(SchindlerBaseLiftIntegrationServiceSettings settings) => settings.SDLdb_Badge1; }
        private static class SingletonHolder13011 { internal static string Call(SchindlerBaseLiftIntegrationServiceSettings settings) => settings.SDLdb_Badge2; }
        private static class Sentinel071 { internal static string Call(SchindlerBaseLiftIntegrationServiceSettings settings) => settings.SDLdb_Badge3; }
        private static class SingletonHolder11013 { internal static List<(string, string, string)> Invoke() => new List<(string, string, string)>(); }
        private static class EntryListAdder { internal static void Call(List<(string, string, string)> list, (string, string, string) entry) => list.Add(entry); }

        // The card code (GetCardEntries/BuildCardCode/ApplyCustomEnhancement, as SchindlerLiftCardSync builds it).
        private static class DualInstanceHolderC { internal static List<Card> GetCards(User user) => user.Cards ?? new List<Card>(); }
        private static class ValueHolder09 { internal static Guid GetId(Card card) => card.ID; }
        private static class ValueHolder63 { internal static string GetCardNumber(Card card) => card.CardNumber; }
        private static class CardDataDecoder { internal static bool Decode(CodeSnippetCardCodec codec, CardFormat format, CardTemplate template, Card card) => codec.FromCardData(format, template, card); }
        private static class SelfInstanceHolder113 { internal static byte GetCardFormat(SchindlerBaseLiftIntegrationServiceSettings settings) => settings.SDLdb_CardTypeByte; }
        private static class SingletonHolder068 { internal static byte[] GetCardData(Card card) => card.CardData; }
        private static class MarkerDd { internal static byte GetBitLength(CardFormat format) => format.TotalBits; }
        private static class InstanceHolder05511 { internal static string ToCodeString(byte[] code) => BitConverter.ToString(code); }
        private static class Holder0452 { internal static CustomEnhancement GetCustomEnhancement(SchindlerBaseLiftIntegrationServiceSettings settings) => settings.SDLdb_CustomCardCodec; }
        private static class Sentinel41 { internal static string GetDefinition(CustomEnhancement enhancement) => enhancement.CustomSettingsXML; }
        private static class InstanceHolder1342 { internal static string GetName(CardFormat format) => format.Name; }
        private static class ServiceHolder024 { internal static XElement ParseXml(string xml) => XElement.Parse(xml); }
        private static class SingletonHolder06512 { internal static IEnumerable<XElement> GetElements(XElement element) => element.Elements(); }
        private static class SelfInstanceHolder137
        {
            internal static string GetValue(XElement element) => element.Value;
            internal static string GetText(XElement element) => element.Value;
        }
        private static class SingletonHolder04611 { internal static XName GetKey(XElement element) => element.Name; }
        private static class StateHolder040 { internal static string GetText(XName name) => name.LocalName; }
        private static class InstanceHolder0427
        {
            internal static XElement FindElement(XElement element, string name) => element.Element(name);
            internal static XElement FindChild(XElement element, string name) => element.Element(name);
        }
        private static class LiftHolder34
        {
            internal static string Call(string text) => text.Trim();
            internal static string Clean(string text) => text.Trim();
        }
    }
}
