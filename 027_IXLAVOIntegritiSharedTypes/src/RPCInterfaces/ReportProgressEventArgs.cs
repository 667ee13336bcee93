/*
 * Extends the progress event arguments with a public ReportResults field, which the constructor
 * leaves null for the caller to fill.
 */
using IXLAVO.Util;
using System;

namespace IXLAVO.Integriti.SharedTypes.RPCInterfaces
{
	public class ReportProgressEventArgs : ProgressEventArgs
	{
		public object ReportResults;
		public ReportProgressEventArgs(ProgressStatus status, int current, int total, string text, object userState, Exception exception) : base(status, current, total, text, userState, exception) { }
	}
}
