/*
 * Turns button clicks, slider moves and calendar picks into playback commands on a
 * CctvViewerCollection, and shows command changes from that collection in the button images and
 * slider position. Each button carries its PlaybackCommand in Tag, so one click handler and one
 * enable routine serve every button. Playback must be set before the user interacts, because the
 * handlers read it without a null check. When the collection reports a command,
 * mPlayback_dataChanged moves to the UI thread, updates the images and repositions the slider
 * under suppressTracker so the move is not sent back as a new command. SetSpeedSteps rebuilds the
 * table columns and slider range, and the resize handler scales the icons to fit.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using IXLAVO.Integriti.Integration.Interface;
using InterfaceTypes = IXLAVO.Integriti.Integration.Interface.InterfaceTypes;
using IXLAVO.Util;

namespace App.Schematics
{
	public partial class PlaybackControls : XtraUserControl
	{
		private CctvViewerCollection mPlayback;
		/// <summary>
		/// True only while setSpeedState moves the slider from code, so EditValueChanged and
		/// MouseUp do not send that move back to Playback.
		/// </summary>
		private bool suppressTracker;
		/// <summary>
		/// True only while QueryPopUp loads the current playback time into the editor, so
		/// DateTimeChanged does not treat it as a user pick.
		/// </summary>
		private bool suppressDateChange;

		/// <summary>Exposes the playback connection used by this control.  The connection state controls all of the button states.</summary>
		[System.ComponentModel.DesignerSerializationVisibilityAttribute(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
		public CctvViewerCollection Playback
		{
			get { return mPlayback; }
			set
			{
				mPlayback = value;
				// The handler is added on every set, so the control follows commands issued from
				// anywhere, not just its own buttons.
				mPlayback.PlaybackCommandChanged += mPlayback_dataChanged;
			}
		}

		/// <summary>Constructor for the playback layout control</summary>
		public PlaybackControls()
		{
			InitializeComponent();

			// With the seven designer columns this caps the width at 210; a height of 0 leaves
			// height unlimited. SetSpeedSteps later replaces this with 45 per column.
			MaximumSize = new System.Drawing.Size(this.layoutControlGroup1.OptionsTableLayoutGroup.ColumnCount * 30, 0);//The idea is to allow groupcontrols to be placed side by side if they are narrow enough

#region Button Initilaiser stuff

			// These tags drive both onButtonClick and setEnabledState; a control without a
			// PlaybackCommand tag is neither sent nor enabled or disabled. Live maps to Stop.
			btnPause.Tag = InterfaceTypes.PlaybackCommand.Pause;
			btnPlay.Tag = InterfaceTypes.PlaybackCommand.Play;
			btnReversePlay.Tag = InterfaceTypes.PlaybackCommand.Reverse;
			btnStepBack.Tag = InterfaceTypes.PlaybackCommand.StepBackwards;
			btnStepForward.Tag = InterfaceTypes.PlaybackCommand.StepForward;
			btnFastForward.Tag = InterfaceTypes.PlaybackCommand.FastForward;
			btnRewind.Tag = InterfaceTypes.PlaybackCommand.Rewind;
			btnLive.Tag = InterfaceTypes.PlaybackCommand.Stop;
			#endregion
		}

		/// <summary>Handle button clicks</summary>
		private void onButtonClick(object sender, EventArgs e)
		{
			// Senders that are not Controls, or whose Tag is not a PlaybackCommand, are ignored.
			if (sender is Control c)
			{
				if (c.Tag is InterfaceTypes.PlaybackCommand cValue)
				{
					sendCommand(cValue);
				}
			}
		}

		/// <summary>If a button is clicked, send the command to the viewers</summary>
		private void sendCommand(InterfaceTypes.PlaybackCommand pButtonPressed)
		{
			// Passes 0 and no time; only dateEdit1_DateTimeChanged supplies a start time.
			this.Playback.SetPlayback(pButtonPressed, 0, null);

		}

		/// <summary>Shows the current playback time in the calendar when it is opened</summary>
		private void dateEdit1_QueryPopUp(object sender, System.ComponentModel.CancelEventArgs e)
		{
			suppressDateChange = true;
			dateEdit1.DateTime = Playback.ControlBarDateTime.LocalDateTime;
			suppressDateChange = false;
		}

		/// <summary>Starts playback from the selected time, or goes live if the selected time is current</summary>
		private void dateEdit1_DateTimeChanged(object sender, EventArgs e)
		{
			if (suppressDateChange)
				return;

			// Picks within five seconds of now, or in the future, count as current and go live.
			// With now at 10:00:00, 09:59:57 sends Stop, while 09:59:50 plays from that offset.
			if (dateEdit1.DateTime < DateTime.Now.AddSeconds(-5))
			{
				Playback.SetPlayback(InterfaceTypes.PlaybackCommand.Play, 0, dateEdit1.DateTimeOffset);
				return;
			}
			sendCommand(InterfaceTypes.PlaybackCommand.Stop);
		}

		/// <summary>
		/// Slider 0 pauses, 1 plays and -1 reverses. The ends send FastForward or Rewind only if
		/// that is not already the current command, so settling on an end again sends nothing new.
		/// Values between 1 and an end send nothing, but EditValueChanging snaps those to the ends.
		/// </summary>
		private void trackBarSpeed_EditValueChanged(object sender, EventArgs e)
		{
			if (suppressTracker)
				return;

			if (trackBarSpeed.Value == 0)
				sendCommand(InterfaceTypes.PlaybackCommand.Pause);
			else if (trackBarSpeed.Value == 1)
				sendCommand(InterfaceTypes.PlaybackCommand.Play);
			else if (trackBarSpeed.Value == -1)
				sendCommand(InterfaceTypes.PlaybackCommand.Reverse);
			else if (trackBarSpeed.Value == trackBarSpeed.Properties.Maximum && Playback.CurrentPlaybackCommand != InterfaceTypes.PlaybackCommand.FastForward)
				sendCommand(InterfaceTypes.PlaybackCommand.FastForward);
			else if (trackBarSpeed.Value == trackBarSpeed.Properties.Minimum && Playback.CurrentPlaybackCommand != InterfaceTypes.PlaybackCommand.Rewind)
				sendCommand(InterfaceTypes.PlaybackCommand.Rewind);
		}

		/// <summary>Releasing the slider on a fast speed returns it to normal play</summary>
		private void trackBarSpeed_MouseUp(object sender, MouseEventArgs e)
		{
			if (suppressTracker)
				return;

			if (trackBarSpeed.Value == -1 || trackBarSpeed.Value == 0 || trackBarSpeed.Value == 1)
				return;

			// Setting the value raises EditValueChanged, which sends Play; for example, drag to +2
			// and release, and the slider returns to 1 and playback runs at normal speed.
			trackBarSpeed.Value = 1;
		}

		/// <summary>Any speed beyond normal play snaps to the fastest speed in that direction</summary>
		private void trackBarSpeed_EditValueChanging(object sender, DevExpress.XtraEditors.Controls.ChangingEventArgs e)
		{
			// Marshals to the UI thread before editing the value.
			if (InvokeRequired)
			{
				Invoke(new MethodInvoker(delegate { trackBarSpeed_EditValueChanging(sender, e); }));
				return;
			}

			// With Maximum 4, a drag to 2 or 3 becomes 4 and -2 or -3 becomes -4, so only five
			// positions are reachable.
			if ((int)e.NewValue > 1)
				e.NewValue = trackBarSpeed.Properties.Maximum;
			else if ((int)e.NewValue < -1)
				e.NewValue = trackBarSpeed.Properties.Minimum;
		}

		/// <summary>
		/// Labels the value tooltip by direction rather than number; any value past ±1 shows the
		/// fast label.
		/// </summary>
		private void trackBarSpeed_BeforeShowValueToolTip(object sender, TrackBarValueToolTipEventArgs e)
		{
			if (trackBarSpeed.Value == 0)
				e.ShowArgs.ToolTip = TS.Translate("Pause");
			else if (trackBarSpeed.Value == 1)
				e.ShowArgs.ToolTip = TS.Translate("Play");
			else if (trackBarSpeed.Value == -1)
				e.ShowArgs.ToolTip = TS.Translate("Reverse Play");
			else if (trackBarSpeed.Value < -1)
				e.ShowArgs.ToolTip = TS.Translate("Rewind");
			else if (trackBarSpeed.Value > 1)
				e.ShowArgs.ToolTip = TS.Translate("Fast Forward");
		}

		/// <summary>If the value is changed without a button press like going behind the scenes to change the value then this will set the buttons supporting that stat accordingly</summary>
		private void mPlayback_dataChanged(object sender, EventArgs<InterfaceTypes.PlaybackCommand> e)
		{
			// The collection may raise its event off the UI thread; Invoke blocks until the update
			// has run there.
			if (InvokeRequired)
			{
				Invoke(new MethodInvoker(delegate { mPlayback_dataChanged(sender, e); }));
				return;
			}

			StateChanged(e.Data);
			setSpeedState(e.Data);
		}

		/// <summary>Sets which buttons should be enabled given the curent playbackstate</summary>
		private void StateChanged(InterfaceTypes.PlaybackCommand pState)
		{
			btnPlay.ImageOptions.SvgImage = pState == InterfaceTypes.PlaybackCommand.Play ? ImageResources.CCTV_PB_Play_Selected : ImageResources.CCTV_PB_Play;
			btnReversePlay.ImageOptions.SvgImage = pState == InterfaceTypes.PlaybackCommand.Reverse ? ImageResources.CCTV_PB_ReversePlay_Selected : ImageResources.CCTV_PB_ReversePlay;
			// Pause is shown selected for PreLoaded and both step commands as well, since each
			// leaves playback still.
			btnPause.ImageOptions.SvgImage = pState == InterfaceTypes.PlaybackCommand.Pause || pState == InterfaceTypes.PlaybackCommand.PreLoaded || pState == InterfaceTypes.PlaybackCommand.StepForward || pState == InterfaceTypes.PlaybackCommand.StepBackwards ? ImageResources.CCTV_PB_Pause_Selected : ImageResources.CCTV_PB_Pause;
			btnFastForward.ImageOptions.SvgImage = pState == InterfaceTypes.PlaybackCommand.FastForward ? ImageResources.CCTV_PB_FastForward_Selected : ImageResources.CCTV_PB_FastForward;
			btnRewind.ImageOptions.SvgImage = pState == InterfaceTypes.PlaybackCommand.Rewind ? ImageResources.CCTV_PB_Rewind_Selected : ImageResources.CCTV_PB_Rewind;
			// Live is shown selected for Stop and for None.
			btnLive.ImageOptions.SvgImage = pState == InterfaceTypes.PlaybackCommand.Stop || pState == InterfaceTypes.PlaybackCommand.None ? ImageResources.CCTV_Live_Selected : ImageResources.CCTV_Live;
		}

		private void setSpeedState(InterfaceTypes.PlaybackCommand pState)
		{
			// Without this flag each Value assignment below would fire EditValueChanged and send
			// the command straight back.
			suppressTracker = true;
			switch (pState)
			{
				case InterfaceTypes.PlaybackCommand.Play:
					trackBarSpeed.Value = 1;
					break;
				case InterfaceTypes.PlaybackCommand.Reverse:
					trackBarSpeed.Value = -1;
					break;
				case InterfaceTypes.PlaybackCommand.Pause:
				case InterfaceTypes.PlaybackCommand.PreLoaded:
				case InterfaceTypes.PlaybackCommand.StepBackwards:
				case InterfaceTypes.PlaybackCommand.StepForward:
				case InterfaceTypes.PlaybackCommand.Stop:
				// Any command not listed, None included, parks the slider at 0.
				default:
					trackBarSpeed.Value = 0;
					break;


				case InterfaceTypes.PlaybackCommand.FastForward:
					trackBarSpeed.Value = trackBarSpeed.Properties.Maximum;
					break;
				case InterfaceTypes.PlaybackCommand.Rewind:
					trackBarSpeed.Value = trackBarSpeed.Properties.Minimum;
					break;

			}
			suppressTracker = false;
		}

		/// <summary>Enables only the buttons whose commands are available</summary>
		internal void UpdateAvailability(InterfaceTypes.PlaybackCommand Command, List<double> Levels)
		{
			if (InvokeRequired)
			{
				Invoke(new MethodInvoker(delegate { UpdateAvailability(Command, Levels); }));
				return;
			}

			// Starts at the layout control, whose children include every tagged button.
			setEnabledState(this.layoutControl1.Controls, Command);
		}

		private void setEnabledState(Control.ControlCollection pControls, InterfaceTypes.PlaybackCommand pCommand)
		{
			foreach (Control c in pControls)
			{
				if (c.Tag is InterfaceTypes.PlaybackCommand cValue)
				{
					// The command is read as a set of flags: a button enables only when every bit
					// of its own command is present in pCommand.
					c.Enabled = pCommand.HasFlag(cValue);
				}
				// Recurses so tagged controls nested in containers are reached too.
				setEnabledState(c.Controls, pCommand);
			}
		}

		public void SetSpeedSteps(int pNumberOfPlayBackControlsPerRow)
		{
			this.layoutControlGroup1.BeginUpdate();
			// Keeps the column count odd and at least 7 so Pause has a middle column. For example,
			// 4 becomes 7, 8 becomes 9, and 9 stays.
			if (pNumberOfPlayBackControlsPerRow < 7)
			{
				pNumberOfPlayBackControlsPerRow = 7;
			}
			else if (pNumberOfPlayBackControlsPerRow % 2 == 0)
			{
				pNumberOfPlayBackControlsPerRow += 1;
			}

			// With 9 columns the slider runs from -4 to 4; integer division drops the middle
			// column.
			trackBarSpeed.Properties.Maximum = pNumberOfPlayBackControlsPerRow / 2;
			trackBarSpeed.Properties.Minimum = -(pNumberOfPlayBackControlsPerRow / 2);

			layoutControlGroup1.OptionsTableLayoutGroup.ColumnDefinitions.Clear();
			double dWidthPerColumn = 100.0 / pNumberOfPlayBackControlsPerRow;
			for (int i = 0; i < pNumberOfPlayBackControlsPerRow; i++)
			{
				layoutControlGroup1.OptionsTableLayoutGroup.ColumnDefinitions.Add(new DevExpress.XtraLayout.ColumnDefinition(layoutControlGroup1, dWidthPerColumn, System.Windows.Forms.SizeType.Percent));
			}

			// With 9 columns: StepBack 0, Rewind 1, Reverse 3, Pause 4, Play 5, FastForward 7, and
			// StepForward 8 in row 0. In row 1, Live is in 8 and the slider spans 7 columns from 1
			// to 7.
			layoutItemPlay.OptionsTableLayoutItem.ColumnIndex = pNumberOfPlayBackControlsPerRow / 2 + 1;
			this.layoutItemPause.OptionsTableLayoutItem.ColumnIndex = pNumberOfPlayBackControlsPerRow / 2;
			this.layoutItemReversePlay.OptionsTableLayoutItem.ColumnIndex = pNumberOfPlayBackControlsPerRow / 2 - 1;
			this.layoutItemFastForward.OptionsTableLayoutItem.ColumnIndex = pNumberOfPlayBackControlsPerRow - 2;
			this.layoutItemRewind.OptionsTableLayoutItem.ColumnIndex = 1;
			this.layoutItemStepForward.OptionsTableLayoutItem.ColumnIndex = pNumberOfPlayBackControlsPerRow - 1;
			this.layoutItemStepBack.OptionsTableLayoutItem.ColumnIndex = 0;
			this.layoutItemLive.OptionsTableLayoutItem.ColumnIndex = pNumberOfPlayBackControlsPerRow - 1;
			this.layoutItemPlaySpeed.OptionsTableLayoutItem.ColumnIndex = 1;
			this.layoutItemPlaySpeed.OptionsTableLayoutItem.ColumnSpan = pNumberOfPlayBackControlsPerRow - 2;

			// Recomputes slider padding and icon sizes for the new column count.
			this.ctlPlaybackControls_Resize(null, null);

			MaximumSize = new Size(pNumberOfPlayBackControlsPerRow * 45, 0);
			this.layoutControlGroup1.EndUpdate();
		}

		private void ctlPlaybackControls_Resize(object sender, EventArgs e)
		{
			// A third of a column's width; with width 418 and 7 columns this is 19 pixels of side
			// padding on the slider.
			int iUnit = (int)((double)this.layoutControlGroup1.Width / this.layoutControlGroup1.OptionsTableLayoutGroup.ColumnCount / 3);

			layoutItemPlaySpeed.Padding = new DevExpress.XtraLayout.Utils.Padding(iUnit, iUnit, layoutItemPlaySpeed.Padding.Top, layoutItemPlaySpeed.Padding.Bottom);

			// Half a cell in each direction. With an 84 by 418 control, two rows and seven
			// columns, that is 21 and about 29.9; the smaller, truncated and less 1, gives 20.
			double dRowHeight = (double)this.Height / this.layoutControlGroup1.OptionsTableLayoutGroup.RowCount / 2;
			double dColumnWidth = (double)this.Width / this.layoutControlGroup1.OptionsTableLayoutGroup.ColumnCount / 2;
			int mDim = (int)Math.Min(dRowHeight, dColumnWidth) - 1;
			if (mDim > 20)	//Limit the size to prevent icons being too large
				mDim = 20;

			System.Drawing.Size mControlSize = new Size(mDim, mDim);
			resizeImageSizeToControl(this.layoutControl1.Controls, mControlSize);
		}

		/// <summary>
		/// Buttons and the date editor's first button take the size; other controls are searched
		/// for nested ones. First needs the editor to have a button, which the designer adds.
		/// </summary>
		private void resizeImageSizeToControl(Control.ControlCollection pControls, Size pSize)
		{
			foreach (Control c in pControls)
			{
				if (c is SimpleButton btn)
				{
					btn.ImageOptions.SvgImageSize = pSize;
				}
				else if (c is DateEdit dateEdit)
				{
					dateEdit.Properties.Buttons.First().ImageOptions.SvgImageSize = pSize;
				}
				else
				{
					resizeImageSizeToControl(c.Controls, pSize);
				}
			}
		}

		/// <summary>
		/// Releases the designer components container before the base disposal.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
				components.Dispose();
			base.Dispose(disposing);
		}
	}
}
