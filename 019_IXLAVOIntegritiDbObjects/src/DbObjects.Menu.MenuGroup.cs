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
            // property-to-flag pairing (01 to 08) must stay fixed for these columns to round-trip.
            return this.optionFlag01;
        }

        set
        {
            this.optionFlag01 = value;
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
            return this.optionFlag02;
        }

        set
        {
            this.optionFlag02 = value;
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
            return this.optionFlag03;
        }

        set
        {
            this.optionFlag03 = value;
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
            // ClearEnLog is stored in optionFlag04 even though its label speaks of area lockouts,
            // so go by the flag, not the name.
            return this.optionFlag04;
        }

        set
        {
            this.optionFlag04 = value;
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
            return this.optionFlag05;
        }

        set
        {
            this.optionFlag05 = value;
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
            // Flags 06 to 08 hold the EN additions. Flag 07 sits between the two EN flags.
            return this.optionFlag06;
        }

        set
        {
            this.optionFlag06 = value;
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
            return this.optionFlag07;
        }

        set
        {
            this.optionFlag07 = value;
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
            return this.optionFlag08;
        }

        set
        {
            this.optionFlag08 = value;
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
