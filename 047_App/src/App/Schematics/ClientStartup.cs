using System.Windows.Forms;

namespace App.Schematics
{
    /// <summary>
    /// The first call of the desktop programs' Main (023's StartupConfig/ServiceBootstrap, 054's
    /// StartupInitializer). The callers do not show what it sets up, so it sets up nothing (as the
    /// application server's RuntimeSetup).
    /// </summary>
    public static class StartupInitializer
    {
        public static void Start()
        {
        }
    }

    /// <summary>
    /// Started before the server connection and stopped after the main window closes (023's
    /// SessionLifecycle, 054's ComponentHost). The callers do not show what it runs, so it runs nothing.
    /// </summary>
    public static class ComponentHost
    {
        public static void Start()
        {
        }

        public static void Stop()
        {
        }
    }

    /// <summary>
    /// Set up before the server connection and handed the main window once it is built (023's
    /// AppStarter, 054's FormStateRestorer). The callers do not show what it restores, so it
    /// restores nothing.
    /// </summary>
    public static class FormStateRestorer
    {
        public static void InitialiseProducerManager(object producer)
        {
        }

        public static void Attach(Form mainForm)
        {
        }
    }
}
