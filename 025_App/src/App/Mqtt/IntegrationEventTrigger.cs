/*
 * Configures a scheduler trigger for integration events. It holds the chosen integrated devices or
 * systems and the review transitions to react to. The device list is ignored by XML serialisation,
 * so its distinct IDs are kept in a separate list. The transitions are stored as a comma-separated
 * string, which the TriggerEvents property parses on first read and caches. LoadSettingsFrom
 * copies all three from another trigger of the same type.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Xml.Serialization;
using IXLAVO.Integriti.Common.Scheduler;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.DbObjects.Integrations;
using IXLAVO.Util;
using IXLAVO.Util.Translation;

namespace App.Mqtt
{
  public class IntegrationEventTrigger : TriggerBase
  {
    private List<Guid> m_integratedDeviceIds;
    private string m_validReviewCategoriesSerialised;

    private List<ReviewBase.Transitions> m_validReviewCategories;

    [Visibility(VisLevel.Hidden)]
    [XmlIgnore]
    [TypeFilter(typeof(IntegratedDeviceEndpoint), typeof(IntegratedSystem))]
    [IRDisplayName("Trigger Devices/Systems")]
    [IRDescription("Select Integrated Devices/Systems to use as a trigger. When selecting an Integrated System, actions will be triggered for both the selected System and any of its children")]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public List<IntegratedDevice> IntegratedDevices
    {
      get
      {
        return m_integratedDevices;
      }
      set
      {
        m_integratedDevices = value;
                // Every assignment rebuilds the ID list from the new devices and drops repeated
                // IDs, so the two lists stay in step. Select is called on the value, so a null
                // list cannot be assigned here.
                IntegratedDeviceIds = m_integratedDevices.Select(a => a.ID).Distinct().ToList();
      }
    }
    private List<IntegratedDevice> m_integratedDevices = new List<IntegratedDevice>();
        public List<Guid> IntegratedDeviceIds
        {
            get
            {
                return m_integratedDeviceIds;
            }

            set
            {
                m_integratedDeviceIds = value;
            }
        }
        public string ValidReviewCategoriesSerialised
    {
      get
      {
        return m_validReviewCategoriesSerialised;
      }

      set
      {
        m_validReviewCategoriesSerialised = value;
      }
    }

    [IRDescription("Select the types of integration events that should trigger this alert.")]
    [TransitionTreeFilter(IncludedCategories = new[] { ReviewBase.Categories.Integrations })]
    [IRDisplayName("Trigger Events")]
    public List<ReviewBase.Transitions> TriggerEvents
    {
      get
      {
        // The stored string is parsed only when no list is cached. An empty or null string yields
        // null, and a parsed list is kept so later reads skip parsing. Setting
        // ValidReviewCategoriesSerialised directly after a read leaves the cached list in place.
        return m_validReviewCategories
               ?? (m_validReviewCategories = string.IsNullOrEmpty(ValidReviewCategoriesSerialised)
                                               ? null
                                               : Misc.ConvertCommaSeparatedStringToEnumList<ReviewBase.Transitions>(ValidReviewCategoriesSerialised));
      }

      set
      {
        m_validReviewCategories = value;
        // Each transition is written as its integer value followed by a comma, so values 3 and 7
        // give "3,7,". A null list clears the string.
        ValidReviewCategoriesSerialised = value != null ? string.Join(",", value.Cast<int>()) + "," : null;
      }
    }

    public override void LoadSettingsFrom(TriggerBase loadFrom)
    {
      base.LoadSettingsFrom(loadFrom);

      var thisSubject = loadFrom as IntegrationEventTrigger;
      if (thisSubject == null)
        return;
      // Copies the device list, which serialisation ignores, then the saved ids, since the list
      // may be empty after loading.
      IntegratedDevices = thisSubject.IntegratedDevices;
      // When the source holds no ID list, the IDs that the IntegratedDevices setter just derived
      // from its devices are kept.
      IntegratedDeviceIds = thisSubject.IntegratedDeviceIds ?? IntegratedDeviceIds;
      TriggerEvents = thisSubject.TriggerEvents;
    }

    public override string TriggerType()
    {
      return "IntegratedEndpointTrigger";
    }

    public override string ToString()
    {
      return TS.Translate("An endpoint or integration status is activated");
    }
  }
}
