/*
 * Server-side implementations of the four auto-update RPC interfaces. All four forward to
 * UpdateHelper, so they decide updates, list steps and serve file chunks the same way and differ
 * only in their wire types. V1 and V2 accept the older ProductInfo, convert it to ProductInfoV3
 * for the check and wrap the result back into UpdateRequestResponse; they also expose
 * GetProductInfo. V3 and V4 take and return the V3 types directly. Each holds only an optional
 * callback and has nothing to release on disposal.
 */
using System.Collections.Generic;
using IXLAVO.RPC;
using AutoUpdateInternal;

namespace IXLAVO.AutoUpdate
{
  /// <summary>
  /// Client Autoupdate context for AutoUpdate interfaces.
  /// </summary>
  public class ClientAutoUpdateContextV1 : IClientAutoUpdate
  {
    /// <summary>
    /// Null when built with the parameterless constructor or a null argument, which selects the
    /// built-in comparison.
    /// </summary>
    private IsUpdateRequiredCallback m_isUpdateRequired;

    public ClientAutoUpdateContextV1()
    {
    }

    public ClientAutoUpdateContextV1(IsUpdateRequiredCallback shouldUpdate)
    {
      m_isUpdateRequired = shouldUpdate;
    }

    /// <summary>
    /// Client requests to start the update process, passing info about the client.
    /// </summary>
    public UpdateRequestResponse GetUpdateInfo(ProductInfo clientInfo)
    {
      // The ProductInfoV3 constructor fills DotNetVersion from the string table because a V1
      // client sends none, so the .NET check compares against that value rather than the client's
      // own.
      return new UpdateRequestResponse(UpdateHelper.BuildUpdateResponse(new ProductInfoV3(clientInfo), m_isUpdateRequired));
    }

    public ProductInfo GetProductInfo()
    {
      // The server's product details come from UpdateUtil and are narrowed to the V1 shape by
      // PropertyCopy.
      return new ProductInfo(UpdateUtil.GetProductInfo());
    }

    /// <summary>
    /// Returns the steps the client must perform to update.
    /// </summary>
    public List<UpdateStep> GetUpdateSteps()
    {
      // The deployment list is reread from disk on every call; nothing is cached between requests.
      return UpdateHelper.ReadUpdateSteps();
    }

    /// <summary>
    /// Returns requested part of the requested file.
    /// </summary>
    public byte[] GetFileChunk(string fileName, int offset, int length)
    {
      // The file name is resolved under the assembly directory and rejected if it leaves it; the
      // returned array is always length bytes.
      return UpdateHelper.ReadFileChunk(fileName, offset, length);
    }


    /// <summary>
    /// called by RPC Dispatcher before a service is destroyed
    /// </summary>
    public void Dispose()
    {
      //nothing to do
    }
  }


  /// <summary>
  /// Behaves the same as V1, under the V2 interface.
  /// </summary>
  public class ClientAutoUpdateContextV2 : IClientAutoUpdateV2
  {
    private IsUpdateRequiredCallback m_isUpdateRequired;

    public ClientAutoUpdateContextV2()
    {
    }

    public ClientAutoUpdateContextV2(IsUpdateRequiredCallback shouldUpdate)
    {
      m_isUpdateRequired = shouldUpdate;
    }

    /// <summary>
    /// Client requests to start the update process, passing info about the client.
    /// </summary>
    public UpdateRequestResponse GetUpdateInfo(ProductInfo clientInfo)
    {
      // Same conversion as V1: DotNetVersion comes from the string table, not from the client.
      return new UpdateRequestResponse(UpdateHelper.BuildUpdateResponse(new ProductInfoV3(clientInfo), m_isUpdateRequired));
    }

    public ProductInfo GetProductInfo()
    {
      return new ProductInfo(UpdateUtil.GetProductInfo());
    }

    /// <summary>
    /// Returns the steps the client must perform to update.
    /// </summary>
    public List<UpdateStep> GetUpdateSteps()
    {
      return UpdateHelper.ReadUpdateSteps();
    }

    /// <summary>
    /// Returns requested part of the requested file.
    /// </summary>
    public byte[] GetFileChunk(string fileName, int offset, int length)
    {
      return UpdateHelper.ReadFileChunk(fileName, offset, length);
    }


    /// <summary>
    /// called by RPC Dispatcher before a service is destroyed
    /// </summary>
    public void Dispose()
    {
      //nothing to do
    }
  }


  /// <summary>
  /// Takes the V3 contract directly, so the client's own .NET version reaches the comparison; there
  /// is no GetProductInfo here.
  /// </summary>
  public class ClientAutoUpdateContextV3 : IClientAutoUpdateV3
  {
    private IsUpdateRequiredCallback m_isUpdateRequired;

    public ClientAutoUpdateContextV3()
    {
    }

    public ClientAutoUpdateContextV3(IsUpdateRequiredCallback shouldUpdate)
    {
      m_isUpdateRequired = shouldUpdate;
    }

    /// <summary>
    /// Client requests to start the update process, passing info about the client.
    /// </summary>
    public UpdateRequestResponseV3 GetUpdateInfoV3(ProductInfoV3 clientInfo)
    {
      return UpdateHelper.BuildUpdateResponse(clientInfo, m_isUpdateRequired);
    }

    /// <summary>
    /// Returns the steps the client must perform to update.
    /// </summary>
    public List<UpdateStep> GetUpdateSteps()
    {
      return UpdateHelper.ReadUpdateSteps();
    }

    /// <summary>
    /// Returns requested part of the requested file.
    /// </summary>
    public byte[] GetFileChunk(string fileName, int offset, int length)
    {
      return UpdateHelper.ReadFileChunk(fileName, offset, length);
    }


    /// <summary>
    /// called by RPC Dispatcher before a service is destroyed
    /// </summary>
    public void Dispose()
    {
      //nothing to do
    }
  }


  /// <summary>
  /// Behaves the same as V3, under the V4 interface.
  /// </summary>
  public class ClientAutoUpdateContextV4 : IClientAutoUpdateV4
  {
    private IsUpdateRequiredCallback m_isUpdateRequired;

    public ClientAutoUpdateContextV4()
    {
    }

    public ClientAutoUpdateContextV4(IsUpdateRequiredCallback shouldUpdate)
    {
      m_isUpdateRequired = shouldUpdate;
    }

    /// <summary>
    /// Client requests to start the update process, passing info about the client.
    /// </summary>
    public UpdateRequestResponseV3 GetUpdateInfoV3(ProductInfoV3 clientInfo)
    {
      return UpdateHelper.BuildUpdateResponse(clientInfo, m_isUpdateRequired);
    }

    /// <summary>
    /// Returns the steps the client must perform to update.
    /// </summary>
    public List<UpdateStep> GetUpdateSteps()
    {
      return UpdateHelper.ReadUpdateSteps();
    }

    /// <summary>
    /// Returns requested part of the requested file.
    /// </summary>
    public byte[] GetFileChunk(string fileName, int offset, int length)
    {
      return UpdateHelper.ReadFileChunk(fileName, offset, length);
    }


    /// <summary>
    /// called by RPC Dispatcher before a service is destroyed
    /// </summary>
    public void Dispose()
    {
      //nothing to do
    }
  }
}
