/*
 * Swaps in a custom caption hover helper for DevExpress docking. CustomDockManager builds a
 * CustomDockLayoutManager through the base factory hook, and that layout manager builds a
 * CustomCaptionMouseHoverHelper the same way. The hover helper decides whether a docked panel's
 * caption appears on mouse hover. Forms must use CustomDockManager for the helper to take effect.
 */
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.XtraBars.Docking;
using DevExpress.XtraBars.Docking.Helpers;

namespace Client
{
    public sealed class CustomDockManager : DockManager
    {
        public CustomDockManager()
        {
        }

        public CustomDockManager(ContainerControl form) : base(form)
        {
        }

        public CustomDockManager(IContainer container) : base(container)
        {
        }

        protected override DockLayoutManager CreateLayoutManager()
        {
            return new CustomDockLayoutManager(this);
        }
    }

    public sealed class CustomDockLayoutManager : DockLayoutManager
    {
        public CustomDockLayoutManager(DockManager dockManager) : base(dockManager)
        {
        }

        protected override CaptionMouseHoverHelper CreateCaptionMouseHoverHelper()
        {
            return new CustomCaptionMouseHoverHelper(this);
        }
    }

    public sealed class CustomCaptionMouseHoverHelper : CaptionMouseHoverHelper
    {
        public CustomCaptionMouseHoverHelper(DockLayoutManager layoutManager) : base(layoutManager)
        {
        }

        public override bool CanShowCaption(DockPanel panel)
        {
            // Passes the panel straight to the stock DevExpress rule, so captions behave as in the
            // base class.
            return base.CanShowCaption(panel);
        }
    }
}
