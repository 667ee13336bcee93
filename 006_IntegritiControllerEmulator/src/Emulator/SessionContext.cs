/*
 * Holds a controller object together with an active flag as one session record, and both can be
 * read or replaced at any time.
 */
using System.Net.Sockets;
using IXLAVO.Util;
using IXLAVO.Integriti.Client;
using System.Drawing.Design;
using System.Timers;
using IXLAVO.Integriti.WELLEVIO;

namespace Emulator
{
    public sealed class SessionContext
    {
        private bool isActive;
        private ControllerBase data;

        public SessionContext(ControllerBase controller, bool active)
        {
            data = controller;
            // The setter only stores the value, so this matches assigning isActive directly.
            IsActive = active;
        }

        public bool IsActive { get { return isActive; } set { isActive = value; } }
        public ControllerBase Data { get { return data; } set { data = value; } }
    }
}
