using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using IXLAVO.Util;

namespace Singletons
{
    /// <summary>
    /// Tells the operator about the licence warnings the server reported at login.
    /// </summary>
    internal static class LicenseNotifier
    {
        internal static void Show(IEnumerable<string> warnings)
        {
            if (warnings == null || !warnings.Any())
                return;
            MessageBox.Show(string.Join(Environment.NewLine, warnings), TS.Translate("License"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }
    }
}
