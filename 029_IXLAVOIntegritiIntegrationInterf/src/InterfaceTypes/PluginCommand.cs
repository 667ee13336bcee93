namespace IXLAVO.Integriti.Integration.Interface.InterfaceTypes
{
    /// <summary>
    /// A command that a plugin offers for a device (ICommandProvider.GetCommands); the host shows
    /// it by Name and hands Id back to ICommandProvider.InvokeCommand.
    /// </summary>
    public class PluginCommand
    {
        public PluginCommand()
        {
        }

        public long Id { get; set; }

        public string Name { get; set; }

        /// <summary>
        /// True if the command is also offered on the device's context menu.
        /// </summary>
        public bool InsertContextMenu { get; set; }

        /// <summary>
        /// True if the command starts a new group on the context menu.
        /// </summary>
        public bool ContextMenuGroup { get; set; }

        /// <summary>
        /// The program the client starts for this command.
        /// </summary>
        public string FilePath { get; set; }

        // Names that plugins and hosts use for the same values.
        /// <summary>The command answers with a result (the mobile credential plug-in's commands).</summary>
        public bool ReturnsResult { get; set; }

        /// <summary>The command may be run through a remote Integriti API.</summary>
        public bool AllowRemoteIntegritiAPIUse { get; set; }

        public long CommandId { get => Id; set => Id = value; }
        public long CommandID { get => Id; set => Id = value; }
        public long Command { get => Id; set => Id = value; }
        public string CommandName { get => Name; set => Name = value; }
        public string Description { get => Name; set => Name = value; }
        public string CommandDescription { get => Name; set => Name = value; }
        public string FullName { get => Name; set => Name = value; }
        public bool ShowInContextMenu { get => InsertContextMenu; set => InsertContextMenu = value; }
        public bool BeginsGroup { get => ContextMenuGroup; set => ContextMenuGroup = value; }
    }
}
