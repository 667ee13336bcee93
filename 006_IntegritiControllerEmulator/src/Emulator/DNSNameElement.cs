using System;
using System.Xml;

namespace Emulator
{
    /// <summary>
    /// Configuration item that is always in use.
    /// </summary>
    public sealed class DNSNameElement : ConfigElement
    {
        #region Constructors

        /// <summary>
        /// Creates the item and marks it as in use.
        /// </summary>
        /// <param name="obRef">Objects reference</param>
        /// <param name="iName">Integer name</param>
        /// <param name="sName">Short name</param>
        public DNSNameElement(String obRef, String iName, String sName, XmlNode dataXml) : base (obRef, iName, sName)
        {
            // Marked in use so that it counts in ConfigRegistry.CountOf; dataXml is not read.
            IsInUse = true;
        }

        #endregion Constructors
    }
}
