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
        /// Dispatches on the concrete config type. Subclasses must be tested before their bases if
        /// the hierarchy ever overlaps. The context is cast with 'as', so a mismatched context
        /// arrives as null.
        /// </summary>
        public static AlertDetail BuildAlertDetail(ISession session, AlertSourceConfig config, AlertTriggeredContext context)
        {
            if (config is CustomItemChangedAlertSourceConfig)
            {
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

            // Reached only for config types not handled above.
            throw new NotSupportedException(string.Format(ResourceStrings.FromMilliseconds(268609), config.GetType()));
        }

        private static AlertDetail BuildCustomItemAlertDetail(ISession session, CustomItemChangedAlertSourceConfig config, AlertTriggeredByCustomItemChangedContext context)
        {
            CustomItemInstance alertedItem = context.AlertedItem;
            var detail = new AlertDetail();

            detail.Description = string.Concat(alertedItem.TypeName, ResourceStrings.FromMilliseconds(268664), alertedItem.Name);
            // Custom item and integration alerts are stamped with local time at build. Review
            // alerts use the review's own timestamp instead.
            detail.Timestamp = DateTime.Now;
            detail.EntityId = alertedItem.Id;
            detail.CustomItem = alertedItem;

            // A null result from the group expression becomes an empty key, so every such item
            // lands in the same group.
            object groupValue = FormatStringConverter.GetFormatStringConverter(alertedItem.GetType(), config.GroupExpression, false).Evaluate(alertedItem);
            if (groupValue != null)
            {
                detail.GroupKey = groupValue.ToString();
            }
            else
            {
                detail.GroupKey = "";
            }
            return detail;
        }

        private static AlertDetail BuildIntegrationAlertDetail(ISession session, IntegrationAlertSourceConfig config, AlertTriggeredByIntegrationEventContext context)
        {
            // Prefers the event's own device and falls back to its owner. With neither, EntityId
            // becomes Guid.Empty and no device is loaded.
            DeviceInfo deviceInfo = context.EventDetails.Device ?? context.EventDetails.OwnerDevice;
            IntegratedDevice integratedDevice = null;
            if (deviceInfo != null)
            {
                integratedDevice = session.GetObject<IntegratedDevice>(deviceInfo.Id);
            }
            var detail = new AlertDetail();

            detail.Description = context.Type;
            detail.Timestamp = DateTime.Now;
            detail.EntityId = deviceInfo != null ? deviceInfo.Id : Guid.Empty;
            detail.IntegratedDevice = integratedDevice;
            // The event counts as a restore only when its transition is one of the restore targets
            // in IntegrationTriggerToRestoreTransitions. Transitions absent from that map are
            // treated as triggers.
            detail.IsRestore = ReviewBase.IntegrationTriggerToRestoreTransitions.Values.Contains(context.EventDetails.Transition);
            switch (config.IntegrationGroupType)
            {
                case IntegrationAlertSourceConfig.IntegrationAlertGroupType.IntegratedDeviceInstance:
                    detail.GroupKey = "";
                    break;
                case IntegrationAlertSourceConfig.IntegrationAlertGroupType.InputComponentReference:
                    detail.GroupKey = ResourceStrings.FromMilliseconds(268689);
                    break;
                case IntegrationAlertSourceConfig.IntegrationAlertGroupType.IntegratedDevice:
                    {
                        // The owner device takes priority over the device's parent. If neither is
                        // present, GroupKey is left at whatever AlertDetail starts with.
                        if (context.EventDetails.OwnerDevice != null)
                        {
                            detail.GroupKey = context.EventDetails.OwnerDevice.Id.ToString();
                        }
                        else if (context.EventDetails.Device != null && context.EventDetails.Device.Parent != null)
                        {
                            detail.GroupKey = context.EventDetails.Device.Parent.Id.ToString();
                        }
                        break;
                    }
                case IntegrationAlertSourceConfig.IntegrationAlertGroupType.NavigationGroup:
                    detail.GroupKey = context.EventDetails.Device != null ? context.EventDetails.Device.Id.ToString() : "";
                    break;
                case IntegrationAlertSourceConfig.IntegrationAlertGroupType.CustomExpression:
                    var formatStringConverter = FormatStringConverter.GetFormatStringConverter(context.EventDetails, config.CustomExpression);
                    detail.GroupKey = formatStringConverter.ToString();
                    break;
            }
            return detail;
        }

        /// <summary>
        /// Shared base for all review-driven alert sources. The callers then set the restore flag
        /// and group key.
        /// </summary>
        private static AlertDetail BuildReviewAlertDetail(ISession session, ReviewAlertSourceConfig config, AlertTriggeredByReviewContext context)
        {
            var review = context.Review;
            var detail = new AlertDetail();
            detail.Description = review.Description;
            detail.Timestamp = review.Timestamp;
            detail.EntityId = review.NavigationDeviceInstanceId;
            detail.Entities.Add(review.NavigationDeviceInstance);

            // A GUID in Data1 is taken first as the device id, falling back to Data2. Empty means
            // no device is looked up.
            Guid deviceId = review.Data1 is Guid ? (Guid)review.Data1 : review.Data2 is Guid ? (Guid)review.Data2 : Guid.Empty;

            if (review.Data1 is Guid)
            {
                detail.RTLSAsset = session.GetObject<RTLSAsset>((Guid)review.Data1);
            }
            // When Data1 resolved to an RTLS asset, Data1 was the asset, so the device can only
            // come from Data2. If Data2 is not a GUID, no device is attached.
            if (detail.RTLSAsset != null)
            {
                deviceId = review.Data2 is Guid ? (Guid)review.Data2 : Guid.Empty;
            }

            // Returning early leaves IntegratedDevice null rather than querying the session with
            // Guid.Empty.
            if (deviceId == Guid.Empty)
            {
                return detail;
            }
            detail.IntegratedDevice = session.GetObject<IntegratedDevice>(deviceId);
            return detail;
        }

        private static AlertDetail BuildIntruderAlertDetail(ISession session, IntruderEventAlertSource config, AlertTriggeredByReviewContext context)
        {
            var detail = BuildReviewAlertDetail(session, config, context);
            var review = context.Review;

            // The prefix comparison ignores case. The cut length comes from the same resource
            // string, so the two must stay the same text.
            if (detail.Description.StartsWith(ResourceStrings.FromMilliseconds(268708), StringComparison.InvariantCultureIgnoreCase))
            {
                detail.Description = detail.Description.Substring(ResourceStrings.FromMilliseconds(268708).Length);
            }

            // Data1 is read as a restore flag only when it is the boxed boolean true. Any other
            // value, including a GUID, gives false.
            detail.IsRestore = true.Equals(review.Data1);
            detail.NavigationDeviceInstance = review.NavigationDeviceInstance;
            // Entities were filled by BuildReviewAlertDetail, so this refreshes the review's
            // navigation device instance.
            detail.Entities.ForEach(entity => entity.Refresh());

            var areaKey = review.AreaId.ToString();
            var entityKey = review.EntityId.ToString();

            // With both flags set, the key is area and input joined by a separator, so the same
            // input in different areas forms separate groups.
            if (config.GroupByArea && config.GroupByInput)
            {
                detail.GroupKey = string.Concat(areaKey, ResourceStrings.FromMilliseconds(126676), entityKey);
            }
            else if (config.GroupByArea)
            {
                detail.GroupKey = areaKey;
            }
            else if (config.GroupByInput)
            {
                detail.GroupKey = entityKey;
            }
            else
            {
                detail.GroupKey = "";
            }
            return detail;
        }

        private static AlertDetail BuildCustomReviewFilterAlertDetail(ISession session, CustomReviewFilterAlertSource config, AlertTriggeredByReviewContext context)
        {
            var detail = BuildReviewAlertDetail(session, config, context);
            var review = context.Review;
            // Every condition must hold, in this order. A missing or criteria-less restore filter,
            // or no license, always yields a non-restore without evaluating the filter.
            detail.IsRestore =
                config.RestoreFilter != null &&
                config.RestoreFilter.HasCriteria &&
                HasReviewFeature() &&
                FilterEvaluator.Matches(review, config.RestoreFilter);

            // GroupAllReviews overrides GroupType. Expression grouping needs the license and
            // otherwise falls through to the empty key.
            if (config.GroupAllReviews || config.GroupType == CustomReviewFilterAlertSource.ReviewGroupType.All)
            {
                detail.GroupKey = ResourceStrings.FromMilliseconds(268719);
            }
            else if (config.GroupType == CustomReviewFilterAlertSource.ReviewGroupType.Expression && HasReviewFeature())
            {
                var groupText = FormatStringConverter.GetFormatStringConverter(review, config.GroupExpression).ToString();

                // A blank or whitespace expression result is replaced by a fixed fallback key, so
                // such reviews still share one group.
                detail.GroupKey = !string.IsNullOrWhiteSpace(groupText) ? groupText : ResourceStrings.FromMilliseconds(268736);
            }
            else
            {
                detail.GroupKey = "";
            }
            return detail;
        }

        /// <summary>
        /// Only GroupByDevice affects grouping. Without it, all offline alerts of this source share
        /// the empty key.
        /// </summary>
        private static AlertDetail BuildHardwareOfflineAlertDetail(ISession session, HardwareOfflineAlertSource config, AlertTriggeredByReviewContext context)
        {
            var detail = BuildReviewAlertDetail(session, config, context);
            var review = context.Review;

            detail.IsRestore = HardwareOfflineAlertSource.RestoreCategories.Contains(review.Transition);
            detail.NavigationDeviceInstance = review.NavigationDeviceInstance;
            detail.Entities.ForEach(entity => entity.Refresh());

            var entityKey = review.EntityId.ToString();
            if (config.GroupByDevice)
            {
                detail.GroupKey = entityKey;
            }
            else
            {
                detail.GroupKey = "";
            }
            return detail;
        }

        /// <summary>
        /// Mirrors the dispatch in BuildAlertDetail. The item is cast with 'as', so an item of the
        /// wrong type reaches the matcher as null.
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
            return FilterEvaluator.Matches(customItem, config.Filter);
        }

        private static bool IsIntegrationMatch(IntegrationAlertSourceConfig config, IntegrationEventDetails integrationEvent)
        {
            // A source with no integrated devices configured never matches, even if the transition
            // fits.
            if (config.IntegratedDevices == null || !config.IntegratedDevices.Any())
            {
                return false;
            }

            if (!config.Transitions.Contains(integrationEvent.Transition))
            {
                return false;
            }

            // An event matches when any configured device equals its device, target device or
            // owner device. Null members are skipped.
            if (!config.IntegratedDevices.Any(device =>
                (integrationEvent.Device != null && device.ID == integrationEvent.Device.Id) ||
                (integrationEvent.TargetDevice != null && device.ID == integrationEvent.TargetDevice.Id) ||
                (integrationEvent.OwnerDevice != null && device.ID == integrationEvent.OwnerDevice.Id)))
            {
                return false;
            }

            return true;
        }

        private static bool IsIntruderMatch(IntruderEventAlertSource config, Review review)
        {
            // Non-intruder reviews never match. An empty Transitions list accepts every
            // transition, while a non-empty list must contain the review's transition.
            if (review.ReviewType != ReviewBase.ReviewTypes.Intruder ||
                config.Transitions.Any() &&
                !config.Transitions.Contains(review.Transition))
            {
                return false;
            }

            // With no groups, areas or inputs configured, every intruder review that passed the
            // transition check matches. Otherwise, matching any one of group, area or input is
            // enough, checked in that order.
            if (config.NavigationGroups.Count != 0 ||
                config.Areas.Count != 0 ||
                config.Inputs.Count != 0)
            {
                if (!config.NavigationGroups.Any(group => group.GroupId == review.NavigationGroupId))
                {
                    if (!config.Areas.Any(area => area.ID == review.AreaId))
                    {
                        return config.Inputs.Any(input => input.ID == review.EntityId);
                    }
                }
            }

            return true;
        }

        private static bool IsHardwareOfflineMatch(HardwareOfflineAlertSource config, Review review)
        {
            // Both trigger and restore transitions must pass here, so that restores reach
            // BuildHardwareOfflineAlertDetail and can be flagged there.
            if (!HardwareOfflineAlertSource.TriggerCategories.Contains(review.Transition))
            {
                if (!HardwareOfflineAlertSource.RestoreCategories.Contains(review.Transition))
                {
                    return false;
                }
            }

            // Empty id lists mean no restriction. Each non-empty list must contain the review's
            // value, and both must pass when both are set.
            if (config.NavigationGroupIds.Any())
            {
                if (!config.NavigationGroupIds.Contains(review.NavigationGroupId))
                {
                    return false;
                }
            }

            if (config.EntityIds.Any())
            {
                if (!config.EntityIds.Contains(review.EntityId))
                {
                    return false;
                }
            }

            return true;
        }

        private static bool IsCustomReviewFilterMatch(CustomReviewFilterAlertSource config, Review review)
        {
            // The trigger filter is checked first. The restore filter only counts when the review
            // feature is licensed, matching the restore check in
            // BuildCustomReviewFilterAlertDetail.
            if (ReviewMatching.MatchesReview(review, config.TriggerFilter, config.TriggerFilterEntities))
            {
                return true;
            }
            if (HasReviewFeature())
            {
                return ReviewMatching.MatchesReview(review, config.RestoreFilter, config.RestoreFilterEntities);
            }

            return false;
        }

        public static void RefreshAlertDefinitions(List<AlertDefinition> alertDefinitions)
        {
            foreach (var definition in alertDefinitions)
            {
                definition.Name = definition.Name;
                definition.Description = definition.Description;
                definition.Enabled = definition.Enabled;
                definition.Priority = definition.Priority;
                definition.SourceConfig = definition.SourceConfig;
                definition.TriggerSource = definition.TriggerSource;
                definition.Schedule = definition.Schedule;
                definition.Actions = definition.Actions;
                definition.RestoreActions = definition.RestoreActions;
                definition.Recipients = definition.Recipients;
                definition.Sound = definition.Sound;
                definition.Colour = definition.Colour;
                definition.Instructions = definition.Instructions;
                definition.AcknowledgementMode = definition.AcknowledgementMode;
                definition.AutoAcknowledge = definition.AutoAcknowledge;
                definition.AutoCloseOnRestore = definition.AutoCloseOnRestore;
                definition.EscalationDelay = definition.EscalationDelay;
                definition.EscalationActions = definition.EscalationActions;
                definition.Category = definition.Category;
                definition.Notes = definition.Notes;
            }
        }

        public static bool HasReviewFeature()
        {
            return LicenseManager2.Instance.HasFeature(IXLAVO.Integriti.Common.Licensing.FeatureType.CSScenesWithDynamicVars);
        }
    }
}
