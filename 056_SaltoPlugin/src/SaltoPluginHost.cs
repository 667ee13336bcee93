/*
 * Implements IPluginHost for the Salto plugin, answering the host's descriptor request with a list
 * holding exactly one plugin descriptor.
 */
using System.Collections.Generic;
using IXLAVO.Integration.Salto;
using IXLAVO.Integration.Salto.SMS;
using IXLAVO.Integriti.Integration.Configuration.XtraFormsGui;
using DevExpress.XtraEditors;
using DbConfigs = IXLAVO.Integriti.Integration.Configuration.XtraFormsGui;
using IXLAVO.Integriti.Integration.Interface;
using Sentinels;
using IXLAVO.Integration.Salto.Models;
using IXLAVO.Integriti.Integration.SaltoPlugin;

namespace SaltoPlugin
{
    public class SaltoPluginHost : IPluginHost
    {
        public SaltoPluginHost()
        {
        }

        public List<IPluginDescription> GetPluginDescriptors()
        {
            // A new one-element list is built on each call, so changes a caller makes to the list
            // do not carry into later calls.
            return new List<IPluginDescription>()
            {
                InstanceHolder093.GetWorkingPluginDescriptor()
            };
        }
    }
}
