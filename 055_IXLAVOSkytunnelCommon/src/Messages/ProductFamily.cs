/*
 * Product families of devices, numbered from zero in the order they are declared.
 */
using System;

namespace IXLAVO.Skytunnel.Common.Messages
{
    public enum ProductFamily
    {
        Inception,
        T4000, // 17510/17518
        T4000New, // 17518 GC / 17565
        T4kExpander,  //17535/17537
        T4000Pro,
    }
}
