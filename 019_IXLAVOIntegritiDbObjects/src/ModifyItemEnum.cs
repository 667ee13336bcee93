using System;

namespace IXLAVO.Integriti.DbObjects
{
    /// <summary>
    /// Used to control editing an entity within a list.
    /// </summary>
    [Flags]
    public enum ModifyItemEnum
    {
        /// <summary>
        /// Allow entities to be modified.
        /// </summary>
        All = 0,

        /// <summary>
        /// Don't allow new objects to be created through the UI.
        /// </summary>
        NoAdd = 1,

        /// <summary>
        /// Don't allow existing objects to be edited through the UI.
        /// </summary>
        NoEdit = 2,

        /// <summary>
        /// Don't allow existing objects to be deleted through the UI.
        /// </summary>
        NoDelete = 4,

        /// <summary>
        /// Don't allow objects to be duplicated through the UI.
        /// </summary>
        NoDuplicate = 8,

        /// <summary>
        /// Don't allow entities to be XML exported through the UI.
        /// </summary>
        NoXMLExport = 16,

        /// <summary>
        /// Don't allow entities to be CSV exported through the UI.
        /// </summary>
        NoCSVExport = 32,

        /// <summary>
        /// Don't allow new objects to be created or duplicated through the UI.
        /// </summary>
        NoNew = NoAdd | NoDuplicate,

        /// <summary>
        /// Don't allow entities to be exported through the UI.
        /// </summary>
        NoExport = NoXMLExport | NoCSVExport,

        /// <summary>
        /// Only allow deletion through user interaction
        /// </summary>
        OnlyDelete = NoExport | NoXMLExport | NoDuplicate | NoEdit | NoAdd,

        /// <summary>
        /// Only allow CSV exporting
        /// </summary>
        OnlyCSVExport = NoNew | NoEdit | NoDelete | NoXMLExport,

        /// <summary>
        /// Don't allow any modification or export through the UI.
        /// </summary>
        Nothing = NoNew | NoEdit | NoDelete | NoExport,

        // Other names the client uses for the same flags (each names the right that the flag withholds).
        Add = NoAdd,
        Edit = NoEdit,
        Delete = NoDelete,
        Duplicate = NoDuplicate,
        Export = NoExport,
        Creatable = NoAdd,
        Modifyable = NoEdit,
        Deletable = NoDelete,
        Copyable = NoDuplicate,
        Viewable = NoXMLExport,
        ViewSDK = NoCSVExport,
        Save = NoEdit,
        CanEdit = NoEdit,
        Modify = NoEdit,
        WriteModify = NoEdit,
        EDIT = NoEdit,
        AllowUpdate = NoEdit,
        Import = NoAdd,
        Print = NoExport,

        // Restriction the client's entity-type lists name
        ClassRestricted = 64,

        // Restrictions the filter editor's entity-type list names
        Management = 128,
        READ = 256,

        // Not offered in drop-down lists of types (047's custom enhancement editor)
        DropDownList = 512,

        // What the client refreshes after an item of the type is saved (023's PreflightPlugin)
        SaveTabsMessage = 1024,
        SaveParentMessage = 2048,
        ClearListsMessage = 4096,
        UpdateAllFieldEditorsMessage = 8192
    }
}
