/*
 * Defines a review trigger whose Subject is a door, door list, location or area, and turns its
 * options into a filter over review records. PrepareForUse loads the subject's entity through the
 * given getter and then calls GenerateDoorAreaFilterStack, which stores the expression built by
 * GenerateExpression in FilterStack. The subject's type picks which entity field and which
 * transitions that filter matches. GenerateExpression also records the door count that ToString
 * and IsPropertyVisible use. The m_obj_id and m_obj_name properties read and write the subject's
 * ID and name without being written out by XmlSerializer.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.ORM;
using IXLAVO.ORM.Criteria;
using IXLAVO.Util;
using IXLAVO.Util.Translation;

namespace IXLAVO.Integriti.Common.Scheduler
{
  public class DoorAreaTrigger : ReviewTrigger
  {
    /// <summary>
    /// Number of doors in a door list subject, reset to 0 and then set by each GenerateExpression
    /// run. It reads 0 for other subjects or before the filter is built.
    /// </summary>
    public int m_numDoorsInList;
    [TypeFilter(typeof(Door), typeof(Area), typeof(DoorList), typeof(Location))]
    [DisplayName("Subject")]
    [IXLAVO.Util.Translation.IRDescription("The entity that the trigger watches for activity on:\n" +
                                       "   - Door / DoorList: 'Access Granted review events\n" +
                                       "   - Area: Arm/Disarm or Location Change review events\n" +
                                       "   - Location: Location Change review events\n" +
                                       "\nNote: Changes in door list programming may require a server restart to take effect if a Door List is specified.")]
    [IRCategory("Options")]
    public SerializedEntityRef<Entity> Subject { get; set; }

    #region Options

    /// <summary>
    /// Chooses between the preset access transitions derived from AccessResult and AccessDirection
    /// and the CustomCategories list. GenerateExpression consults it only for door and door list
    /// subjects.
    /// </summary>
    [IXLAVO.Util.Translation.IRDisplayName("Category Filter Type")]
    [IXLAVO.Util.Translation.IRCategory("Options")]
    [IXLAVO.Util.Translation.IRDescription("Determines the types of Review that can activate this trigger for Door Subjects.")]
    public CategoryType CategoryFilterType { get; set; }

    [IXLAVO.Util.Translation.IRDisplayName("Access Direction")]
    [IXLAVO.Util.Translation.IRCategory("Options")]
    [IXLAVO.Util.Translation.IRDescription("When using the 'User Access' Category Filter Type, indicates the direction of access on the subject Door.")]
    public Direction AccessDirection { get; set; }

    [IXLAVO.Util.Translation.IRDisplayName("Access Result")]
    [IXLAVO.Util.Translation.IRCategory("Options")]
    [IXLAVO.Util.Translation.IRDescription("When using the 'User Access' Category Filter Type, indicates the result of access on the subject Door.")]
    public Result AccessResult { get; set; }

    /// <summary>
    /// Used only in Custom mode, where a review matches if the door appears anywhere in the
    /// review's Entities, not only as its first entity.
    /// </summary>
    [IXLAVO.Util.Translation.IRDisplayName("Custom Filter Categories")]
    [IXLAVO.Util.Translation.IRCategory("Options")]
    [IXLAVO.Util.Translation.IRDescription("When using the 'Custom' Category Filter Type, determines the custom set of Review Categories used to filter accepted Review.")]
    public List<ReviewBase.Transitions> CustomCategories { get; set; }

    /// <summary>
    /// For area subjects, Armed and Disarmed pick transitions through GetAreaTransitions, while
    /// UserEntered switches to matching location changes.
    /// </summary>
    [IXLAVO.Util.Translation.IRDescription("Determines the state change that can activate this trigger for Subject Areas.")]
    [IXLAVO.Util.Translation.IRDisplayName("State change to...")]
    [IXLAVO.Util.Translation.IRCategory("Options")]
    public AreaStateChange StateChange { get; set; }

    #endregion

    #region Enums

    /// <summary>
    /// Each enum's IRDescription text is the label EnumDescriptionTypeConverter returns, as
    /// ToString shows for AccessDirection and StateChange.
    /// </summary>
    [TypeConverter(typeof(EnumDescriptionTypeConverter))]
    public enum CategoryType
    {
      [IXLAVO.Util.Translation.IRDescription("User Access")]
      UserAccess,

      [IXLAVO.Util.Translation.IRDescription("Custom")]
      Custom
    }

    [TypeConverter(typeof(EnumDescriptionTypeConverter))]
    public enum Direction
    {
      [IXLAVO.Util.Translation.IRDescription("Exiting")]
      Exiting,

      [IXLAVO.Util.Translation.IRDescription("Entering")]
      Entering,

      [IXLAVO.Util.Translation.IRDescription("Any Direction")]
      AnyDirection
    }

    [TypeConverter(typeof(EnumDescriptionTypeConverter))]
    public enum Result
    {
      [IXLAVO.Util.Translation.IRDescription("Granted")]
      Granted,

      [IXLAVO.Util.Translation.IRDescription("Denied")]
      Denied,

      [IXLAVO.Util.Translation.IRDescription("Either")]
      Either
    }

    [TypeConverter(typeof(EnumDescriptionTypeConverter))]
    public enum AreaStateChange
    {
      [IXLAVO.Util.Translation.IRDescription("Armed")]
      Armed,

      [IXLAVO.Util.Translation.IRDescription("Disarmed")]
      Disarmed,

      [IXLAVO.Util.Translation.IRDescription("User Entered")]
      UserEntered,
    }

    #endregion

    public DoorAreaTrigger()
    {
      UserMatchMode = UserMatchModes.ContextSpecificUser;
    }

    // Hide Obj props from XmlSerializer
    public long m_obj_id
    {
      get
      {
        // A missing Subject reads as ID 0.
        return Subject?.ID ?? 0;
      }
      set
      {
        // The reference is created on demand, so XML holding only these elements still fills in
        // Subject, whichever of the ID and name arrives first.
        Subject ??= new SerializedEntityRef<Entity>();
        Subject.ID = value;
      }
    }

    /// <summary>
    /// Following XmlSerializer's ShouldSerialize naming pattern, returning false keeps m_obj_id out
    /// of written XML while it can still be read in.
    /// </summary>
    public bool ShouldSerializem_obj_id()
    {
      return false;
    }

    public string m_obj_name
    {
      get
      {
        var typedSubject = Subject;
        return typedSubject?.Name;
      }
      set
      {
        Subject ??= new SerializedEntityRef<Entity>();
        Subject.Name = value;
      }
    }

    public bool ShouldSerializem_obj_name()
    {
      return false;
    }

    public override bool IsPropertyVisible(string propertyName)
    {
      var subject = Subject?.StubValue;

      if ("m_numDoorsInList" == propertyName)
        return (subject is Door || subject is DoorList);

      if ("Door" == propertyName)
        return CategoryFilterType == CategoryType.Custom && (subject is Door || subject is DoorList);

      // Custom mode shows the CustomCategories list in place of AccessResult, since each applies
      // only in its own mode.
      if ("CustomCategories" == propertyName || "AccessResult" == propertyName)
        return (("CustomCategories" == propertyName) == (CategoryFilterType == CategoryType.Custom)) && (subject is Door || subject is DoorList);

      if ("StateChange" == propertyName)
        return subject is Area;

      return base.IsPropertyVisible(propertyName);
    }

    public override string TriggerType()
    {
      return "DoorAreaTrigger";
    }
        public override string ToString()
        {
            // The text depends on the subject's type. The door list text reports m_numDoorsInList,
            // which stays 0 until GenerateExpression has run.
            var objSubject = Subject?.StubValue;

            if (objSubject == null)
                return TS.TranslateFS("An item is reviewed");

            if (objSubject is Door)
                return TS.TranslateFS("{0} on {1}", EnumDescriptionTypeConverter.GetEnumDescription(AccessDirection), objSubject);

            if (objSubject is DoorList)
                return TS.TranslateFS("{0} on any of {1} ({2} doors)", EnumDescriptionTypeConverter.GetEnumDescription(AccessDirection), objSubject, m_numDoorsInList);

            // A location, or an area set to UserEntered, reads as a movement, matching the
            // LocationChange filter built for both.
            if (objSubject is Location || (objSubject is Area subjArea && StateChange == AreaStateChange.UserEntered ))
                return TS.TranslateFS("User Moves to a new position in {0}", objSubject);

            if(objSubject is Area)
                return TS.TranslateFS("Area is {0}: {1}", EnumDescriptionTypeConverter.GetEnumDescription(StateChange), objSubject);

            // Any other subject type falls through to a text naming that type.
            return TS.TranslateFS("Pin corrected required on card Reader: {0}", AttributeHelper.GetTypeName(objSubject.GetType(), false));
        }

    public override void LoadSettingsFrom(TriggerBase loadFrom)
    {
      base.LoadSettingsFrom(loadFrom);

      var lt = loadFrom as DoorAreaTrigger;
      if (lt == null)
        return;
      // Subject and CustomCategories are assigned by reference, so this trigger and loadFrom then
      // share the same objects.
      Subject = lt.Subject;
      CategoryFilterType = lt.CategoryFilterType;
      StateChange = lt.StateChange;
      AccessDirection = lt.AccessDirection;
      AccessResult = lt.AccessResult;
      CustomCategories = lt.CustomCategories;
    }

    public override void PrepareForUse(ORM.IDBObjectGetter dboGetter)
    {
      base.PrepareForUse(dboGetter);

      // Replaces the reference's value with the entity the getter loads for the subject's ID,
      // whose type is looked up from the ID itself, before the filter is built from it.
      if (Subject?.StubValue is Entity)
        Subject.SetValue(dboGetter.GetObject(EntityManager.GetEntityInfo(NaturalKey.GetEntityType(Subject.ID)).Type, Subject.ID) as Entity);

      GenerateDoorAreaFilterStack();
    }

    public void GenerateDoorAreaFilterStack()
    {
      FilterStack = GenerateExpression();
    }

    private IXLAVO.ORM.Criteria.FilterExpression GenerateExpression()
    {
      // Reset first so that only a door list subject leaves a non-zero count.
      m_numDoorsInList = 0;
      var sourceEntity = Subject?.Value;

      if (sourceEntity is Door)
      {
        // Custom mode matches the door in any entity slot of the review, while the preset mode
        // below requires it as the first entity.
        if (CategoryFilterType == CategoryType.Custom)
          return Filter.And(Filter.Contains(nameof(IXLAVO.Integriti.DbObjects.Review.Entities), Subject.ID), Filter.AnyOf(nameof(IXLAVO.Integriti.DbObjects.Review.Transition), CustomCategories));

        return Filter.And(Filter.Equal(nameof(ReviewBase.Entity_1_ID), Subject.ID), Filter.AnyOf(nameof(IXLAVO.Integriti.DbObjects.Review.Transition), GetDoorTransitions()));
      }
      if(sourceEntity is Location)
      {
        // We don't offer 20201 ("Location Enter") in the SubEntryTypeSelector - we want events that "Move to a new Location".
        return Filter.And(Filter.Equal(nameof(ReviewBase.Entity_1_ID), Subject.ID), Filter.Equal(nameof(IXLAVO.Integriti.DbObjects.Review.Transition), ReviewBase.Transitions.LocationChange));
      }

      if (sourceEntity is DoorList doorListEntity)
      {
        // A door list that is still new stops filter building with an exception instead of
        // filtering on its doors.
        if (doorListEntity.IsNew())
          throw new InvalidOperationException("The trigger can't be configured to use a new, unsaved door list");

        // The filter holds this copy of the list's door IDs, so later edits to the list apply only
        // once the filter is rebuilt.
        var doorIds = doorListEntity.Doors.Select(o => o.ID).ToList();
        m_numDoorsInList = doorIds.Count;

        if (CategoryFilterType == CategoryType.Custom)
          return Filter.And(
            Filter.CollectionContains(nameof(IXLAVO.Integriti.DbObjects.Review.Entities), doorIds),
            Filter.AnyOf(nameof(IXLAVO.Integriti.DbObjects.Review.Transition), CustomCategories));

        return Filter.And(
          Filter.AnyOf(nameof(ReviewBase.Entity_1_ID), doorIds),
          Filter.AnyOf(nameof(IXLAVO.Integriti.DbObjects.Review.Transition), GetDoorTransitions()));
      }

      if (sourceEntity is Area)
      {
        if (StateChange == AreaStateChange.UserEntered)
        {
          // We don't offer 20201 ("Area Enter") in the SubEntryTypeSelector - we want events that "Move to a new Area".
          return Filter.And(
           Filter.Equal(nameof(ReviewBase.Entity_1_ID), Subject.ID),
           Filter.Equal(nameof(IXLAVO.Integriti.DbObjects.Review.Transition), ReviewBase.Transitions.LocationChange));
        }

        return Filter.And(
          Filter.Equal(nameof(ReviewBase.Entity_1_ID), Subject.ID),
          Filter.AnyOf(nameof(IXLAVO.Integriti.DbObjects.Review.Transition), GetAreaTransitions()));
      }

      // Any other subject, including none, gets a filter that matches no review.
      return Filter.False();
    }

    private List<ReviewBase.Transitions> GetDoorTransitions()
    {
      // Granted and/or denied transitions are added according to AccessResult, then the opposite
      // direction's transitions are removed. For example, Either with Entering keeps every granted
      // and denied transition not in ExitingTransitions, while AnyDirection removes nothing.
      var transitions = new List<ReviewBase.Transitions>();
      if (AccessResult == Result.Granted || AccessResult == Result.Either)
      {
        transitions.AddRange(ReviewBase.GrantedTransitions);
      }
      if (AccessResult == Result.Denied || AccessResult == Result.Either)
      {
        transitions.AddRange(ReviewBase.DeniedTransitions);
      }
      if (AccessDirection == Direction.Entering)
        transitions = transitions.Except(ReviewBase.ExitingTransitions).ToList();
      else if (AccessDirection == Direction.Exiting)
       transitions = transitions.Except(ReviewBase.EnteringTransitions).ToList();

      return transitions;
    }

    private List<ReviewBase.Transitions> GetAreaTransitions()
    {
      // Armed adds both armed transitions and Disarmed adds one. UserEntered leaves the list
      // empty, though GenerateExpression handles that case before calling here.
      var transitions = new List<ReviewBase.Transitions>();
      if (StateChange == AreaStateChange.Armed)
      {
        transitions.Add(ReviewBase.Transitions.AreaArmed);
        transitions.Add(ReviewBase.Transitions.AreaArmed_24Hr);
      }
      if (StateChange == AreaStateChange.Disarmed)
      {
        transitions.Add(ReviewBase.Transitions.AreaDisArmed);
      }
      return transitions;
    }

  }
}
