/*
 * Implements the host callbacks a plugin calls. Log messages go to the application log, and device
 * state changes are broadcast to viewers over IPC. License requests are answered from the viewer
 * server's cached license info. The event, state-cache and API members do nothing or return null.
 */
using IXLAVO.Integriti.Integration.Common;
using IXLAVO.Integriti.Integration.Common.ViewerIPC;
using IXLAVO.Integriti.Integration.Interface;
using IXLAVO.Integriti.Integration.Interface.InterfaceTypes;
using IXLAVO.Logging;
using IXLAVO.Util;
using System;

namespace IXLAVO.Integriti.Integration.ViewerCommon
{
  public class HostInterface : IHostInterface
  {
    #region CONSTRUCTOR
    public HostInterface()
    {
    }

    #endregion

    #region METHODS PUBLIC

    public void LogMessage(LoggingLevel level, string message)
    {
      // Converts the level by casting its numeric value to LogLevel.
      Log.Write((LogLevel)level, message);
    }

    public void RaiseEvent(EventData data)
    {
      //do nothing here 
    }

    public void NotifyState(Guid deviceId, DeviceState state, string status)
    {
      // Send the message to the Viewer through IPC for it work out what it needs to do
      ViewerServer.Instance.BroadcastMessage(new NotifyStateUpdateIPCMessage
      {
        DeviceId = deviceId,
        State = state,
        Status = status,
      });
    }

    /// <summary>
    /// With no cached license info, a request is broadcast and null is returned, so callers get
    /// null until the viewer server holds license info.
    /// </summary>
    public string RequestLicenseInfo(int keyNumber)
    {
			var fb = ViewerServer.Instance.LicenseInfo;
	    if (fb == null)
	    {
		    ViewerServer.Instance.BroadcastMessage(new RequestLicenseInfoIPCMessage());
		    return null;
	    }

	    // The key number is written into the shared cached object itself, before that object is
	    // serialized and encrypted with the randomizing header turned off.
	    fb.RequestToken = keyNumber;
	    var hostCrypt = new EasyCrypto(new Guid("00000000-0000-0000-0000-000000000000"));
	    hostCrypt.UseRandomizingHeader = false;
	    var str = SerializeHelper.SerializeItem(fb);

	    return hostCrypt.Encrypt(str, "PLACEHOLDER_PASSPHRASE");
    }

    public string RetrieveStateCache(Guid deviceId)
    {
      //do nothing here 
      return null;
    }

    public void SetStateCache(Guid deviceId, string data)
    {
      //do nothing here 
    }

    public object GetAPI(Guid deviceId)
    {
      return null;
    }

    #endregion
  }
}
