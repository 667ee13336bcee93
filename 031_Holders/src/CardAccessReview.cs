using System;
using System.Collections.Generic;
using System.Linq;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.IntegritiPlatformDefinitions;
using IXLAVO.Integriti.ServerCommon.Providers;
using IXLAVO.Util;


namespace Holders
{
    public sealed class CardAccessReview : ReviewProcessor
    {
        #region Class constructors

        public CardAccessReview(ReviewContext context)
        {
            m_Context = context;
            m_AccessRev = context.Record.m_rdata.m_access_rev;
        }

        #endregion Class constructors

        #region Properties

        public override ReviewBase.Transitions Transitions
        {
            get => GetTransition(m_AccessRev.m_access_result,
                m_AccessRev.m_emode == 1, m_AccessRev.m_access_type);
        }

        #endregion Properties

        #region Function parameters

        private ReviewContext m_Context;
        private ACCESS_REV_T m_AccessRev;

        public static List<UACCESS_RESULT_T> DeniedResults = new List<UACCESS_RESULT_T>
        {
            UACCESS_RESULT_T.ACCESS_ACCESS,
            UACCESS_RESULT_T.ACCESS_INVALID_CODE,
            UACCESS_RESULT_T.ACCESS_LOCAL_LOCKOUT,
            UACCESS_RESULT_T.ACCESS_GSA_WARN,
            UACCESS_RESULT_T.ACCESS_ACTIVE,
            UACCESS_RESULT_T.ACCESS_TRACE_ENABLE,
            UACCESS_RESULT_T.ACCESS_TIMED,
            UACCESS_RESULT_T.ACCESS_AREA_PORTAL,
            UACCESS_RESULT_T.ACCESS_EVERY_X_COUNTS,
            UACCESS_RESULT_T.ACCESS_SERVER_DRIVEN,
            UACCESS_RESULT_T.ACCESS_CARDHOLDER_ANTIPASSBACK
        };

        public static List<UACCESS_RESULT_T> GrantedResults = new List<UACCESS_RESULT_T>
        {
            UACCESS_RESULT_T.ACCESS_USER_STATE_1,
            UACCESS_RESULT_T.ACCESS_USER_STATE_2,
            UACCESS_RESULT_T.ACCESS_USER_STATE_4,
            UACCESS_RESULT_T.ACCESS_USER_STATE_5,
            UACCESS_RESULT_T.ACCESS_USER_STATE_6,
            UACCESS_RESULT_T.ACCESS_MORENAMES,
            UACCESS_RESULT_T.ACCESS_MORENAMES_NOMODE,
            UACCESS_RESULT_T.ACCESS_USER_STATE_9,
            UACCESS_RESULT_T.ACCESS_USER_STATE_10,
            UACCESS_RESULT_T.ACCESS_USER_STATE_11,
            UACCESS_RESULT_T.ACCESS_USER_STATE_12,
            UACCESS_RESULT_T.ACCESS_USER_STATE_13,
            UACCESS_RESULT_T.ACCESS_USER_STATE_14,
            UACCESS_RESULT_T.ACCESS_USER_STATE_15,
            UACCESS_RESULT_T.ACCESS_USER_STATE_16,
            UACCESS_RESULT_T.ACCESS_USER_STATE_17,
            UACCESS_RESULT_T.ACCESS_USER_STATE_18,
            UACCESS_RESULT_T.ACCESS_USER_STATE_19,
            UACCESS_RESULT_T.ACCESS_USER_STATE_20,
            UACCESS_RESULT_T.ACCESS_USER_STATE_21,
            UACCESS_RESULT_T.ACCESS_USER_STATE_22,
            UACCESS_RESULT_T.ACCESS_USER_STATE_23,
            UACCESS_RESULT_T.ACCESS_USER_STATE_24,
            UACCESS_RESULT_T.ACCESS_USER_STATE_25,
            UACCESS_RESULT_T.ACCESS_AFTER_PIN_ACTIVETIME,
            UACCESS_RESULT_T.ACCESS_USER_STATE_27,
            UACCESS_RESULT_T.ACCESS_USER_STATE_30,
            UACCESS_RESULT_T.ACCESS_USER_STATE_32,
            UACCESS_RESULT_T.ACCESS_USER_STATE_33,
            UACCESS_RESULT_T.ACCESS_USER_STATE_34,
            UACCESS_RESULT_T.ACCESS_USER_STATE_35,
            UACCESS_RESULT_T.ACCESS_USER_STATE_36,
            UACCESS_RESULT_T.ACCESS_USER_STATE_37,
            UACCESS_RESULT_T.ACCESS_USER_STATE_38,
            UACCESS_RESULT_T.ACCESS_USER_STATE_39,
            UACCESS_RESULT_T.ACCESS_USER_STATE_40,
            UACCESS_RESULT_T.ACCESS_USER_STATE_41,
            UACCESS_RESULT_T.ACCESS_USER_STATE_42,
            UACCESS_RESULT_T.ACCESS_USER_STATE_43,
            UACCESS_RESULT_T.ACCESS_USER_STATE_44,
            UACCESS_RESULT_T.ACCESS_USER_STATE_45,
            UACCESS_RESULT_T.ACCESS_USER_STATE_46,
            UACCESS_RESULT_T.ACCESS_USER_STATE_48,
            UACCESS_RESULT_T.ACCESS_USER_STATE_49,
            UACCESS_RESULT_T.ACCESS_USER_STATE_50,
            UACCESS_RESULT_T.ACCESS_USER_STATE_51,
            UACCESS_RESULT_T.ACCESS_USER_STATE_52,
            UACCESS_RESULT_T.ACCESS_USER_STATE_53,
            UACCESS_RESULT_T.ACCESS_USER_STATE_54,
            UACCESS_RESULT_T.ACCESS_USER_STATE_55,
            UACCESS_RESULT_T.ACCESS_USER_STATE_56,
            UACCESS_RESULT_T.ACCESS_USER_STATE_59,
            UACCESS_RESULT_T.ACCESS_USER_STATE_60,
            UACCESS_RESULT_T.ACCESS_USER_STATE_62,
            UACCESS_RESULT_T.ACCESS_USER_STATE_64,
            UACCESS_RESULT_T.ACCESS_USER_STATE_65,
            UACCESS_RESULT_T.ACCESS_USER_STATE_66,
            UACCESS_RESULT_T.ACCESS_USER_STATE_67,
            UACCESS_RESULT_T.ACCESS_USER_STATE_68,
            UACCESS_RESULT_T.ACCESS_USER_STATE_69,
            UACCESS_RESULT_T.ACCESS_USER_STATE_72,
            UACCESS_RESULT_T.ACCESS_THREAT,
            UACCESS_RESULT_T.ACCESS_USER_STATE_74,
            UACCESS_RESULT_T.ACCESS_USER_STATE_76,
            UACCESS_RESULT_T.ACCESS_USER_STATE_77,
            UACCESS_RESULT_T.ACCESS_USER_STATE_78,
            UACCESS_RESULT_T.ACCESS_USER_STATE_79,
            UACCESS_RESULT_T.ACCESS_USER_STATE_82,
            UACCESS_RESULT_T.ACCESS_USER_STATE_83,
            UACCESS_RESULT_T.ACCESS_USER_STATE_88,
            UACCESS_RESULT_T.ACCESS_USER_STATE_89,
            UACCESS_RESULT_T.ACCESS_USER_STATE_90,
            UACCESS_RESULT_T.ACCESS_USER_STATE_92
        };

        /// <summary>
        /// Results listed here map to ExtAccessIgnored before any other list is consulted. They
        /// also keep a matched card read unclaimed.
        /// </summary>
        public static List<UACCESS_RESULT_T> SkippedResults = new List<UACCESS_RESULT_T>
        {
            UACCESS_RESULT_T.ACCESS_USER_STATE_3,
            UACCESS_RESULT_T.ACCESS_USER_STATE_28,
            UACCESS_RESULT_T.ACCESS_USER_STATE_29,
            UACCESS_RESULT_T.ACCESS_USER_STATE_31,
            UACCESS_RESULT_T.ACCESS_USER_STATE_47,
            UACCESS_RESULT_T.ACCESS_USER_STATE_71,
            UACCESS_RESULT_T.ACCESS_USER_STATE_75,
            UACCESS_RESULT_T.ACCESS_USER_STATE_84,
            UACCESS_RESULT_T.ACCESS_USER_STATE_85
        };

        #endregion Function parameters

        #region Public and protected functions

        /// <summary>
        /// The flag is set only for non-card access and only if no user state change is already
        /// recorded. It is never cleared here.
        /// </summary>
        public override void Reset()
        {
            if (!m_AccessRev.IsCardAccess())
            {
                if (!Review.IsUserStateChange)
                {
                    Review.m_containsUserStateChange = true;
                }
            }
        }

        public override void Execute()
        {
            // These ids must be resolved first, because the door, area and card lookups below read
            // Review.m_entityId.
            Review.m_entityId = ResolveEntityIdFromEntity(ref m_AccessRev.m_access_item, Controller);
            Review.m_userName = ResolveStructEntity<USERID_T, User>(ref m_AccessRev.m_user, Controller);
            Review.m_inputDeviceId = ResolveEntityIdFromEntity(ref m_AccessRev.m_input_device, Controller);

            Entity entity = null;
            // Only ids of type Entity are looked up in the cache. For any other type, entity stays
            // null.
            if (IntegritiServer.EntityIdentProvider.GetEntityTypeFromId(Review.m_entityId) == EntityType.Entity)
            {
                entity = EntityCache.GetEntity(Review.m_entityId);
                var door = entity as Door;
                if (door != null)
                {
                    // The direction test is the same one Transitions uses before adjustment: emode
                    // 1 takes the door's "In" side, and any other value takes the "Out" side.
                    Area area = m_AccessRev.m_emode == 1
                        ? door.Settings.AreaIn
                        : door.Settings.AreaOut;

                    // A door may have no area or location configured on that side. The review
                    // field is then left as it was.
                    if (area != null)
                    {
                        Review.m_AreaNameForEntity = area.m_name;
                    }

                    Location location = m_AccessRev.m_emode == 1
                        ? door.Settings.LocationIn
                        : door.Settings.LocationOut;

                    if (location != null)
                    {
                        Review.m_LocationNameForEntity = location.m_name;
                    }

                }
            }

            var cardBadgeInfo = GetCardBadgeInfo();
            if (cardBadgeInfo != null)
            {
                SetCardBadgeInfo(cardBadgeInfo);

                // Skipped results leave the read unclaimed, so a later event within the window can
                // still attach it. Any other result marks it used, and GetCardBadgeInfo then
                // rejects it.
                if (!SkippedResults.Contains(m_AccessRev.m_access_result))
                {
                    cardBadgeInfo.m_usedInAccessResult = true;
                }
                // When the resolved id is not a cached entity, this falls back to the review's own
                // entity, so the insert is not handed a null entity from here.
                IntegritiReportingDatabaseProvider.InsertPredictiveLockdownCardEvent(cardBadgeInfo, entity ?? Review.Entity);
            }
        }

        /// <summary>
        /// Returns a recent card read from the same reader with the same Wiegand data, or null. A
        /// threat result never takes card details, and neither does an input device that is not a
        /// reader.
        /// </summary>
        private RecentCardBadgeCacheItem GetCardBadgeInfo()
        {
            if (m_AccessRev.m_access_result != UACCESS_RESULT_T.ACCESS_THREAT)
            {
                if (m_AccessRev.m_input_device.GetEntityType() == ENTITY_ENUM_T.ENT_RDR
                    && CardBadgeReview.badgeCache.TryGetValue(
                        new RDRID_WIEGAND_T(Review.m_wiegand,
                            m_AccessRev.m_input_device.m_reader.m_rdr_head), out var info))
                {
                    // For example, a read at 12:00:00 with the event at 12:00:09.5 gives 9.5 s, so
                    // it is used; 10.0 s is not. A read stamped after the event gives a negative
                    // age, which still passes.
                    var age = Review.m_eventTime - info.m_time;
                    if (age.TotalSeconds < 10 && !info.m_usedInAccessResult) // No point in using an old card badgre
                    {
                        return info;
                    }
                }
            }
            return null;
        }

        private void SetCardBadgeInfo(RecentCardBadgeCacheItem cardBadgeInfo)
        {
            Review.m_cardBadgeInfo = cardBadgeInfo;

            var realtimeData = new List<string>();
            if (cardBadgeInfo.m_credential != null)
            {
                Review.m_cardBadgeFacilityCode = cardBadgeInfo.m_credential.m_facility_code;

                // A card counts as "active" here only with facility code 0 and a linked user. It
                // can be active and inactive at once, because isInactiveCard comes from the
                // credential state alone.
                var isActiveCard = Review.m_cardBadgeFacilityCode == 0 &&
                    cardBadgeInfo.m_credential.m_user != null;

                var isInactiveCard = !CredentialBase.ActiveCredentialStates.Contains(cardBadgeInfo.m_credential.m_state);

                // This is set for any zero facility code, whether or not a user is linked.
                if (Review.m_cardBadgeFacilityCode == 0)
                {
                    cardBadgeInfo.m_reviewState = RecentCardBadgeCacheItem.InactiveCardReviewStates.ReviewUpdated;
                }

                // The user from the card replaces the name resolved from the event's user field in
                // Execute.
                if (isActiveCard)
                {
                    Review.m_userName = cardBadgeInfo.m_credential.m_user.m_name;
                }

                #region Build realtime data

                if (isActiveCard)
                {
                    var infoString = Language.Translate("Activate");
                    // If the information already holds the translated "Activate" text, that text
                    // is swapped in place for a user-specific message, so nothing is appended for
                    // the user. Otherwise a new line is queued.
                    if (Review.m_cardBadgeInformation.Contains(infoString))
                    {
                        if (isInactiveCard)
                            Review.m_cardBadgeInformation =
                                Review.m_cardBadgeInformation.Replace(infoString, string.Format(ResourceStrings.GetString(15073),
                                    cardBadgeInfo.m_credential.m_user.ToString()));
                        else
                            Review.m_cardBadgeInformation =
                                Review.m_cardBadgeInformation.Replace(
                                    infoString,
                                    string.Format(ResourceStrings.GetString(15122),
                                        cardBadgeInfo.m_credential.m_user.ToString()));
                    }
                    else
                    {
                        realtimeData.Add(string.Format(ResourceStrings.GetString(15153),
                            cardBadgeInfo.m_credential.m_user.ToString()));
                    }
                }

                if (isInactiveCard)
                {
                    realtimeData.Add(string.Format(ResourceStrings.GetString(15172),
                        cardBadgeInfo.m_credential.m_state.ToString()));
                }

                if (Review.m_cardBadgeFacilityCode == 0)
                {
                    realtimeData.Add(Language.Translate(ResourceStrings.GetString(15205)));
                }
                #endregion
            }

            // Realtime data from other plugins
            if (!string.IsNullOrEmpty(cardBadgeInfo.m_realtimeData))
            {
                realtimeData.Add(cardBadgeInfo.m_realtimeData);
            }

            // The prefix and the joined lines are appended only when at least one item was
            // gathered. An empty list leaves m_cardBadgeInformation unchanged.
            if (realtimeData.Any())
            {
                Review.m_cardBadgeInformation += ResourceStrings.GetString(15236) + string.Join(ResourceStrings.GetString(15249), realtimeData);
            }
        }

        /// <summary>
        /// Order matters here. Skipped results return before the exit flag is adjusted, so the
        /// access type never changes them. The exit flag is adjusted before the denied check, so
        /// both denied branches see the adjusted value. Any result in none of the three checks
        /// falls to the last return, and that includes members of GrantedResults.
        /// </summary>
        internal static ReviewBase.Transitions GetTransition(UACCESS_RESULT_T accessResult, bool exit, UACCESS_TYPE_T accessType)
        {
            if (SkippedResults.Contains(accessResult))
            {
                return ReviewBase.Transitions.ExtAccessIgnored;
            }

            exit = AdjustExitFlag(accessType, exit);

            if (DeniedResults.Contains(accessResult))
            {
                switch (accessResult)
                {                   
                    case UACCESS_RESULT_T.ACCESS_INVALID_CODE:
                        return exit
                            ? ReviewBase.Transitions.ExtInvalidCredentialPinFollowsBeforeTimedExpires
                            : ReviewBase.Transitions.ExtInvalidCredentialPin;
                    default:
                        return exit
                            ? ReviewBase.Transitions.ExtInvalidCredentialFollowsBeforeTimedExpires
                            : ReviewBase.Transitions.ExtInvalidCredential;
                }
            }

            if (accessResult == UACCESS_RESULT_T.ACCESS_AFTER_PIN_ACTIVETIME ||
                accessResult == UACCESS_RESULT_T.ACCESS_MORENAMES ||
                accessResult == UACCESS_RESULT_T.ACCESS_MORENAMES_NOMODE)
            {
                return exit
                    ? ReviewBase.Transitions.ExtAfterPinActivetimeFollowsBeforeTimedExpires
                    : ReviewBase.Transitions.ExtAfterPinActivetime;
            }

            return exit
                ? ReviewBase.Transitions.ExtAccessDenyFollowsBeforeTimedExpires
                : ReviewBase.Transitions.ExtAccessDeny;
        }

        /// <summary>
        /// The access type overrides the event's own direction. Action and day codes always count
        /// as exit, and arm/disarm and time codes never do. Any other type keeps the flag passed
        /// in.
        /// </summary>
        private static bool AdjustExitFlag(UACCESS_TYPE_T accessType, bool exit)
        {
            switch (accessType)
            {
                case UACCESS_TYPE_T.ACTION_CODE:
                case UACCESS_TYPE_T.DAY_CODE:
                    return true;
                case UACCESS_TYPE_T.ARM_OR_DISARM_CODE:
                case UACCESS_TYPE_T.TIME_CODE:
                    return false;
            }
            return exit;
        }
        #endregion Public and protected functions
    };
}
