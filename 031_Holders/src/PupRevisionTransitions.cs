/*
 * Serves PUP revision reviews: it keeps the context and the PUP revision from its record, adds no
 * entities in Execute, and always reports transition 20022.
 */
using System.Runtime.CompilerServices;

namespace Holders
{
	public sealed class PupRevisionTransitions : ReviewProcessor
	{
		public PupRevisionTransitions(ReviewContext e)
		{
			this.context = e;
			this.revision = e.Record.m_rdata.m_pup_rev;
		}

		public override void Execute()
		{
		}

		public override global::IXLAVO.Integriti.DbObjects.ReviewBase.Transitions Transitions
		{
			get
			{
				return (global::IXLAVO.Integriti.DbObjects.ReviewBase.Transitions)20022;
			}
		}

		private ReviewContext context;

		private global::IXLAVO.Integriti.IntegritiPlatformDefinitions.PUP_REV_T revision;
	}
}
