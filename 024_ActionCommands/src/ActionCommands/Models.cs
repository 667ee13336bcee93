/*
 * Defines data-transfer shapes for a web client: a login result copied from an authentication
 * session, references to ORM objects as display text plus a typed id, and a family of field
 * schemas that describe how an editor should present each property. A RootSchema holds one entity
 * type's field schemas, commands and grid column settings. Each BaseSchema subclass stamps its own
 * SchemaType in its constructor, and the client can tell the kinds apart by that value. The types
 * hold state only, and callers fill them in.
 */
using System;
using System.Collections.Generic;
using System.Media;
using System.Net.Http;
using System.Net.NetworkInformation;
using System.Runtime;
using System.Security.Claims;
using System.Web;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.DbObjects.Reports;
using IXLAVO.Integriti.SharedTypes;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using IXLAVO.ORM;
using IXLAVO.Integriti.DbObjects.CustomFieldDescriptors.PropertyDescriptors;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel;
using IXLAVO.ORM.Criteria;
using IXLAVO.Logging;
using IXLAVO.Util.Translation;
using IXLAVO.Util;
using IXLAVO.Integriti.WebInterface.Controllers;

namespace ActionCommands
{
    /// <summary>
    /// Login outcome sent to the client, copied from an AuthSessionState.
    /// </summary>
    public class LoginResult
    {
        private long operatorId;
        private bool authenticated;
        private bool expired;
        private string message;
        private string name;
        private bool twoFactorAuthRequired;
        /// <summary>
        /// A fresh instance has every flag false, OperatorId 0 and null strings, so it reads as not
        /// authenticated.
        /// </summary>
        public LoginResult()
        {
        }

        /// <summary>
        /// Copies the session's outcome flags and message. The session must not be null, because
        /// its members are read directly. Name stays null when the session has no operator.
        /// </summary>
        public LoginResult(AuthSessionState session)
        {
            OperatorId = session.OperatorId;
            Expired = session.Expired;
            Authenticated = session.Authenticated;
            Message = session.Message;
            TwoFactorAuthRequired = session.TwoFactorAuthRequired;
            if (session.Operator != null)
            {
                // Uses the operator's display name and falls back to the user name when it is
                // empty; Name "" with UserName "admin" gives "admin".
                Name = session.Operator.Name.Length > 0 ? session.Operator.Name : session.Operator.UserName;
            }
        }
        public long OperatorId
        {
            get
            {
                return operatorId;
            }
            set
            {
                operatorId = value;
            }
        }
        public bool Authenticated
        {
            get
            {
                return authenticated;
            }
            set
            {
                authenticated = value;
            }
        }
        public bool Expired
        {
            get
            {
                return expired;
            }
            set
            {
                expired = value;
            }
        }
        public string Message
        {
            get
            {
                return message;
            }
            set
            {
                message = value;
            }
        }
        public string Name
        {
            get
            {
                return name;
            }
            set
            {
                name = value;
            }
        }
        public bool TwoFactorAuthRequired
        {
            get
            {
                return twoFactorAuthRequired;
            }
            set
            {
                twoFactorAuthRequired = value;
            }
        }
        /// <summary>
        /// Ready-made response for a session that cannot be used: Authenticated is false with a
        /// fixed message, and OperatorId, Expired and TwoFactorAuthRequired keep their defaults of
        /// 0, false and false.
        /// </summary>
        public static LoginResult CreateUnauthenticated()
        {
            return new LoginResult()
            {
                Authenticated = false,
                Message = "Session Invalid"
            };
        }
    }
}
namespace IXLAVO.Integriti.WebInterface.Models
{
    public class TypedId
    {
        public TypedId()
        {
        }
        /// <summary>
        /// Id is the ORM identity turned into a string, and Type is the short runtime class name
        /// without its namespace. Address is set only for Entity instances and stays null for other
        /// DBObjects.
        /// </summary>
        public TypedId(DBObject dbObject)
        {
            Id = ORMUtilities.GetEntityIdentity(dbObject).ToString();
            Type = dbObject.GetType().Name;
            if(dbObject is Entity entity)
            {
                Address = entity.Address;
            }
        }

        public string Id { get; set; }
        public string Address { get; set; }
        public string Type { get; set; }
    }
    /// <summary>
    /// Pairs a label taken from the object's ToString with its TypedId, giving the client display
    /// text and a key for one referenced object.
    /// </summary>
    public class MdlDBObjectRef
    {
        public MdlDBObjectRef()
        {}

        public MdlDBObjectRef(DBObject dbObject)
        {
            Text = dbObject.ToString();
            this.TypedId = new TypedId(dbObject);
        }
        public string Text { get; set; }
        public TypedId TypedId { get; set; }
    }

    #region APISchemas
    /// <summary>
    /// Names an entity type that a reference field may pick from, with its singular and plural
    /// labels.
    /// </summary>
    public class FilterType
    {
        public FilterType(string typeName, string displayName, string pluralDisplayName)
        {
            DisplayName = displayName;
            TypeName = typeName;
            PluralDisplayName = pluralDisplayName;
        }
        public string TypeName { get; set; }
        public string DisplayName { get; set; }
        public string PluralDisplayName { get; set; }
    }

    public class Command
    {
        public string CommandName;
        public string DisplayName;
        public string EntityType;
        public string Icon;

        public Command() { }
    }

    public class ColumnProperty
    {
        public bool IsAutoWidth;
        public bool DefaultVisibility;
        public bool IsSortable;
        public bool IsSearchable;
        public bool IncludeInColumnChooser;
        public bool IsReadOnly;
        public bool IsRequired;

        public string FieldName;
        /// <summary>
        /// A new column is visible, auto-width, sortable, searchable, listed in the column chooser
        /// and read-only, with IsRequired false; callers turn off what a field does not support.
        /// </summary>
        public ColumnProperty(string fieldName)
        {
            FieldName = fieldName;
            IsAutoWidth = true;
            DefaultVisibility = true;
            IsSortable = true;
            IsSearchable = true;
            IsReadOnly = true;
            IsRequired = false;
            IncludeInColumnChooser = true;
        }
    }

    /// <summary>
    /// Common shape of every field description. SchemaType starts as Unknown and each subclass
    /// constructor overwrites it; a subclass that does not set it reports Unknown.
    /// </summary>
    public abstract class BaseSchema
    {
        /// <summary>
        /// Defaults to true, so a field appears in the editor unless a caller turns it off.
        /// </summary>
        public bool InEditor { get; set; } = true;
        public object DefaultValue;
        public BaseSchema(string fieldName, string displayName)
        {
            FieldName = fieldName;
            DisplayName = displayName;
            SchemaType = SchemaTypes.Unknown;
        }
        public SchemaTypes SchemaType { get; set; }
        public string FieldName { get; set; }
        public string FieldType { get; set; }
        public string DisplayName { get; set; }

        public string Description { get; set; }
        public string Tab { get; set; }
        public string Catagory { get; set; }

        public bool IsReadOnly { get; set; }
        public bool IsRequired { get; set; }

    }

    public class RootSchema : BaseSchema
    {
        /// <summary>
        /// Describes a whole entity type rather than one field, so FieldName is passed as an empty
        /// string. The three lists start empty, so callers can append to them without null checks.
        /// </summary>
        public RootSchema(string typeName, string displayName, string pluralDisplayName) : base("", displayName)
        {
            PluralDisplayName = pluralDisplayName;
            TypeName = typeName;
            Schemas = new List<BaseSchema>();
            Commands = new List<Command>();
            ColumnProperties = new List<ColumnProperty>();
            SchemaType = SchemaTypes.Root;
        }

        public List<Command> Commands { get; set; }
        public List<BaseSchema> Schemas { get; set; }
        public List<ColumnProperty> ColumnProperties;
        public string PluralDisplayName { get; set; }
        public string TypeName;
        /// <summary>
        /// Schemas keeps insertion order, and prepend puts the new schema at index 0; adding A,
        /// then B, then C with prepend gives C, A, B.
        /// </summary>
        public void AddSchema(BaseSchema schema, bool prepend = false)
        {
            if (prepend)
            {
                Schemas.Insert(0, schema);
            }
            else
            {
                Schemas.Add(schema);
            }
        }
    }

    /// <summary>
    /// A RootSchema that also names the type used for monitor status; its SchemaType stays Root.
    /// </summary>
    public class MonitorSchema : RootSchema
    {
        public MonitorSchema(string typeName, string displayName, string pluralDisplayName) : base(typeName, displayName, pluralDisplayName)
        {
        }

        public string MonitorStatusTypeName { get; set; }
    }

    public class UnknownSchema : BaseSchema
    {
        /// <summary>
        /// Does not set SchemaType, so it keeps the Unknown value assigned by BaseSchema.
        /// </summary>
        public UnknownSchema(string fieldName, string displayName) : base(fieldName, displayName)
        {

        }
    }

    public class SelectSchema : BaseSchema
    {
        public class Option
        {
            public string Label;
            public string Value;

            /// <summary>
            /// Label is the text shown and Value is the value stored; both may hold the same text
            /// when there is no separate display text.
            /// </summary>
            public Option(string label, string value)
            {
                Label = label;
                Value = value;
            }
        }
        public List<Option> Options;
        public bool IsDropDown;
        public bool CanMultiSelect;
        public bool CanAddNew;

        /// <summary>
        /// Defaults to a single-choice dropdown with CanAddNew false, so only the entries in
        /// Options can be chosen.
        /// </summary>
        public SelectSchema(string fieldName, string displayName) : base(fieldName, displayName)
        {
            Options = new List<Option>();
            IsDropDown = true;
            CanMultiSelect = false;
            CanAddNew = false;
            SchemaType = SchemaTypes.SelectField;
        }
    }

    public class CheckBoxSchema : BaseSchema
    {
        public CheckBoxSchema(string fieldName, string displayName) : base(fieldName, displayName)
        {
            SchemaType = SchemaTypes.CheckBoxField;
        }
    }

    public class TextSchema : BaseSchema
    {
        public enum InputTypes
        {
            SingleLine,
            MultiLine,
            Password,
            Number,
            Decimal,
            Currency
        }
        public InputTypes InputType;
        /// <summary>
        /// Single-line text unless the caller picks another input type after construction.
        /// </summary>
        public TextSchema(string fieldName, string displayName) : base(fieldName, displayName)
        {
            InputType = InputTypes.SingleLine;
            SchemaType = SchemaTypes.TextField;
        }
    }

    public class SiteSchema : BaseSchema
    {
        public SiteSchema(string fieldName, string displayName) : base(fieldName, displayName)
        {
            SchemaType = SchemaTypes.SiteField;
        }
    }

    public class DateTimeSchema : BaseSchema
    {
        public enum InputTypes
        {
            Date,
            Time,
            DateTime,
            DateTimeOffset
        }

        public InputTypes InputType;

        /// <summary>
        /// Unlike TextSchema, there is no default input type, so the caller must always supply one.
        /// </summary>
        public DateTimeSchema(string fieldName, string displayName, InputTypes inputType) : base(fieldName, displayName)
        {
            InputType = inputType;
            SchemaType = SchemaTypes.DateTime;
        }
    }

    public class ImageSchema : BaseSchema
    {
        public ImageSchema(string fieldName, string displayName) : base(fieldName, displayName)
        {
            SchemaType = SchemaTypes.ImageField;
        }

    }

    #endregion
}
