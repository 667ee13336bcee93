/*
 * Turns a controller access-review record into review result fields and a state-machine
 * transition. The constructor takes the access review out of the record. Execute resolves the
 * access item, user and input device to entity ids, adds the door's area and location for the
 * direction of travel, and attaches a recent card badge read from the same reader when one is
 * fresh enough. The Transitions property passes the access result, direction and access type to
 * GetTransition, which maps them onto a transition using the static result lists. Execute must set
 * Entity_1_ID before the door lookup and before the badge is attached.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.IntegritiPlatformDefinitions;
using IXLAVO.Util;


namespace Holders
{
    public sealed class CardAccessReview : ReviewProcessor
    {
        #region Class constructors

        /// <summary>
        /// Keeps the access-review part of the record so that the Transitions property and Execute
        /// read the same result, mode and device fields.
        /// </summary>
        public CardAccessReview(ReviewContext context)
        {
            m_Context = context;
            m_AccessRev = context.Record.m_rdata.m_access_rev;
        }

        #endregion Class constructors

        #region Properties

        /// <summary>
        /// Treats m_emode 1 as the exit direction, the same test Execute uses to choose the inside
        /// area and location.
        /// </summary>
        public override ReviewBase.Transitions Transitions
        {
            get => GetTransition(m_AccessRev.m_access_result,
                m_AccessRev.m_emode == 1, m_AccessRev.m_access_type);
        }

        #endregion Properties

        #region Function parameters

        private ReviewContext m_Context;
        private ACCESS_REV_T m_AccessRev;

        /// <summary>
        /// GetTransition maps every code in this list to an invalid-credential transition, and
        /// ARESULT_OK_DURESS to the PIN variant. The list holds the OK, free-access and any-card
        /// results.
        /// </summary>
        public static List<UACCESS_RESULT_T> DeniedResults = new List<UACCESS_RESULT_T>
        {
            UACCESS_RESULT_T.ARESULT_OK,
            UACCESS_RESULT_T.ARESULT_OK_DURESS,
            UACCESS_RESULT_T.ARESULT_OK_PBACK,
            UACCESS_RESULT_T.ARESULT_OK_CANCELLED,
            UACCESS_RESULT_T.ARESULT_DISARM_AREA_OK,
            UACCESS_RESULT_T.ARESULT_FREE_ACCESS,
            UACCESS_RESULT_T.ARESULT_2_BADGE_FREE_ACCESS,
            UACCESS_RESULT_T.ARESULT_EXIT_FREE_ACCESS,
            UACCESS_RESULT_T.ARESULT_3RD_SWIPE,
            UACCESS_RESULT_T.ARESULT_ANY_CARD,
            UACCESS_RESULT_T.IRA_REASON_ACCESS_GRANTED_WITH_ID
        };

        /// <summary>
        /// Holds the door-denied, PIN, area, licensing and module-fault result codes, plus the
        /// value 92 cast to the enum.
        /// </summary>
        public static List<UACCESS_RESULT_T> GrantedResults = new List<UACCESS_RESULT_T>
        {
            UACCESS_RESULT_T.ARESULT_DOOR_DENIED,
            UACCESS_RESULT_T.ARESULT_NOT_PROVIDER,
            UACCESS_RESULT_T.ARESULT_SAME_USER,
            UACCESS_RESULT_T.ARESULT_NO_DUAL,
            UACCESS_RESULT_T.ARESULT_NEED_CARD,
            UACCESS_RESULT_T.ARESULT_EXIT_AREA,
            UACCESS_RESULT_T.ARESULT_ENTRY_AREA,
            UACCESS_RESULT_T.ARESULT_NO_AREAS,
            UACCESS_RESULT_T.ARESULT_PURPOSE,
            UACCESS_RESULT_T.ARESULT_NEED_PIN,
            UACCESS_RESULT_T.ARESULT_WRONG_PIN,
            UACCESS_RESULT_T.ARESULT_BAD_MODULE,
            UACCESS_RESULT_T.ARESULT_NO_FLOORS,
            UACCESS_RESULT_T.ARESULT_NO_USER_FLOORS,
            UACCESS_RESULT_T.ARESULT_DOOR_ABSENT,
            UACCESS_RESULT_T.ARESULT_OVERRUN,
            UACCESS_RESULT_T.ARESULT_NONE_ADDED,
            UACCESS_RESULT_T.ARESULT_INTERNAL_ERROR,
            UACCESS_RESULT_T.ARESULT_SWAP_TERMINAL,
            UACCESS_RESULT_T.ARESULT_NO_USER_AREA,
            UACCESS_RESULT_T.ARESULT_AREA_ON,
            UACCESS_RESULT_T.ARESULT_USER_CANCELLED,
            UACCESS_RESULT_T.ARESULT_INSTALLER_LOCKOUT,
            UACCESS_RESULT_T.ARESULT_INTERLOCKED,
            UACCESS_RESULT_T.ARESULT_TIMED_PASSBACK,
            UACCESS_RESULT_T.ARESULT_LIFT_ABSENT,
            UACCESS_RESULT_T.ARESULT_LIFT_DENIED,
            UACCESS_RESULT_T.ARESULT_TERM_INUSE,
            UACCESS_RESULT_T.ARESULT_WRONG_SITE,
            UACCESS_RESULT_T.ARESULT_WRONG_CARD,
            UACCESS_RESULT_T.ARESULT_WRONG_ISSUE,
            UACCESS_RESULT_T.ARESULT_PIN_MISMATCH,
            UACCESS_RESULT_T.ARESULT_BAD_FORMAT,
            UACCESS_RESULT_T.ARESULT_WRONG_BITS,
            UACCESS_RESULT_T.ARESULT_DIFF_USER,
            UACCESS_RESULT_T.ARESULT_BAD_KEY,
            UACCESS_RESULT_T.ARESULT_1ST_CARD,
            UACCESS_RESULT_T.ARESULT_NO_BUTTON,
            UACCESS_RESULT_T.ARESULT_NO_AREA,
            UACCESS_RESULT_T.ARESULT_ARM_AREA_ON,
            UACCESS_RESULT_T.ARESULT_ZONE_UNSEALED,
            UACCESS_RESULT_T.ARESULT_MODULE_MISSING,
            UACCESS_RESULT_T.ARESULT_CARD_NOT_ALLOWED,
            UACCESS_RESULT_T.ARESULT_PIN_NOT_ALLOWED,
            UACCESS_RESULT_T.ARESULT_AREA_NOT_ALLOWED,
            UACCESS_RESULT_T.ARESULT_AREAOFF_NOT_ALLOWED,
            UACCESS_RESULT_T.ARESULT_BAD_IRMAG,
            UACCESS_RESULT_T.ARESULT_CARD_ZERO,
            UACCESS_RESULT_T.ARESULT_ERR,
            UACCESS_RESULT_T.ARESULT_NO_TYPE,
            UACCESS_RESULT_T.ARESULT_NO_LOCATION,
            UACCESS_RESULT_T.ARESULT_DOOR_EXCLUDED,
            UACCESS_RESULT_T.ARESULT_LOGON,
            UACCESS_RESULT_T.ARESULT_ARM_AREA_OFF,
            UACCESS_RESULT_T.ARESULT_BAD_PROGRAMMING,
            UACCESS_RESULT_T.ARESULT_BAD_PIN,
            UACCESS_RESULT_T.ARESULT_AREA_EXCLUDED,
            UACCESS_RESULT_T.ARESULT_USER_LICENSE,
            UACCESS_RESULT_T.ARESULT_AREA_DEADLOCK,
            UACCESS_RESULT_T.ARESULT_DOOR_UNLICENSED,
            UACCESS_RESULT_T.ARESULT_AURM_DENIED,
            UACCESS_RESULT_T.ARESULT_AURM_OVERFLOW,
            UACCESS_RESULT_T.ARESULT_AURM_TIMEOUT,
            UACCESS_RESULT_T.ARESULT_RF_DOOR_UNLICENSED,
            UACCESS_RESULT_T.ARESULT_DOOR_IN_OVERRIDE,
            UACCESS_RESULT_T.ARESULT_UNLICENSED,
            UACCESS_RESULT_T.ARESULT_NO_PERMISSION,
            UACCESS_RESULT_T.ARESULT_READER_PIN_LOCKOUT,
            UACCESS_RESULT_T.ARESULT_CREDENTIAL_NOT_ALLOWED,
            UACCESS_RESULT_T.ARESULT_WRONG_CRED_TYPE,
            UACCESS_RESULT_T.ARESULT_BREAK_GLASS,
            UACCESS_RESULT_T.ARESULT_END,
            (UACCESS_RESULT_T)92
        };

        /// <summary>
        /// Codes for intermediate steps such as a second swipe or PIN, or a pending request or
        /// response. GetTransition checks these first and ignores them, and Execute does not mark a
        /// badge as used for them.
        /// </summary>
        public static List<UACCESS_RESULT_T> SkippedResults = new List<UACCESS_RESULT_T>
        {
            UACCESS_RESULT_T.ARESULT_2ND_SWIPE,
            UACCESS_RESULT_T.ARESULT_2ND_CARD,
            UACCESS_RESULT_T.ARESULT_2ND_PIN,
            UACCESS_RESULT_T.ARESULT_1ST_PIN,
            UACCESS_RESULT_T.ARESULT_ARM_AREA_OK,
            UACCESS_RESULT_T.ARESULT_AURM_REQUEST,
            UACCESS_RESULT_T.ARESULT_AURM_RESPONSE,
            UACCESS_RESULT_T.ARESULT_WAIT_ADD_CREDENTIAL,
            UACCESS_RESULT_T.ARESULT_DUAL_PROVIDER
        };

        #endregion Function parameters

        #region Public and protected functions

        /// <summary>
        /// Flags the result as containing a user state change whenever the review is not a card
        /// access. Card accesses leave the flag as it was.
        /// </summary>
        public override void Reset()
        {
            if (!m_AccessRev.IsCardAccess())
            {
                if (!Result.m_containsUserStateChange)
                {
                    Result.m_containsUserStateChange = true;
                }
            }
        }

        /// <summary>
        /// Fills entity slots 1 to 5 on Result from the review and the door configuration, then
        /// links any fresh badge read to this result and records it as a predictive lockdown card
        /// event.
        /// </summary>
        public override void Execute()
        {
            // These ids must be resolved first, because the door, area and card lookups below read
            // Result.Entity_1_ID.
            Result.Entity_1_ID = ResolveEntityIdFromEntity(ref m_AccessRev.m_access_item, Controller);
            Result.Entity_2_ID = ResolveStructEntity<USERID_T, User>(ref m_AccessRev.m_user, Controller);
            Result.Entity_3_ID = ResolveEntityIdFromEntity(ref m_AccessRev.m_input_device, Controller);

            Entity entity = null;
            // Area and location are looked up only when the access item is a door. For any other
            // item Entity_4_ID and Entity_5_ID stay unset and entity stays null.
            if (NaturalKey.GetEntityType(Result.Entity_1_ID) == EntityType.Door)
            {
                entity = ObjectCache?.GetDoor(Result.Entity_1_ID);
                var door = entity as Door;
                if (door != null)
                {
                    // Mode 1 (exit) takes the door's inside area and inside location. Any other
                    // mode takes the outside ones.
                    Area area = m_AccessRev.m_emode == 1
                        ? door.InsideArea
                        : door.OutsideArea;

                    if (area != null)
                    {
                        Result.Entity_4_ID = area.ID;
                    }

                    // The location is read only from an IntegritiDoorConfiguration. Any other
                    // configuration type yields null, and Entity_5_ID is left alone.
                    Location location = m_AccessRev.m_emode == 1
                        ? (door.Configuration as IXLAVO.Integriti.DbObjects.Doors.IntegritiDoorConfiguration)?.InsideLocation
                        : (door.Configuration as IXLAVO.Integriti.DbObjects.Doors.IntegritiDoorConfiguration)?.OutsideLocation;

                    if (location != null)
                    {
                        Result.Entity_5_ID = location.ID;
                    }

                }
            }

            var cardBadgeInfo = GetCardBadgeInfo();
            if (cardBadgeInfo != null)
            {
                SetCardBadgeInfo(cardBadgeInfo);

                // Intermediate results leave the badge unused, so a later final access result from
                // the same reader can still pick it up within its ten-second window.
                if (!SkippedResults.Contains(m_AccessRev.m_access_result))
                {
                    cardBadgeInfo.m_usedInAccessResult = true;
                }
                // Falls back to Result.Entity_1 when the access item was not a door or the door
                // was not found in the cache.
                IntegritiReportingDatabaseProvider.InsertPredictiveLockdownCardEvent(cardBadgeInfo, entity ?? Result.Entity_1);
            }
        }

        /// <summary>
        /// Returns the cached badge read for this reader only if it is less than 10 seconds older
        /// than this event and no earlier access result has used it. Otherwise it returns null.
        /// </summary>
        private RecentCardBadgeCacheItem GetCardBadgeInfo()
        {
            // An AURM overflow result never takes a badge read.
            if (m_AccessRev.m_access_result != UACCESS_RESULT_T.ARESULT_AURM_OVERFLOW)
            {
                // Only reader input devices have a badge entry. The cache key combines the
                // resolved module id with the reader head number.
                if (m_AccessRev.m_input_device.GetEntityType() == ENTITY_ENUM_T.ET_READER
                    && CardBadgeReview.badgeCache.TryGetValue(
                        RecentCardBadgeCacheItem.MakeKey(ResolveModuleId(Controller, m_AccessRev.m_input_device.m_reader.m_mod_type, m_AccessRev.m_input_device.m_reader.m_mod_num),
                            (long)m_AccessRev.m_input_device.m_reader.m_rdr_head), out var info))
                {
                    var age = Result.UTCTimeGenerated - info.BadgeTimeUTC;
                    // For example, a badge read at 12:00:00 and an event generated at 12:00:07
                    // gives an age of 7 seconds, so the read is returned. An event at 12:00:12
                    // gives 12 seconds, and null is returned.
                    if (age.TotalSeconds < 10 && !info.m_usedInAccessResult) // No point in using an old card badgre
                    {
                        return info;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Stores the badge on Result, may replace the card's user as Entity_2_ID, and appends
        /// extra text about the card and other plugins to Result.Text.
        /// </summary>
        private void SetCardBadgeInfo(RecentCardBadgeCacheItem cardBadgeInfo)
        {
            Result.m_cardBadgeInfo = cardBadgeInfo;

            var realtimeData = new List<string>();
            if (cardBadgeInfo.FoundCard != null)
            {
                var facilityCode = cardBadgeInfo.SiteCode;

                // A card counts as active here only when its site code is 0 and it has a user. Any
                // non-zero site code skips the user swap and the user text.
                var isActiveCard = facilityCode == 0 &&
                    cardBadgeInfo.FoundCard.User != null;

                // Checked on its own, so a card can count as both active and inactive here. In
                // that case the replacement uses string 15073 and the state text is also added.
                var isInactiveCard = !CredentialBase.ActiveCredentialStates.Contains(cardBadgeInfo.FoundCard.State);

                // A zero site code marks the badge's inactive-card review as written.
                if (facilityCode == 0)
                {
                    cardBadgeInfo.InactiveCardReviewState = RecentCardBadgeCacheItem.InactiveCardReviewStates.Written;
                }

                // Replaces the user resolved from the review with the card's owner.
                if (isActiveCard)
                {
                    Result.Entity_2_ID = cardBadgeInfo.FoundCard.User.ID;
                }

                #region Build realtime data

                if (isActiveCard)
                {
                    var infoString = Language.Translate("Activate");
                    // When the text already contains the translated "Activate", that word is
                    // swapped in place for a user message. Otherwise the user message goes into
                    // the realtime data list instead.
                    if (Result.Text.Contains(infoString))
                    {
                        if (isInactiveCard)
                            Result.Text =
                                Result.Text.Replace(infoString, string.Format(ResourceStrings.GetString(15073),
                                    cardBadgeInfo.FoundCard.User.ToString()));
                        else
                            Result.Text =
                                Result.Text.Replace(
                                    infoString,
                                    string.Format(ResourceStrings.GetString(15122),
                                        cardBadgeInfo.FoundCard.User.ToString()));
                    }
                    else
                    {
                        realtimeData.Add(string.Format(ResourceStrings.GetString(15153),
                            cardBadgeInfo.FoundCard.User.ToString()));
                    }
                }

                if (isInactiveCard)
                {
                    realtimeData.Add(string.Format(ResourceStrings.GetString(15172),
                        cardBadgeInfo.FoundCard.State.ToString()));
                }

                if (facilityCode == 0)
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

            // Two entries A and B give Text + prefix + A + separator + B. With no entries the text
            // is left unchanged.
            if (realtimeData.Any())
            {
                Result.Text += ResourceStrings.GetString(15236) + string.Join(ResourceStrings.GetString(15249), realtimeData);
            }
        }

        /// <summary>
        /// The order of checks sets precedence: skipped codes first, then the DeniedResults list,
        /// then passback and area codes, then a general deny. The FollowsBeforeTimedExpires
        /// variants are chosen when the adjusted exit flag is true.
        /// </summary>
        internal static ReviewBase.Transitions GetTransition(UACCESS_RESULT_T accessResult, bool exit, UACCESS_TYPE_T accessType)
        {
            // Skipped codes return before the exit flag is adjusted, so the access type has no
            // effect on them.
            if (SkippedResults.Contains(accessResult))
            {
                return ReviewBase.Transitions.ExtAccessIgnored;
            }

            // For example, ARESULT_OK_DURESS with m_emode 0 through a button access gives exit
            // true and so ExtInvalidCredentialPinFollowsBeforeTimedExpires.
            exit = AdjustExitFlag(accessType, exit);

            if (DeniedResults.Contains(accessResult))
            {
                switch (accessResult)
                {                   
                    case UACCESS_RESULT_T.ARESULT_OK_DURESS:
                        return exit
                            ? ReviewBase.Transitions.ExtInvalidCredentialPinFollowsBeforeTimedExpires
                            : ReviewBase.Transitions.ExtInvalidCredentialPin;
                    default:
                        return exit
                            ? ReviewBase.Transitions.ExtInvalidCredentialFollowsBeforeTimedExpires
                            : ReviewBase.Transitions.ExtInvalidCredential;
                }
            }

            // These three codes are not in DeniedResults or SkippedResults, so they always reach
            // this check.
            if (accessResult == UACCESS_RESULT_T.ARESULT_TIMED_PASSBACK ||
                accessResult == UACCESS_RESULT_T.ARESULT_EXIT_AREA ||
                accessResult == UACCESS_RESULT_T.ARESULT_ENTRY_AREA)
            {
                return exit
                    ? ReviewBase.Transitions.ExtAfterPinActivetimeFollowsBeforeTimedExpires
                    : ReviewBase.Transitions.ExtAfterPinActivetime;
            }

            // Any code in none of the lists above ends here, including those in GrantedResults.
            return exit
                ? ReviewBase.Transitions.ExtAccessDenyFollowsBeforeTimedExpires
                : ReviewBase.Transitions.ExtAccessDeny;
        }

        /// <summary>
        /// Button and OK-key accesses always count as exits. Arm/disarm accesses and logoffs via
        /// timeout never do. Every other access type keeps the flag taken from the mode.
        /// </summary>
        private static bool AdjustExitFlag(UACCESS_TYPE_T accessType, bool exit)
        {
            switch (accessType)
            {
                case UACCESS_TYPE_T.ACCESS_VIA_BUTTON:
                case UACCESS_TYPE_T.ACCESS_OK_KEY:
                    return true;
                case UACCESS_TYPE_T.ACCESS_ARM_DISARM:
                case UACCESS_TYPE_T.LOGOFF_VIA_TIMEOUT:
                    return false;
            }
            return exit;
        }
        #endregion Public and protected functions
    };
}
