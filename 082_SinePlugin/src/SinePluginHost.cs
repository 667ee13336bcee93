/*
 * Entry point the host queries for plugins; it returns a list with one SinePluginDescription.
 */
using System.Collections.Generic;

using IXLAVO.Integriti.Integration.Interface;


namespace SinePlugin
{
    public class SinePluginHost : IPluginHost
    {
        #region Constructors

        public SinePluginHost()
        {
        }

        #endregion


        #region Public Methods

        public List<IPluginDescription> GetPluginDescriptors()
        {
            // A new description is created on every call.
            return new List<IPluginDescription> { new SinePluginDescription() };
        }

        #endregion
    }
}
