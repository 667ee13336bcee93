/*
 * Holds one command entry: a PluginCommand carrying an id and a name, a predicate that decides for
 * which DeviceInfo the command applies, and a Type passed in as attributeObject. The constructor
 * sets all three through the public properties, and they stay writable afterwards.
 */
using IXLAVO.Integriti.Integration.Interface.InterfaceTypes;
using System;

namespace IXLAVO.Integriti.Integration.LegacyData
{
    public class CommandData
    {
        private PluginCommand command;
        private Predicate<DeviceInfo> commandValid;
        private Type commandObject;

        /// <summary>
        /// Id and name are wrapped in a new PluginCommand, so each CommandData owns its own command
        /// object. The predicate and type are stored as given, with no null check, so a null
        /// predicate is kept as is.
        /// </summary>
        public CommandData(long id, string name, Predicate<DeviceInfo> cmdAvailable, Type attributeObject)
        {
            CommandData commandData = this;
            PluginCommand command = new PluginCommand();
            command.Id = id;
            command.Name = name;
            commandData.Command = command;
            this.CommandValid = cmdAvailable;
            this.CommandObject = attributeObject;
        }

        public PluginCommand Command
        {
            get
            {
                return this.command;
            }
            set
            {
                this.command = value;
            }
        }

        public Predicate<DeviceInfo> CommandValid
        {
            get
            {
                return this.commandValid;
            }
            set
            {
                this.commandValid = value;
            }
        }

        public Type CommandObject
        {
            get
            {
                return this.commandObject;
            }
            set
            {
                this.commandObject = value;
            }
        }
    }
}
