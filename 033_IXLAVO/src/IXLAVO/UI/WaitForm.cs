using DevExpress.XtraEditors;
using DevExpress.XtraSplashScreen;
using System;
using System.Windows.Forms;


namespace IXLAVO.UI
{
	/// <summary>
	/// Break down the usage of <see cref="SplashScreenManager"/> to ensure as it requires
	/// 2 calls to close one to ensure the wait form opens (IsSplashFormVisible) and
	/// the other to ensure that the main form is created and shown.
	/// </summary>
	public class WaitForm : IDisposable
	{
		/// <summary>
		/// Displays a new wait form
		/// </summary>
		/// <param name="parentForm">Owner of the wait form</param>
		/// <param name="splashFormType">The type of form to display. This must be a wait form
		/// or a <see cref="SplashScreen"/>.  If null or neither then by default <see cref="frmWaitForm"/> will be opened</param>
		/// <param name="useFadeIn">Whether the wait form shows immediately or uses a 'fade in'</param>
		/// <param name="useFadeOut">Whether the wait form closes immediately or uses a 'fade out'</param>
		/// <param name="caption">Caption of the wait form e.g. 'Searching Databases'</param>
		/// <param name="description">Longer description displayed underneath the wait form e.g 'This could take a few minutes'
		/// set any time in the constructor or later using <see cref="SetWaitFormDescription(string)"/></param>
		/// <param name="throwExceptionIfAlreadyClosed">False to mute (disposing an already closed WaitForm)</param>
		public WaitForm(Form parentForm, Type splashFormType, bool useFadeIn = true, bool useFadeOut = false, string caption = "", string description = "", bool throwExceptionIfAlreadyClosed = false)
		{
			// Any type that is neither a DevExpress wait form nor a SplashScreen falls back to
			// frmWaitForm, so a wrong type never reaches the manager.
			if (splashFormType == null || (!typeof(DevExpress.XtraWaitForm.WaitForm).IsAssignableFrom(splashFormType) && !typeof(SplashScreen).IsAssignableFrom(splashFormType)))
			{
				splashFormType = typeof(frmWaitForm);
			}

			// Stored before showing so Close and Dispose use the caller's choice even if setting
			// the caption or description fails later.
			_throwIfAlreadyClosed = throwExceptionIfAlreadyClosed;

			if (parentForm != null)
			{
				// With an owner the wait form is tied to that form; without one the overload below
				// shows it unowned.
				SplashScreenManager.ShowForm(parentForm, splashFormType, useFadeIn, useFadeOut);
			}
			else
			{
				SplashScreenManager.ShowForm(splashFormType, useFadeIn, useFadeOut);
			}

			// Empty or null strings are skipped, so the form keeps its own default caption and
			// description.
			if (!string.IsNullOrEmpty(caption))
			{
				// Set the top level wait form caption.  Note this works for both WaitForm and SplashScreen
				SplashScreenManager.Default.SetWaitFormCaption(caption);
			}

			if (!string.IsNullOrEmpty(description))
			{
				// Set the wait form description.  Note this works for both WaitForm and SplashScreen
				SplashScreenManager.Default.SetWaitFormDescription(description);
			}
		}

		public WaitForm(string caption, string description) : this(null, typeof(frmWaitForm), caption: caption, description: description)
		{
		}

		public WaitForm(Form parentForm, string caption, string description) : this(parentForm, typeof(frmWaitForm), caption: caption, description: description)
		{
		}

		/// <summary>
		/// Displays a new message in the wait form.  This only works if using
		/// <see cref="frmWaitForm"/> (the default) or other wait form descendants
		/// </summary>
		/// <param name="description">String to display e.g. 'Processed 10 databases'</param>
		public void SetWaitFormDescription(string description)
		{
			// Goes through the shared default manager, so it updates whichever wait form is
			// currently open, not only the one this instance opened.
			SplashScreenManager.Default.SetWaitFormDescription(description);
		}

		/// <summary>
		/// Closes the form without fade out.  Note if constructed or shown with fade out
		/// then the wait form may appear to hang until the fade completes.
		/// </summary>
		public void Close()
		{
			// After an explicit Close the flag is cleared, so the Dispose at the end of a using
			// block closes again quietly instead of throwing.
			SplashScreenManager.CloseForm(_throwIfAlreadyClosed);

			_throwIfAlreadyClosed = false;
		}

		/// <summary>
		/// Calling Close and then Dispose is expected; the second CloseForm only throws if Close
		/// was never called and the throw flag was set.
		/// </summary>
		public void Dispose()
		{
			SplashScreenManager.CloseForm(_throwIfAlreadyClosed);
		}

		bool _throwIfAlreadyClosed = false;
	}
}
