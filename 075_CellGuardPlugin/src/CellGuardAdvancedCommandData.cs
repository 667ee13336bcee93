using System.ComponentModel;
using IXLAVO.Util.Translation;

namespace CellGuardPlugin
{
    /// <summary>
    /// A raw command for the CellGuard server; the invoker sends its text (ToString) after the
    /// session prefix "doc :session:".
    /// </summary>
    public class CellGuardAdvancedCommandData : BaseCommand
    {
        public CellGuardAdvancedCommandData()
        {
        }

        [CategoryAttribute("Command Settings"), DisplayNameAttribute("Command"), IRDescription("The command to send to the CellGuard server.")]
        public string Command { get; set; }

        public override string ToString()
        {
            return Command;
        }
    }
}
