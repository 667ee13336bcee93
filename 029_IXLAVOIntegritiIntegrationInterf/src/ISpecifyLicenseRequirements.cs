/*
 * Extends IPluginDescription with two read-only license needs: one version license int and a list
 * of feature-license ints.
 */
using System.Collections.Generic;
using InterfaceTypes = IXLAVO.Integriti.Integration.Interface.InterfaceTypes;

namespace IXLAVO.Integriti.Integration.Interface
{
    public interface ISpecifyLicenseRequirements : IPluginDescription
    {
        int RequiredVersionLicense { get; }
        List<int> RequiredFeatureLicenses { get; }
    }
}
