/*
 * Serves serial revision reviews: it keeps the context and the serial revision from its record and
 * adds no entities in Execute.
 */
using System.Runtime.CompilerServices;

namespace Holders
{
	public sealed class SerialRevisionTransitions : ReviewProcessor
	{
		public SerialRevisionTransitions(ReviewContext e)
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
				// The transition is fixed and does not depend on what the revision holds.
				return (global::IXLAVO.Integriti.DbObjects.ReviewBase.Transitions)20017;
			}
		}

		private ReviewContext context;

		private global::IXLAVO.Integriti.IntegritiPlatformDefinitions.SER_REV_T revision;
	}
}
