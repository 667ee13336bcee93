/*
 * Lets the user pick an event time and two offsets around it, one before and one after, each a
 * track bar count in minutes, hours, days or weeks, and shows the start and end date and time they
 * give. Toggling a unit button resets that side's track bar maximum and relabels it; moving a bar
 * or changing the event time only relabels. Digits typed quickly on a focused bar build up into
 * one number. SetFilter loads an InvestigateEventTimeFilter, converting to local time and choosing
 * the smallest unit that fits each span; BuildFilter goes the other way and returns UTC times.
 */
using System;
using System.Windows.Forms;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.Client.UI.Modules.ReviewList;

namespace App.Schematics
{
	public class EventTimeFilterControl : DevExpress.XtraEditors.XtraUserControl
	{
		#region Fields

		/// <summary>
		/// These limits set each unit's track bar maximum, and GetUnitsForSpan uses the same limits
		/// to choose a unit, so the two must change together.
		/// </summary>
		private const int MaxMinutes = 120;
		private const int MaxHours = 48;
		private const int MaxDays = 60;
		private const int MaxWeeks = 52;

		/// <summary>
		/// Both track bars share this one timestamp, while each bar keeps its own digit buffer.
		/// </summary>
		private DateTime lastKeyPressTime = DateTime.Now;
		/// <summary>
		/// Digits typed so far on the before bar; it is replaced on every digit key by what
		/// HandleDigitKey returns.
		/// </summary>
		private string beforeKeyBuffer = string.Empty;
		private string afterKeyBuffer = string.Empty;

		#endregion

		#region Construction

		/// <summary>
		/// The designer checks both Minutes buttons, so the maxima and labels are set to match
		/// Minutes here.
		/// </summary>
		public EventTimeFilterControl()
		{
			InitializeComponent();

			dateEditEventTime.DateTime = DateTime.Now;
			SetTrackBarMaximum( trackBarBefore, RecentReviewUnits.Minutes );
			SetTrackBarMaximum( trackBarAfter, RecentReviewUnits.Minutes );
			UpdateBeforeLabels( RecentReviewUnits.Minutes );
			UpdateAfterLabels( RecentReviewUnits.Minutes );
		}

		#endregion

		#region Implementation

		/// <summary>
		/// Handles all four before-unit buttons and reads whichever button is now checked rather
		/// than the sender, so the result does not depend on which button raised the event.
		/// </summary>
		private void BeforeUnits_CheckedChanged( object sender, EventArgs e )
		{
			var r = GetBeforeUnits();
			SetTrackBarMaximum( trackBarBefore, r );

			UpdateBeforeLabels( r );
		}

		private void AfterUnits_CheckedChanged( object sender, EventArgs e )
		{
			var r = GetAfterUnits();
			SetTrackBarMaximum( trackBarAfter, r );

			UpdateAfterLabels( r );
		}

		/// <summary>
		/// Checks run from Weeks down to Hours, and Minutes is returned when none of those three is
		/// checked.
		/// </summary>
		private RecentReviewUnits GetBeforeUnits()
		{
			if ( btnBeforeWeeks.Checked )
				return RecentReviewUnits.Weeks;
			if ( btnBeforeDays.Checked )
				return RecentReviewUnits.Days;
			if ( btnBeforeHours.Checked )
				return RecentReviewUnits.Hours;
			return RecentReviewUnits.Minutes;
		}

		private RecentReviewUnits GetAfterUnits()
		{
			if ( btnAfterWeeks.Checked )
				return RecentReviewUnits.Weeks;
			if ( btnAfterDays.Checked )
				return RecentReviewUnits.Days;
			if ( btnAfterHours.Checked )
				return RecentReviewUnits.Hours;
			return RecentReviewUnits.Minutes;
		}

		/// <summary>
		/// The value is clamped but not converted: 90 on Minutes becomes 48 on Hours, which is 48
		/// hours. An unmatched unit keeps the Minutes maximum.
		/// </summary>
		private void SetTrackBarMaximum( DevExpress.XtraEditors.TrackBarControl trackBar, RecentReviewUnits units )
		{
			var num = MaxMinutes;
			switch ( units )
			{
				case RecentReviewUnits.Minutes:
					num = MaxMinutes;
					break;
				
				case RecentReviewUnits.Hours:
					num = MaxHours;
					break;
				
				case RecentReviewUnits.Days:
					num = MaxDays;
					break;
				
				case RecentReviewUnits.Weeks:
					num = MaxWeeks;
					break;
			}

			trackBar.Properties.Maximum = num;
			if ( trackBar.Value > num )
				trackBar.Value = num;
		}

		private void trackBarBefore_EditValueChanged( object sender, EventArgs e )
		{
			UpdateBeforeLabels( GetBeforeUnits() );
		}

		private void trackBarAfter_EditValueChanged( object sender, EventArgs e )
		{
			UpdateAfterLabels( GetAfterUnits() );
		}

		private void trackBarBefore_KeyPress( object sender, KeyPressEventArgs e )
		{
			beforeKeyBuffer = HandleDigitKey( beforeKeyBuffer, e.KeyChar, trackBarBefore );
		}

		private void trackBarAfter_KeyPress( object sender, KeyPressEventArgs e )
		{
			afterKeyBuffer = HandleDigitKey( afterKeyBuffer, e.KeyChar, trackBarAfter );
		}

		/// <summary>
		/// Builds a multi-digit value from keystrokes. Non-digit keys leave the buffer unchanged
		/// and do not touch the timer. The returned string is the new buffer for that bar.
		/// </summary>
		private string HandleDigitKey( string buffer, char keyChar, DevExpress.XtraEditors.TrackBarControl trackBar )
		{
			if ( !char.IsDigit( keyChar ) )
				return buffer;

			var text = buffer;
			// A gap of more than 600 ms starts a new number instead of appending to the old one.
			if ( DateTime.Now - lastKeyPressTime > TimeSpan.FromMilliseconds( 600.0 ) )
				text = string.Empty;

			lastKeyPressTime = DateTime.Now;

			var s = text + keyChar;
			int num;

			// Example with maximum 120: typing 1 then 2 quickly gives 12. A following 5 makes 125,
			// which is over the limit, so the bar goes to 120 and the buffer is cleared. A digit
			// string too long to parse as an int also clears the buffer.
			if ( int.TryParse( s, out num ) )
			{
				if ( num <= trackBar.Properties.Maximum )
					trackBar.Value = num;
				else
				{
					trackBar.Value = trackBar.Properties.Maximum;
					s = string.Empty;
				}
			}
			else
				s = string.Empty;

			return s;
		}

		private void dateEditEventTime_EditValueChanged( object sender, EventArgs e )
		{
			UpdateBeforeLabels( GetBeforeUnits() );
			UpdateAfterLabels( GetAfterUnits() );
		}

		/// <summary>
		/// Weeks are applied as seven days each. The date starts at MinValue, so an unmatched unit
		/// shows that date. Example: event time 10:00 with 30 Minutes gives 09:30. This arithmetic
		/// must match ComputeBeforeDate.
		/// </summary>
		private void UpdateBeforeLabels( RecentReviewUnits units )
		{
			var dateTime = DateTime.MinValue;
			switch ( units )
			{
				case RecentReviewUnits.Minutes:
					dateTime = dateEditEventTime.DateTime.AddMinutes( -( (double)trackBarBefore.Value ) );
					break;
				
				case RecentReviewUnits.Hours:
					dateTime = dateEditEventTime.DateTime.AddHours( -( (double)trackBarBefore.Value ) );
					break;
				
				case RecentReviewUnits.Days:
					dateTime = dateEditEventTime.DateTime.AddDays( -( (double)trackBarBefore.Value ) );
					break;
				
				case RecentReviewUnits.Weeks:
					dateTime = dateEditEventTime.DateTime.AddDays( -( (double)trackBarBefore.Value * 7 ) );
					break;
			}

			lblDateFrom.Text = dateTime.ToShortDateString();
			lblTimeFrom.Text = dateTime.ToShortTimeString();
			// Shows the enum name, for example "30 Minutes".
			lblAmountBefore.Text = string.Format( "{0} {1}", trackBarBefore.Value, units );
		}

		/// <summary>
		/// This mirrors UpdateBeforeLabels but adds the offset. Its fallback is MaxValue, and the
		/// arithmetic must match ComputeAfterDate.
		/// </summary>
		private void UpdateAfterLabels( RecentReviewUnits units )
		{
			var dateTime = DateTime.MaxValue;
			switch ( units )
			{
				case RecentReviewUnits.Minutes:
					dateTime = dateEditEventTime.DateTime.AddMinutes( (double)trackBarAfter.Value );
					break;
				
				case RecentReviewUnits.Hours:
					dateTime = dateEditEventTime.DateTime.AddHours( (double)trackBarAfter.Value );
					break;
				
				case RecentReviewUnits.Days:
					dateTime = dateEditEventTime.DateTime.AddDays( (double)trackBarAfter.Value );
					break;
				
				case RecentReviewUnits.Weeks:
					dateTime = dateEditEventTime.DateTime.AddDays( (double)( trackBarAfter.Value * 7 ) );
					break;
			}

			lblDateTo.Text = dateTime.ToShortDateString();
			lblTimeTo.Text = dateTime.ToShortTimeString();
			lblAmountAfter.Text = string.Format( "{0} {1}", trackBarAfter.Value, units );
		}

		/// <summary>
		/// Clicking the amount label focuses its bar, so digits typed next go to that bar's
		/// KeyPress handler.
		/// </summary>
		private void lblAmountBefore_Click( object sender, EventArgs e )
		{
			trackBarBefore.Select();
		}

		private void lblAmountAfter_Click( object sender, EventArgs e )
		{
			trackBarAfter.Select();
		}

		public void SetEventDate( DateTime eventDate )
		{
			dateEditEventTime.DateTime = eventDate;
		}

		public DateTime GetEventDate()
		{
			return dateEditEventTime.DateTime;
		}

		/// <summary>
		/// EventDate is converted to local time for display. The spans, however, are taken from the
		/// filter's own values, so they do not depend on that conversion. A side whose date is not
		/// after MinValue keeps its current unit and value.
		/// </summary>
		public void SetFilter( InvestigateEventTimeFilter filter )
		{
			SetEventDate( filter.EventDate.ToLocalTime() );

			if ( filter.DateFrom > DateTime.MinValue )
			{
				var t = filter.EventDate - filter.DateFrom;
				// The unit button is checked before the value is set, so the CheckedChanged
				// handler has already set the maximum for that unit. Values are truncated: 3h30m
				// gives Hours, 3.
				switch ( GetUnitsForSpan( t ) )
				{
					case RecentReviewUnits.Minutes:
						btnBeforeMinutes.Checked = true;
						trackBarBefore.Value = (int)t.TotalMinutes;
						break;
					
					case RecentReviewUnits.Hours:
						btnBeforeHours.Checked = true;
						trackBarBefore.Value = (int)t.TotalHours;
						break;
					
					case RecentReviewUnits.Days:
						btnBeforeDays.Checked = true;
						trackBarBefore.Value = (int)t.TotalDays;
						break;
					
					case RecentReviewUnits.Weeks:
						btnBeforeWeeks.Checked = true;
						// The cast binds before the division, so this is integer division: 100
						// days gives 14 weeks.
						trackBarBefore.Value = (int)t.TotalDays / 7;
						break;
				}
			}

			if ( filter.DateTo > DateTime.MinValue )
			{
				var t2 = filter.DateTo - filter.EventDate;
				switch ( GetUnitsForSpan( t2 ) )
				{
					case RecentReviewUnits.Minutes:
						btnAfterMinutes.Checked = true;
						trackBarAfter.Value = (int)t2.TotalMinutes;
						break;
					
					case RecentReviewUnits.Hours:
						btnAfterHours.Checked = true;
						trackBarAfter.Value = (int)t2.TotalHours;
						break;
					
					case RecentReviewUnits.Days:
						btnAfterDays.Checked = true;
						trackBarAfter.Value = (int)t2.TotalDays;
						break;
					
					case RecentReviewUnits.Weeks:
						btnAfterWeeks.Checked = true;
						trackBarAfter.Value = (int)t2.TotalDays / 7;
						break;
				}
			}

			// Labels are refreshed last, after both units and values are in place.
			UpdateBeforeLabels( GetBeforeUnits() );
			UpdateAfterLabels( GetAfterUnits() );
		}

		/// <summary>
		/// Thresholds are inclusive. For example, 120 minutes gives Minutes, 121 minutes gives
		/// Hours, 49 hours gives Days and 61 days gives Weeks. A negative span gives Minutes.
		/// </summary>
		private RecentReviewUnits GetUnitsForSpan( TimeSpan span )
		{
			if ( span.TotalMinutes <= MaxMinutes )
				return RecentReviewUnits.Minutes;
			if ( span.TotalHours <= MaxHours )
				return RecentReviewUnits.Hours;
			if ( span.TotalDays <= MaxDays )
				return RecentReviewUnits.Days;
			return RecentReviewUnits.Weeks;
		}

		/// <summary>
		/// Arguments go in the order event, from, to. Each is converted from local time to UTC, the
		/// reverse of SetFilter.
		/// </summary>
		public InvestigateEventTimeFilter BuildFilter()
		{
			return new InvestigateEventTimeFilter( dateEditEventTime.DateTime.ToUniversalTime(), ComputeBeforeDate().ToUniversalTime(), ComputeAfterDate().ToUniversalTime() );
		}

		/// <summary>
		/// This uses the same arithmetic as UpdateBeforeLabels. If no unit matches, it returns the
		/// event time itself.
		/// </summary>
		public DateTime ComputeBeforeDate()
		{
			switch ( GetBeforeUnits() )
			{
				case RecentReviewUnits.Minutes:
					return dateEditEventTime.DateTime.AddMinutes( -( (double)trackBarBefore.Value ) );
				
				case RecentReviewUnits.Hours:
					return dateEditEventTime.DateTime.AddHours( -( (double)trackBarBefore.Value ) );
				
				case RecentReviewUnits.Days:
					return dateEditEventTime.DateTime.AddDays( -( (double)trackBarBefore.Value ) );
				
				case RecentReviewUnits.Weeks:
					return dateEditEventTime.DateTime.AddDays( -( (double)trackBarBefore.Value * 7 ) );
			}

			return dateEditEventTime.DateTime;
		}

		public DateTime ComputeAfterDate()
		{
			switch ( GetAfterUnits() )
			{
				case RecentReviewUnits.Minutes:
					return dateEditEventTime.DateTime.AddMinutes( (double)trackBarAfter.Value );
				
				case RecentReviewUnits.Hours:
					return dateEditEventTime.DateTime.AddHours( (double)trackBarAfter.Value );
				
				case RecentReviewUnits.Days:
					return dateEditEventTime.DateTime.AddDays( (double)trackBarAfter.Value );
				
				case RecentReviewUnits.Weeks:
					return dateEditEventTime.DateTime.AddDays( (double)( trackBarAfter.Value * 7 ) );
			}

			return dateEditEventTime.DateTime;
		}

		/// <summary>
		/// Example output is "-30 Minutes, +2 Hours". The units are raw enum names and are not
		/// translated.
		/// </summary>
		public string DescribeRange()
		{
			return string.Format( "-{0} {1}, +{2} {3}", trackBarBefore.Value, GetBeforeUnits(), trackBarAfter.Value, GetAfterUnits() );
		}

		#endregion

		#region Generated Code

		protected override void Dispose( bool disposing )
		{
			// InitializeComponent never assigns components, so this check is what skips disposing
			// it.
			if ( disposing && components != null )
				components.Dispose();
			
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Besides creating the layout, this wires every handler above. The before and after unit
		/// buttons sit in separate GroupIndex groups, 0 and 1, so each side has its own single
		/// choice. The before bar is right-to-left, so it grows leftward from the middle. The
		/// initial label texts are overwritten by the constructor's label updates.
		/// </summary>
		private void InitializeComponent()
		{
			trackBarBefore = new DevExpress.XtraEditors.TrackBarControl();
			layoutControl1 = new DevExpress.XtraLayout.LayoutControl();
			lblTimeTo = new DevExpress.XtraEditors.LabelControl();
			lblTimeFrom = new DevExpress.XtraEditors.LabelControl();
			btnAfterWeeks = new DevExpress.XtraEditors.CheckButton();
			btnAfterDays = new DevExpress.XtraEditors.CheckButton();
			btnAfterHours = new DevExpress.XtraEditors.CheckButton();
			btnAfterMinutes = new DevExpress.XtraEditors.CheckButton();
			btnBeforeMinutes = new DevExpress.XtraEditors.CheckButton();
			btnBeforeHours = new DevExpress.XtraEditors.CheckButton();
			btnBeforeDays = new DevExpress.XtraEditors.CheckButton();
			btnBeforeWeeks = new DevExpress.XtraEditors.CheckButton();
			lblAmountAfter = new DevExpress.XtraEditors.LabelControl();
			lblAmountBefore = new DevExpress.XtraEditors.LabelControl();
			labelControl2 = new DevExpress.XtraEditors.LabelControl();
			labelControl1 = new DevExpress.XtraEditors.LabelControl();
			lblEventTime = new DevExpress.XtraEditors.LabelControl();
			dateEditEventTime = new DevExpress.XtraEditors.DateEdit();
			lblDateTo = new DevExpress.XtraEditors.LabelControl();
			lblDateFrom = new DevExpress.XtraEditors.LabelControl();
			trackBarAfter = new DevExpress.XtraEditors.TrackBarControl();
			layoutRoot = new DevExpress.XtraLayout.LayoutControlGroup();
			layoutControlItem1 = new DevExpress.XtraLayout.LayoutControlItem();
			layoutControlItem2 = new DevExpress.XtraLayout.LayoutControlItem();
			layoutControlItem7 = new DevExpress.XtraLayout.LayoutControlItem();
			layoutControlItem8 = new DevExpress.XtraLayout.LayoutControlItem();
			layoutControlItem9 = new DevExpress.XtraLayout.LayoutControlItem();
			layoutControlItem10 = new DevExpress.XtraLayout.LayoutControlItem();
			layoutControlItem11 = new DevExpress.XtraLayout.LayoutControlItem();
			layoutControlItem12 = new DevExpress.XtraLayout.LayoutControlItem();
			layoutControlItem13 = new DevExpress.XtraLayout.LayoutControlItem();
			layoutControlItem14 = new DevExpress.XtraLayout.LayoutControlItem();
			layoutControlItem15 = new DevExpress.XtraLayout.LayoutControlItem();
			layoutControlItem16 = new DevExpress.XtraLayout.LayoutControlItem();
			layoutControlItem3 = new DevExpress.XtraLayout.LayoutControlItem();
			layoutControlItem5 = new DevExpress.XtraLayout.LayoutControlItem();
			layoutControlItem17 = new DevExpress.XtraLayout.LayoutControlItem();
			layoutControlItem18 = new DevExpress.XtraLayout.LayoutControlItem();
			layoutControlItem19 = new DevExpress.XtraLayout.LayoutControlItem();
			layoutControlItem4 = new DevExpress.XtraLayout.LayoutControlItem();
			simpleSeparator1 = new DevExpress.XtraLayout.SimpleSeparator();
			layoutControlItem6 = new DevExpress.XtraLayout.LayoutControlItem();
			layoutControlItem20 = new DevExpress.XtraLayout.LayoutControlItem();
			((System.ComponentModel.ISupportInitialize)(trackBarBefore)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(trackBarBefore.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(layoutControl1)).BeginInit();
			layoutControl1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(dateEditEventTime.Properties.CalendarTimeProperties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(dateEditEventTime.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(trackBarAfter)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(trackBarAfter.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(layoutRoot)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(layoutControlItem1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(layoutControlItem2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(layoutControlItem7)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(layoutControlItem8)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(layoutControlItem9)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(layoutControlItem10)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(layoutControlItem11)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(layoutControlItem12)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(layoutControlItem13)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(layoutControlItem14)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(layoutControlItem15)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(layoutControlItem16)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(layoutControlItem3)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(layoutControlItem5)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(layoutControlItem17)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(layoutControlItem18)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(layoutControlItem19)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(layoutControlItem4)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(simpleSeparator1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(layoutControlItem6)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(layoutControlItem20)).BeginInit();
			SuspendLayout();
			// 
			// trackBarBefore
			// 
			trackBarBefore.EditValue = null;
			trackBarBefore.Location = new System.Drawing.Point( 4, 65 );
			trackBarBefore.Margin = new System.Windows.Forms.Padding( 4 );
			trackBarBefore.Name = "trackBarBefore";
			trackBarBefore.Properties.LabelAppearance.Options.UseTextOptions = true;
			trackBarBefore.Properties.LabelAppearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
			trackBarBefore.Properties.ShowValueToolTip = true;
			trackBarBefore.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
			trackBarBefore.Size = new System.Drawing.Size( 317, 69 );
			trackBarBefore.StyleController = layoutControl1;
			trackBarBefore.TabIndex = 0;
			trackBarBefore.EditValueChanged += trackBarBefore_EditValueChanged;
			trackBarBefore.KeyPress += trackBarBefore_KeyPress;
			// 
			// layoutControl1
			// 
			layoutControl1.AutoScroll = false;
			layoutControl1.AutoSize = true;
			layoutControl1.Controls.Add( lblTimeTo );
			layoutControl1.Controls.Add( lblTimeFrom );
			layoutControl1.Controls.Add( btnAfterWeeks );
			layoutControl1.Controls.Add( btnAfterDays );
			layoutControl1.Controls.Add( btnAfterHours );
			layoutControl1.Controls.Add( btnAfterMinutes );
			layoutControl1.Controls.Add( btnBeforeMinutes );
			layoutControl1.Controls.Add( btnBeforeHours );
			layoutControl1.Controls.Add( btnBeforeDays );
			layoutControl1.Controls.Add( btnBeforeWeeks );
			layoutControl1.Controls.Add( lblAmountAfter );
			layoutControl1.Controls.Add( lblAmountBefore );
			layoutControl1.Controls.Add( labelControl2 );
			layoutControl1.Controls.Add( labelControl1 );
			layoutControl1.Controls.Add( lblEventTime );
			layoutControl1.Controls.Add( dateEditEventTime );
			layoutControl1.Controls.Add( lblDateTo );
			layoutControl1.Controls.Add( lblDateFrom );
			layoutControl1.Controls.Add( trackBarAfter );
			layoutControl1.Controls.Add( trackBarBefore );
			layoutControl1.Dock = System.Windows.Forms.DockStyle.Fill;
			layoutControl1.Location = new System.Drawing.Point( 0, 0 );
			layoutControl1.Margin = new System.Windows.Forms.Padding( 4 );
			layoutControl1.Name = "layoutControl1";
			layoutControl1.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle( 2576, 409, 250, 393 );
			layoutControl1.Root = layoutRoot;
			layoutControl1.Size = new System.Drawing.Size( 649, 188 );
			layoutControl1.TabIndex = 2;
			layoutControl1.Text = IXLAVO.Util.TS.Translate( "layoutControl1" );
			// 
			// lblTimeTo
			// 
			lblTimeTo.Appearance.Font = new System.Drawing.Font( "Tahoma", 8.25F, System.Drawing.FontStyle.Italic );
			lblTimeTo.Appearance.Options.UseFont = true;
			lblTimeTo.Appearance.Options.UseTextOptions = true;
			lblTimeTo.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
			lblTimeTo.Location = new System.Drawing.Point( 556, 163 );
			lblTimeTo.Margin = new System.Windows.Forms.Padding( 4 );
			lblTimeTo.Name = "lblTimeTo";
			lblTimeTo.Size = new System.Drawing.Size( 72, 21 );
			lblTimeTo.StyleController = layoutControl1;
			lblTimeTo.TabIndex = 23;
			lblTimeTo.Text = IXLAVO.Util.TS.Translate( "11:59 pm" );
			// 
			// lblTimeFrom
			// 
			lblTimeFrom.Appearance.Font = new System.Drawing.Font( "Tahoma", 8.25F, System.Drawing.FontStyle.Italic );
			lblTimeFrom.Appearance.Options.UseFont = true;
			lblTimeFrom.Appearance.Options.UseTextOptions = true;
			lblTimeFrom.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
			lblTimeFrom.Location = new System.Drawing.Point( 4, 163 );
			lblTimeFrom.Margin = new System.Windows.Forms.Padding( 4 );
			lblTimeFrom.Name = "lblTimeFrom";
			lblTimeFrom.Size = new System.Drawing.Size( 72, 21 );
			lblTimeFrom.StyleController = layoutControl1;
			lblTimeFrom.TabIndex = 22;
			lblTimeFrom.Text = IXLAVO.Util.TS.Translate( "01:00 am" );
			// 
			// btnAfterWeeks
			// 
			btnAfterWeeks.GroupIndex = 1;
			btnAfterWeeks.Location = new System.Drawing.Point( 498, 143 );
			btnAfterWeeks.Margin = new System.Windows.Forms.Padding( 4 );
			btnAfterWeeks.Name = "btnAfterWeeks";
			btnAfterWeeks.Size = new System.Drawing.Size( 54, 32 );
			btnAfterWeeks.StyleController = layoutControl1;
			btnAfterWeeks.TabIndex = 21;
			btnAfterWeeks.TabStop = false;
			btnAfterWeeks.Text = IXLAVO.Util.TS.Translate( "Weeks" );
			btnAfterWeeks.CheckedChanged += AfterUnits_CheckedChanged;
			// 
			// btnAfterDays
			// 
			btnAfterDays.GroupIndex = 1;
			btnAfterDays.Location = new System.Drawing.Point( 451, 143 );
			btnAfterDays.Margin = new System.Windows.Forms.Padding( 4 );
			btnAfterDays.Name = "btnAfterDays";
			btnAfterDays.Size = new System.Drawing.Size( 43, 32 );
			btnAfterDays.StyleController = layoutControl1;
			btnAfterDays.TabIndex = 20;
			btnAfterDays.TabStop = false;
			btnAfterDays.Text = IXLAVO.Util.TS.Translate( "Days" );
			btnAfterDays.CheckedChanged += AfterUnits_CheckedChanged;
			// 
			// btnAfterHours
			// 
			btnAfterHours.GroupIndex = 1;
			btnAfterHours.Location = new System.Drawing.Point( 396, 143 );
			btnAfterHours.Margin = new System.Windows.Forms.Padding( 4 );
			btnAfterHours.Name = "btnAfterHours";
			btnAfterHours.Size = new System.Drawing.Size( 51, 32 );
			btnAfterHours.StyleController = layoutControl1;
			btnAfterHours.TabIndex = 19;
			btnAfterHours.TabStop = false;
			btnAfterHours.Text = IXLAVO.Util.TS.Translate( "Hours" );
			btnAfterHours.CheckedChanged += AfterUnits_CheckedChanged;
			// 
			// btnAfterMinutes
			// 
			btnAfterMinutes.Checked = true;
			btnAfterMinutes.GroupIndex = 1;
			btnAfterMinutes.Location = new System.Drawing.Point( 329, 143 );
			btnAfterMinutes.Margin = new System.Windows.Forms.Padding( 4 );
			btnAfterMinutes.Name = "btnAfterMinutes";
			btnAfterMinutes.Size = new System.Drawing.Size( 63, 32 );
			btnAfterMinutes.StyleController = layoutControl1;
			btnAfterMinutes.TabIndex = 18;
			btnAfterMinutes.Text = IXLAVO.Util.TS.Translate( "Minutes" );
			btnAfterMinutes.CheckedChanged += AfterUnits_CheckedChanged;
			// 
			// btnBeforeMinutes
			// 
			btnBeforeMinutes.Checked = true;
			btnBeforeMinutes.GroupIndex = 0;
			btnBeforeMinutes.Location = new System.Drawing.Point( 255, 143 );
			btnBeforeMinutes.Margin = new System.Windows.Forms.Padding( 4 );
			btnBeforeMinutes.Name = "btnBeforeMinutes";
			btnBeforeMinutes.Size = new System.Drawing.Size( 63, 32 );
			btnBeforeMinutes.StyleController = layoutControl1;
			btnBeforeMinutes.TabIndex = 17;
			btnBeforeMinutes.Text = IXLAVO.Util.TS.Translate( "Minutes" );
			btnBeforeMinutes.CheckedChanged += BeforeUnits_CheckedChanged;
			// 
			// btnBeforeHours
			// 
			btnBeforeHours.GroupIndex = 0;
			btnBeforeHours.Location = new System.Drawing.Point( 200, 143 );
			btnBeforeHours.Margin = new System.Windows.Forms.Padding( 4 );
			btnBeforeHours.Name = "btnBeforeHours";
			btnBeforeHours.Size = new System.Drawing.Size( 51, 32 );
			btnBeforeHours.StyleController = layoutControl1;
			btnBeforeHours.TabIndex = 16;
			btnBeforeHours.TabStop = false;
			btnBeforeHours.Text = IXLAVO.Util.TS.Translate( "Hours" );
			btnBeforeHours.CheckedChanged += BeforeUnits_CheckedChanged;
			// 
			// btnBeforeDays
			// 
			btnBeforeDays.GroupIndex = 0;
			btnBeforeDays.Location = new System.Drawing.Point( 153, 143 );
			btnBeforeDays.Margin = new System.Windows.Forms.Padding( 4 );
			btnBeforeDays.Name = "btnBeforeDays";
			btnBeforeDays.Size = new System.Drawing.Size( 43, 32 );
			btnBeforeDays.StyleController = layoutControl1;
			btnBeforeDays.TabIndex = 15;
			btnBeforeDays.TabStop = false;
			btnBeforeDays.Text = IXLAVO.Util.TS.Translate( "Days" );
			btnBeforeDays.CheckedChanged += BeforeUnits_CheckedChanged;
			// 
			// btnBeforeWeeks
			// 
			btnBeforeWeeks.GroupIndex = 0;
			btnBeforeWeeks.Location = new System.Drawing.Point( 95, 143 );
			btnBeforeWeeks.Margin = new System.Windows.Forms.Padding( 4 );
			btnBeforeWeeks.Name = "btnBeforeWeeks";
			btnBeforeWeeks.Size = new System.Drawing.Size( 54, 32 );
			btnBeforeWeeks.StyleController = layoutControl1;
			btnBeforeWeeks.TabIndex = 14;
			btnBeforeWeeks.TabStop = false;
			btnBeforeWeeks.Text = IXLAVO.Util.TS.Translate( "Weeks" );
			btnBeforeWeeks.CheckedChanged += BeforeUnits_CheckedChanged;
			// 
			// lblAmountAfter
			// 
			lblAmountAfter.Appearance.Font = new System.Drawing.Font( "Tahoma", 10F );
			lblAmountAfter.Appearance.Options.UseFont = true;
			lblAmountAfter.Appearance.Options.UseTextOptions = true;
			lblAmountAfter.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
			lblAmountAfter.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
			lblAmountAfter.Location = new System.Drawing.Point( 446, 29 );
			lblAmountAfter.Margin = new System.Windows.Forms.Padding( 4 );
			lblAmountAfter.Name = "lblAmountAfter";
			lblAmountAfter.Size = new System.Drawing.Size( 199, 24 );
			lblAmountAfter.StyleController = layoutControl1;
			lblAmountAfter.TabIndex = 13;
			lblAmountAfter.Text = IXLAVO.Util.TS.Translate( "0 Minutes" );
			lblAmountAfter.Click += lblAmountAfter_Click;
			// 
			// lblAmountBefore
			// 
			lblAmountBefore.Appearance.Font = new System.Drawing.Font( "Tahoma", 10F );
			lblAmountBefore.Appearance.Options.UseFont = true;
			lblAmountBefore.Appearance.Options.UseTextOptions = true;
			lblAmountBefore.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
			lblAmountBefore.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
			lblAmountBefore.Location = new System.Drawing.Point( 4, 29 );
			lblAmountBefore.Margin = new System.Windows.Forms.Padding( 4 );
			lblAmountBefore.Name = "lblAmountBefore";
			lblAmountBefore.Size = new System.Drawing.Size( 192, 24 );
			lblAmountBefore.StyleController = layoutControl1;
			lblAmountBefore.TabIndex = 12;
			lblAmountBefore.Text = IXLAVO.Util.TS.Translate( "0 Minutes" );
			lblAmountBefore.Click += lblAmountBefore_Click;
			// 
			// labelControl2
			// 
			labelControl2.Appearance.Font = new System.Drawing.Font( "Tahoma", 8.25F, System.Drawing.FontStyle.Bold );
			labelControl2.Appearance.Options.UseFont = true;
			labelControl2.Appearance.Options.UseTextOptions = true;
			labelControl2.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
			labelControl2.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
			labelControl2.Location = new System.Drawing.Point( 4, 4 );
			labelControl2.Margin = new System.Windows.Forms.Padding( 4 );
			labelControl2.Name = "labelControl2";
			labelControl2.Size = new System.Drawing.Size( 192, 21 );
			labelControl2.StyleController = layoutControl1;
			labelControl2.TabIndex = 11;
			labelControl2.Text = IXLAVO.Util.TS.Translate( "Before Event Time" );
			// 
			// labelControl1
			// 
			labelControl1.Appearance.Font = new System.Drawing.Font( "Tahoma", 8.25F, System.Drawing.FontStyle.Bold );
			labelControl1.Appearance.Options.UseFont = true;
			labelControl1.Appearance.Options.UseTextOptions = true;
			labelControl1.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
			labelControl1.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
			labelControl1.Location = new System.Drawing.Point( 446, 4 );
			labelControl1.Margin = new System.Windows.Forms.Padding( 4 );
			labelControl1.Name = "labelControl1";
			labelControl1.Size = new System.Drawing.Size( 199, 21 );
			labelControl1.StyleController = layoutControl1;
			labelControl1.TabIndex = 10;
			labelControl1.Text = IXLAVO.Util.TS.Translate( "After Event Time" );
			// 
			// lblEventTime
			// 
			lblEventTime.Appearance.Font = new System.Drawing.Font( "Tahoma", 8.25F, System.Drawing.FontStyle.Bold );
			lblEventTime.Appearance.Options.UseFont = true;
			lblEventTime.Appearance.Options.UseTextOptions = true;
			lblEventTime.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
			lblEventTime.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Horizontal;
			lblEventTime.Location = new System.Drawing.Point( 200, 4 );
			lblEventTime.Margin = new System.Windows.Forms.Padding( 4 );
			lblEventTime.Name = "lblEventTime";
			lblEventTime.Size = new System.Drawing.Size( 242, 21 );
			lblEventTime.StyleController = layoutControl1;
			lblEventTime.TabIndex = 9;
			lblEventTime.Text = IXLAVO.Util.TS.Translate( "Event Time" );
			// 
			// dateEditEventTime
			// 
			dateEditEventTime.EditValue = null;
			dateEditEventTime.Location = new System.Drawing.Point( 200, 29 );
			dateEditEventTime.Margin = new System.Windows.Forms.Padding( 4 );
			dateEditEventTime.Name = "dateEditEventTime";
			dateEditEventTime.Properties.Appearance.Font = new System.Drawing.Font( "Tahoma", 10F );
			dateEditEventTime.Properties.Appearance.Options.UseFont = true;
			dateEditEventTime.Properties.Appearance.Options.UseTextOptions = true;
			dateEditEventTime.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
			dateEditEventTime.Properties.Buttons.AddRange( new DevExpress.XtraEditors.Controls.EditorButton[]
			{
				new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)
			} );
			dateEditEventTime.Properties.CalendarTimeEditing = DevExpress.Utils.DefaultBoolean.True;
			dateEditEventTime.Properties.CalendarTimeProperties.Buttons.AddRange( new DevExpress.XtraEditors.Controls.EditorButton[]
			{
				new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)
			} );
			dateEditEventTime.Properties.DisplayFormat.FormatString = "G";
			dateEditEventTime.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
			dateEditEventTime.Properties.EditFormat.FormatString = "G";
			dateEditEventTime.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
			dateEditEventTime.Properties.Mask.EditMask = "G";
			dateEditEventTime.Size = new System.Drawing.Size( 242, 32 );
			dateEditEventTime.StyleController = layoutControl1;
			dateEditEventTime.TabIndex = 8;
			dateEditEventTime.EditValueChanged += dateEditEventTime_EditValueChanged;
			// 
			// lblDateTo
			// 
			lblDateTo.Appearance.Font = new System.Drawing.Font( "Tahoma", 8.25F, System.Drawing.FontStyle.Italic );
			lblDateTo.Appearance.Options.UseFont = true;
			lblDateTo.Appearance.Options.UseTextOptions = true;
			lblDateTo.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
			lblDateTo.Location = new System.Drawing.Point( 556, 138 );
			lblDateTo.Margin = new System.Windows.Forms.Padding( 4 );
			lblDateTo.Name = "lblDateTo";
			lblDateTo.Size = new System.Drawing.Size( 89, 21 );
			lblDateTo.StyleController = layoutControl1;
			lblDateTo.TabIndex = 5;
			lblDateTo.Text = IXLAVO.Util.TS.Translate( "31/12/9999" );
			// 
			// lblDateFrom
			// 
			lblDateFrom.Appearance.Font = new System.Drawing.Font( "Tahoma", 8.25F, System.Drawing.FontStyle.Italic );
			lblDateFrom.Appearance.Options.UseFont = true;
			lblDateFrom.Location = new System.Drawing.Point( 4, 138 );
			lblDateFrom.Margin = new System.Windows.Forms.Padding( 4 );
			lblDateFrom.Name = "lblDateFrom";
			lblDateFrom.Size = new System.Drawing.Size( 87, 21 );
			lblDateFrom.StyleController = layoutControl1;
			lblDateFrom.TabIndex = 4;
			lblDateFrom.Text = IXLAVO.Util.TS.Translate( "01/01/0001" );
			// 
			// trackBarAfter
			// 
			trackBarAfter.EditValue = null;
			trackBarAfter.Location = new System.Drawing.Point( 326, 65 );
			trackBarAfter.Margin = new System.Windows.Forms.Padding( 4 );
			trackBarAfter.Name = "trackBarAfter";
			trackBarAfter.Properties.LabelAppearance.Options.UseTextOptions = true;
			trackBarAfter.Properties.LabelAppearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
			trackBarAfter.Properties.ShowValueToolTip = true;
			trackBarAfter.Size = new System.Drawing.Size( 319, 69 );
			trackBarAfter.StyleController = layoutControl1;
			trackBarAfter.TabIndex = 1;
			trackBarAfter.EditValueChanged += trackBarAfter_EditValueChanged;
			trackBarAfter.KeyPress += trackBarAfter_KeyPress;
			// 
			// Root
			// 
			layoutRoot.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
			layoutRoot.GroupBordersVisible = false;
			layoutRoot.Items.AddRange( new DevExpress.XtraLayout.BaseLayoutItem[]
			{
				layoutControlItem1,
				layoutControlItem2,
				layoutControlItem7,
				layoutControlItem8,
				layoutControlItem9,
				layoutControlItem10,
				layoutControlItem11,
				layoutControlItem12,
				layoutControlItem13,
				layoutControlItem14,
				layoutControlItem15,
				layoutControlItem16,
				layoutControlItem3,
				layoutControlItem5,
				layoutControlItem17,
				layoutControlItem18,
				layoutControlItem19,
				layoutControlItem4,
				simpleSeparator1,
				layoutControlItem6,
				layoutControlItem20
			} );
			layoutRoot.Name = "Root";
			layoutRoot.Padding = new DevExpress.XtraLayout.Utils.Padding( 2, 2, 2, 2 );
			layoutRoot.Size = new System.Drawing.Size( 649, 188 );
			layoutRoot.TextVisible = false;
			// 
			// layoutControlItem1
			// 
			layoutControlItem1.Control = trackBarBefore;
			layoutControlItem1.Location = new System.Drawing.Point( 0, 61 );
			layoutControlItem1.Name = "layoutControlItem1";
			layoutControlItem1.Size = new System.Drawing.Size( 321, 73 );
			layoutControlItem1.TextSize = new System.Drawing.Size( 0, 0 );
			layoutControlItem1.TextVisible = false;
			// 
			// layoutControlItem2
			// 
			layoutControlItem2.Control = trackBarAfter;
			layoutControlItem2.Location = new System.Drawing.Point( 322, 61 );
			layoutControlItem2.Name = "layoutControlItem2";
			layoutControlItem2.Size = new System.Drawing.Size( 323, 73 );
			layoutControlItem2.TextSize = new System.Drawing.Size( 0, 0 );
			layoutControlItem2.TextVisible = false;
			// 
			// layoutControlItem7
			// 
			layoutControlItem7.Control = dateEditEventTime;
			layoutControlItem7.Location = new System.Drawing.Point( 196, 25 );
			layoutControlItem7.Name = "layoutControlItem7";
			layoutControlItem7.Size = new System.Drawing.Size( 246, 36 );
			layoutControlItem7.TextSize = new System.Drawing.Size( 0, 0 );
			layoutControlItem7.TextVisible = false;
			// 
			// layoutControlItem8
			// 
			layoutControlItem8.Control = lblEventTime;
			layoutControlItem8.Location = new System.Drawing.Point( 196, 0 );
			layoutControlItem8.Name = "layoutControlItem8";
			layoutControlItem8.Size = new System.Drawing.Size( 246, 25 );
			layoutControlItem8.TextSize = new System.Drawing.Size( 0, 0 );
			layoutControlItem8.TextVisible = false;
			// 
			// layoutControlItem9
			// 
			layoutControlItem9.Control = labelControl1;
			layoutControlItem9.Location = new System.Drawing.Point( 442, 0 );
			layoutControlItem9.Name = "layoutControlItem9";
			layoutControlItem9.Size = new System.Drawing.Size( 203, 25 );
			layoutControlItem9.TextSize = new System.Drawing.Size( 0, 0 );
			layoutControlItem9.TextVisible = false;
			// 
			// layoutControlItem10
			// 
			layoutControlItem10.Control = labelControl2;
			layoutControlItem10.Location = new System.Drawing.Point( 0, 0 );
			layoutControlItem10.Name = "layoutControlItem10";
			layoutControlItem10.Size = new System.Drawing.Size( 196, 25 );
			layoutControlItem10.TextSize = new System.Drawing.Size( 0, 0 );
			layoutControlItem10.TextVisible = false;
			// 
			// layoutControlItem11
			// 
			layoutControlItem11.Control = lblAmountBefore;
			layoutControlItem11.Location = new System.Drawing.Point( 0, 25 );
			layoutControlItem11.Name = "layoutControlItem11";
			layoutControlItem11.Size = new System.Drawing.Size( 196, 36 );
			layoutControlItem11.TextSize = new System.Drawing.Size( 0, 0 );
			layoutControlItem11.TextVisible = false;
			// 
			// layoutControlItem12
			// 
			layoutControlItem12.Control = lblAmountAfter;
			layoutControlItem12.Location = new System.Drawing.Point( 442, 25 );
			layoutControlItem12.Name = "layoutControlItem12";
			layoutControlItem12.Size = new System.Drawing.Size( 203, 36 );
			layoutControlItem12.TextSize = new System.Drawing.Size( 0, 0 );
			layoutControlItem12.TextVisible = false;
			// 
			// layoutControlItem13
			// 
			layoutControlItem13.Control = btnBeforeWeeks;
			layoutControlItem13.Location = new System.Drawing.Point( 91, 134 );
			layoutControlItem13.Name = "layoutControlItem13";
			layoutControlItem13.Padding = new DevExpress.XtraLayout.Utils.Padding( 2, 2, 7, 7 );
			layoutControlItem13.Size = new System.Drawing.Size( 58, 50 );
			layoutControlItem13.TextSize = new System.Drawing.Size( 0, 0 );
			layoutControlItem13.TextVisible = false;
			// 
			// layoutControlItem14
			// 
			layoutControlItem14.Control = btnBeforeDays;
			layoutControlItem14.Location = new System.Drawing.Point( 149, 134 );
			layoutControlItem14.Name = "layoutControlItem14";
			layoutControlItem14.Padding = new DevExpress.XtraLayout.Utils.Padding( 2, 2, 7, 7 );
			layoutControlItem14.Size = new System.Drawing.Size( 47, 50 );
			layoutControlItem14.TextSize = new System.Drawing.Size( 0, 0 );
			layoutControlItem14.TextVisible = false;
			// 
			// layoutControlItem15
			// 
			layoutControlItem15.Control = btnBeforeHours;
			layoutControlItem15.Location = new System.Drawing.Point( 196, 134 );
			layoutControlItem15.Name = "layoutControlItem15";
			layoutControlItem15.Padding = new DevExpress.XtraLayout.Utils.Padding( 2, 2, 7, 7 );
			layoutControlItem15.Size = new System.Drawing.Size( 55, 50 );
			layoutControlItem15.TextSize = new System.Drawing.Size( 0, 0 );
			layoutControlItem15.TextVisible = false;
			// 
			// layoutControlItem16
			// 
			layoutControlItem16.Control = btnBeforeMinutes;
			layoutControlItem16.Location = new System.Drawing.Point( 251, 134 );
			layoutControlItem16.Name = "layoutControlItem16";
			layoutControlItem16.Padding = new DevExpress.XtraLayout.Utils.Padding( 2, 5, 7, 7 );
			layoutControlItem16.Size = new System.Drawing.Size( 70, 50 );
			layoutControlItem16.TextSize = new System.Drawing.Size( 0, 0 );
			layoutControlItem16.TextVisible = false;
			// 
			// layoutControlItem3
			// 
			layoutControlItem3.Control = lblDateFrom;
			layoutControlItem3.Location = new System.Drawing.Point( 0, 134 );
			layoutControlItem3.Name = "layoutControlItem3";
			layoutControlItem3.Size = new System.Drawing.Size( 91, 25 );
			layoutControlItem3.TextSize = new System.Drawing.Size( 0, 0 );
			layoutControlItem3.TextVisible = false;
			// 
			// layoutControlItem5
			// 
			layoutControlItem5.Control = btnAfterMinutes;
			layoutControlItem5.Location = new System.Drawing.Point( 322, 134 );
			layoutControlItem5.Name = "layoutControlItem5";
			layoutControlItem5.Padding = new DevExpress.XtraLayout.Utils.Padding( 5, 2, 7, 7 );
			layoutControlItem5.Size = new System.Drawing.Size( 70, 50 );
			layoutControlItem5.TextSize = new System.Drawing.Size( 0, 0 );
			layoutControlItem5.TextVisible = false;
			// 
			// layoutControlItem17
			// 
			layoutControlItem17.Control = btnAfterHours;
			layoutControlItem17.Location = new System.Drawing.Point( 392, 134 );
			layoutControlItem17.Name = "layoutControlItem17";
			layoutControlItem17.Padding = new DevExpress.XtraLayout.Utils.Padding( 2, 2, 7, 7 );
			layoutControlItem17.Size = new System.Drawing.Size( 55, 50 );
			layoutControlItem17.TextSize = new System.Drawing.Size( 0, 0 );
			layoutControlItem17.TextVisible = false;
			// 
			// layoutControlItem18
			// 
			layoutControlItem18.Control = btnAfterDays;
			layoutControlItem18.Location = new System.Drawing.Point( 447, 134 );
			layoutControlItem18.Name = "layoutControlItem18";
			layoutControlItem18.Padding = new DevExpress.XtraLayout.Utils.Padding( 2, 2, 7, 7 );
			layoutControlItem18.Size = new System.Drawing.Size( 47, 50 );
			layoutControlItem18.TextSize = new System.Drawing.Size( 0, 0 );
			layoutControlItem18.TextVisible = false;
			// 
			// layoutControlItem19
			// 
			layoutControlItem19.Control = btnAfterWeeks;
			layoutControlItem19.Location = new System.Drawing.Point( 494, 134 );
			layoutControlItem19.Name = "layoutControlItem19";
			layoutControlItem19.Padding = new DevExpress.XtraLayout.Utils.Padding( 2, 2, 7, 7 );
			layoutControlItem19.Size = new System.Drawing.Size( 58, 50 );
			layoutControlItem19.TextSize = new System.Drawing.Size( 0, 0 );
			layoutControlItem19.TextVisible = false;
			// 
			// layoutControlItem4
			// 
			layoutControlItem4.Control = lblDateTo;
			layoutControlItem4.Location = new System.Drawing.Point( 552, 134 );
			layoutControlItem4.Name = "layoutControlItem4";
			layoutControlItem4.Size = new System.Drawing.Size( 93, 25 );
			layoutControlItem4.TextSize = new System.Drawing.Size( 0, 0 );
			layoutControlItem4.TextVisible = false;
			// 
			// simpleSeparator1
			// 
			simpleSeparator1.AllowHotTrack = false;
			simpleSeparator1.Location = new System.Drawing.Point( 321, 61 );
			simpleSeparator1.Name = "simpleSeparator1";
			simpleSeparator1.Size = new System.Drawing.Size( 1, 123 );
			// 
			// layoutControlItem6
			// 
			layoutControlItem6.Control = lblTimeFrom;
			layoutControlItem6.Location = new System.Drawing.Point( 0, 159 );
			layoutControlItem6.Name = "layoutControlItem6";
			layoutControlItem6.Size = new System.Drawing.Size( 91, 25 );
			layoutControlItem6.TextSize = new System.Drawing.Size( 0, 0 );
			layoutControlItem6.TextVisible = false;
			// 
			// layoutControlItem20
			// 
			layoutControlItem20.Control = lblTimeTo;
			layoutControlItem20.Location = new System.Drawing.Point( 552, 159 );
			layoutControlItem20.Name = "layoutControlItem20";
			layoutControlItem20.Size = new System.Drawing.Size( 93, 25 );
			layoutControlItem20.TextSize = new System.Drawing.Size( 0, 0 );
			layoutControlItem20.TextVisible = false;
			// 
			// ctlReviewEventTimeFilter
			// 
			AutoScaleDimensions = new System.Drawing.SizeF( 9F, 19F );
			AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			AutoSize = true;
			AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			Controls.Add( layoutControl1 );
			Margin = new System.Windows.Forms.Padding( 4 );
			Name = "ctlReviewEventTimeFilter";
			Size = new System.Drawing.Size( 649, 188 );
			((System.ComponentModel.ISupportInitialize)(trackBarBefore.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(trackBarBefore)).EndInit();
			((System.ComponentModel.ISupportInitialize)(layoutControl1)).EndInit();
			layoutControl1.ResumeLayout( false );
			((System.ComponentModel.ISupportInitialize)(dateEditEventTime.Properties.CalendarTimeProperties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(dateEditEventTime.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(trackBarAfter.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(trackBarAfter)).EndInit();
			((System.ComponentModel.ISupportInitialize)(layoutRoot)).EndInit();
			((System.ComponentModel.ISupportInitialize)(layoutControlItem1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(layoutControlItem2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(layoutControlItem7)).EndInit();
			((System.ComponentModel.ISupportInitialize)(layoutControlItem8)).EndInit();
			((System.ComponentModel.ISupportInitialize)(layoutControlItem9)).EndInit();
			((System.ComponentModel.ISupportInitialize)(layoutControlItem10)).EndInit();
			((System.ComponentModel.ISupportInitialize)(layoutControlItem11)).EndInit();
			((System.ComponentModel.ISupportInitialize)(layoutControlItem12)).EndInit();
			((System.ComponentModel.ISupportInitialize)(layoutControlItem13)).EndInit();
			((System.ComponentModel.ISupportInitialize)(layoutControlItem14)).EndInit();
			((System.ComponentModel.ISupportInitialize)(layoutControlItem15)).EndInit();
			((System.ComponentModel.ISupportInitialize)(layoutControlItem16)).EndInit();
			((System.ComponentModel.ISupportInitialize)(layoutControlItem3)).EndInit();
			((System.ComponentModel.ISupportInitialize)(layoutControlItem5)).EndInit();
			((System.ComponentModel.ISupportInitialize)(layoutControlItem17)).EndInit();
			((System.ComponentModel.ISupportInitialize)(layoutControlItem18)).EndInit();
			((System.ComponentModel.ISupportInitialize)(layoutControlItem19)).EndInit();
			((System.ComponentModel.ISupportInitialize)(layoutControlItem4)).EndInit();
			((System.ComponentModel.ISupportInitialize)(simpleSeparator1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(layoutControlItem6)).EndInit();
			((System.ComponentModel.ISupportInitialize)(layoutControlItem20)).EndInit();
			ResumeLayout( false );
			PerformLayout();
		}

		#region Controls

		/// <summary>
		/// This is never assigned in this class, so it stays null unless set elsewhere.
		/// </summary>
		private System.ComponentModel.IContainer components;
		private DevExpress.XtraEditors.TrackBarControl trackBarBefore;
		private DevExpress.XtraLayout.LayoutControl layoutControl1;
		private DevExpress.XtraEditors.TrackBarControl trackBarAfter;
		private DevExpress.XtraLayout.LayoutControlGroup layoutRoot;
		private DevExpress.XtraLayout.LayoutControlItem layoutControlItem1;
		private DevExpress.XtraLayout.LayoutControlItem layoutControlItem2;
		private DevExpress.XtraEditors.LabelControl lblDateTo;
		private DevExpress.XtraEditors.LabelControl lblDateFrom;
		private DevExpress.XtraLayout.LayoutControlItem layoutControlItem3;
		private DevExpress.XtraLayout.LayoutControlItem layoutControlItem4;
		private DevExpress.XtraEditors.LabelControl lblEventTime;
		private DevExpress.XtraEditors.DateEdit dateEditEventTime;
		private DevExpress.XtraLayout.LayoutControlItem layoutControlItem7;
		private DevExpress.XtraLayout.LayoutControlItem layoutControlItem8;
		private DevExpress.XtraEditors.LabelControl lblAmountAfter;
		private DevExpress.XtraEditors.LabelControl lblAmountBefore;
		private DevExpress.XtraEditors.LabelControl labelControl2;
		private DevExpress.XtraEditors.LabelControl labelControl1;
		private DevExpress.XtraLayout.LayoutControlItem layoutControlItem9;
		private DevExpress.XtraLayout.LayoutControlItem layoutControlItem10;
		private DevExpress.XtraLayout.LayoutControlItem layoutControlItem11;
		private DevExpress.XtraLayout.LayoutControlItem layoutControlItem12;
		private DevExpress.XtraEditors.CheckButton btnAfterWeeks;
		private DevExpress.XtraEditors.CheckButton btnAfterDays;
		private DevExpress.XtraEditors.CheckButton btnAfterHours;
		private DevExpress.XtraEditors.CheckButton btnAfterMinutes;
		private DevExpress.XtraEditors.CheckButton btnBeforeMinutes;
		private DevExpress.XtraEditors.CheckButton btnBeforeHours;
		private DevExpress.XtraEditors.CheckButton btnBeforeDays;
		private DevExpress.XtraEditors.CheckButton btnBeforeWeeks;
		private DevExpress.XtraLayout.LayoutControlItem layoutControlItem13;
		private DevExpress.XtraLayout.LayoutControlItem layoutControlItem14;
		private DevExpress.XtraLayout.LayoutControlItem layoutControlItem15;
		private DevExpress.XtraLayout.LayoutControlItem layoutControlItem16;
		private DevExpress.XtraLayout.SimpleSeparator simpleSeparator1;
		private DevExpress.XtraEditors.LabelControl lblTimeFrom;
		private DevExpress.XtraLayout.LayoutControlItem layoutControlItem6;
		private DevExpress.XtraEditors.LabelControl lblTimeTo;
		private DevExpress.XtraLayout.LayoutControlItem layoutControlItem5;
		private DevExpress.XtraLayout.LayoutControlItem layoutControlItem17;
		private DevExpress.XtraLayout.LayoutControlItem layoutControlItem18;
		private DevExpress.XtraLayout.LayoutControlItem layoutControlItem19;
		private DevExpress.XtraLayout.LayoutControlItem layoutControlItem20;

		#endregion

		#endregion

		#endregion
	}
}
