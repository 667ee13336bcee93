using IXLAVO.Integriti.DbObjects;

namespace App.Reporting
{
    /// <summary>
    /// Reads the entities of an access review from its slots: the user in slot 1, the door (what
    /// was used) in slot 2, the area or location in slot 3.
    /// </summary>
    internal static class ReviewCategory
    {
        public static long Access_UserID(ReviewBase review) => review.Entity_1_ID;

        public static long Access_WhatID(ReviewBase review) => review.Entity_2_ID;

        public static long Access_AreaOrLocationID(ReviewBase review) => review.Entity_3_ID;
    }
}
