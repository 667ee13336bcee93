/*
 * Two contracts build a review sub-packet for a 16-bit sequence number: one plain, one with text.
 */
using System;
using IXLAVO.Integriti.IntegritiPlatformDefinitions;

namespace IntegritiControllerEmulator.review
{
    interface IReviewPktConstructor
    {
        WELLEVIO_REVIEW_CMD_T GetSubpkt(UInt16 seq);
    }
    interface IReviewWithTextPktConstructor
    {
        WELLEVIO_REVIEW2_CMD_T GetSubpkt(UInt16 seq);
    }
}
