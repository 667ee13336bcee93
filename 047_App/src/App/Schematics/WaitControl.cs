/*
 * Shows a status message under one of five visual states: a spinning animation while busy, or a
 * fixed image (idle, success, failure or none) otherwise. SetStatus is the only entry point; it
 * may be called from any thread, and redraws the visuals only when the state changes.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.Client;
using IXLAVO.UI;
using IXLAVO.Util;

namespace App.Schematics
{
	public class WaitControl : System.Windows.Forms.UserControl
	{
		/// <summary>
		/// Last applied state; it starts at the enum's zero value, so a first call passing that
		/// value only sets the text.
		/// </summary>
		private WaitState m_state;
		private IContainer components;
		private EnrollingAnimation m_enrollingAnimation;
		private System.Windows.Forms.Label m_lblStatusImage;
		private System.Windows.Forms.Label m_txtStatus;

		public WaitControl()
		{
			InitializeComponent();
		}

		public void SetStatus(WaitState state, string message)
		{
			// BeginInvoke queues the call and returns at once, so a caller on another thread may
			// return before the update is shown.
			if (InvokeRequired)
			{
				// Marshal the update onto the UI thread
				BeginInvoke(new MethodInvoker(() => SetStatus(state, message)));
				return;
			}
			if (m_state != state)
			{
				m_state = state;
				switch (state)
				{
					// Clears the image but keeps the label visible, so only the message text
					// shows.
					case WaitState.Reference:
					{
						// no animations.
							m_enrollingAnimation.Visible = false;
							m_enrollingAnimation.IsActive = false;
							m_lblStatusImage.Image = null;
							m_lblStatusImage.Visible = true;
						break;
					}
					case WaitState.Waiting:
					{
						// idle image
							m_enrollingAnimation.Visible = false;
							m_enrollingAnimation.IsActive = false;
							m_lblStatusImage.Image = ImageResources.Controls_Wait_Idle_48x48;
							m_lblStatusImage.Visible = true;
						break;
					}
					// Busy is the only case that leaves the animation active; every other case
					// also sets IsActive to false.
					case WaitState.Busy:
					{
						// enable animation
							m_enrollingAnimation.Visible = true;
							m_enrollingAnimation.IsActive = true;
							m_lblStatusImage.Visible = false;
						break;
					}
					case WaitState.Success:
					{
						// success image
							m_enrollingAnimation.Visible = false;
							m_enrollingAnimation.IsActive = false;
							m_lblStatusImage.Image = ImageResources.Controls_Wait_Success_48x48;
							m_lblStatusImage.Visible = true;
						break;
					}
					case WaitState.Failed:
					{
						// failure image
							m_enrollingAnimation.Visible = false;
							m_enrollingAnimation.IsActive = false;
							m_lblStatusImage.Image = ImageResources.Controls_Wait_Failed_48x48;
							m_lblStatusImage.Visible = true;
						break;
					}
				}
			}
			// Runs even when the state is unchanged, so repeated calls with one state update only
			// the message.
			m_txtStatus.Text = message;
		}
		protected override void Dispose(bool disposing)
		{
			// InitializeComponent never assigns components, so it may still be null here.
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.m_enrollingAnimation = new EnrollingAnimation();
			this.m_lblStatusImage = new System.Windows.Forms.Label();
			this.m_txtStatus = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// m_enrollingAnimation
			// 
			this.m_enrollingAnimation.IsActive = false;
			this.m_enrollingAnimation.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this.m_enrollingAnimation.InnerRadius = 17;
			this.m_enrollingAnimation.Location = new System.Drawing.Point(3, 14);
			this.m_enrollingAnimation.Name = "m_enrollingAnimation";
			this.m_enrollingAnimation.SpokeCount = 10;
			this.m_enrollingAnimation.SpokeThickness = 4;
			this.m_enrollingAnimation.SpokeColor = System.Drawing.Color.DarkGray;
			this.m_enrollingAnimation.Size = new System.Drawing.Size(624, 48);
			this.m_enrollingAnimation.OuterRadius = 10;
			this.m_enrollingAnimation.RotationInterval = 100;
			this.m_enrollingAnimation.TabIndex = 12;
			this.m_enrollingAnimation.Text = TS.Translate("loadingCircle1");
			this.m_enrollingAnimation.Visible = false;
			// 
			// m_lblStatusImage
			// 
			this.m_lblStatusImage.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this.m_lblStatusImage.Location = new System.Drawing.Point(3, 14);
			this.m_lblStatusImage.Name = "m_lblStatusImage";
			this.m_lblStatusImage.Size = new System.Drawing.Size(624, 48);
			this.m_lblStatusImage.TabIndex = 13;
			// 
			// m_txtStatus
			// 
			this.m_txtStatus.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
			| System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.m_txtStatus.Location = new System.Drawing.Point(3, 79);
			this.m_txtStatus.Name = "m_txtStatus";
			this.m_txtStatus.Size = new System.Drawing.Size(624, 91);
			this.m_txtStatus.TabIndex = 14;
			this.m_txtStatus.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// WaitControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.m_txtStatus);
			this.Controls.Add(this.m_lblStatusImage);
			this.Controls.Add(this.m_enrollingAnimation);
			this.Name = "ctlWaitControl";
			this.Size = new System.Drawing.Size(630, 170);
			this.ResumeLayout(false);
		}
		#endregion
	}
}
