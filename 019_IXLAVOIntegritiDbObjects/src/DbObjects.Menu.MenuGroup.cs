namespace IXLAVO.Integriti.DbObjects;

using IXLAVO.ORM.Mapping;
using IXLAVO.Util.Translation;

/// <summary>
/// Defines a group of menu permissions.
/// </summary>
public partial class MenuGroup : GlobalEntity
{
    #region Menu Group Actions and Flags

    /// <summary>
    /// Acknowledge all, clear sirens, and auto acknowledge on logon settings.
    /// </summary>
    #region messageAcknowledge

    /// <summary>
    /// The User is allowed to acknowledge all alarm messages. Disabling this option will prevent
    /// the User from seeing the alarm messages.
    /// </summary>
    [IRDisplayName("Ack All Messages")]
    [IRDescription("The User is allowed to acknowledge all alarm messages. Disabling this option will prevent the User from seeing the alarm messages.")]
    [IRCategory("Message Acknowledge")]
    [Column()]
    public bool AckAllMessages
    {
        get
        {
            // The public property names are mapped onto a generic numbered backing flag, so the
            // property-to-flag pairing (flag30 to flag37) must stay fixed for these columns to round-trip.
            return this.flag30;
        }

        set
        {
            this.flag30 = value;
        }
    }

    /// <summary>
    /// At the time of logon, automatically turn the sirens off for the areas that the user
    /// has permissions to.
    /// </summary>
    [IRDisplayName("Auto Sirens Off")]
    [IRDescription("At the time of logon, automatically turn the sirens off for the areas that the user has permissions to.")]
    [IRCategory("Message Acknowledge")]
    [Column()]
    public bool SirensOff
    {
        get
        {
            // This grants only areas the user has permission for, whereas AllSirensOff ignores
            // permissions. Both are independent columns, and nothing here stops them from being
            // set together.
            return this.flag31;
        }

        set
        {
            this.flag31 = value;
        }
    }

    /// <summary>
    /// At the time of logon, automatically turn the sirens off for all areas regardless
    /// of the user's permissions.
    /// </summary>
    [IRDisplayName("Auto All Sirens Off")]
    [IRDescription("At the time of logon, automatically turn the sirens off for all areas regardless of the user's permissions.")]
    [IRCategory("Message Acknowledge")]
    [Column()]
    public bool AllSirensOff
    {
        get
        {
            return this.flag32;
        }

        set
        {
            this.flag32 = value;
        }
    }

    /// <summary>
    /// When checked, area 'on key' lockouts are cleared when a user logs onto a keypad.
    /// </summary>
    [IRDisplayName("Clear area lockout(s) on logon")]
    [IRDescription("When checked, area 'on key' lockouts are cleared when a user logs onto a keypad.")]
    [IRCategory("Message Acknowledge")]
    [Column()]
    public bool ClearEnLog
    {
        get
        {
            // ClearEnLog is stored in flag33 even though its label speaks of area lockouts,
            // so go by the flag, not the name.
            return this.flag33;
        }

        set
        {
            this.flag33 = value;
        }
    }

    /// <summary>
    /// The User is allowed to acknowledge all alarm messages by pressing the '1' key on the terminal.
    /// </summary>
    [IRDisplayName("Allow Ack All")]
    [IRDescription("The User is allowed to acknowledge all alarm messages by pressing the '1' key on the terminal.")]
    [IRCategory("Message Acknowledge")]
    [Column()]
    public bool AllowAckAll
    {
        get
        {
            return this.flag34;
        }

        set
        {
            this.flag34 = value;
        }
    }
    #endregion

    /// <summary>
    /// Acknowledge all, clear sirens, and auto acknowledge on logon - EN additions
    /// </summary>
    #region messageAcknowledgeOptionsEN

    /// <summary>
    /// Refer EN50131 
    /// </summary>
    [IRDisplayName("Clear EN Alarm")]
    [IRDescription("Refer EN50131")]
    [IRCategory("EN: Message Acknowledge Options")]
    [Column()]
    public bool AckClearENAlarm
    {
        get
        {
            // Flags 35 to 37 hold the EN additions. Flag 36 sits between the two EN flags.
            return this.flag35;
        }

        set
        {
            this.flag35 = value;
        }
    }

    /// <summary>
    /// Unlike the other flags here, this column has no display name, description or category
    /// attribute, so it gets no translated label and no category in the property list.
    /// </summary>
    [Column()]
    public bool AckClearAnnunciate
    {
        get
        {
            return this.flag36;
        }

        set
        {
            this.flag36 = value;
        }
    }

    /// <summary>
    /// Refer EN50131
    /// </summary>
    [IRDisplayName("Clear EN Fault")]
    [IRDescription("Refer EN50131")]
    [IRCategory("EN: Message Acknowledge Options")]
    [Column()]
    public bool AckClearENFault
    {
        get
        {
            return this.flag37;
        }

        set
        {
            this.flag37 = value;
        }
    }
    #endregion
    #endregion

    /// <summary>
    /// The main constructor for the class.
    /// </summary>
    protected override void Preconstructor()
    {
        // The base setup runs first so that anything it initialises is in place before the child
        // objects below are created.
        base.Preconstructor();
        // A fresh flags object per instance, so that two menu groups never share review
        // classification state.
        this.ReviewClassification = new ReviewClassificationFlags();
        // Each menu group gets its own ActionGroups instance, so a newly built group never has a
        // null ActionGroup.
        this.ActionGroup = new ActionGroups();
    }
}
