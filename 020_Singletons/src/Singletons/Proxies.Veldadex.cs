namespace Singletons
{
    using System;
    using System.Collections.Generic;
    using System.Reflection;
    using IXLAVO.Logging;
    using IXLAVO.Integriti.ServerCommon.Communication.Veldadex.DTOs;

    /// <summary>Call proxy: an elevator service reply's ResponseCode.</summary>
    internal static class ResponseCodeReader
    {
        internal static int Invoke(ResponseBase response) => response.ResponseCode;
        internal static int cb0e0a2ef5edde80d05008e5d2bce0aad(ResponseBase response) => response.ResponseCode;
    }

    /// <summary>Call proxy: an elevator service reply's ResponseMessage.</summary>
    internal static class Holder111
    {
        internal static string Invoke(ResponseBase response) => response.ResponseMessage;
    }

    /// <summary>Call proxy: an elevator service reply's ValidationErrors.</summary>
    internal static class SingletonHolder00510
    {
        internal static List<ValidationError> Invoke(ResponseBase response) => response.ValidationErrors;
    }

    /// <summary>Call proxy: List&lt;ValidationError&gt;.Count.</summary>
    internal static class SingletonHolder815
    {
        internal static int Invoke(List<ValidationError> list) => list.Count;
    }

    /// <summary>Call proxy: ValidationError.PropertyName.</summary>
    internal static class SingletonHolder212
    {
        internal static string Invoke(ValidationError error) => error.PropertyName;
    }

    /// <summary>Call proxy: ValidationError.ErrorMessage.</summary>
    internal static class SingletonHolder0759
    {
        internal static string Invoke(ValidationError error) => error.ErrorMessage;
    }

    /// <summary>Call proxy: ValidationError.AttemptedValue.</summary>
    internal static class SelfInstanceHolder005
    {
        internal static string Invoke(ValidationError error) => error.AttemptedValue;
    }
}

namespace Singletons
{
    using System;
    using System.Reflection;
    using IXLAVO.Logging;

    /// <summary>Call proxy: MemberInfo.Name (a type's or property's name).</summary>
    internal static partial class DefaultHolder065
    {
        internal static string cb0e0a2ef5edde80d05008e5d2bce0aad(MemberInfo member) => member.Name;
    }

    /// <summary>Call proxy: object.GetType().</summary>
    internal static class SingletonHolder733
    {
        internal static Type cb0e0a2ef5edde80d05008e5d2bce0aad(object value) => value.GetType();
        internal static Type GetObjectType(object value) => value.GetType();
    }

    /// <summary>Call proxy: AutoLog.AppendToMessage.</summary>
    internal static class Holder0792
    {
        internal static void cb0e0a2ef5edde80d05008e5d2bce0aad(AutoLog log, string format, object[] args) => log.AppendToMessage(format, args);
    }
}
