/*
 * Kinds of schema field. Unknown is first, so a default-initialized SchemaTypes value is Unknown.
 */
using System;
using System.Web;

namespace IXLAVO.Integriti.WebInterface.Models
{
    public enum SchemaTypes
    {
        Unknown,
        Root,
        TextField,
        NumberField,
        PinField,
        SelectField,
        CheckBoxField,
        DateTime,
        ImageField,
        Ref,
        RefList,
        RefInlineList,
        PermissionInlineList,
        Command,
        SiteField
    }
}
