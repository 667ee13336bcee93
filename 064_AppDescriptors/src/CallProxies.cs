using System.Collections.Generic;
using IXLAVO.Integriti.DbObjects;

namespace App.Schematics
{
    // Call proxies of the descriptors: each hides one call, written from its callers.

    // CommandDefinition
    internal static class SingletonHolder114 { internal static void Invoke(CommandDefinition d, System.Guid id) => d.ID = id; }
    internal static class SingletonHolder49 { internal static void Invoke(CommandDefinition d, string caption) => d.Caption = caption; }
    internal static class SingletonHolder76 { internal static void Invoke(CommandDefinition d, EntityTarget command) => d.Command = command; }
    internal static class MemberProxy02 { internal static void Invoke(CommandDefinition d, System.Drawing.Image icon) => d.Icon = icon; }
    internal static class MemberProxy04 { internal static void Invoke(CommandDefinition d, DevExpress.Utils.Svg.SvgImage icon) => d.IconSvg = icon; }
    internal static class SingletonHolder82 { internal static void Invoke(CommandDefinition d, System.Predicate<IXLAVO.ORM.DBObject> p) => d.CanExecutePredicate = p; }
    internal static class SingletonHolder77 { internal static void Invoke(CommandDefinition d, bool beginsGroup) => d.BeginsGroup = beginsGroup; }
    internal static class SingletonHolder84 { internal static void Call(CommandDefinition d, CommandFlags kind) => d.CommandType = kind; }
    internal static class NotImplementedFactory { internal static System.NotImplementedException Invoke() => new System.NotImplementedException(); }

    // CommandRegistry
    internal static class MemberProxy03
    {
        internal static List<CommandDefinition> Invoke(CommandRegistry r) => r.StaticCommands;
        internal static List<CommandDefinition> Call(CommandRegistry r) => r.StaticCommands;
    }
    internal static class MemberProxy06 { internal static void Invoke(CommandRegistry r, List<CommandDefinition> list) => r.StaticCommands = list; }
    internal static class SingletonHolder95 { internal static void Invoke(CommandRegistry r, List<CommandDefinition> list) => r.Commands = list; }
    internal static class MemberProxy05 { internal static List<CommandDefinition> Invoke(CommandRegistry r) => r.Commands; }
    internal static class SingletonHolder27 { internal static void Invoke(CommandRegistry r, List<CommandDefinition> list) => r.CustomEnhancementCommands = list; }
    internal static class SingletonHolder119 { internal static List<CommandDefinition> Invoke(CommandRegistry r) => r.CustomEnhancementCommands; }
    internal static class MemberProxy07 { internal static void Invoke(CommandRegistry r, List<CommandDefinition> list) => r.CommandFactories = list; }
    internal static class SingletonHolder102 { internal static void Call(List<CommandDefinition> list, CommandDefinition d) => list.Add(d); }
    internal static class MemberProxy08 { internal static void Call(List<CommandDefinition> list, int index, List<CommandDefinition> items) => list.InsertRange(index, items); }

    // RibbonItemDescriptor
    internal static class SingletonHolder17 { internal static void Invoke(RibbonItemDescriptor d, RibbonPages page) => d.RibbonPage = page; }
    internal static class MemberProxy01 { internal static void Invoke(RibbonItemDescriptor d, RibbonGroups group) => d.RibbonGroup = group; }
}
