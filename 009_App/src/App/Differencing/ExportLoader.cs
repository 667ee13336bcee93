/*
 * Loads one exported settings file into containers of entity keys grouped by controller, then
 * compares two such loaders into a flat list of difference items. The constructor does all the
 * loading: it reads controller names from the settings, counts the objects for progress, adds each
 * entity to the container for its controller ID (ID 0 holds global entities), and then fills in
 * blank names on linked entities. BuildDifferences pairs containers with the other loader's
 * containers by MatchOn, then pairs entities of each type through FindMatch. Progress is reported
 * through the shared DiffManager at each stage.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using App.Mqtt;
using IntegritiDiff;
using IntegritiDiff.data;
using IXLAVO.Integriti.Common.ImportExport;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Logging;

namespace App.Differencing
{
    public sealed class ExportLoader
    {
        private DiffManager _diffManager;
        /// <summary>
        /// Key 0 holds the global container and any other key is a controller ID; each container
        /// maps an entity type to its sorted list of entity keys.
        /// </summary>
        private ConcurrentDictionary<int, ComparableItem> _containers = new ConcurrentDictionary<int, ComparableItem>();
        /// <summary>
        /// Maps a source controller ID to its name. AddEntity reads it by indexer, so every
        /// controller ID that occurs among the entities needs a mapping here.
        /// </summary>
        private ConcurrentDictionary<int, string> _controllerNames = new ConcurrentDictionary<int, string>();
        /// <summary>
        /// The constructor overwrites this default with the DiffManager's mode.
        /// </summary>
        private MatchMode _matchOn = MatchMode.ByAddress;

        /// <summary>
        /// The file is opened read-only and fully processed here, so a finished instance is ready
        /// for BuildDifferences and has no separate load step.
        /// </summary>
        public ExportLoader(string filePath, DiffManager diffManager)
        {
            DiffManager = diffManager;
            MatchOn = diffManager.MatchOn;
            XmlSettingsImporter importExport = new XmlSettingsImporter();
            using (FileStream fileStream = File.Open(filePath, FileMode.Open, FileAccess.Read))
            {
                importExport.ImportSettings(fileStream);
                // Controller names are stored before any entity is read, because creating a
                // controller container looks its name up.
                importExport.Settings.ControllerMapping.ForEach(AddControllerName);
                // ImportSettings has advanced the stream, so rewind before each further
                // ReadObjects pass.
                fileStream.Seek(0, SeekOrigin.Begin);
                // This first pass only counts, and it counts every object rather than only
                // entities. With 10 objects of which 7 are entities, the final SubStage is 7
                // against a maximum of 10.
                int progressMax = importExport.ReadObjects(fileStream).Count();
                int stageValue = 0;
                string stageText = "Loading Entities from " + filePath;
                DiffManager.RaiseProgress(new ProgressState(ProgressState.ProgressPhase.Pending, progressMax, stageText));
                fileStream.Seek(0, SeekOrigin.Begin);
                // This second pass does the real load. Objects that are not entities are skipped
                // without a progress step.
                foreach (var dbo in importExport.ReadObjects(fileStream))
                {
                    if (dbo is IXLAVO.Integriti.DbObjects.Entity entity)
                    {
                        stageValue++;
                        ProgressState progressArgs = new ProgressState(ProgressState.ProgressPhase.Comparing, progressMax, stageText)
                        {
                            SubMessage = "Loading " + entity.Name,
                            SubStage = stageValue
                        };
                        DiffManager.RaiseProgress(progressArgs);
                        EntityKey diffEntity = new EntityKey(entity);
                        if (diffEntity != null)
                        {
                            AddEntity(diffEntity);
                        }
                        else
                        {
                            Log.Write(LogLevel.ERROR, "Unknown entity {0}", entity.getEntityType().ToString());
                        }
                    }
                }
                ProgressState progressArgs2 = new ProgressState(ProgressState.ProgressPhase.Saving, progressMax, stageText)
                {
                    SubMessage = "Finished Stage",
                    SubStage = stageValue
                };
                DiffManager.RaiseProgress(progressArgs2);
            }
            // Runs only after every entity is loaded, so a link can resolve to an entity that
            // appears later in the file.
            FixTheLinks();
        }
        /// <summary>
        /// Visits every entity in every container and repairs the links held in its properties.
        /// </summary>
        private void FixTheLinks()
        {
            foreach (int value in _containers.Keys)
            {
                foreach (List<EntityKey> value2 in _containers[value].ItemsByType.Values)
                {
                    foreach (EntityKey item in value2)
                    {
                        FixEntityLinks(item.Entity);
                    }
                }
            }
        }
        /// <summary>
        /// Uses reflection over the entity's public properties. Only visible, user-editable
        /// properties whose type derives from Entity are considered; a property declared exactly as
        /// Entity is not, because IsSubclassOf excludes the type itself. A linked object that has a
        /// blank name gets the name of the loaded entity it refers to.
        /// </summary>
        private void FixEntityLinks(IXLAVO.Integriti.DbObjects.Entity entityToFix)
        {
            PropertyInfo[] properties = entityToFix.GetType().GetProperties();
            foreach (PropertyInfo propertyInfo in properties)
            {
                if (PropertyMapping.HasVisibleType(propertyInfo) && PropertyMapping.IsUserEditable(propertyInfo) && propertyInfo.PropertyType.IsSubclassOf(typeof(IXLAVO.Integriti.DbObjects.Entity)))
                {
                    if (propertyInfo.GetValue(entityToFix) is IXLAVO.Integriti.DbObjects.Entity entity && string.IsNullOrWhiteSpace(entity.Name))
                    {
                        entity.Name = FindLinkedName(entity);
                    }
                }
            }
        }

        /// <summary>
        /// Chooses the container from the link's controller ID, or container 0 for a global entity.
        /// It then takes the first entity of the same type whose Address is equal, compared as
        /// exact strings. If no container, type or address matches, it returns an empty string and
        /// the name stays blank.
        /// </summary>
        private string FindLinkedName(IXLAVO.Integriti.DbObjects.Entity linkedEntity)
        {
            ComparableItem found = null;
            if (linkedEntity is IXLAVO.Integriti.DbObjects.IControllerEntity iControllerEntity && _containers.ContainsKey(iControllerEntity.ControllerID))
            {
                found = _containers[iControllerEntity.ControllerID];
            }
            else if (linkedEntity is IXLAVO.Integriti.DbObjects.GlobalEntity && _containers.ContainsKey(0))
            {
                found = _containers[0];
            }
            if (found != null && found.ItemsByType.ContainsKey(linkedEntity.getEntityType()))
            {
                EntityKey match = found.ItemsByType[linkedEntity.getEntityType()].FirstOrDefault((candidate) => string.Equals(candidate.Entity.Address, linkedEntity.Address));
                if (match != null)
                {
                    return match.Entity.Name;
                }
            }
            return "";
        }

        /// <summary>
        /// Adds an entity to its container, creating the container and the type list on first use.
        /// An entity that is neither global nor a controller entity is not stored anywhere.
        /// </summary>
        public void AddEntity(EntityKey entityKey)
        {
            if (entityKey.Entity is IXLAVO.Integriti.DbObjects.GlobalEntity)
            {
                if (!_containers.Keys.Contains(0))
                {
                    _containers[0] = (ComparableItem)new DiffDataGlobalContainer();
                }
                if (!_containers[0].ItemsByType.Keys.Contains(entityKey.EntityType))
                {
                    _containers[0].ItemsByType[entityKey.EntityType] = new List<EntityKey>();
                }
                _containers[0].ItemsByType[entityKey.EntityType].Add(entityKey);
                // The list is re-sorted after each add, so it is always kept in EntityKey's own
                // ordering.
                _containers[0].ItemsByType[entityKey.EntityType].Sort();
                return;
            }
            IControllerEntity iControllerEntity = entityKey.Entity as IControllerEntity;
            if (iControllerEntity != null)
            {
                if (!_containers.Keys.Contains(iControllerEntity.ControllerID))
                {
                    // A new controller container takes its display name from ControllerNames.
                    _containers[iControllerEntity.ControllerID] = (ComparableItem)new SimpleComparableItem(iControllerEntity.ControllerID, ControllerNames[iControllerEntity.ControllerID]);
                }
                if (!_containers[iControllerEntity.ControllerID].ItemsByType.Keys.Contains(entityKey.EntityType))
                {
                    _containers[iControllerEntity.ControllerID].ItemsByType[entityKey.EntityType] = new List<EntityKey>();
                }
                _containers[iControllerEntity.ControllerID].ItemsByType[entityKey.EntityType].Add(entityKey);
                _containers[iControllerEntity.ControllerID].ItemsByType[entityKey.EntityType].Sort();
            }
        }
        /// <summary>
        /// Returns the first container in the other loader that matches under this loader's
        /// MatchOn, or null if none matches. When several would match, dictionary enumeration order
        /// decides.
        /// </summary>
        private ComparableItem FindMatchingContainer(ComparableItem container, ExportLoader other)
        {
            return other._containers.Values.FirstOrDefault((candidate) => container.Matches(candidate, MatchOn));
        }

        /// <summary>
        /// Each entity type in a matched container pair yields one item per entity, as follows. An
        /// entity only on this side gives a SingleItemDiff, a paired entity gives a DiffGroup with
        /// its children loaded, and an entity only on the other side gives a TypeDiff. Containers
        /// without a counterpart produce a NamedItemDiff when they are on this side and a ValueDiff
        /// when they are on the other.
        /// </summary>
        public List<DiffItemBase> BuildDifferences(ExportLoader other)
        {
            List<DiffItemBase> list = new List<DiffItemBase>();
            foreach (int key in _containers.Keys)
            {
                // Counts the entity types processed in this container and serves as the SubStage
                // in progress reports.
                int num = 0;
                string stageText = "Processing " + _containers[key].Name;
                int progressMax = _containers[key].ItemsByType.Count();
                DiffManager.RaiseProgress(new ProgressState(ProgressState.ProgressPhase.Pending, progressMax, stageText));
                ConcurrentDictionary<IXLAVO.Integriti.DbObjects.EntityType, List<EntityKey>> itemsByType = _containers[key].ItemsByType;
                ComparableItem otherContainer = FindMatchingContainer(_containers[key], other);
                if (otherContainer != null)
                {
                    // Records which types were handled, so the loop over the other container's
                    // types reports only the types missing here. A type that throws is not
                    // recorded, so all of its other-side entries are then reported again as
                    // TypeDiffs by that later loop.
                    List<IXLAVO.Integriti.DbObjects.EntityType> list2 = new List<IXLAVO.Integriti.DbObjects.EntityType>();
                    foreach (IXLAVO.Integriti.DbObjects.EntityType key2 in itemsByType.Keys)
                    {
                        num++;
                        ProgressState progressArgs = new ProgressState(ProgressState.ProgressPhase.Comparing, progressMax, stageText)
                        {
                            SubMessage = "process " + key2.ToString(),
                            SubStage = num
                        };
                        DiffManager.RaiseProgress(progressArgs);
                        try
                        {
                            if (otherContainer.ItemsByType.Keys.Contains(key2))
                            {
                                List<EntityKey> list3 = otherContainer.ItemsByType[key2];
                                foreach (EntityKey item in itemsByType[key2])
                                {
                                    ProgressState progressArgs2 = new ProgressState(ProgressState.ProgressPhase.Comparing, progressMax, stageText)
                                    {
                                        SubMessage = "process " + item.Entity.Name,
                                        SubStage = num
                                    };
                                    DiffManager.RaiseProgress(progressArgs2);
                                    // Matched candidates are not removed from list3, so two items
                                    // on this side can pair with the same other-side entity.
                                    EntityKey match = FindMatch(list3, item);
                                    if (match == null)
                                    {
                                        list.Add(new SingleItemDiff(item, MatchOn));
                                    }
                                    else
                                    {
                                        DiffGroup group = new DiffGroup(item, match, MatchOn);
                                        group.LoadChildren(DiffManager.ExceptionList);
                                        list.Add(group);
                                    }
                                }
                                // The reverse pass picks up other-side entities that nothing on
                                // this side matches.
                                foreach (EntityKey item2 in list3)
                                {
                                    if (FindMatch(itemsByType[key2], item2) == null)
                                    {
                                        list.Add(new TypeDiff(item2, MatchOn));
                                    }
                                }
                            }
                            else if (itemsByType[key2].Count != 0)
                            {
                                foreach (EntityKey item3 in itemsByType[key2])
                                {
                                    list.Add(new SingleItemDiff(item3, MatchOn));
                                }
                            }
                            list2.Add(key2);
                        }
                        catch (Exception ex)
                        {
                            Log.WriteException(LogLevel.WARNING, ex, "Error in processing key: {0}", key2);
                        }
                    }
                    // Covers entity types that exist only in the other container.
                    foreach (IXLAVO.Integriti.DbObjects.EntityType key3 in otherContainer.ItemsByType.Keys)
                    {
                        try
                        {
                            if (!list2.Contains(key3) && otherContainer.ItemsByType[key3].Count != 0)
                            {
                                foreach (EntityKey item4 in otherContainer.ItemsByType[key3])
                                {
                                    list.Add(new TypeDiff(item4, MatchOn));
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            Log.WriteException(LogLevel.WARNING, ex, "Error in processing key: {0}", key3);
                        }
                    }
                }
                else
                {
                    // ID 0 is the global container, so it is labelled Globals and every other
                    // container is labelled Controller.
                    list.Add(new NamedItemDiff(_containers[key].Name, (_containers[key].Id == 0) ? "Globals" : "Controller"));
                }
                ProgressState progressArgs3 = new ProgressState(ProgressState.ProgressPhase.Saving, progressMax, stageText)
                {
                    SubMessage = "Finished Stage",
                    SubStage = num
                };
                DiffManager.RaiseProgress(progressArgs3);
            }
            // Finds the other loader's containers that have no counterpart here. The match runs
            // from the other container's side, using this loader's MatchOn.
            foreach (int key4 in other._containers.Keys)
            {
                if (FindMatchingContainer(other._containers[key4], this) == null)
                {
                    list.Add(new ValueDiff(other._containers[key4].Name, (other._containers[key4].Id == 0) ? "Globals" : "Controller"));
                }
            }
            // The final report uses a maximum of 0 and signals that the whole comparison has
            // ended.
            ProgressState progressArgs4 = new ProgressState(ProgressState.ProgressPhase.Completed, 0, "Processing Ended")
            {
                SubMessage = "Finished Processing",
                SubStage = 0
            };
            DiffManager.RaiseProgress(progressArgs4);
            return list;
        }
        /// <summary>
        /// In ByNameAndAddress mode, a single match is returned directly. With several matches, the
        /// first that also matches ByAddress wins, or the first match if none does. For example, if
        /// A and B both match and only B matches by address, B is returned. Every other mode
        /// returns the first match, or null.
        /// </summary>
        private EntityKey FindMatch(List<EntityKey> candidates, EntityKey record)
        {
            if (MatchOn == MatchMode.ByNameAndAddress)
            {
                List<EntityKey> list = candidates.FindAll((candidate) => candidate.Matches(record, MatchOn));
                if (list.Count == 1)
                {
                    return list[0];
                }
                if (list.Count > 1)
                {
                    EntityKey byAddress = list.FirstOrDefault((candidate) => candidate.Matches(record, MatchMode.ByAddress));
                    if (byAddress == null)
                    {
                        return list[0];
                    }
                    return byAddress;
                }
                return null;
            }
            return candidates.FirstOrDefault((candidate) => candidate.Matches(record, MatchOn));
        }
        private void AddControllerName(ControllerMapping mapping)
        {
            // Keyed by source controller ID, so a later mapping for the same ID replaces the
            // earlier name.
            ControllerNames[mapping.SourceControllerId] = mapping.SourceController.Name;
        }
        /// <summary>
        /// BuildDifferences and FindMatch read this setting, so changing it after loading changes
        /// how containers and entities are paired.
        /// </summary>
        public ExportLoader.MatchMode MatchOn
        {
            get
            {
                return _matchOn;
            }
            set
            {
                _matchOn = value;
            }
        }
        public DiffManager DiffManager
        {
            get
            {
                return this._diffManager;
            }
            private set
            {
                this._diffManager = value;
            }
        }
        public ConcurrentDictionary<int, string> ControllerNames
        {
            get
            {
                return this._controllerNames;
            }
            private set
            {
                this._controllerNames = value;
            }
        }
        public enum MatchMode
        {
            None,
            ByAddress,
            ByNameAndAddress
        }
    }
}
