using System.ComponentModel;
using System.Linq;
using System.Xml.Serialization;
using App.Schematics;
using IXLAVO.Integriti.Scheduler.Actions;
using IXLAVO.Util;
using IXLAVO.Util.Translation;

namespace IXLAVO.Integriti.Client.UI.Modules.Widgets.Items
{
    /// <summary>
    /// Defines a widget item which can contain a button control.
    /// </summary>
    public class ActionButtonItem : ButtonItem
    {
        /// <summary>
        /// Initializes a new instance of the ActionButtonItem class.
        /// </summary>
        public ActionButtonItem()
            : base()
        {
        }

        [XmlIgnore]
        /// <summary>
        /// Action to execute when button is pressed
        /// </summary>
        [IRDescription("Sets the action to take when the button is pressed")]
        [IRDisplayName("Button Action")]
        [IRCategory("Settings")]
        public TaskAction ActionToExecute { get; set; }

        /// <summary>
        /// Gets and sets the serialized representation of the Action.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [XmlElement("ActionToExecute")]
        [Browsable(false)]
        public string ActionToExecuteSerialized
        {
            get
            {
                // A null action serializes as null so no ActionToExecute element carries a value.
                if (ActionToExecute == null)
                    return null;

                return SerializeHelper.SerializeItem(ActionToExecute);
            }
            // Setting this replaces ActionToExecute with the deserialized action.
            set
            { ActionToExecute = SerializeHelper.DeserializeItem<TaskAction>(value); }
        }

        /// <summary>
        /// Handles any event specific behaviour when the button is clicked.
        /// </summary>
        protected override void OnButtonClick()
        {
            // Without a current context or a configured action, the click does nothing and no
            // message is recorded.
            if (ContextCache.CurrentContext == null || ActionToExecute == null) return;

            // External-program actions marked ExecuteLocally run on this client with the session
            // context, in addition to the full action sent to the service below.
            foreach (RunExternalProgramTaskAction action in ActionToExecute.GetFlattenedChildren().OfType<RunExternalProgramTaskAction>().Where(child => child.ExecuteLocally))
            {
                TaskAction.ExecuteAction(action, ClientContext.ClientSession.CreateContext());
            }

            // The fallback to the session context never applies here because CurrentContext was
            // checked non-null above.
            ClientContext.ClientSession.Services.UtilityServices.RunTaskActionNow(ActionToExecuteSerialized, (IXLAVO.Integriti.DbObjects.Contexts.ContextBase)ContextCache.CurrentContext ?? ClientContext.ClientSession.CreateContext());

            AddResponseMessage(TS.TranslateFS("Operator {0} pressed button {1}", ClientContext.ClientSession.CurrentOperator.Name, this.ButtonLabel));
        }
    }
}
