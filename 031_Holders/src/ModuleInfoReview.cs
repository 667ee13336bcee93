/*
 * Handles a module info review record. Execute resolves the module from its type and number into
 * entity 1, and Transitions always returns the module info transition.
 */
using IXLAVO.Integriti;
using IXLAVO.Integriti.IntegritiPlatformDefinitions;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.WELLEVIO;

namespace Holders
{
	public sealed class ModuleInfoReview : ReviewProcessor
	{
		ReviewContext context;

		IXLAVO.Integriti.IntegritiPlatformDefinitions.RT_MODULE_INFO_T revData;

		public ModuleInfoReview(ReviewContext context)
		{
			this.context = context;
			revData = context.Record.m_rdata.m_minfo_rev;
		}

		public override void Execute()
		{
			// The module number is cast to MOD_RECORD_T to fit the type-and-number overload of
			// ResolveModuleId.
			InstanceHolder03710.Get(this).Entity_1_ID = ReviewProcessor.ResolveModuleId(DuneHarbor.Get(this), revData.m_mod_type, (MOD_RECORD_T)revData.m_mod_num);
		}

		public override ReviewBase.Transitions Transitions
		{
			get
			{
				return ReviewBase.Transitions.Review_ModuleInfoRev;
			}
		}
	}
}
