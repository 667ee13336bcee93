/*
 * Declares an internal contract through which a type exposes the MacroExpressionResultType of its
 * macro result, using one read-only property.
 */
using System.Xml.Serialization;
using IXLAVO.Util;
using IXLAVO.Util.Translation;

using IXLAVO.Integriti.DbObjects.Alert;

namespace Integriti.Aspects
{
    using System.Runtime.CompilerServices;
    using PostSharp.Reflection;
    using PostSharp.Aspects;
    using PostSharp.Aspects.Advices;
    using PostSharp.Extensibility;
    using PostSharp.Serialization;
    using IXLAVO.Util;
    using IXLAVO.Util.Translation;
    using IXLAVO.ORM.Entity;

    internal interface IMacroResultProvider
    {
        /// <summary>
        /// Only a getter is declared, so callers can read the result type but cannot set it through
        /// this interface.
        /// </summary>
        IXLAVO.Integriti.DbObjects.MacroExpressionResultType ResultType
        {
            get;
        }
    }
}
