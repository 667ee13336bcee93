/*
 * Defines the command payloads that are serialized as XML and read back through the shared base
 * type. The XmlInclude attributes on the base type let an XML payload stored as BaseCommand come
 * back as any of the three derived commands. The intercom-call command carries a call destination
 * and a covert-monitoring flag.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;
using CellGuardSupport;
using IXLAVO.Integriti.Integration.Interface;
using IXLAVO.Util.Translation;

namespace CellGuardPlugin
{
    /// <summary>
    /// XmlSerializer needs derived types registered on the base type to write or read them through
    /// a BaseCommand reference.
    /// </summary>
    [XmlInclude(typeof(CellGuardCallIntercomCommandData))]
    [XmlInclude(typeof(CellGuardSetConsoleLockStateCommandData))]
    [XmlInclude(typeof(CellGuardAdvancedCommandData))]
    public class BaseCommand
    {
        public BaseCommand()
        {
        }
    }
    /// <summary>
    /// Command object used to call the intercoms
    /// </summary>
    public class CellGuardCallIntercomCommandData :BaseCommand
    {
        public CellGuardCallIntercomCommandData()
        {
          
        }

        /// <summary>
        /// The default is evaluated per instance, so a new command targets the machine that created
        /// it unless overwritten.
        /// </summary>
        [CategoryAttribute("Command Settings"), DisplayNameAttribute("Destination"), IRDescription("The Host Name of the workstation or the Station (Phone) Number of the intercom station to call the selected intercom from\r\nThis can optionally be set to the Id of a PA zone (_G-PA-#) to start a PA session from the selected Node.")]
        public string Destination { get; set; } = Environment.MachineName;

        /// <summary>
        /// Defaults to false, giving a standard call.
        /// </summary>
        [CategoryAttribute("Command Settings"), DisplayNameAttribute("Covert"), IRDescription("Select to covertly monitor the selected Intercom Point rather than initiating a standard call.")]
        public bool Covert { get; set; }
    }
}
