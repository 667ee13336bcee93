/*
 * Builds an AlertDetail for a triggered alert source and decides whether an incoming item matches
 * an alert source, across five kinds of source configuration. BuildAlertDetail and
 * IsAlertSourceMatch both dispatch on the runtime type of the config. Each casts the context or
 * item with "as" to the type that source expects, so a mismatched pair reaches the helper as null
 * and fails there. The three review-based sources start from BuildReviewAlertDetail, then set the
 * restore flag and an AlertKey used for grouping. HasReviewFeature gates restore matching and
 * format-string grouping behind a licence feature.
 */
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.DbObjects.Alert;
using IXLAVO.Integriti.DbObjects.Contexts;
using IXLAVO.Integriti.Integration.Common.DTO;
using IXLAVO.Integriti.Integration.Interface.InterfaceTypes;
using IXLAVO.ORM;
using IXLAVO.Util.FormatString;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Singletons
{
    public static class AlertDetailFactory
    {
        internal static int NoIndex = -1;

        /// <summary>
        /// Picks the builder by the config's runtime type. A null config passes every "is" test and
        /// then throws NullReferenceException at config.GetType(). A config of any other type
        /// throws NotSupportedException naming that type.
        /// </summary>
        public static AlertDetail BuildAlertDetail(ISession session, AlertSourceConfig config, AlertTriggeredContext context)
        {
            if (config is CustomItemChangedAlertSourceConfig)
            {
                // The context is cast with "as", so a context of another type arrives as null and
                // the helper throws when it reads CustomItem.
                return BuildCustomItemAlertDetail(session, config as CustomItemChangedAlertSourceConfig, context as AlertTriggeredByCustomItemChangedContext);
            }
            else if (config is IntruderEventAlertSource)
            {
                return BuildIntruderAlertDetail(session, config as IntruderEventAlertSource, context as AlertTriggeredByReviewContext);
            }
            else if (config is HardwareOfflineAlertSource)
            {
                return BuildHardwareOfflineAlertDetail(session, config as HardwareOfflineAlertSource, context as AlertTriggeredByReviewContext);
            }
            else if (config is CustomReviewFilterAlertSource)
            {
                return BuildCustomReviewFilterAlertDetail(session, config as CustomReviewFilterAlertSource, context as AlertTriggeredByReviewContext);
            }
            else if (config is IntegrationAlertSourceConfig)
            {
                return BuildIntegrationAlertDetail(session, config as IntegrationAlertSourceConfig, context as AlertTriggeredByIntegrationEventContext);
            }

            throw new NotSupportedException(string.Format(ResourceStrings.FromMilliseconds(268609), config.GetType()));
        }

        /// <summary>
        /// The message joins the item's custom type name, a resource separator and the item name.
        /// The grouping key comes from evaluating the config's FieldToGroupBy format against the
        /// item.
        /// </summary>
        private static AlertDetail BuildCustomItemAlertDetail(ISession session, CustomItemChangedAlertSourceConfig config, AlertTriggeredByCustomItemChangedContext context)
        {
            CustomItemInstance alertedItem = context.CustomItem;
            var detail = new AlertDetail();

            detail.Message = string.Concat(alertedItem.CustomType.Name, ResourceStrings.FromMilliseconds(268664), alertedItem.Name);
            // Uses the local clock at build time, unlike review alerts, which copy the review's
            // own generated time.
            detail.DateTimeGenerated = DateTime.Now;
            detail.TriggerId = alertedItem.ID;
            detail.CustomItem = alertedItem;

            object groupValue = new FormatStringConverter(alertedItem, config.FieldToGroupBy).GetValue();
            // A null format result becomes an empty key rather than the text "null" or an
            // exception from ToString().
            if (groupValue != null)
            {
                detail.AlertKey = groupValue.ToString();
            }
            else
            {
                detail.AlertKey = "";
            }
            return detail;
        }

        private static AlertDetail BuildIntegrationAlertDetail(ISession session, IntegrationAlertSourceConfig config, AlertTriggeredByIntegrationEventContext context)
        {
            // Prefers the event's Device and falls back to its System. When neither is set, no
            // lookup is done, TriggerId is Guid.Empty and IntegratedDevice stays null.
            DeviceInfo deviceInfo = context.EventDetails.Device ?? context.EventDetails.System;
            IntegratedDevice integratedDevice = null;
            if (deviceInfo != null)
            {
                integratedDevice = session.GetObject<IntegratedDevice>(deviceInfo.ID);
            }
            var detail = new AlertDetail();

            detail.Message = context.EventDetails.Message;
            detail.DateTimeGenerated = DateTime.Now;
            detail.TriggerId = deviceInfo != null ? deviceInfo.ID : Guid.Empty;
            detail.IntegratedDevice = integratedDevice;
            // An event is a restore when its event type appears among the values of the
            // trigger-to-restore transition map. The keys of that map are not consulted.
            detail.IsRestore = ReviewBase.IntegrationTriggerToRestoreTransitions.Values.Contains(context.EventDetails.EventType);
            switch (config.GroupType)
            {
                case IntegrationAlertSourceConfig.IntegrationAlertGroupType.None:
                    detail.AlertKey = "";
                    break;
                case IntegrationAlertSourceConfig.IntegrationAlertGroupType.GroupAll:
                    detail.AlertKey = ResourceStrings.FromMilliseconds(268689);
                    break;
                // Groups by the System id when present, otherwise by the Device's parent id. With
                // neither, this case assigns no key.
                case IntegrationAlertSourceConfig.IntegrationAlertGroupType.GroupBySystem:
                    {
                        if (context.EventDetails.System != null)
                        {
                            detail.AlertKey = context.EventDetails.System.ID.ToString();
                        }
                        else if (context.EventDetails.Device != null && context.EventDetails.Device.ParentDevice != null)
                        {
                            detail.AlertKey = context.EventDetails.Device.ParentDevice.ID.ToString();
                        }
                        break;
                    }
                case IntegrationAlertSourceConfig.IntegrationAlertGroupType.GroupByDevice:
                    // Falls back to an empty key when the event has no Device, the same as the
                    // None grouping.
                    detail.AlertKey = context.EventDetails.Device != null ? context.EventDetails.Device.ID.ToString() : "";
                    break;
                case IntegrationAlertSourceConfig.IntegrationAlertGroupType.GroupFormatString:
                    var formatStringConverter = new FormatStringConverter(context.EventDetails, config.GroupingFormatString);
                    detail.AlertKey = formatStringConverter.ToString();
                    break;
            }
            return detail;
        }

        /// <summary>
        /// Shared base for the review-driven sources. It copies text, generated time, review id and
        /// Entity_1, then resolves an optional RTLS asset and device from the review's two untyped
        /// objects.
        /// </summary>
        private static AlertDetail BuildReviewAlertDetail(ISession session, ReviewAlertSourceConfig config, AlertTriggeredByReviewContext context)
        {
            var review = context.Review;
            var detail = new AlertDetail();
            detail.Message = review.Text;
            detail.DateTimeGenerated = review.GeneratedDateTimeOffset;
            detail.TriggerId = review.ID;
            detail.AffectedEntities.Add(review.Entity_1);

            // The first Guid among Object_1 and Object_2 is taken as the device candidate.
            // Object_1 = G1 and Object_2 = 7 gives G1; Object_1 = "x" and Object_2 = G2 gives G2.
            Guid deviceId = review.Object_1 is Guid ? (Guid)review.Object_1 : review.Object_2 is Guid ? (Guid)review.Object_2 : Guid.Empty;

            if (review.Object_1 is Guid)
            {
                detail.RTLSAsset = session.GetObject<RTLSAsset>((Guid)review.Object_1);
            }
            // When Object_1 resolved to an asset, the device must come from Object_2 instead. With
            // Object_1 = asset id and Object_2 = G2, the device is G2. With a non-Guid Object_2,
            // the device is none.
            if (detail.RTLSAsset != null)
            {
                deviceId = review.Object_2 is Guid ? (Guid)review.Object_2 : Guid.Empty;
            }

            // No Guid candidate means no device lookup, and IntegratedDevice is left unset.
            if (deviceId == Guid.Empty)
            {
                return detail;
            }
            detail.IntegratedDevice = session.GetObject<IntegratedDevice>(deviceId);
            return detail;
        }

        private static AlertDetail BuildIntruderAlertDetail(ISession session, IntruderEventAlertSource config, AlertTriggeredByReviewContext context)
        {
            // The base detail is filled first, so the prefix check below depends on Message being
            // the review text. A null review text would throw at StartsWith.
            var detail = BuildReviewAlertDetail(session, config, context);
            var review = context.Review;

            // Strips a fixed resource prefix, compared case-insensitively, so only the remainder
            // of the text is shown.
            if (detail.Message.StartsWith(ResourceStrings.FromMilliseconds(268708), StringComparison.InvariantCultureIgnoreCase))
            {
                detail.Message = detail.Message.Substring(ResourceStrings.FromMilliseconds(268708).Length);
            }

            // true.Equals(object) is true only when Object_1 is a boxed bool true. Any other
            // value, null included, marks a trigger rather than a restore.
            detail.IsRestore = true.Equals(review.Object_1);
            detail.NavigationDeviceInstance = review.Entity_1;
            // Re-fetches each affected entity through this session by its type and identity. The
            // list ends up holding session-bound instances in the same order.
            detail.AffectedEntities = detail.AffectedEntities.Select(entity => (Entity)session.GetObject(entity.GetType(), entity.GetIdentity())).ToList();

            // A review with no area keys as "0".
            var areaKey = (review.Area?.ID ?? 0).ToString();
            var entityKey = review.Entity_1_ID.ToString();

            // With both flags on, the area and input ids are joined by a resource separator. For
            // example, area 5 and input 12 give "5", separator, "12". Either flag alone uses just
            // that id.
            if (config.GroupByArea && config.GroupByInput)
            {
                detail.AlertKey = string.Concat(areaKey, ResourceStrings.FromMilliseconds(126676), entityKey);
            }
            else if (config.GroupByArea)
            {
                detail.AlertKey = areaKey;
            }
            else if (config.GroupByInput)
            {
                detail.AlertKey = entityKey;
            }
            else
            {
                detail.AlertKey = "";
            }
            return detail;
        }

        private static AlertDetail BuildCustomReviewFilterAlertDetail(ISession session, CustomReviewFilterAlertSource config, AlertTriggeredByReviewContext context)
        {
            var detail = BuildReviewAlertDetail(session, config, context);
            var review = context.Review;
            // Restore requires a non-empty restore expression, the licence feature, and a match of
            // the review against that expression. The null check comes first so HasValue is never
            // called on null.
            detail.IsRestore =
                config.RestoreFilterExpression != null &&
                config.RestoreFilterExpression.HasValue() &&
                HasReviewFeature() &&
                IXLAVO.ORM.Criteria.TruthEvaluator.IsMatch(review, config.RestoreFilterExpression);

            // The legacy GroupAll flag and the GroupAll group type both put every alert under one
            // fixed resource key.
            if (config.GroupAll || config.GroupType == CustomReviewFilterAlertSource.ReviewGroupType.GroupAll)
            {
                detail.AlertKey = ResourceStrings.FromMilliseconds(268719);
            }
            else if (config.GroupType == CustomReviewFilterAlertSource.ReviewGroupType.GroupFormatString && HasReviewFeature())
            {
                var groupText = new FormatStringConverter(review, config.GroupingFormatString).GetValue();

                // A blank or whitespace format result is replaced by a fixed resource key. This
                // keeps such reviews together instead of giving them an empty key.
                detail.AlertKey = !string.IsNullOrWhiteSpace(groupText) ? groupText : ResourceStrings.FromMilliseconds(268736);
            }
            else
            {
                detail.AlertKey = "";
            }
            return detail;
        }

        private static AlertDetail BuildHardwareOfflineAlertDetail(ISession session, HardwareOfflineAlertSource config, AlertTriggeredByReviewContext context)
        {
            var detail = BuildReviewAlertDetail(session, config, context);
            var review = context.Review;

            // Only the static restore categories mark a restore; trigger categories leave
            // IsRestore false.
            detail.IsRestore = HardwareOfflineAlertSource.RestoreCategories.Contains(review.Transition);
            detail.NavigationDeviceInstance = review.Entity_1;
            detail.AffectedEntities = detail.AffectedEntities.Select(entity => (Entity)session.GetObject(entity.GetType(), entity.GetIdentity())).ToList();

            var entityKey = review.Entity_1_ID.ToString();
            // With GroupByModule, each module (Entity_1) gets its own key; otherwise all alerts
            // share the empty key.
            if (config.GroupByModule)
            {
                detail.AlertKey = entityKey;
            }
            else
            {
                detail.AlertKey = "";
            }
            return detail;
        }

        /// <summary>
        /// Same type dispatch and failure cases as BuildAlertDetail, but item is cast to the raw
        /// object each source watches rather than to a context.
        /// </summary>
        public static bool IsAlertSourceMatch(AlertSourceConfig config, object item)
        {
            if (config is CustomItemChangedAlertSourceConfig)
            {
                return IsCustomItemMatch(config as CustomItemChangedAlertSourceConfig, item as CustomItemInstance);
            }
            else if (config is IntruderEventAlertSource)
            {
                return IsIntruderMatch(config as IntruderEventAlertSource, item as Review);
            }
            else if (config is HardwareOfflineAlertSource)
            {
                return IsHardwareOfflineMatch(config as HardwareOfflineAlertSource, item as Review);
            }
            else if (config is CustomReviewFilterAlertSource)
            {
                return IsCustomReviewFilterMatch(config as CustomReviewFilterAlertSource, item as Review);
            }
            else if (config is IntegrationAlertSourceConfig)
            {
                return IsIntegrationMatch(config as IntegrationAlertSourceConfig, item as IntegrationEventDetails);
            }

            throw new NotSupportedException(string.Format(ResourceStrings.FromMilliseconds(268609), config.GetType()));
        }

        private static bool IsCustomItemMatch(CustomItemChangedAlertSourceConfig config, CustomItemInstance customItem)
        {
            // Matches by evaluating the config's filter expression directly against the custom
            // item instance.
            return IXLAVO.ORM.Criteria.TruthEvaluator.IsMatch(customItem, config.FilterExpression);
        }

        private static bool IsIntegrationMatch(IntegrationAlertSourceConfig config, IntegrationEventDetails integrationEvent)
        {
            // A source with no configured devices matches nothing, rather than matching every
            // device.
            if (config.IntegratedDevices == null || !config.IntegratedDevices.Any())
            {
                return false;
            }

            if (!config.ValidReviewCategories.Contains(integrationEvent.EventType))
            {
                return false;
            }

            // A configured device matches when its id equals the event's primary device, secondary
            // device or system id. Any null side is skipped.
            if (!config.IntegratedDevices.Any(device =>
                (integrationEvent.Device != null && device.ID == integrationEvent.Device.ID) ||
                (integrationEvent.SecondaryDevice != null && device.ID == integrationEvent.SecondaryDevice.ID) ||
                (integrationEvent.System != null && device.ID == integrationEvent.System.ID)))
            {
                return false;
            }

            return true;
        }

        private static bool IsIntruderMatch(IntruderEventAlertSource config, Review review)
        {
            // With && binding tighter than ||, this rejects reviews that are not input changes. It
            // also rejects transitions missing from a non-empty category list. An empty list
            // accepts every transition.
            if (review.Type != ReviewBase.ReviewTypes.InputChange ||
                config.ValidReviewCategories.Any() &&
                !config.ValidReviewCategories.Contains(review.Transition))
            {
                return false;
            }

            // When all three filters are empty, every input-change review passes. Otherwise a
            // match on site, area or input is enough. For example, a review whose site id fails
            // but whose area id is in Areas returns true.
            if (config.SiteFilter.Count != 0 ||
                config.Areas.Count != 0 ||
                config.Inputs.Count != 0)
            {
                if (!config.SiteFilter.Any(group => group.ID == review.ControllerSiteID))
                {
                    if (!config.Areas.Any(area => area.ID == review.GetEntityIdOfType(EntityType.Area)))
                    {
                        return config.Inputs.Any(input => input.ID == review.GetEntityIdOfType(EntityType.Input));
                    }
                }
            }

            return true;
        }

        private static bool IsHardwareOfflineMatch(HardwareOfflineAlertSource config, Review review)
        {
            // The transition must be either a trigger or a restore category, so restores reach the
            // same alert source as the faults they clear.
            if (!HardwareOfflineAlertSource.TriggerCategories.Contains(review.Transition))
            {
                if (!HardwareOfflineAlertSource.RestoreCategories.Contains(review.Transition))
                {
                    return false;
                }
            }

            // Site and LAN module filters each apply only when non-empty, and both must pass when
            // set. The module is compared against Entity_1_ID.
            if (config.SiteFilter.Any())
            {
                if (!config.SiteFilter.Any(group => group.ID == review.ControllerSiteID))
                {
                    return false;
                }
            }

            if (config.LANModuleFilter.Any())
            {
                if (!config.LANModuleFilter.Any(module => module.ID == review.Entity_1_ID))
                {
                    return false;
                }
            }

            return true;
        }

        private static bool IsCustomReviewFilterMatch(CustomReviewFilterAlertSource config, Review review)
        {
            // The trigger filter is tried first. The restore filter is only consulted with the
            // licence feature, and a restore match also counts as a source match.
            if (ReviewMatching.MatchesReview(review, config.FilterExpression, config.TriggerDBFilterIDs))
            {
                return true;
            }
            if (HasReviewFeature())
            {
                return ReviewMatching.MatchesReview(review, config.RestoreFilterExpression, config.RestoreDBFilterIDs);
            }

            return false;
        }

        /// <summary>
        /// Writes each listed property of every definition back through its setter, using the value
        /// its getter returns. Definitions are not added, removed or reordered. A null list throws
        /// when enumerated.
        /// </summary>
        public static void RefreshAlertDefinitions(List<AlertDefinition> alertDefinitions)
        {
            foreach (var definition in alertDefinitions)
            {
                definition.Name = definition.Name;
                definition.MessageFormat = definition.MessageFormat;
                definition.Enabled = definition.Enabled;
                definition.Priority = definition.Priority;
                definition.AlertSource = definition.AlertSource;
                definition.RequireFinalizeValidation = definition.RequireFinalizeValidation;
                definition.RestoreMode = definition.RestoreMode;
                definition.AutomaticActionsUponCreated = definition.AutomaticActionsUponCreated;
                definition.AutoFinaliseRestoredAlerts = definition.AutoFinaliseRestoredAlerts;
                definition.AlertGroups = definition.AlertGroups;
                definition.Icon = definition.Icon;
                definition.BackgroundColor = definition.BackgroundColor;
                definition.ResponsePlan = definition.ResponsePlan;
                definition.FinalizeWithoutResponse = definition.FinalizeWithoutResponse;
                definition.RemoveOnFinalise = definition.RemoveOnFinalise;
                definition.ClearAffectedEntities = definition.ClearAffectedEntities;
                definition.ClaimTimeout = definition.ClaimTimeout;
                definition.AutomaticActionsUponClaimTimeout = definition.AutomaticActionsUponClaimTimeout;
                definition.RefreshAlertsOnLocationChange = definition.RefreshAlertsOnLocationChange;
                definition.Notes = definition.Notes;
            }
        }

        /// <summary>
        /// Queried on every call, with no caching here. It is used both when matching and when
        /// building detail, so both paths use the same licence gate.
        /// </summary>
        public static bool HasReviewFeature()
        {
            return LicenseManager2.Instance.HasFeature(IXLAVO.Integriti.Common.Licensing.FeatureType.AdvancedAlertFeatures);
        }
    }
}
