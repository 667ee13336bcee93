using System.Linq;
using IXLAVO.Integriti.DbObjects;

namespace App.Schematics
{
    /// <summary>
    /// The right-clicked review of ReviewListView's context menu and the checks that show or hide
    /// its review-specific entries; each check matches the test that the entry's own handler makes
    /// (ReviewListView.Selection.cs) before it acts.
    /// </summary>
    internal class ReviewMenuContext
    {
        public Review review;

        /// <summary>Edit permission on radio expander modules, needed to enrol a sensor.</summary>
        public bool canEditRadioExpanders;

        /// <summary>"Copy Card Number": card information reviews (CopyCardNumber).</summary>
        public bool CanCopyCardNumber()
        {
            return review.Type == ReviewBase.ReviewTypes.CardInfo;
        }

        /// <summary>"Copy Card Data": direct entry reader transitions (CopyCardData).</summary>
        public bool HasDirectEntryTransition()
        {
            return ReviewBase.DirectEntry_Transitions.Contains(review.Transition);
        }

        /// <summary>"Create New User": card information reviews (AddCardFromReview).</summary>
        public bool CanCreateNewUser()
        {
            return review.Type == ReviewBase.ReviewTypes.CardInfo;
        }

        /// <summary>"Enrol Sensor": RF zone reviews, for an operator who may edit the module (EnrollRfSensor).</summary>
        public bool CanEnrolSensor()
        {
            return canEditRadioExpanders && review.Type == ReviewBase.ReviewTypes.RFZone;
        }
    }
}
