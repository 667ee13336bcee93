/*
 * Reads the fixed-size binary header at the start of a controller firmware file and fills the file
 * object's firmware flag, target module, version, internal name, file type, checksum and
 * description from it. PopulateFirmwareInfo copies the header bytes into the packed FirmwareHeader
 * struct through unmanaged memory. It then looks up the header's module letter in the ModuleCode
 * table, which the static constructor fills once. That entry decides both whether the file counts
 * as firmware and what the description says. BuildShortFileName works from the Version string that
 * PopulateFirmwareInfo writes, and MatchesHardware stands apart, comparing an address against
 * hardware info.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Runtime.InteropServices;
using System.IO;

using IXLAVO.Util;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.DbObjects.Messages;
namespace App.Mqtt
{
    public static class FirmwareFileHelper
    {
        /// <summary>
        /// File format supported by this implementation of Integriti
        /// </summary>
        private const int SupportedFileFormat = 2;
        /// <summary>
        /// Parsed once when the class is initialised; if the resource text is not a valid version
        /// string, the Version constructor throws and the whole type fails to initialise.
        /// </summary>
        public static readonly Version ToolVersion = new Version(ResourceStrings.GetString(2491));

        /// <summary>
        /// Takes a binary firmware file and generates the FileName, Version, TargetModuleType and Description of the FileData object
        /// </summary>
        public static void PopulateFirmwareInfo(ref ControllerFileDataObject firmwareFile)
        {
            // A null object, null data or data shorter than the header returns early and leaves
            // every field, including IsFirmwareFile, as it was.
            if (firmwareFile == null)
                return;

            if (firmwareFile.FileData == null)
                return;

            // With Pack = 1 the header is 60 bytes: 8 single bytes, two uints, the 20-byte name
            // buffer and six more uints.
            if (firmwareFile.FileData.Length < Marshal.SizeOf(typeof(FirmwareHeader)))
                return;

            int size = Marshal.SizeOf(typeof(FirmwareHeader));
            // Only the first header-sized bytes are copied into unmanaged memory, so
            // PtrToStructure can lay them out by the struct's sequential layout; the buffer is
            // released right after the struct is built.
            IntPtr ptr = Marshal.AllocHGlobal(size);
            Marshal.Copy(firmwareFile.FileData, 0, ptr, size);
            FirmwareHeader header = (FirmwareHeader)Marshal.PtrToStructure(ptr, typeof(FirmwareHeader));
            Marshal.FreeHGlobal(ptr);
            // A letter that is not registered yields a new ModuleCode with no module or Unibus
            // type, so IsDefined is false and the file is rejected below.
            ModuleCode info = ModuleCode.FromLetter((char)header.ModuleLetter);
            // All five tests must pass: the three signature bytes, revision 2 and a letter mapped
            // to a module or Unibus type. Letters registered without a type, such as 'i', 'm' and
            // 'C', still fail this test.
            firmwareFile.IsFirmwareFile = header.Signature1 == 'I' && header.Signature2 == 'G' && header.Signature3 == 'D' && header.Revision == 2 && info.IsDefined;
            if (firmwareFile.IsFirmwareFile)
            {

                firmwareFile.TargetModuleType = info.ModType;
                firmwareFile.TargetUnibusType = info.UnibusType;
                firmwareFile.LanModuleType = info.LanModuleType;



                // The top byte of PackedVersion is ignored. For example, 0x00030210 gives 3, 2 and
                // 16, and these are formatted together with BuildNumber.
                firmwareFile.Version = string.Format(ResourceStrings.GetString(2279), 
                    (header.PackedVersion & 16711680) >> 16, 
                    (header.PackedVersion & 65280) >> 8, 
                    header.PackedVersion & 255, header.BuildNumber);



                firmwareFile.InternalFileName = header.FirmwareName;

                // The raw byte is cast to FirmwareTypeCode. Category1 and Category4 both map to
                // Firmware, and Category124, None or any unlisted value falls to the default.
                switch ((FirmwareTypeCode)header.FileTypeCode)
                {
                    case FirmwareTypeCode.Category1:
                        firmwareFile.FileType = FirmwareFileType.Firmware;
                        break;
                    case FirmwareTypeCode.Category2:
                        firmwareFile.FileType = FirmwareFileType.Sound;
                        break;
                    case FirmwareTypeCode.Category3:
                        firmwareFile.FileType = FirmwareFileType.Images;
                        break;
                    case FirmwareTypeCode.Category4:
                        firmwareFile.FileType = FirmwareFileType.Firmware;
                        break;
                    case FirmwareTypeCode.Category5:
                        firmwareFile.FileType = FirmwareFileType.Strings;
                        break;
                    case FirmwareTypeCode.Category6:
                        firmwareFile.FileType = FirmwareFileType.Capsense;
                        break;
                    case FirmwareTypeCode.Category7:
                        firmwareFile.FileType = FirmwareFileType.Logos;
                        break;
                    case FirmwareTypeCode.Category50:
                        firmwareFile.FileType = FirmwareFileType.FontsEn;
                        break;
                    case FirmwareTypeCode.Category100:
                        firmwareFile.FileType = FirmwareFileType.StringsEn;
                        break;
                    default:
                        firmwareFile.FileType = FirmwareFileType.None;
                        break;
                }

                firmwareFile.CheckSum = header.CheckSum;
                // The base description joins the module description with the version. The
                // file-type text is appended only when a type was recognised.
                firmwareFile.Description = TS.TranslateFS(ResourceStrings.GetString(2310), 
                    info.Description, 
                    firmwareFile.Version);
                if (firmwareFile.FileType != FirmwareFileType.None)
                    firmwareFile.Description += TS.TranslateFS(ResourceStrings.GetString(2369), 
                        EnumDescriptionTypeConverter.GetEnumDescription(firmwareFile.FileType));
            }
            else
            {

                // Non-firmware files still get a description built from the module code. For an
                // unknown letter, that is the Description fallback that includes the letter
                // itself.
                firmwareFile.Description = TS.TranslateFS(ResourceStrings.GetString(2404), info.Description);
            }
        }

        /// <summary>
        /// Keeps the original name and extension when Version is null or the base name is 8
        /// characters or fewer. Otherwise the name is cut and the reduced version text is appended
        /// before FileHelper.MakeShortFileName is given the result and the existing names.
        /// </summary>
        public static string BuildShortFileName(ControllerFileDataObject fileData, List<string> existingNames)
        {
            string name = Path.GetFileNameWithoutExtension(fileData.FileName);
            string extension = Path.GetExtension(fileData.FileName);
            if (fileData.Version != null)
            {
                // After the replacement, if the resource-2488 text appears past the first
                // position, everything up to and including the first character of its first match
                // is dropped. This keeps the trailing part of the version.
                string versionText = fileData.Version.Replace(ResourceStrings.GetString(2485), ResourceStrings.GetString(2488));
                if (versionText.IndexOf(ResourceStrings.GetString(2488)) > 0)
                {
                    versionText = versionText.Substring(versionText.IndexOf(ResourceStrings.GetString(2488)) + 1);
                }
                if (name.Length > 8)
                {
                    // Version text of up to 6 characters leaves 8 characters in total. For
                    // example, "ABCDEFGHIJ" with "123" keeps 5 characters and gives "ABCDE123".
                    // Longer version text keeps only 2 name characters, so the result goes past 8.
                    name = name.Substring(0, (versionText.Length <= 6) ? (8 - versionText.Length) : 2) + versionText;
                }
            }
            return FileHelper.MakeShortFileName(name + extension, existingNames);
        }

        /// <summary>
        /// Determines if the supplied hardwareinfo is the same as the Hardware Item Address
        /// </summary>
        public static bool MatchesHardware(HardwareItemAddress addr, IXLAVO.Integriti.SharedTypes.HardwareInfo info)
        {
            // The checks run in order: control module first, then addresses with a Unibus type,
            // and everything else is treated as a LAN module. Each branch matches only one
            // HardwareInfoType, and any other kind returns false.
            if (addr.ModuleType == ModuleType.ControlModule)
            {
                if (info._Type == IXLAVO.Integriti.SharedTypes.HardwareInfoType.Controller)
                    return (int)info._ID == addr.ControllerId;
                return false;
            }

            if (addr.UnibusType != UnibusType.None)
            {
                if (info._Type == IXLAVO.Integriti.SharedTypes.HardwareInfoType.UnibusModule)
                    return info.UnibusType == addr.UnibusType && info.UnibusID == addr.UnibusModuleNumber;

                return false;
            }
            else
            {
                // In this branch the address's ModuleType is compared with the info's
                // LANModuleType, and the info ID with the address's natural key.
                if (info._Type == IXLAVO.Integriti.SharedTypes.HardwareInfoType.LANModule)
                    return info.LANModuleType == addr.ModuleType && info._ID == addr.GetNaturalKey();

                return false;
            }
        }

        /// <summary>
        /// Field order and Pack = 1 must match the file's byte layout exactly, because the struct
        /// is filled by a raw copy. The FirmwareName property is not a field and takes no space.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        private struct FirmwareHeader
        {
            public byte Signature1;
            public byte Signature2;
            public byte Signature3;
            public byte ModuleLetter;
            public byte ReservedByte1;
            public byte Revision;
            public byte FileTypeCode;
            public byte ReservedByte2;
            public uint PackedVersion;
            public uint BuildNumber;

            /// <summary>
            /// A single-byte struct padded to 20 bytes reserves the name storage in place. The
            /// address of NameByte is used as the start of that buffer.
            /// </summary>
            [StructLayout(LayoutKind.Sequential, Size = 20)]
            [System.Runtime.CompilerServices.UnsafeValueType]
            public struct FirmwareNameBuffer
            {
                public byte NameByte;
            }

            private FirmwareNameBuffer firmwareName;

            public unsafe string FirmwareName
            {
                get
                {
                    fixed (byte* ptr = &this.firmwareName.NameByte)
                    {
                        // Only the first 12 bytes are decoded as ASCII and cut at the first NUL.
                        // With no NUL, all 12 characters are returned.
                        string name = new string((sbyte*)ptr, 0, 12, Encoding.ASCII);
                        int index = name.IndexOf('\0');
                        if (index >= 0)
                        {
                            return name.Substring(0, index);
                        }
                        return name;
                    }
                }
            }

            public uint Reserved2;
            public uint Reserved3;
            public uint CheckSum;
            public uint Reserved4;
            public uint Reserved5;
            public uint Reserved6;
        }
        /// <summary>
        /// Values are the raw FileTypeCode byte from the header; PopulateFirmwareInfo maps them to
        /// FirmwareFileType.
        /// </summary>
        public enum FirmwareTypeCode : byte
        {
            None = 0,
            Category1 = 1,
            Category2 = 2,
            Category3 = 3,
            Category4 = 4,
            Category5 = 5,
            Category6 = 6,
            Category7 = 7,
            Category50 = 50,
            Category100 = 100,
            Category124 = 124
        }
        /// <summary>
        /// Returns the module type description for the supplied module type
        /// </summary>
        class ModuleCode
        {
            /// <summary>
            /// Letter-to-module lookup shared by all callers, filled only by the static constructor
            /// through Register.
            /// </summary>
            private static Dictionary<char, ModuleCode> codes = new Dictionary<char, ModuleCode>();
            /// <summary>
            /// The first character after the version number in a firmware file indicating a specific product type 
            /// </summary>
            public char Letter { get; private set; }

            /// <summary>
            /// Overrides the description to be given to this module type
            /// </summary>
            public string DescriptionOverride { get; private set; }

            /// <summary>
            /// The Integriti Module type the letter refers to
            /// </summary>
            public ModuleType ModType { get; private set; }

            /// <summary>
            /// The Unibus Module Type the letter refers to
            /// </summary>
            public UnibusType UnibusType { get; private set; }

            /// <summary>
            /// The type of LAN Module the letter refers to
            /// </summary>
            /// <remarks>
            /// Only used for Lan Module Types that share the same UnibusType (i.e. IP or RS-485 which can be iLAN)       
            /// </remarks>
            public LANModuleType LanModuleType { get; private set; }

            /// <summary>
            /// Register uses Dictionary.Add, so each letter may appear only once. A duplicate would
            /// throw during type initialisation and make ModuleCode unusable.
            /// </summary>
            static ModuleCode()
            {
                Register(new ModuleCode('e', UnibusType.ELM, ResourceStrings.GetString(22184)));
                // 'i', 'm' and 'C' carry no module or Unibus type, so they count as undefined. 'm'
                // differs from an unknown letter only by its description override.
                Register(new ModuleCode('i'));
                Register(new ModuleCode('m')
                {
                    DescriptionOverride = ResourceStrings.GetString(22191)
                });
                Register(new ModuleCode('r', UnibusType.Reader, ""));
                Register(new ModuleCode('t', ModuleType.LCDTerminal, ""));
                Register(new ModuleCode('A', UnibusType.Aux8, ""));
                Register(new ModuleCode('C', UnibusType.None, ""));
                Register(new ModuleCode('D', UnibusType.Door, ""));
                Register(new ModuleCode('E', ModuleType.Expander, ""));
                Register(new ModuleCode('F', ModuleType.RFExpander, ""));
                Register(new ModuleCode('G', ModuleType.GraphicTerminal, ""));
                Register(new ModuleCode('I', ModuleType.IntelligentReader, ""));
                Register(new ModuleCode('L', UnibusType.LiftControl, ""));
                Register(new ModuleCode('M', ModuleType.ControlModule, ""));
                Register(new ModuleCode('N', UnibusType.Analog, ""));
                Register(new ModuleCode('R', ModuleType.TwoDoorReader, ""));
                Register(new ModuleCode('S', UnibusType.Sifer, ""));
                Register(new ModuleCode('T', UnibusType.TcpIp, ""));
                Register(new ModuleCode('Z', UnibusType.Input, ""));
                Register(new ModuleCode('W', UnibusType.Sifer, ResourceStrings.GetString(22230)));
                Register(new ModuleCode('U', UnibusType.UART, ""));
                Register(new ModuleCode('z', ModuleType.Expander, ResourceStrings.GetString(22241))
                {
                    LanModuleType = LANModuleType.Class5Expander
                });
                Register(new ModuleCode('X', ModuleType.GraphicTerminal, ResourceStrings.GetString(22274))
                {
                    LanModuleType = LANModuleType.PrisMAX
                });
                Register(new ModuleCode('s', UnibusType.Siferpass, ""));
                Register(new ModuleCode('1', ModuleType.LANPowerSupply, ResourceStrings.GetString(22289))
                {
                    LanModuleType = LANModuleType.EthernetBridge
                });
                Register(new ModuleCode('d', ModuleType.IntelligentReader, ResourceStrings.GetString(22320))
                {
                    LanModuleType = LANModuleType.RfDoorModule
                });
            }

            /// <summary>
            /// Picked by overload resolution for a single-argument call; it leaves
            /// DescriptionOverride null, which Description treats like an empty override.
            /// </summary>
            private ModuleCode(char letter)
            {
                this.Letter = letter;
                this.ModType = ModuleType.None;
                this.UnibusType = UnibusType.None;
            }

            /// <summary>
            /// Set-up for letters that name an Integriti module type; UnibusType stays None.
            /// </summary>
            private ModuleCode(char letter, ModuleType moduleType, string description = "")
            {
                this.Letter = letter;
                this.ModType = moduleType;
                this.UnibusType = UnibusType.None;
                this.DescriptionOverride = description;
            }

            /// <summary>
            /// Set-up for letters that name a Unibus type; ModType stays None.
            /// </summary>
            private ModuleCode(char letter, UnibusType unibusType = UnibusType.None, string description = "")
            {
                this.Letter = letter;
                this.ModType = ModuleType.None;
                this.UnibusType = unibusType;
                this.DescriptionOverride = description;
            }

            /// <summary>
            /// A code is undefined only when both types are None. A LanModuleType alone does not
            /// define it.
            /// </summary>
            public bool IsUndefined
            {
                get
                {
                    return this.ModType == ModuleType.None && this.UnibusType == UnibusType.None;
                }
            }

            public bool IsDefined
            {
                get
                {
                    return !this.IsUndefined;
                }
            }

            /// <summary>
            /// Gets the description of the Module or Unibus Type, compensated for older firmware concepts
            /// </summary>
            /// <remarks>
            /// Takes the DescriptionOverride as highest priority
            /// then checks if the Integriti ModuleType are valid and returns, 
            /// otherwise checks if the UnibusType is valid and returns
            /// Finally, if none estimates one that is close to the source while differentiating from defined types
            /// </remarks>
            public string Description
            {
                get
                {
                    // An override that is null, empty or whitespace is skipped, so the empty
                    // descriptions passed at registration fall through to the enum descriptions.
                    if (!string.IsNullOrWhiteSpace(this.DescriptionOverride))
                    {
                        return this.DescriptionOverride;
                    }
                    else if (this.ModType != ModuleType.None)
                    {
                        return EnumDescriptionTypeConverter.GetEnumDescription(this.ModType);
                    }
                    else if (this.UnibusType != UnibusType.None)
                    {
                        // Unibus types listed in UnibusModule.NotUniBusDevices use their plain
                        // enum description. All others are wrapped in the resource format string.
                        if (UnibusModule.NotUniBusDevices.Contains(this.UnibusType))
                        {
                            return EnumDescriptionTypeConverter.GetEnumDescription(this.UnibusType);
                        }
                        else
                        {
                            return TS.TranslateFS(ResourceStrings.GetString(22098), EnumDescriptionTypeConverter.GetEnumDescription(this.UnibusType));
                        }
                    }
                    else
                    {
                        // Fallback for codes with neither type; the letter is formatted in so that
                        // unknown codes stay distinguishable.
                        return string.Format(ResourceStrings.GetString(22133), this.Letter);
                    }
                }
            }

            /// <summary>
            /// Registered letters return the shared instance from the table. Unknown letters get a
            /// fresh undefined instance that is not added to the table.
            /// </summary>
            public static ModuleCode FromLetter(char letter)
            {
                ModuleCode code = null;
                if (codes.TryGetValue(letter, out code))
                {
                    return code;
                }

                return new ModuleCode(letter);
            }

            private static void Register(ModuleCode code)
            {
                ModuleCode.codes.Add(code.Letter, code);
            }
        }
    }
    
}
