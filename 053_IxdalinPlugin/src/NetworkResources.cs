/*
 * Defines unsigned 32-bit enums that describe network resources and the connections to them. There
 * are two bit-flag sets, one for connection options and one for resource usage. There are also
 * three plain value lists, for display type, scope and resource type.
 */
using System;

namespace IxdalinPlugin
{
    /// <summary>
    /// Each member is a single distinct bit, so options combine with bitwise OR; for example,
    /// Temporary | Interactive gives 0xC.
    /// </summary>
    [Flags]
    public enum ResourceConnectionFlags
        : UInt32
    {
        UpdateProfile = 0x00000001,
        UpdateRecent = 0x00000002,
        Temporary = 0x00000004,
        Interactive = 0x00000008,
        Prompt = 0x00000010,
        Redirect = 0x00000080,
        UseCurrentMedia = 0x00000200,
        CommandLine = 0x00000800,
        SaveCredentials = 0x00001000,
        ResetCredentials = 0x00002000,
    };

    public enum ResourceDisplayType
        : UInt32
    {
        Generic = 0x0,
        Domain = 0x00000001,
        Server = 0x00000002,
        Share = 0x00000003,
        File = 0x00000004,
        Group = 0x00000005,
        Network = 0x00000006,
        Root = 0x00000007,
        Shareadmin = 0x00000008,
        Directory = 0x00000009,
        Tree = 0x0000000a,
        Ndscontainer = 0x0000000b
    };

    public enum ResourceScope
        : UInt32
    {
        /// <summary>
        /// Numbering starts at 1, so default(ResourceScope), which is 0, matches no named member.
        /// </summary>
        Connected = 0x1,
        GlobalNetwork = 0x2,
        Remembered = 0x3,
        Recent = 0x4,
        Context = 0x5
    };

    public enum ResourceType
        : UInt32
    {
        Any = 0x0,
        Disk = 0x00000001,
        Print = 0x00000002,
        Reserved = 0x00000008
    };

    [Flags]
    public enum ResourceUsage
        : UInt32
    {
        Connectable = 0x00000001,
        Container = 0x00000002,
        NoLocalDevice = 0x00000004,
        Sibling = 0x00000008,
        Attached = 0x00000010,
        /// <summary>
        /// All combines Connectable, Container and Attached (0x1 | 0x2 | 0x10 = 0x13).
        /// NoLocalDevice and Sibling are left out.
        /// </summary>
        All = (Connectable | Container | Attached),
    };
}
