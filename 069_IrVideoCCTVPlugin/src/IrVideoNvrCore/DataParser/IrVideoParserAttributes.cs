/*
 * Two attributes steer the parser: one changes the key a property matches, and one gives a list
 * property its start, next-item and end keys.
 */
using System;

namespace IrVideoCCTVPlugin.IrVideoNvrCore.DataParser
{
    public class IrVideoParserPropertyNameAttribute : Attribute
    {
        public IrVideoParserPropertyNameAttribute(string _propertyName)
        {
            PropertyName = _propertyName;
        }

        public string PropertyName { get; set; }
    }

    /// <summary>
    /// ListStart and NextListItem must equal a key exactly, while ListEnd also ends a list as a
    /// token prefix.
    /// </summary>
    public class IrVideoParserListAttribute : Attribute
    {
        public IrVideoParserListAttribute(string _listStart, string _nextListItem, string _listEnd)
        {
            ListStart = _listStart;
            NextListItem = _nextListItem;
            ListEnd = _listEnd;
        }

        public string ListStart { get; set; }
        public string NextListItem { get; set; }
        public string ListEnd { get; set; }
    }
}
