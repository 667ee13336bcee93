/*
 * Supplies process-wide defaults built from one product name: the name itself, a machine-wide
 * application data folder, a registry subkey path, a shared-resource name prefix and a default
 * security descriptor string. The name is resolved lazily on first read and cached in a static
 * field. It comes from the entry assembly's product attribute, or else from the process name. Init
 * overwrites that field, and the derived paths are rebuilt from it on every read, so they follow
 * whatever name is current. A serializable exception type for missing initialisation is declared
 * alongside.
 */
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security.Principal;
using System.Text;
using IXLAVO.Util;

namespace IXLAVO.Util
{
    public static class IRDefaults
    {
        /// <summary>
        /// Null means not yet resolved; the PRODUCT_NAME getter fills it once and later reads
        /// return the cached value.
        /// </summary>
        private static string __PRODUCT_NAME = null;

        /// <summary>
        /// The Global\ prefix places kernel object names built with it in the global namespace,
        /// visible across sessions.
        /// </summary>
        public const string SHARED_RES_PREFIX = "Global\\IR_";

        public static string PRODUCT_NAME
        {
            get
            {
                if (__PRODUCT_NAME == null)
                {
                    Assembly entryAssembly = Assembly.GetEntryAssembly();
                    // With no entry assembly this placeholder is not whitespace, so it is kept and
                    // the process-name fallback below is skipped.
                    string product = "NOT INITIALISED";
                    try
                    {
                        if (entryAssembly != null)
                        {
                            AssemblyProductAttribute attribute = Attribute.GetCustomAttribute(entryAssembly, typeof(AssemblyProductAttribute), false) as AssemblyProductAttribute;
                            // A missing attribute becomes an empty string, so the whitespace check
                            // below falls back to the process name.
                            product = (attribute != null) ? attribute.Product : "";
                        }
                        if (String.IsNullOrWhiteSpace(product))
                        {
                            // String.Replace removes every occurrence of ".exe", not only a
                            // trailing one, so "Tool.exe" gives "Tool".
                            product = Misc.GetProcessName().Replace(".exe", "");
                        }
                    }
                    catch
                    {
                    }
                    // Cached even when it is the placeholder or an empty string left by a
                    // swallowed exception, so resolution runs only once.
                    __PRODUCT_NAME = product;
                }

                return __PRODUCT_NAME;
            }
        }

        [Obsolete]
        public static string CUSTOMER_FACING_NAME
        {
            get
            {
                return PRODUCT_NAME;
            }
        }

        public static string COMMON_APP_DATA_FOLDER
        {
            get
            {
                // Rebuilt on each read from the current PRODUCT_NAME, under the machine-wide
                // application data folder with a fixed vendor folder in between.
                return Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.CommonApplicationData), @"Dordezo\" + PRODUCT_NAME);
            }
        }

        public static string REG_SUBKEY_BASE
        {
            get
            {
                // The trailing backslash lets a value name or deeper subkey be appended directly.
                return String.Format(@"SOFTWARE\Dordezo\{0}\", PRODUCT_NAME);
            }
        }

        /// <summary>
        /// Builds an SDDL string holding a DACL with auto-inherit set, followed by four ACEs
        /// appended in a fixed order.
        /// </summary>
        public static string GetDefaultSecurityDescriptorSDDL()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("D:AI"); // D:AI (This corresponds to Discretionary Access Control Entries and SDDL_AUTO_INHERIT)

            sb.Append("(A;ID;0x00000008;;;WD)"); // (A;ID;0x00000008;;;WD) (OBJECT_ACCESS_ALLOWED|OBJECT_INHERIT_PROPAGATE|DS_CREATE_CHILD for all users)
            sb.Append("(A;CISI;0x00000000;;;WD)"); // (A;CISI;0x00000000;;;WD) (CONTAINER_ACCESS_ALLOWED|OBJECT_INHERIT_PROPAGATE|INHERIT_ONLY|INHERIT_NO_PROPAGATE|FILE_ALL_ACCESS for all users)
            sb.Append("(A;ID;FA;;;CO)"); // (A;ID;FA;;;CO) (This corresponds to SDDL_ACCESS_ALLOWED, SDDL_OBJECT_INHERIT, and FILE_ALL_ACCESS for the creator owner)
            sb.Append("(D;CISI;DCWD;;;BG)"); // Deny Globa Guests the right to Create Folders / Append Data | (Could also be D;CIOIIO;FX;;;BG ) - see https://docs.microsoft.com/en-us/windows/win32/secauthz/ace-strings?redirectedfrom=MSDN

            return sb.ToString();
        }

        /// <summary>
        /// * If this function is not called, then the assembly's Product Attribute will be used to determine this
        /// </summary>
        /// <param name="productName"></param>
        public static void Init(string productName)
        {
            // Passing null clears the cache, so the next PRODUCT_NAME read resolves the name again
            // from the assembly or process.
            __PRODUCT_NAME = productName;
        }

        [Obsolete("Customer-Facing-Name no longer exists, use the single argument constructor instead.")]
        public static void Init(string internalProductName, string customerFacingProductName)
        {
            // The second argument is ignored; only the internal name is stored.
            __PRODUCT_NAME = internalProductName;
        }
    }

    [Serializable()]
    public class DefaultsNotInitialisedException : System.Exception
    {
        public DefaultsNotInitialisedException() : base("IRDefaults.Init method was not initialised, please call it at the very beginning of the program to set the PRODUCT_NAME and CUSTOMER_FACING_NAME fields.")
        {
        }
        public DefaultsNotInitialisedException(string message) : base(message)
        {
        }
        public DefaultsNotInitialisedException(string strMessage, System.Exception innerException) : base(strMessage, innerException)
        {
        }

        public DefaultsNotInitialisedException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context)
        {
        }
    }
}
