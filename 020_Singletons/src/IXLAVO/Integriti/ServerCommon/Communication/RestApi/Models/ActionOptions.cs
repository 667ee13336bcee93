/*
 * Request option models that turn REST API input into DbObjects action records for amnesty, input
 * triggering and isolation, door override, override removal and door access. Most CreateAction
 * methods ask DbObjects.Action.CreateAction for a fresh action of a fixed ActionType, cast it to
 * the matching subclass, then copy the target entity and option values onto it; those casts rely
 * on the factory returning that subclass for that type. Nested option enums are cast straight to
 * ActionPredicate, so their numeric values must line up with the predicate values. The option
 * classes that implement IDocDescriptionProvider document themselves from their own current
 * property values, and their GetSampleXmlDoc always throws NotSupportedException.
 */
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.ServerCommon.Communication.RestApi.Controllers;
using IXLAVO.Integriti.ServerCommon.Communication.RestApi.ContentGenerator;
using IXLAVO.Util.Translation;
using Singletons;
using System;
using System.Xml.Linq;

namespace IXLAVO.Integriti.ServerCommon.Communication.RestApi.Models
{
    /// <summary>
    /// Base for options whose action type is chosen by the caller rather than fixed by the class;
    /// Action is optional command text and Time a duration in seconds.
    /// </summary>
    public abstract class ActionOptions
    {
        protected ActionOptions()
        {

        }

        public String Action { get; set; }
        public int Time { get; set; }
        /// <summary>
        /// Builds an action of the given type; when Action is null or empty OnAssert is left as the
        /// factory set it, otherwise the text is parsed by ActionCommands.ParseActionPredicate,
        /// which also receives the action type.
        /// </summary>
        public DbObjects.Action CreateAction(ActionType actionType)
        {

            var action = DbObjects.Action.CreateAction(actionType);
            if (!String.IsNullOrEmpty(this.Action))
            {
                var actionType2 = global::Singletons.ActionCommands.ParseActionPredicate(this.Action, actionType);
                action.OnAssert = actionType2;
            }
            // The option's Time value is the action's time parameter in seconds, so Time = 90
            // gives 00:01:30.
            action.SetPrimaryTimeParameter(TimeSpan.FromSeconds(this.Time));

            return action;

        }
    }

    public class GrantAmnestyActionOptions : IDocDescriptionProvider
    {
        /// <summary>
        /// These values are cast directly to ActionPredicate in CreateAction, so renumbering them
        /// changes which predicate is stored on the action.
        /// </summary>
        public enum GrantAmnestyActions
        {
            GrantAmnesty = 1,
            DenyAmnesty = 2
        }
        [IRDescription("The Grant Amnesty Action to perform")]
        public GrantAmnestyActions GrantAmnestyAction { get; set; } = GrantAmnestyActions.GrantAmnesty;

        /// <summary>
        /// The amnesty is tied to the given user through the User property; no Entity is assigned,
        /// unlike the input and door options.
        /// </summary>
        public DbObjects.GrantAmnestyAction CreateAction(IXLAVO.Integriti.DbObjects.User user)
        {

            DbObjects.Action action = DbObjects.Action.CreateAction(ActionType.GrantAmnesty);


            // The explicit cast throws InvalidCastException if the factory does not return a
            // GrantAmnestyAction for ActionType.GrantAmnesty.
            var grantAmnestyAction = (DbObjects.GrantAmnestyAction)action;
            grantAmnestyAction.OnAssert = (ActionPredicate)this.GrantAmnestyAction;
            grantAmnestyAction.User = user;

            return grantAmnestyAction;
        }
        /// <summary>
        /// Documentation is built from this instance, so the property values it holds at call time
        /// appear in the generated description.
        /// </summary>
        public DocContent GenerateDescription(string description, DocController docController, ApiCategories.ApiCategory apiCatagory, DbObjectXmlReader serializer)
        {
            return DocBuilder.CreateObjectDoc(this, description, null, docController, serializer);
        }
        public XElement GetSampleXmlDoc(DbObjectXmlReader serializer)
        {
            throw new NotSupportedException();
        }
    }

    public class TriggerInputActionOptions : IDocDescriptionProvider
    {
        public enum TriggerInputActions
        {
            Trigger = 1,
            Restore = 2
        }
        [IRDescription("The Trigger Input Action to perform")]
        public TriggerInputActions TriggerInputAction { get; set; } = TriggerInputActions.Trigger;

        [IRDescription("The Input state to be triggered.")]
        public GlobalState InputState { get; set; }

        /// <summary>
        /// Create the action
        /// </summary>
        /// <param name="input"></param>
        /// <returns></returns>
        public DbObjects.TriggerInputAction CreateAction(Input input)
        {
            DbObjects.Action action = DbObjects.Action.CreateAction(ActionType.TriggerInput);

            var triggerInputAction = (DbObjects.TriggerInputAction)action;
            triggerInputAction.Entity = input;
            // InputState is copied unchecked; if the request never set it, the action gets the
            // enum's default value.
            triggerInputAction.InputState = this.InputState;
            triggerInputAction.OnAssert = (ActionPredicate)this.TriggerInputAction;

            return triggerInputAction;
        }
        public DocContent GenerateDescription(string description, DocController docController, ApiCategories.ApiCategory apiCatagory, DbObjectXmlReader serializer)
        {
            // InputState is reset to None before documenting, which overwrites any value already
            // set on this instance.
            this.InputState = GlobalState.None;
            return DocBuilder.CreateObjectDoc(this, description, null, docController, serializer);
        }
        public XElement GetSampleXmlDoc(DbObjectXmlReader serializer)
        {
            throw new NotSupportedException();
        }
    }

    public class IsolateInputActionOptions : IDocDescriptionProvider
    {
        /// <summary>
        /// As with the other option enums, 1 and 2 are cast to ActionPredicate, so these numbers
        /// carry meaning.
        /// </summary>
        public enum IsolateInputActions
        {
            Isolate = 1,
            DeIsolate = 2
        }
        [IRDescription("The Isolate Input Action to perform")]
        public IsolateInputActions IsolateInputAction { get; set; } = IsolateInputActions.Isolate;

        /// <summary>
        /// Create the action
        /// </summary>
        /// <param name="inputObject"></param>
        /// <returns></returns>
        public DbObjects.IsolateAction CreateAction(Input inputObject)
        {
            DbObjects.Action action = DbObjects.Action.CreateAction(ActionType.Isolate);

            var isolateInputAction = (IsolateAction)action;
            isolateInputAction.Entity = inputObject;
            isolateInputAction.OnAssert = (ActionPredicate)this.IsolateInputAction;

            return isolateInputAction;
        }
        public DocContent GenerateDescription(string description, DocController docController, ApiCategories.ApiCategory apiCatagory, DbObjectXmlReader serializer)
        {
            return DocBuilder.CreateObjectDoc(this, description, null, docController, serializer);
        }
        public XElement GetSampleXmlDoc(DbObjectXmlReader serializer)
        {
            throw new NotSupportedException();
        }

    }

    public class OverrideDoorActionOptions : IDocDescriptionProvider
    {
        /// <summary>
        /// Cast to ActionPredicate in CreateAction, so OverrideLocked and OverrideUnlocked must
        /// keep the values 1 and 2.
        /// </summary>
        public enum OverrideDoorActions
        {
            OverrideLocked = 1,
            OverrideUnlocked = 2
        }
        [IRDescription("The Door Override Action to Perform")]
        public OverrideDoorActions OverrideDoorAction { get; set; } = OverrideDoorActions.OverrideLocked;

        public DbObjects.DoorAction CreateAction(Door door)
        {
            DbObjects.Action action = DbObjects.Action.CreateAction(ActionType.Door);

            var doorOverrideAction = (DoorAction)action;
            doorOverrideAction.Entity = door;
            // The Override genre together with the predicate from OverrideDoorAction decides
            // whether the door is forced locked or unlocked.
            doorOverrideAction.Genre = DoorActionGenre.Override;
            doorOverrideAction.OnAssert = (ActionPredicate)this.OverrideDoorAction;

            return doorOverrideAction;
        }
        public DocContent GenerateDescription(string description, DocController docController, ApiCategories.ApiCategory apiCatagory, DbObjectXmlReader serializer)
        {
            return DocBuilder.CreateObjectDoc(this, description, null, docController, serializer);
        }
        public XElement GetSampleXmlDoc(DbObjectXmlReader serializer)
        {
            throw new NotSupportedException();
        }

    }
    public class RemoveDoorOverrideActionOptions
    {
        public DbObjects.DoorAction CreateAction(Door door)
        {
            // Removing an override needs no options: it is always a Door action of genre Resume
            // with the fixed Undo predicate.
            DbObjects.DoorAction removeDoorOverrideAction = (DoorAction)DbObjects.Action.CreateAction(ActionType.Door);
            removeDoorOverrideAction.Entity = door;
            removeDoorOverrideAction.Genre = DoorActionGenre.Resume;
            removeDoorOverrideAction.OnAssert = ActionPredicate.Undo;

            return removeDoorOverrideAction;
        }
    }

    public class GrantAccessActionOptions : IDocDescriptionProvider
    {
        [IRDescription("Time in seconds to keep the door unlocked.")]
        public int UnlockSeconds { get; set; }
        [IRDescription("If true, access will be granted even if the Door has been overridden.")]
        [VersionAttribute(3)]
        public bool ForceEvenIfOverridden { get; set; }


        public DbObjects.DoorAction CreateAction(Door door)
        {
            DbObjects.DoorAction forceAccessAction = (DoorAction)DbObjects.Action.CreateAction(ActionType.Door);
            forceAccessAction.Entity = door;
            // ForceEvenIfOverridden true selects the ForceEvenIfOverridden genre, so access is
            // granted even while an override is active; false selects Normal.
            forceAccessAction.Genre = this.ForceEvenIfOverridden ? DoorActionGenre.ForceEvenIfOverridden : DoorActionGenre.Normal;
            // The predicate is always Do here; unlike the override options, no enum chooses it.
            forceAccessAction.OnAssert = ActionPredicate.Do;
            // UnlockSeconds is converted without a range check, so UnlockSeconds = 30 gives an
            // unlock time of 00:00:30.
            forceAccessAction.UnlockTime = TimeSpan.FromSeconds(this.UnlockSeconds);

            return forceAccessAction;
        }

        public DocContent GenerateDescription(string description, DocController docController, ApiCategories.ApiCategory apiCatagory, DbObjectXmlReader serializer)
        {
            // Example values of 30 seconds and no forcing are written onto this instance before
            // documenting, replacing anything the caller set.
            this.UnlockSeconds = 30;
            this.ForceEvenIfOverridden = false;
            return DocBuilder.CreateObjectDoc(this, description, null, docController, serializer);
        }
        public XElement GetSampleXmlDoc(DbObjectXmlReader serializer)
        {
            throw new NotSupportedException();
        }
    }
}
