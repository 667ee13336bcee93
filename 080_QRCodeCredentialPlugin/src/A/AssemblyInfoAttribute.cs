/*
 * Defines an attribute whose constructor takes a string argument and keeps nothing from it.
 */
using A;
using IXLAVO.Integration.Util;
using QRCodeCredentialPlugin;
using System;
namespace A
{
    class AssemblyInfoAttribute : Attribute
    {
        public AssemblyInfoAttribute(string str)
        {
        }
    }
}
