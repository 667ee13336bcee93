/*
 * Handles a serial review record. The constructor keeps the record's serial data, Execute sets no
 * holder fields, and Transitions always returns the serial review transition.
 */
using IXLAVO.Integriti;
using IXLAVO.Integriti.IntegritiPlatformDefinitions;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.WELLEVIO;

namespace Holders
{
	public sealed class SerialReview : ReviewProcessor
	{
		ReviewContext context;

		IXLAVO.Integriti.IntegritiPlatformDefinitions.SER_REV_T revData;

		public SerialReview(ReviewContext context)
		{
			this.context = context;
			revData = context.Record.m_rdata.m_ser_rev;
		}

		public override void Execute()
		{
		}

		public override ReviewBase.Transitions Transitions
		{
			get
			{
				return ReviewBase.Transitions.Review_SerialRev;
			}
		}
	}
}
