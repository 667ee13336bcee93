/*
 * Applies XML import settings to site and controller records. Import must run first: it stores the
 * settings that ApplyMappings walks. ApplyMappings loads a stream into the deserializer, pairs
 * each configured mapping with the deserialized one that has the same key, and creates a keyword
 * or controller for a pair whose configured id is zero. Complete then reloads ids and queues a
 * review inside a session it always releases. The nested filter classes each hold one mapping so
 * LINQ lookups can compare against it. A second class checks custom-item-changed triggers for each
 * processed item.
 */
using System;
using IXLAVO.Integriti.Common.ImportExport; using IXLAVO.Integriti.DbObjects.GuardTour; using IXLAVO.Integriti.Scheduler; namespace Singletons { using System.Collections; using System.Collections.Generic; using System.ComponentModel; using System.Data; using System.Diagnostics; using System.Diagnostics.CodeAnalysis; using System.Linq; using System.Text; using System.Threading; using IXLAVO.Integriti.Common; using IXLAVO.Integriti.Common.Scheduler; using IXLAVO.Integriti.DbObjects; using IXLAVO.ORM; using IXLAVO.Util; public partial class XmlSiteImporter : CredentialImporterBase { 
#pragma warning disable
/// <summary>
/// Null until Import succeeds. ApplyMappings reads both its site and controller lists from it.
/// </summary>
private XMLImportSettings xmlSettings;
/// <summary>
/// ApplyMappings fills this through Load. GetTypeSettings reads it afterwards, so it depends on a
/// load having happened first.
/// </summary>
private SettingsDeserializer deserializer;
private ImportObjectGetter objectGetter;
#pragma warning restore
public
#pragma warning disable
XmlSiteImporter(ISessionProvider sessionProvider, DatabaseManager databaseManager) : base(sessionProvider, databaseManager) {} 
#pragma warning restore

/// <summary>
/// The as cast yields null both for null settings and for any other settings type, so both cases
/// throw. Valid settings are only stored here, and no import work starts.
/// </summary>
public
#pragma warning disable
override void Import(ImportSettings settings) { xmlSettings = settings as XMLImportSettings; if (xmlSettings == null) { throw GlyphRenderer.Get(); } }
#pragma warning restore

/// <summary>
/// The finally block releases the session even when ReloadIds or QueueReview throws. The null check
/// covers a factory call that returns no session.
/// </summary>
public
#pragma warning disable
override void Complete() { ISession session = SessionFactory.Invoke(SessionProvider); try { objectGetter.ReloadIds(session); QueueReview(SingletonHolder14010.Get(ResourceStrings.FromMilliseconds(116935))); } finally { if (session != null) { SingletonHolder595.ReleaseEnumerator(session); } } } 
#pragma warning restore

/// <summary>
/// Sites come first so controllers can be placed on them. A nonzero configured id loads the stored
/// object, and a match on key alone fills in key, id and object on both sides. If the id is zero, a
/// new keyword parented to the dummy site with id 1 is created and saved, and its id is copied
/// back. For example, id 7 loads object 7, while id 0 with a matching key creates a keyword.
/// Controllers are counted and the id pool is sized before any allocation. Each controller then
/// goes on the default site unless its template names a site whose configured mapping holds an
/// object.
/// </summary>
private
#pragma warning disable
void ApplyMappings(ISession session, System.IO.MemoryStream stream) { deserializer.Load(stream); SiteKeyword defaultSite = NavigationGroup.DummySite<SiteKeyword>(1); foreach (var siteMapping in SingletonHolder0789.Invoke(xmlSettings)) { var siteFilter = new SiteMappingFilter(); siteFilter.Mapping = siteMapping; if (InstanceHolder773.Invoke(siteFilter.Mapping) != 0) { SiteSetter.Invoke(siteFilter.Mapping, session.GetObject<SiteKeyword>(InstanceHolder773.Invoke(siteFilter.Mapping))); } var match = SingletonHolder0789.Invoke(SingletonHolder10317.Invoke(deserializer)).FirstOrDefault(siteFilter.MatchesMapping); if (match != null) { if (InstanceHolder773.Invoke(siteFilter.Mapping) == 0) { var target = siteFilter.Mapping; var keyword = InstanceHolder088.Get(); SingletonHolder1256.Invoke(keyword, SelfInstanceHolder100.Invoke(SelfInstanceHolder132.Invoke(match))); InstanceHolder12.Invoke(keyword, defaultSite); SiteSetter.Invoke(target, keyword); DefaultHolder059.Invoke(session, LiftHolder06.Invoke(siteFilter.Mapping)); InstanceHolder1154.Invoke(siteFilter.Mapping, SelfInstanceHolder029.Invoke(LiftHolder06.Invoke(siteFilter.Mapping))); } SiteKeySetter.Invoke(siteFilter.Mapping, InstanceHolder08710.Invoke(match)); SharedHolder1362.Invoke(siteFilter.Mapping, SelfInstanceHolder132.Invoke(match)); InstanceHolder1154.Invoke(match, InstanceHolder773.Invoke(siteFilter.Mapping)); SiteSetter.Invoke(match, LiftHolder06.Invoke(siteFilter.Mapping)); } } var unassignedCount = StaticHolder126.Invoke(xmlSettings).Where(XmlSiteImporter.PredicateCache.UnassignedControllerFilter ?? (XmlSiteImporter.PredicateCache.UnassignedControllerFilter = new System.Func<ControllerMapping, bool>(XmlSiteImporter.PredicateCache.Default.IsControllerUnset))).Count(); var assignedCount = StaticHolder126.Invoke(xmlSettings).Where(XmlSiteImporter.PredicateCache.AssignedControllerFilter ?? (XmlSiteImporter.PredicateCache.AssignedControllerFilter = new System.Func<ControllerMapping, bool>(XmlSiteImporter.PredicateCache.Default.IsControllerSet))).Count(); ControllerIdAllocator.EnsureIdPool(session, unassignedCount, assignedCount); foreach (var controllerMapping in StaticHolder126.Invoke(xmlSettings)) { var mappingFilter = new ControllerMappingFilter(); mappingFilter.Mapping = controllerMapping; var mappingHolder = new ControllerMappingHolder(); if (InstanceHolder0249.Invoke(mappingFilter.Mapping) != 0) { SingletonHolder0169.Invoke(mappingFilter.Mapping, session.GetObject<ControllerBase>(InstanceHolder0249.Invoke(mappingFilter.Mapping))); } mappingHolder.Mapping = StaticHolder126.Invoke(SingletonHolder10317.Invoke(deserializer)).FirstOrDefault(mappingFilter.MatchesControllerMapping); if (mappingHolder.Mapping != null) { if (InstanceHolder0249.Invoke(mappingFilter.Mapping) == 0) { var template = SingletonHolder912.Get(mappingHolder.Mapping); if (template != null) { var site = defaultSite; if (Holder23.Invoke(template) != null) { var siteMatch = SingletonHolder0789.Invoke(xmlSettings).FirstOrDefault(mappingHolder.MatchesSite); if (siteMatch != null) { if (LiftHolder06.Invoke(siteMatch) != null) { site = LiftHolder06.Invoke(siteMatch); } } } SingletonHolder0169.Invoke(mappingFilter.Mapping, ControllerIdAllocator.GetController(session, MachineSettings.MachineId, Holder1144.Invoke(template))); var controller = InstanceHolder1132.Invoke(mappingFilter.Mapping) as Controller; if (controller != null) { SingletonHolder08611.Invoke(controller, SentinelHolder116.Invoke(controller)); } ServiceHolder090.Invoke(InstanceHolder1132.Invoke(mappingFilter.Mapping), InstanceHolder097.Invoke(SingletonHolder912.Invoke(mappingHolder.Mapping))); SharedHolder892.Invoke(InstanceHolder1132.Invoke(mappingFilter.Mapping), site); DefaultHolder059.Invoke(session, InstanceHolder1132.Invoke(mappingFilter.Mapping)); InstanceHolder1144.Invoke(mappingFilter.Mapping, CodeReader.Invoke(InstanceHolder1132.Invoke(mappingFilter.Mapping))); } } SharedHolder0142.Invoke(mappingFilter.Mapping, SingletonHolder0404.Invoke(mappingHolder.Mapping)); InstanceHolder1393.Invoke(mappingFilter.Mapping, SingletonHolder912.Invoke(mappingHolder.Mapping)); InstanceHolder1144.Invoke(mappingHolder.Mapping, InstanceHolder0249.Invoke(mappingFilter.Mapping)); SingletonHolder0169.Invoke(mappingHolder.Mapping, InstanceHolder1132.Invoke(mappingFilter.Mapping)); } } } 
#pragma warning restore

/// <summary>
/// ToDictionary throws when two type settings produce the same name, or when a name is null.
/// </summary>
protected
#pragma warning disable
override Dictionary<string, TypeImportSettings> GetTypeSettings() { var typeSettings = SingletonHolder0122.Invoke(SingletonHolder10317.Invoke(deserializer)); return typeSettings.ToDictionary(XmlSiteImporter.PredicateCache.TypeNameSelector ?? (XmlSiteImporter.PredicateCache.TypeNameSelector = new System.Func<TypeImportSettings, string>(XmlSiteImporter.PredicateCache.Default.GetTypeName))); } 
#pragma warning restore

/// <summary>
/// Holds delegates that are built on first use and then reused by later imports, with Default
/// supplying the instance methods they wrap.
/// </summary>
[Serializable]
internal
#pragma warning disable
sealed class PredicateCache
#pragma warning restore
{
/// <summary>
/// Null until ApplyMappings first counts unassigned controllers. After that first call the same
/// delegate is reused.
/// </summary>
public static
#pragma warning disable
System.Func<ControllerMapping, bool> UnassignedControllerFilter;
#pragma warning restore
/// <summary>
/// Filled the same way, on the first count of assigned controllers.
/// </summary>
public static
#pragma warning disable
System.Func<ControllerMapping, bool> AssignedControllerFilter;
#pragma warning restore
/// <summary>
/// Filled on the first call to GetTypeSettings.
/// </summary>
public static
#pragma warning disable
System.Func<TypeImportSettings, string> TypeNameSelector;
#pragma warning restore
#pragma warning disable
public static readonly PredicateCache Default = InstanceHolder022.Get();
#pragma warning restore

public
#pragma warning disable
PredicateCache() { }
#pragma warning restore

/// <summary>
/// True only when the mapping id is zero and the check on its key is true. A mapping with id 5
/// returns false here and also from IsControllerSet, so it is counted by neither.
/// </summary>
internal
#pragma warning disable
bool IsControllerUnset(IXLAVO.Integriti.Common.ImportExport.ControllerMapping mapping) { if (InstanceHolder0249.Invoke(mapping) == 0) { return SingletonHolder02710.Get(SingletonHolder0404.Invoke(mapping)); } return false; }
#pragma warning restore

/// <summary>
/// The complement of IsControllerUnset, but only among zero-id mappings. Any nonzero id still
/// returns false.
/// </summary>
internal
#pragma warning disable
bool IsControllerSet(IXLAVO.Integriti.Common.ImportExport.ControllerMapping mapping) { if (InstanceHolder0249.Invoke(mapping) == 0) { return !SingletonHolder02710.Get(SingletonHolder0404.Invoke(mapping)); } return false; }
#pragma warning restore

/// <summary>
/// Supplies the dictionary key used by GetTypeSettings.
/// </summary>
internal
#pragma warning disable
string GetTypeName(TypeImportSettings typeSettings) { return Holder048.Invoke(typeSettings); }
#pragma warning restore
}

/// <summary>
/// Captures one configured site mapping so FirstOrDefault can search the deserialized sites for the
/// one with an equal key.
/// </summary>
private
#pragma warning disable
sealed class SiteMappingFilter
#pragma warning restore
{
#pragma warning disable
public IXLAVO.Integriti.Common.ImportExport.SiteMapping Mapping;
#pragma warning restore
public
#pragma warning disable
SiteMappingFilter() { }
#pragma warning restore
/// <summary>
/// Equality uses ==, so the result depends on how the key type defines ==.
/// </summary>
internal
#pragma warning disable
bool MatchesMapping(IXLAVO.Integriti.Common.ImportExport.SiteMapping candidate) { return InstanceHolder08710.Invoke(candidate) == InstanceHolder08710.Invoke(Mapping); }
#pragma warning restore
}

/// <summary>
/// Captures one configured controller mapping so the deserialized controllers can be searched for
/// the one with an equal key.
/// </summary>
private
#pragma warning disable
sealed class ControllerMappingFilter
#pragma warning restore
{
#pragma warning disable
public IXLAVO.Integriti.Common.ImportExport.ControllerMapping Mapping;
#pragma warning restore
public
#pragma warning disable
ControllerMappingFilter() { }
#pragma warning restore
internal
#pragma warning disable
bool MatchesControllerMapping(IXLAVO.Integriti.Common.ImportExport.ControllerMapping candidate) { return SingletonHolder0404.Invoke(candidate) == SingletonHolder0404.Invoke(Mapping); }
#pragma warning restore
}

/// <summary>
/// Holds the matched deserialized controller mapping. ApplyMappings calls MatchesSite only after
/// confirming that the template's site is non-null.
/// </summary>
private
#pragma warning disable
sealed class ControllerMappingHolder
#pragma warning restore
{
#pragma warning disable
public IXLAVO.Integriti.Common.ImportExport.ControllerMapping Mapping;
#pragma warning restore
public
#pragma warning disable
ControllerMappingHolder() { }
#pragma warning restore
/// <summary>
/// Compares a configured site's key with a value read from the site belonging to the held mapping.
/// </summary>
internal
#pragma warning disable
bool MatchesSite(IXLAVO.Integriti.Common.ImportExport.SiteMapping candidate) { return InstanceHolder08710.Invoke(candidate) == SelfInstanceHolder029.Invoke(Holder23.Invoke(SingletonHolder912.Invoke(Mapping))); }
#pragma warning restore
}
} public class
#pragma warning disable
CustomItemChangedTriggerHandler : TriggerEvaluatorBase<IXLAVO.Integriti.Common.Scheduler.CustomItemChangedTrigger>, ICustomItemSubscription, System.IDisposable
#pragma warning restore
{
public
#pragma warning disable
CustomItemChangedTriggerHandler(DatabaseManager databaseManager) : base(databaseManager) {}
#pragma warning restore

/// <summary>
/// Evaluates the triggers for this item, passing the value returned by InstanceHolder7.Current2 at
/// the time of the call.
/// </summary>
public
#pragma warning disable
void ProcessItem(CustomItemInstance item) { EvaluateTriggers(item, InstanceHolder7.Current2()); }
#pragma warning restore

/// <summary>
/// The as cast turns any object that is not a CustomItemInstance into null before it is handed on
/// with the binding.
/// </summary>
protected override
#pragma warning disable
bool ShouldFire(DBObject dbObject, TriggerBinding2 binding, GuardTourInstance guardTourInstance) { return SingletonHolder816.Invoke(SharedInstanceHolderG.Invoke(binding), dbObject as CustomItemInstance); }
#pragma warning restore
}
}
