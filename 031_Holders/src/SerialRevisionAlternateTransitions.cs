/*
 * Serves serial revision reviews on an alternate path: it keeps the context and the serial
 * revision from its record and adds no entities in Execute.
 */
using System.Runtime.CompilerServices;

namespace Holders
{
	public sealed class SerialRevisionAlternateTransitions : ReviewProcessor
	{
		public SerialRevisionAlternateTransitions(ReviewContext e)
		{
			this.context = e;
			this.revision = e.Record.m_rdata.m_ser_rev;
		}

		public override void Execute()
		{
		}

		public override global::IXLAVO.Integriti.DbObjects.ReviewBase.Transitions Transitions
		{
			get
			{
				// This constant is the only difference from SerialRevisionTransitions, which
				// reports 20017.
				return (global::IXLAVO.Integriti.DbObjects.ReviewBase.Transitions)20018;
			}
		}

		private ReviewContext context;

		private global::IXLAVO.Integriti.IntegritiPlatformDefinitions.SER_REV_T revision;
	}
}
