/*
 * Lists the three SAM key card technologies the plugin distinguishes.
 */
using IXLAVO.Integriti.Integration.Interface.InterfaceTypes;
using IXLAVO.Util;

namespace SaltoPlugin
{
    public enum SaltoSAMKeyType
    {        
        MifareClassic,        
        MifarePlus,        
        Desfire
    }
}
