/*
 * Declares a COM-visible dual callback interface with three notification methods, and turns off
 * missing XML doc warnings.
 */
#pragma warning disable 1591

namespace InsightInterfaceW
{

	using System;
	using System.Runtime.InteropServices;

	/// <summary>
	/// The fixed GUID and dispatch IDs identify this interface and its methods to COM.
	/// </summary>
	[Guid("E71D3DC8-0A29-449F-9FE1-96BF30C6D51A")]
	[InterfaceType(ComInterfaceType.InterfaceIsDual)]
	public interface _IInsightEventsW
	{
		[DispId(1)]
		void ReviewMessage(InsightReviewW r);

		[DispId(2)]
		void ConnectionStateChange(int nState);

		[DispId(3)]
		void InsightNotifyMessage(InsightNotifyW notify);
	}
}
