/*
 * Permission group configuration element, marked in use as soon as it is constructed.
 */
using System.Xml;

namespace Emulator
{
    public sealed class PermissionGroupElement : ConfigElement
    {
        public PermissionGroupElement(string reference, string alias, string label, XmlNode node)
            : base(reference, alias, label)
		{
		    IsInUse = true;
		}
    }
}
