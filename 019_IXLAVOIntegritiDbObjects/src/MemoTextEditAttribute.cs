using System;

namespace IXLAVO.Integriti.DbObjects
{
    /// <summary>
    /// Edit the string property in a multi-line memo editor (CardFormat.CustomCodecSrc).
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class MemoTextEditAttribute : Attribute
    {
    }
}
