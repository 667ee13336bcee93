/*
 * Builds and caches a description of each entity type, and assembles the menu commands for a type
 * or for one object. GetTypeInfo is the only lookup into entityMap, and every other method goes
 * through it. For a type not yet present, it creates and stores a default entry, so any of these
 * calls can grow the map. RegisterExtraColumns adds configured columns to those entries, and
 * LinkInheritanceAndSort connects each entry to its nearest registered base type and then sorts
 * members. GetInstanceCommands merges fixed, factory-bound, plugin and inherited custom commands,
 * then filters them by visibility.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using IXLAVO.Integriti.Client;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.Integration.Client;
using IXLAVO.Integriti.Integration.Common;
using IXLAVO.Integriti.Integration.Interface;
using IXLAVO.Integriti.Integration.Interface.InterfaceTypes;
using IXLAVO.Integriti.SharedTypes;
using IXLAVO.ORM;
using IXLAVO.Util;

namespace App.Schematics
{
    public partial class ActionMenuRegistry : RegistryBase
    {
        private void RegisterExtraColumns()
        {
            // First() throws if no SystemSettings record exists. Target type names that do not
            // resolve are dropped, and grouping by the resolved type means each entity is fetched
            // once for all of its columns.
            var extraConfigs = from d in ClientContext.ClientSession.DataServices.ListAll<SystemSettings>().First().ExtraColumns
                let type = ReflectionHelper.GetType(d.TargetTypeName)
                where type != null
                group d by type;

            foreach (var extraConfigsForEntity in extraConfigs)
            {
                EntityInfo assemblyTypeConfig = GetTypeInfo(extraConfigsForEntity.Key);
                foreach (ExtraColumnConfig extraConfigForEntity in extraConfigsForEntity)
                {
                    assemblyTypeConfig.CreateColumn(
                        extraConfigForEntity.PropertyName, (ItemEditor propConfig) =>
                        {
                            // The caption is used as both Name and FriendlyName, and Hidden is the
                            // inverse of VisibleByDefault. The foreach variable is scoped per
                            // iteration, so each lambda sees its own config.
                            propConfig.IntegritiColumn = new IntegritiColumnAttribute { ReadOnlyInClientIfPopulated = false, Name = extraConfigForEntity.CustomColumnCaption, Hidden = !extraConfigForEntity.VisibleByDefault, FriendlyName = extraConfigForEntity.CustomColumnCaption };
                            propConfig.IntegritiObjectPicker=new IntegritiObjectPickerAttribute {  Hidden = !extraConfigForEntity.VisibleByDefault, FriendlyName = extraConfigForEntity.CustomColumnCaption };
                        });
                }
            }
        }

        private void LinkInheritanceAndSort()
        {
            foreach (EntityInfo config in this.entityMap.Values)
            {
                // Base types are walked from the nearest one upward, and the break keeps only the
                // closest registered one. For C : B : A with A and B both registered, C is linked
                // to B.
                for (Type type = config.EntityType.BaseType; null != type; type = type.BaseType)
                {
                    EntityInfo parentTypeConfig;
                    if (this.entityMap.TryGetValue(type, out parentTypeConfig))
                    {
                        config.SetParent(parentTypeConfig);
                        break;
                    }
                }
            }

            // Ordering by ancestor count sorts base types before their derived types, for example
            // A (0 ancestors) before B (1).
            foreach (EntityInfo config in this.entityMap.Values.OrderBy(x => x.EntityType.GetAncestors().Count()))
            {
                config.SortMembers();
            }
        }

        public EntityInfo GetTypeInfo(Type type)
        {
            EntityInfo assemblyTypeConfig;

            if (this.entityMap.TryGetValue(type, out assemblyTypeConfig))
            {
                return assemblyTypeConfig;
            }

            // An unregistered type gets a generic editor entry marked as dynamically created.
            // Storing it means later calls return this same instance.
            assemblyTypeConfig = new EntityInfo(type, typeof(EditGenericIntegritiObject), true)
            {
                IsDynamicallyCreated = true
            };

            assemblyTypeConfig.SetRemoteModifyDeleteRight((ModifyItemEnum)63);
            assemblyTypeConfig.SortMembers();
            this.entityMap.Add(type, assemblyTypeConfig);

            return assemblyTypeConfig;
        }

        public IEnumerable<CommandDefinition> GetStaticCommands(Type type)
        {
            List<CommandDefinition> items = new List<CommandDefinition>();
            foreach (var item in GetTypeInfo(type).CommandInfo.StaticCommands)
            {
                items.Add(item);
            }

            return items;
        }

        public CommandRegistry GetCommandInfo(Type type)
        {
            // Only this entry point rejects a null type. The others pass their type straight to
            // GetTypeInfo.
            if (type == null) throw new ArgumentNullException("type");
            return GetTypeInfo(type).CommandInfo;
        }

        public IEnumerable<CommandDefinition> GetInstanceCommands(DBObject obj)
        {
            var ctx = new { Item = obj };
            var items = new List<CommandDefinition>();

            // A null object yields an empty list rather than an exception.
            if (ctx.Item == null) return items;

            var assembly = GetTypeInfo(ctx.Item.GetType());
            foreach (var item in assembly.CommandInfo.Commands)
            {
                items.Add(item);
            }

            foreach (var factory in assembly.CommandInfo.CommandFactories)
            {
                // A factory that returns null for this object adds no command.
                if (factory.Bind(ctx.Item) != null)
                {
                    items.Add(factory.Bind(ctx.Item));
                }
            }

            items.AddRange(GetIntegrationCommands(ctx.Item));


            // Custom enhancement commands are gathered from every type in the inheritance chain.
            // Any chain type that is not yet in the map gets a default entry through GetTypeInfo.
            var query = from config in ReflectionHelper.GetInheritanceChain(ctx.Item.GetType()).Select(GetTypeInfo)
                        let customCommands = config.CommandInfo.CustomEnhancementCommands.ToList()
                        select customCommands;


            foreach (var customCommand in query.ToList())
            {
                items.AddRange(customCommand);
            }
            // The Where is deferred, so IsVisibleCallback runs each time the caller enumerates the
            // result.
            return items.Where(x => x.IsVisibleCallback(ctx.Item));
        }

        private IEnumerable<CommandDefinition> GetIntegrationCommands(DBObject item)
        {
            List<CommandDefinition> items = new List<CommandDefinition>();

            IntegratedDevice device = item as IntegratedDevice;
            // Only integrated devices can supply plugin commands, and only once plugins are
            // loaded.
            if (device == null || !IntegrationManager.Instance.PluginsManager.PluginsLoaded)
            {
                return items;
            }

            ICommandProvider commandProvider = IntegrationManager.Instance.PluginsManager.GetInterface(device.PluginGuid) as ICommandProvider;
            if (commandProvider == null) return items;

            var assembly = GetTypeInfo(device.GetType());
            bool first = true;

            List<PluginCommand> commands = new List<PluginCommand>();
            try
            {
                // Any exception from the provider is discarded, which leaves the empty list and
                // returns no plugin commands.
                commands= commandProvider.GetCommands(IntegrationHelper.ConvertDeviceInfo(device));
            }
            catch (Exception)
            {
            }

            if (commands == null || !commands.Any()) return items;

            foreach (PluginCommand pluginCommand in commands.Where(x => x.ShowInContextMenu))
            {
                // The command id replaces the second group of the plugin GUID. For example,
                // "aaaaaaaa-bbbb-cccc-dddd-eeeeeeeeeeee" with id 7 becomes
                // "aaaaaaaa-0007-cccc-dddd-eeeeeeeeeeee". An id above 9999 makes that group longer
                // than four digits, which the Guid constructor rejects.
                string[] unsplit = device.PluginGuid.ToString().Split('-');
                unsplit[1] = pluginCommand.CommandId.ToString("0000");
                // The SVG icon is used when present, otherwise the small image. Invoking the
                // command starts the plugin's file path as a process.
                items.Add(new CommandDefinition(new Guid(string.Join("-", unsplit)), pluginCommand.CommandName, (object)assembly.IconSvg ?? assembly.SmallIconImage, new SingleActionHandler(item1 =>
                {
                    Process.Start(pluginCommand.FilePath);
                }), x => true, first || pluginCommand.BeginsGroup));
                // Only the first shown command is forced to begin a group. Later ones begin a
                // group only when the plugin sets BeginsGroup.
                first = false;
            }

            return items;
        }
    }
}
