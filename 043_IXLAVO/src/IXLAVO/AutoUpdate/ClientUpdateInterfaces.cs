using AutoUpdateInternal;
using IXLAVO.RPC;
using System;
using System.Collections.Generic;

namespace IXLAVO.AutoUpdate
{
	/// <summary>
	/// This is an obsoleted interface. Please see <see cref="IClientAutoUpdateV3"/> instead
	/// </summary>
	[Obsolete("This interface lacks the .NET runtime information required to detect changes between frameworks")]
	public interface IClientAutoUpdateV2 : IAutoUpdateContext
	{
		UpdateRequestResponse GetUpdateInfo(ProductInfo clientInfo);
		List<UpdateStep> GetUpdateSteps();
		byte[] GetFileChunk(string fileName, int offset, int length);
	}

	/// <summary>
	/// This is an obsoleted interface. Please see <see cref="IClientAutoUpdateV2"/> instead
	/// </summary>
	[Obsolete("This interface requires the client to make the decision as to whether to update, however is required for backwards compatibility. The server is better equipped. Use IClientAutoUpdateV2")]
	public interface IClientAutoUpdate : IAutoUpdateContext
	{
		ProductInfo GetProductInfo();
		List<UpdateStep> GetUpdateSteps();
		byte[] GetFileChunk(string fileName, int offset, int length);
	}

	/// <summary>
	/// This is an obsolete interface. Please see <see cref="IClientAutoUpdateV4"/> instead.
	/// This interface is here as a work around for obfuscation issues where clients older then 25.1 are trying to update from 25.1.
	/// </summary>
	[Obsolete("This interface is here as a work around for obfuscation issues where clients older then 25.1 are trying to update from 25.1")]
	public interface IClientAutoUpdateV3 : IAutoUpdateContext
	{
		UpdateRequestResponseV3 GetUpdateInfoV3(ProductInfoV3 clientInfo);
		List<UpdateStep> GetUpdateSteps();
		byte[] GetFileChunk(string fileName, int offset, int length);
	}

	/// <summary>
	/// Current update contract; unlike V3 it derives from IRPCInterface rather than
	/// IAutoUpdateContext, while keeping the same three calls.
	/// </summary>
	public interface IClientAutoUpdateV4 : IRPCInterface
	{
		/// <summary>
		/// The client reports its product and .NET runtime versions so the server can decide
		/// whether a product or runtime update is needed.
		/// </summary>
		UpdateRequestResponseV3 GetUpdateInfoV3(ProductInfoV3 clientInfo);
		List<UpdateStep> GetUpdateSteps();
		/// <summary>
		/// Files are fetched in pieces: offset and length select the byte range of the named file
		/// to return.
		/// </summary>
		byte[] GetFileChunk(string fileName, int offset, int length);
	}

	/// <summary>
	/// Progress channel for a separate update service; Start begins the work, Cancel stops it, and
	/// Progress reports each step back.
	/// </summary>
	public interface IAutoUpdateMonitor : IRPCInterface
	{
		void Start();
		void Cancel();
		event EventHandler<UpdateProgressEventArgs> Progress;
	}
}
