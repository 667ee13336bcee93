/*
 * Pan tool: while active, it turns workspace panning on and keeps it on through pan events. It
 * removes that setup on deactivation and switches between an open and a pressed pan cursor on
 * mouse down and up.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using IXLAVO.Util;

namespace DesignTools
{
    public class PanTool : ToolBase
    {
        #region constructor
        public PanTool( DesignCanvas visualDesignInstance ) 
            : this( visualDesignInstance, TS.Translate("Pan"), TS.Translate("Allows scrolling by clicking and draging the map (if zoomed in)"), ImageResources.Design_Pan_16x16, ImageResources.Design_Pan_32x32 )
		{
		}

        public PanTool(DesignCanvas visualDesignInstance, string name, string description, Image icon16x16, Image icon32x32)
            : base(visualDesignInstance, name, description, icon16x16, icon32x32)
		{
		}
		#endregion
        #region methods
        protected override void OnActivate()
        {
            base.OnActivate();

            // OnDeactivate undoes both the enabling and the subscription, so activation and
            // deactivation must pair up or the handler stays attached.
            Workspace.AllowPanning = true;
            Workspace.VisualDesignerPanned += Workspace_VisualDesignerPanned;
            ActiveCursor = PanCursor;
        }

        protected override void OnDeactivate()
        {
            base.OnDeactivate();

            Workspace.VisualDesignerPanned -= Workspace_VisualDesignerPanned;
            Workspace.AllowPanning = false;
        }

		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown(e);

		    // The pressed cursor and isMouseDown stay set until OnMouseUp restores them.
		    ActiveCursor = PanDownCursor;
		    isMouseDown = true;
		}

		protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);


		    ActiveCursor = PanCursor;
            isMouseDown = false;
        }

        private void Workspace_VisualDesignerPanned(object sender, EventArgs e)
        {
            // If AllowPanning has been turned off when a pan event is raised, this turns it back
            // on so the tool can keep panning.
            if (!Workspace.AllowPanning)
            {
                Workspace.AllowPanning = true;
            }
        }
		#endregion
    }
}
