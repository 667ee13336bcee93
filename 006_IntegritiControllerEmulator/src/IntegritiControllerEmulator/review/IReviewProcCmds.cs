/*
 * Review command contract: Process works on a ReviewBuilderParent, TimeNext returns a long, Done a
 * flag.
 */
using System.Diagnostics;
using IXLAVO.Integriti.IntegritiPlatformDefinitions;

namespace IntegritiControllerEmulator.review
{
    interface IReviewProcCmds
    {
        void Process(ReviewBuilderParent reviewBuilder);
        
        long TimeNext();

        bool Done();
    }
}
