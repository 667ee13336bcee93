/*
 * Image element kind that only writes its type name into the inherited format's ElementType.
 */
using IXLAVO.Integriti.DbObjects.Schematics;
using System;
using System.IO.Compression;
using System.Security.Cryptography;

namespace IXLAVO.Integriti.VectorGraphics
{
    public class VGImageElement : VGElement
    {
        public VGImageElement(Guid id) : base(id)
        {
            m_elementFormat.ElementType = "VGImageElement";
        }
    }
}
