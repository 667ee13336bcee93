/*
 * Contract for a disposable credential-editing control that is initialised with a User, raises
 * CardSelected, and exposes its plug-in ID and selected credential.
 */
using System;
using IXLAVO.Integriti.DbObjects;
using static IXLAVO.Util.Extensions;

namespace IXLAVO.Integriti.Integration.IntegritiInterface
{
    public interface ICredentialEditor : IIntegritiIntegrationControl, IDisposable
    {
        event EventHandler CardSelected;

        Guid PluginID { get; }

        void InitializeControl(User user);

        CredentialBase SelectedCredential { get; }
    }
}
