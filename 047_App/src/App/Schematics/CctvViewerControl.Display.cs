namespace App.Schematics
{
	using IXLAVO.Integriti.DbObjects;
	using IXLAVO.Integriti.SharedTypes;
	using IXLAVO.Integriti.Client;
	using System.Linq;
	using System.Drawing;
	using System.Windows.Forms;
	using IXLAVO.Integriti.Integration.Client;
	using IXLAVO.Integriti.DbObjects.Integrations;
	using IXLAVO.Integriti.Integration.Common;
	using IXLAVO.Util;
	
	public partial class CctvViewerControl : DevExpress.XtraEditors.XtraUserControl, IXLAVO.Integriti.Integration.Client.ICCTVViewerControl
	{
		/// <summary>
		/// Determines the area of the control in which the video is displayed.
		/// </summary>
		/// <param name="configuration">Current configuration</param>
		/// <returns>The rectangle used to display the video after applying the appropriate aspect ratio.</returns>
		private System.Drawing.Rectangle GetDisplayRectangle(IXLAVO.Integriti.DbObjects.Integrations.ThirdPartyIntegrationConfigurationBase configuration)
		{
			if (configuration == null) { return this.ClientRectangle;  }
			switch (configuration.AspectRatio)
			{
				case IXLAVO.Integriti.DbObjects.VideoAspectRatio.UseParentAspectRatio:
					// FromParent resolves through the endpoint's parent; a configuration that is
					// not an IntegratedDeviceEndpoint yields null, which falls back to the full
					// client rectangle.
					return this.GetDisplayRectangle((configuration as IXLAVO.Integriti.DbObjects.IntegratedDeviceEndpoint)?.Parent);
				case IXLAVO.Integriti.DbObjects.VideoAspectRatio.SixteenNine:
					// The cast makes this floating-point division; 16 / 9 in integers would give
					// 1.
					return this.FitToAspectRatio(this.ClientRectangle, (double)16 / 9);
				case IXLAVO.Integriti.DbObjects.VideoAspectRatio.FourThree:
					return this.FitToAspectRatio(this.ClientRectangle, (double)4 / 3);
				case IXLAVO.Integriti.DbObjects.VideoAspectRatio.Custom:
					return this.FitToAspectRatio(this.ClientRectangle, configuration.CustomAspectRatio);
				case IXLAVO.Integriti.DbObjects.VideoAspectRatio.Stretch:
				default:
					return this.ClientRectangle;
			}
		}

		/// <summary>
		/// Given the provided aspect ratio <paramref name="aspectRatio"/>
		/// and rectangle <paramref name="bounds"/>
		/// this method returns a rectangle which has had its size adjusted to fit and is centred within <paramref name="bounds"/>.
		/// </summary>
		private System.Drawing.Rectangle FitToAspectRatio(System.Drawing.Rectangle bounds, double aspectRatio)
		{
			var result = new Rectangle(bounds.X, bounds.Y, bounds.Width, bounds.Height);
			// A zero client height makes this ratio infinite or NaN; comparisons with NaN are
			// false, so the rectangle is then returned unchanged.
			var boundsAspect = (double)bounds.Width / bounds.Height;

			// Adjust the size
			if (boundsAspect > aspectRatio)
			{
				// The height is too small for the aspect: shrink the width
				result.Width = (int)(bounds.Height * aspectRatio);
			} else if (boundsAspect < aspectRatio)
			{
				// The width is too small for the aspect: shrink the height
				result.Height = (int)(bounds.Width / aspectRatio);
			}

			// Adjust the position
			if (result.Width < bounds.Width)
			{
				// The width is too small: recenter
				result.X += (bounds.Width - result.Width) / 2;
			}

			// Example: bounds 800x400 at 16:9 has aspect 2.0, so width becomes (int)(400 * 1.777)
			// = 711 and X moves by (800 - 711) / 2 = 44.
			if (result.Height < bounds.Height)
			{
				// The height is too small: recenter
				result.Y += (bounds.Height - result.Height) / 2;
			}

			// Only one dimension is ever shrunk, so the result always lies within bounds.
			return result;
		}

		/// <summary>
		///  Internal use only. Called from the host program UI to dispose any resources associated with this view
		/// </summary>        
		public void ReleaseResources()
		{
			// The load throttle is disposed before the viewer closes so no pending load can start
			// during or after the close.
			this.loadThrottle.Dispose();
			this.CloseViewer(true);
		}

		/// <summary>
		/// DXperience Code.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// Resources are released only on explicit Dispose calls; finalizer calls, where
			// disposing is false, leave them untouched.
			if (disposing)
			{
				this.ReleaseResources();
			}
			if (disposing && (this.components != null))
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}
	}
}
