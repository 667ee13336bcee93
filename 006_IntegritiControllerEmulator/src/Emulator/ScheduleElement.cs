/*
 * Schedule config item holding reference, alias and label, always marked in use.
 */
using System.Xml;

namespace Emulator
{
    public sealed class ScheduleElement : ConfigElement
    {
		public ScheduleElement(string reference, string alias, string label, XmlNode node)
            : base(reference, alias, label)
		{
		    IsInUse = true;
		}
    }
}
