using System.Reflection;
using IXLAVO.Util.Translation;

namespace DelegateBinding
{
    /// <summary>
    /// Hidden-string reader of the service references: the assembly's one reader, Annotations.Strings (linked in
    /// from 010).
    /// </summary>
    internal class StringTable : Annotations.Strings
    {
        internal static string GetString(int n) => Get(n);
    }

    /// <summary>
    /// The data contracts' property-changed call: raises the contract's own (protected) RaisePropertyChanged.
    /// </summary>
    internal static class StaticHolder079
    {
        internal static void RaisePropertyChanged(object contract, string propertyName)
            => contract.GetType().GetMethod("RaisePropertyChanged", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).Invoke(contract, new object[] { propertyName });
    }

    /// <summary>The same call under the names the site-database contracts use.</summary>
    internal static class StaticHolder087
    {
        internal static void Raise(object contract, string propertyName) => StaticHolder079.RaisePropertyChanged(contract, propertyName);
    }

    internal static class StaticHolder002
    {
        internal static void Raise(object contract, string propertyName) => StaticHolder079.RaisePropertyChanged(contract, propertyName);
    }

    internal static class ServiceOperation112
    {
        internal static void Raise(object contract, string propertyName) => StaticHolder079.RaisePropertyChanged(contract, propertyName);
    }

    /// <summary>The settings' description text: 010's translated description.</summary>
    internal sealed class DescriptionAttribute : IRDescriptionAttribute
    {
        public DescriptionAttribute(string description) : base(description)
        {
        }
    }

    /// <summary>The settings' display name: 010's translated display name.</summary>
    internal sealed class DisplayNameAttribute : IRDisplayNameAttribute
    {
        public DisplayNameAttribute(string displayName) : base(displayName)
        {
        }
    }

    /// <summary>Shows and parses the event categories by their descriptions.</summary>
    internal sealed class EventCategoriesConverter : IXLAVO.Util.EnumDescriptionTypeConverter
    {
        public EventCategoriesConverter() : base(typeof(KeyWatcherPlugin.EventCategories))
        {
        }
    }
}

namespace AppServices
{
    /// <summary>The site-database contracts' property-changed call (the one StaticHolder079 makes).</summary>
    internal static class ChangeNotifier
    {
        internal static void RaisePropertyChanged(object contract, string propertyName) => DelegateBinding.StaticHolder079.RaisePropertyChanged(contract, propertyName);
    }

    /// <summary>Hidden-string reader of the site-database contracts: the assembly's one reader, Annotations.Strings.</summary>
    internal class TextLookup : Annotations.Strings
    {
        internal static string GetText(int n) => Get(n);
    }
}
