/*
 * Holds the application's names in static state: a product name, two customer-facing names, and
 * values built from the product name. ProductName is found by reflection on first read unless
 * Initialize has already set it. SharedDataPath and MutexName read ProductName each time, so a
 * later Initialize call changes what they return. The customer-facing names are set only by the
 * three-argument Initialize and stay null until then.
 */
using System;
using System.Text;

namespace Utilities
{
    public static class AppIdentity
    {
        private static String _productName;

        public static String ProductName
        {
            get
            {
                // A null field means no name yet; Initialize(null) therefore makes the next read
                // run the lookup again.
                if (_productName == null)
                    DetermineProductName();
                return _productName;
            }
        }

        public const string MutexNamePrefix = "Global\\IR_";

        /*
        The short name used for this application when talking to customers.
        */
        public static String CUSTOMER_FACING_NAME { get; private set; }

        /*
        The long name used for this application when talking to customers.
        */
        public static String CUSTOMER_FACING_LONG_NAME { get; private set; }

        /*
        The path under the commo application data that holds the IR AppData.
        */
        public static String SharedDataPath
        {
            get
            {
                // Joins the machine-wide common application data folder with a resolved prefix
                // followed directly by the product name.
                return System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder
                                                                            .CommonApplicationData),
                    ErrorMessages.Resolve(10510) +
                    ProductName);
            }
        }

        /*
        Attempt to determine the name using reflection; this might fail.
        */
        private static void DetermineProductName()
        {
            // Attempt to deduce a generic name from reflection: this might fail.
            var name = ErrorMessages.Resolve(10535);
            // Any exception from the reflection or executable-name steps is swallowed, and the
            // name stays as it was when the exception happened.
            try
            {
                // GetEntryAssembly can return null, and in that case the resolved default name is
                // kept.
                var entryAsm = System.Reflection.Assembly.GetEntryAssembly();
                if (entryAsm != null)
                {
                    var productAttrib =
                        Attribute.GetCustomAttribute(entryAsm,
                            typeof(System.Reflection.AssemblyProductAttribute), false) as
                            System.Reflection.AssemblyProductAttribute;
                    // A missing product attribute gives an empty name, which the step below then
                    // replaces.
                    name = productAttrib != null ? productAttrib.Product : "";
                }

                // An empty or whitespace product name falls back to the executable name with a
                // resolved substring removed from it.
                if (String.IsNullOrWhiteSpace(name))
                    name = CommonHelpers.GetExecutableName()
                        .Replace(ErrorMessages.Resolve(10566), "");
            }
            catch
            {
            }

            // Stored even after a swallowed exception, so the lookup runs again only if the result
            // is null.
            _productName = name;
        }


        /// <summary>
        /// Inserts ProductName into a resolved format string.
        /// </summary>
        public static string MutexName => string.Format(ErrorMessages.Resolve(10575), ProductName);

        /// <summary>
        /// Joins five resolved strings in a fixed order; the result does not depend on any state
        /// this class holds.
        /// </summary>
        public static string BuildReport()
        {
            StringBuilder buf = new StringBuilder();

            buf.Append(ErrorMessages.Resolve(10624));
            buf.Append(ErrorMessages.Resolve(10629));
            buf.Append(ErrorMessages.Resolve(10662));
            buf.Append(ErrorMessages.Resolve(10695));
            buf.Append(ErrorMessages.Resolve(10728));

            return buf.ToString();
        }

        [Obsolete(
            "Need to initialize the customerFacingProductName, use the three-argument constructor instead.")]
        public static void Initialize(String codeName)
        {
            _productName = codeName;
        }

        public static void Initialize(String codeName,
            String customerFacingName, String customerFacingLongName)
        {
            // Replaces any name the lazy lookup has already found.
            _productName = codeName;
            CUSTOMER_FACING_NAME = customerFacingName;
            CUSTOMER_FACING_LONG_NAME = customerFacingLongName;
        }
    }
}
