namespace DesignTools
{
    /// <summary>Editor-wide settings the design canvas reads.</summary>
    public static class AppHost
    {
        public static AppHostSettings Settings { get; } = new AppHostSettings();
    }

    public class AppHostSettings
    {
        /// <summary>Whether the canvas handles Ctrl+X/C/V/G/Z/Y itself.</summary>
        public bool KeyboardShortcutsEnabled { get; set; } = true;
    }
}
