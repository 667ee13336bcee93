using System.Runtime.InteropServices;
using IXLAVO.Integriti.Attributes;

namespace IXLAVO.Integriti.IntegritiPlatformDefinitions
{
    /// <summary>
    /// Entity type byte of an entity reference.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct ENTITY_TYPE_T
    {
        private byte m_byte;

        public ENTITY_ENUM_T Type
        {
            get { return (ENTITY_ENUM_T)m_byte; }
            set { m_byte = (byte)value; }
        }

        public ENTITY_ENUM_T Value
        {
            get { return Type; }
            set { Type = value; }
        }
    }

    /// <summary>
    /// A file reference: the record type and the item number.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct FILE_ID_T
    {
        public STRUCT_TYPE_T m_file;
        public ushort m_item;
    }

    /// <summary>
    /// A generic entity reference: the type byte, then the record number (or, for a file, the file id).
    /// Every typed reference (AREA_T, DOOR_T, QGRP_T, ...) has this layout.
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Pack = 1)]
    [HardwareClass]
    public struct ENTITY_T
    {
        [FieldOffset(0)]
        public ENTITY_TYPE_T m_etf;
        [FieldOffset(1)]
        public FILE_ID_T m_fileid;
        [FieldOffset(2)]
        public ushort m_num;

        public ENTITY_ENUM_T TYPE
        {
            get { return m_etf.Type; }
        }

        /// <summary>
        /// Takes the bytes of a typed entity reference.
        /// </summary>
        public void Set<T>(T entity) where T : struct
        {
            this = IXLAVO.Util.StructConverter.FromBytes<ENTITY_T>(IXLAVO.Util.StructConverter.ToBytes(entity));
        }
    }
}
