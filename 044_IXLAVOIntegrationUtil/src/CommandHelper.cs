/*
 * Reads attributes placed on the fields of a command enum to describe plugin commands. These
 * attributes say which device types a command applies to, what data type it carries, which editor
 * control edits it and whether it appears in a context menu. GeneratePluginCommands goes through
 * every value of the enum, drops values whose device list excludes the requested device, and
 * builds a PluginCommand from each remaining value's description and menu attribute. The other
 * extension methods find the field whose name matches the value and read one attribute from it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using IXLAVO.Integriti.Integration.Interface.InterfaceTypes;
using IXLAVO.Util;
using Annotations;

namespace IXLAVO.Integration.Util
{
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = false)]
    public class CommandSupportedDeviceTypesAttribute : Attribute
    {
        public CommandSupportedDeviceTypesAttribute(params DeviceType[] supportedDeviceTypes)
        {
            SupportedDeviceTypes = supportedDeviceTypes;
        }

        public DeviceType[] SupportedDeviceTypes { get; set; }
    }

    [AttributeUsage(AttributeTargets.Field, AllowMultiple = false)]
    public class CommandDataTypeAttribute : Attribute
    {
        public CommandDataTypeAttribute(Type dataType)
        {
            DataType = dataType;
        }

        public Type DataType { get; set; }
    }

    [AttributeUsage(AttributeTargets.Field, AllowMultiple = false)]
    public class CommandEditControlTypeAttribute : Attribute
    {
        public CommandEditControlTypeAttribute(Type editorType)
        {
            EditorType = editorType;
        }

        public Type EditorType { get; set; }
    }

    [AttributeUsage(AttributeTargets.Field, AllowMultiple = false)]
    public class CommandShowInContextMenuAttribute : Attribute
    {
        public bool BeginsGroup { get; set; }
    }

    public static class CommandHelper
    {
        /// <summary>
        /// Returns null rather than an empty list when no value survives the device filter. For
        /// example, if an enum has two values and both are tagged with device types that exclude
        /// deviceType, the result is null.
        /// </summary>
        public static List<PluginCommand> GeneratePluginCommands(Type commandEnumType, DeviceType deviceType)
        {
            var cmds = new List<PluginCommand>();
            foreach (Enum value in Enum.GetValues(commandEnumType))
            {
                // Unboxing through object to int only works for enums whose underlying type is
                // int; other underlying types throw InvalidCastException here.
                int cmd = (int)(object)value;
                string name = value.GetDescription();
                var supportedDevices = value.DeviceTypesFromEnum();
                // A null list means the field has no device attribute, so the command is offered
                // for every device type.
                if (supportedDevices != null && !supportedDevices.Contains(deviceType))
                    continue;
                var insertContextMenu = value.GetContextMenuDetails();
                cmds.Add(new PluginCommand
                {
                    Command = cmd,
                    Name = name,
                    InsertContextMenu = insertContextMenu.ShowInMenu,
                    ContextMenuGroup = insertContextMenu.BeginsGroup
                });
            }

            return cmds.Any() ? cmds : null;
        }

        public static IEnumerable<DeviceType> DeviceTypesFromEnum(this Enum command)
        {
            // A value with no named field, such as an undefined number, makes ToString return
            // digits, GetMember return an empty array, and the [0] index throw.
            CommandSupportedDeviceTypesAttribute commandEditControlType = AttributeHelper.GetFirstCustomAttribute<CommandSupportedDeviceTypesAttribute>(command.GetType().GetMember(command.ToString())[0], false);
            return commandEditControlType?.SupportedDeviceTypes ?? null;
        }

        private static (bool ShowInMenu, bool BeginsGroup) GetContextMenuDetails(this Enum command)
        {
            CommandShowInContextMenuAttribute contextMenuDepth = AttributeHelper.GetFirstCustomAttribute<CommandShowInContextMenuAttribute>(command.GetType().GetMember(command.ToString())[0], false);
            // BeginsGroup can only be true when the attribute is present, so a field without the
            // attribute gives (false, false).
            return (contextMenuDepth != null, contextMenuDepth != null && contextMenuDepth.BeginsGroup);
        }
        
        public static object GetCommandData(this Enum command, object commandData)
        {
            CommandDataTypeAttribute commandEditControlType = AttributeHelper.GetFirstCustomAttribute<CommandDataTypeAttribute>(command.GetType().GetMember(command.ToString())[0], false);
            Type datatype = commandEditControlType?.DataType;
            if (datatype == null)
                return null;
            // Returns the caller's data if its runtime type is the declared type or derives from
            // it. Otherwise, including when the data is null, it returns a fresh instance made
            // with the parameterless constructor, and Activator throws if the type has none.
            return commandData is object && datatype.IsAssignableFrom(commandData.GetType()) ? commandData : Activator.CreateInstance(datatype);
        }

        public static Type GetCommandEditorType(this Enum command)
        {
            CommandEditControlTypeAttribute commandEditControlType = AttributeHelper.GetFirstCustomAttribute<CommandEditControlTypeAttribute>(command.GetType().GetMember(command.ToString())[0], false);
            // Null means the command declares no editor control.
            return commandEditControlType == null ? null : commandEditControlType.EditorType;
        }
    }
}
