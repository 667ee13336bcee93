/*
 * An empty public class with no members.
 */
using System.Xml.Serialization;

namespace CyvoLin
{
    public class BaseCommand
    {
    }
}
