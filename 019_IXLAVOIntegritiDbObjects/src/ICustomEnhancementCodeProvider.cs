using IXLAVO.Util;

namespace IXLAVO.Integriti.DbObjects
{
    /// <summary>
    /// Defines a provider of source code as a binary stream.
    /// </summary>
    public interface ICustomEnhancementCodeProvider
    {
        /// <summary>
        /// Gets the namespace in which the class resides.
        /// </summary>
        string CodeNameSpace { get; }

        /// <summary>
        /// Gets the binary data of the object (as source code).
        /// </summary>
        string SrcCode { get; }

        /// <summary>
        /// Gets the usings to be applied.
        /// </summary>
        string Usings { get; }

        /// <summary>
        /// Gets the class that will be encrypted or protected.
        /// </summary>
        string ClassName { get; }

        /// <summary>
        /// Gets the referenced assemblies.
        /// </summary>
        string ReferencedAssemblies { get; }

        /// <summary>
        /// Gets the encryption type for this class
        /// </summary>
        CustomEnhancementLicenseType EncryptionMode { get; }
    }
}
