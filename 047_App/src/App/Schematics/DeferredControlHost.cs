/*
 * Detaches a control's children while its window handle is gone and puts them back when a new
 * handle is created. The private list holds them in between, and disposal releases any children
 * still held there.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using DevExpress.XtraEditors;

namespace App.Schematics
{
    public class DeferredControlHost : XtraUserControl
    {
        private List<Control> detachedControls = new List<Control>();

        public DeferredControlHost()
        {
        }

        protected override void OnHandleCreated(EventArgs e)
        {
            foreach (Control c in detachedControls)
            {
                base.Controls.Add(c);
            }
            base.OnHandleCreated(e);
        }
        protected override void OnHandleDestroyed(EventArgs e)
        {
            // Emptying first keeps the list to the current children only, so no child is added
            // twice.
            detachedControls.Clear();
            foreach (Control c in base.Controls)
            {
                detachedControls.Add(c);
            }
            // Children are copied before clearing because clearing changes the collection being
            // enumerated.
            base.Controls.Clear();
            base.OnHandleDestroyed(e);
        }
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            if (disposing)
            {
                // Detached children are not in Controls, so the base disposal does not reach them.
                foreach (Control c in detachedControls)
                {
                    c.Dispose();
                }
                detachedControls.Clear();
            }
        }
    }
}
