using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.SharedTypes;
using System;
using System.Collections.Generic;
using System.Web;

namespace IXLAVO.Integriti.WebInterface.Models
{
    /// <summary>
    /// RefInListSchema used to list reference
    /// </summary>
    public class RefInlineListSchema : BaseSchema
    {
        /// <summary>
        /// Starts empty; columns are added after construction, so the list is never null on a new
        /// instance.
        /// </summary>
        public List<ColumnProperty> ColumnProperties; // List of columns
        public bool CanAdd;
        public bool CanDelete;
        public bool CanSearch; // Display the search grid this can be turned off to implement dropdown libraries.

        public bool ShowColumnChooser;

        public bool CanOrder;

        public string TypeName; // Type used for FK

        public RefInlineListSchema(string fieldName, string displayName, string typeName)
            : base(fieldName, displayName)
        {
            TypeName = typeName;
            ColumnProperties = new List<ColumnProperty>();
            CanAdd = false;
            CanDelete = false;
            CanSearch = false;
            CanOrder = false;
            // Every flag except ShowColumnChooser starts off, so a new list is read-only with the
            // column chooser shown until a caller enables more.
            ShowColumnChooser = true;

            // Set after the base constructor runs, so this value replaces whatever the base
            // assigned.
            SchemaType = SchemaTypes.RefInlineList;

        }
    }
    public class PermissionInlineListSchema : RefInlineListSchema
    {
        public PermissionInlineListSchema(string fieldName, string displayName, string typeName)
            : base(fieldName, displayName, typeName)
        {
            // Runs after the RefInlineListSchema constructor, replacing its RefInlineList type;
            // all other defaults are inherited unchanged.
            SchemaType = SchemaTypes.PermissionInlineList;
        }
    }
    /// <summary>
    /// RefListSchema
    /// </summary>
    ///
    public class RefListSchema : BaseSchema
    {
        public List<FilterType> FilterTypes;

        public RefListSchema(string fieldName, string displayName) : base(fieldName, displayName)
        {
            FilterTypes = new List<FilterType>();
            SchemaType = SchemaTypes.RefList;
        }
    }

    /// <summary>
    /// Ref
    /// </summary>
    ///
    public class RefSchema : BaseSchema
    {
        /// <summary>
        /// Starts empty, meaning the dropdown has no fields that trigger regeneration.
        /// </summary>
        public List<FilterType> FilterTypes; // List of fields to detect changes in case we have to regenerate the dropdown

        public bool DisplayHeaderText; // Should the header text underneath the dropdown be displayed?

        public RefSchema(string fieldName, string displayName) : base(fieldName, displayName)
        {
            FilterTypes = new List<FilterType>();
            SchemaType = SchemaTypes.Ref;
        }
    }

    /// <summary>
    /// PinSchema
    /// </summary>
    ///
    public class PinSchema : BaseSchema
    {

        public PinSchema(string fieldName, string displayName) : base(fieldName, displayName)
        {
            // Adds no fields of its own; only the schema type tells this field apart from a plain
            // BaseSchema.
            SchemaType = SchemaTypes.PinField;
        }
    }

    /// <summary>
    /// CommandSchema
    /// </summary>
    ///
    public class CommandSchema : BaseSchema
    {
        public List<Command> Commands;

        public CommandSchema(string fieldName, string displayName) : base(fieldName, displayName)
        {
            // Starts empty so callers can add commands without a null check.
            Commands = new List<Command>();

            SchemaType = SchemaTypes.Command;
        }
    }
}
