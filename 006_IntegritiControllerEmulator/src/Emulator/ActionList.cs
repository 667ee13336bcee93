using System;
using System.Xml;

namespace Emulator
{
    /// <summary>
    /// ActionList config item read from the export (ExportLoader); every one counts as in use.
    /// </summary>
    public sealed class ActionList : ConfigElement
    {
        public ActionList(String obRef, String iName, String sName, XmlNode dataXml) : base (obRef, iName, sName)
        {
            IsInUse = true;
        }
    }
}
