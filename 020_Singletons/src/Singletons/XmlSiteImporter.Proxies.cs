using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using IXLAVO.Integriti.Common.ImportExport;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.ORM;

namespace Singletons
{
    public partial class XmlSiteImporter
    {
        /// <summary>
        /// Loads the export's mappings into the object getter and maps its sites and controllers onto this
        /// database (ApplyMappings); the class's pieces that the import run needs, put together.
        /// </summary>
        public override void ImportFile(byte[] data, bool validateOnly)
        {
            using (ISession session = SessionFactory.Invoke(SessionProvider))
            using (var stream = new MemoryStream(data))
            {
                deserializer = new SettingsDeserializer();
                ApplyMappings(session, stream);
                objectGetter = new ImportObjectGetter();
                objectGetter.LoadMappings(GetTypeSettings().Values, StaticHolder126.Invoke(xmlSettings), SingletonHolder0789.Invoke(xmlSettings));
            }
        }

        // Call proxies of XmlSiteImporter: each hides one call.
        private static class GlyphRenderer { internal static Exception Get() => new ArgumentException(); }
        private static class SessionFactory { internal static ISession Invoke(ISessionProvider provider) => provider.GetSession(); }
        private static class SingletonHolder10317 { internal static XMLImportSettings Invoke(SettingsDeserializer value) => value.Settings; }
        private static class SingletonHolder0789 { internal static List<SiteMapping> Invoke(XMLImportSettings settings) => settings.SiteMapping; }
        private static class StaticHolder126 { internal static List<ControllerMapping> Invoke(XMLImportSettings settings) => settings.ControllerMapping; }
        private static class SingletonHolder0122 { internal static List<TypeImportSettings> Invoke(XMLImportSettings settings) => settings.TypeImportSettings; }
        private static class Holder048 { internal static string Invoke(TypeImportSettings settings) => settings.TypeName; }
        private static class InstanceHolder022 { internal static PredicateCache Get() => new PredicateCache(); }

        // Site mappings: the key is the exported (source) site id, the destination is this database's site.
        private static class InstanceHolder08710 { internal static int Invoke(SiteMapping mapping) => mapping.SourceSiteId; }
        private static class SiteKeySetter { internal static void Invoke(SiteMapping mapping, int value) => mapping.SourceSiteId = value; }
        private static class SelfInstanceHolder132 { internal static SiteKeyword Invoke(SiteMapping mapping) => mapping.SourceSite; }
        private static class SharedHolder1362 { internal static void Invoke(SiteMapping mapping, SiteKeyword value) => mapping.SourceSite = value; }
        private static class InstanceHolder773 { internal static int Invoke(SiteMapping mapping) => mapping.DestinationSiteId; }
        private static class InstanceHolder1154 { internal static void Invoke(SiteMapping mapping, int value) => mapping.DestinationSiteId = value; }
        private static class LiftHolder06 { internal static SiteKeyword Invoke(SiteMapping mapping) => mapping.DestinationSite; }
        private static class SiteSetter { internal static void Invoke(SiteMapping mapping, SiteKeyword value) => mapping.DestinationSite = value; }
        private static class InstanceHolder088 { internal static SiteKeyword Get() => new SiteKeyword(); }
        private static class SelfInstanceHolder100 { internal static string Invoke(NavigationGroup site) => site.Name; }
        private static class SingletonHolder1256 { internal static void Invoke(NavigationGroup site, string name) => site.Name = name; }
        private static class InstanceHolder12 { internal static void Invoke(NavigationGroup site, NavigationGroup parent) => site.Parent = parent; }
        private static class SelfInstanceHolder029 { internal static int Invoke(NavigationGroup site) => site.ID; }

        // Controller mappings: the key is the exported (source) controller id; its source controller is the template.
        private static class SingletonHolder0404 { internal static int Invoke(ControllerMapping mapping) => mapping.SourceControllerId; }
        private static class SharedHolder0142 { internal static void Invoke(ControllerMapping mapping, int value) => mapping.SourceControllerId = value; }
        private static class SingletonHolder912
        {
            internal static ControllerBase Get(ControllerMapping mapping) => mapping.SourceController;
            internal static ControllerBase Invoke(ControllerMapping mapping) => mapping.SourceController;
        }
        private static class InstanceHolder1393 { internal static void Invoke(ControllerMapping mapping, ControllerBase value) => mapping.SourceController = value; }
        private static class InstanceHolder0249 { internal static int Invoke(ControllerMapping mapping) => mapping.DestinationControllerId; }
        private static class InstanceHolder1144 { internal static void Invoke(ControllerMapping mapping, int value) => mapping.DestinationControllerId = value; }
        private static class InstanceHolder1132 { internal static ControllerBase Invoke(ControllerMapping mapping) => mapping.DestinationController; }
        private static class SingletonHolder0169 { internal static void Invoke(ControllerMapping mapping, ControllerBase value) => mapping.DestinationController = value; }
        private static class SingletonHolder02710 { internal static bool Get(int sourceControllerId) => !ControllerIdAllocator.IsThirdPartyId(sourceControllerId); }
        private static class Holder23 { internal static SiteKeyword Invoke(ControllerBase controller) => controller.Site; }
        private static class Holder1144 { internal static ControllerType Invoke(ControllerBase controller) => controller.ControllerType; }
        private static class ServiceHolder090 { internal static void Invoke(ControllerBase controller, string name) => controller.Name = name; }
        private static class SharedHolder892 { internal static void Invoke(ControllerBase controller, SiteKeyword site) => controller.Site = site; }
        private static class CodeReader { internal static int Invoke(ControllerBase controller) => controller.ID; }
        private static class SentinelHolder116 { internal static Controller.ControllerHardwareTypes Invoke(Controller controller) => controller.HardwareType; }
        private static class SingletonHolder08611 { internal static void Invoke(Controller controller, Controller.ControllerHardwareTypes value) => controller.DetectedHardwareType = value; }
    }

    internal static partial class SingletonHolder816
    {
        internal static bool Invoke(IXLAVO.Integriti.Common.Scheduler.TriggerBase trigger, CustomItemInstance item) => ((IXLAVO.Integriti.Common.Scheduler.CustomItemChangedTrigger)trigger).IsMatch(item);
    }
}
