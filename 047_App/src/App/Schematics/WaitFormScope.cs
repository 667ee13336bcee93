/*
 * Shows a DevExpress wait or splash form for the lifetime of an object and closes it when that
 * object is closed or disposed, so a using block can bracket a long operation. The constructor
 * opens the form. CloseForm and Dispose both pass the stored flag to
 * SplashScreenManager.CloseForm, and SetDescription updates the text shown in the meantime.
 */
namespace App.Schematics
{
    using DevExpress.XtraSplashScreen;
    using IXLAVO.Integriti.Client;
    using IXLAVO.Integriti.DbObjects;
    using IXLAVO.Integriti.Scheduler;
    using IXLAVO.Integriti.SharedTypes;
    using IXLAVO.Util;
    using System;
    using System.Windows.Forms;

    public class WaitFormScope : IDisposable
    {
        private bool notCancellable;

        public WaitFormScope(Form owner, Type splashScreenType, bool fadeIn = true, bool fadeOut = false, string caption = "", string description = "", bool notCancellable = false, bool useFadeIn = false)
        {
            // A null type, or one that is neither a WaitForm nor a SplashScreen, falls back to
            // DefaultWaitForm.
            if ((splashScreenType == null) || (!typeof(DevExpress.XtraWaitForm.WaitForm).IsAssignableFrom(splashScreenType) && !typeof(SplashScreen).IsAssignableFrom(splashScreenType)))
            {
                splashScreenType = typeof(DefaultWaitForm);
            }
            this.notCancellable = notCancellable;
            // With no owner given, the form is attached to the application's main form from
            // ClientMetadataHolder.
            SplashScreenManager.ShowForm(owner ?? ClientMetadataHolder.Instance.MainForm, splashScreenType, fadeIn, fadeOut, useFadeIn);
            // The caption and description are applied after ShowForm, to the form just opened, and
            // only when non-empty.
            if (!string.IsNullOrEmpty(caption))
            {
                SplashScreenManager.Default.SetWaitFormCaption(caption);
            }
            if (!string.IsNullOrEmpty(description))
            {
                SplashScreenManager.Default.SetWaitFormDescription(description);
            }
        }

        public WaitFormScope(string caption, string description) : this(null, typeof(DefaultWaitForm), true, false, caption, description, false, false)
        {
        }

        public WaitFormScope(Form owner, string caption, string description) : this(owner, typeof(DefaultWaitForm), true, false, caption, description, false, false)
        {
        }

        public void CloseForm()
        {
            SplashScreenManager.CloseForm(this.notCancellable);
            // Clearing the flag means a later Dispose closes with false rather than the value
            // given at construction.
            this.notCancellable = false;
        }

        public void SetDescription(string description)
        {
            SplashScreenManager.Default.SetWaitFormDescription(description);
        }

        public void Dispose()
        {
            SplashScreenManager.CloseForm(this.notCancellable);
        }
    }
}
