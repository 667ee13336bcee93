namespace IXLAVO.Integriti.Client.UI.RepositoryItems
{
  using System;
  using System.ComponentModel;
  using System.Windows.Forms;
  using DevExpress.XtraEditors;
  using DevExpress.XtraEditors.Controls;
  using DevExpress.XtraEditors.Drawing;
  using DevExpress.XtraEditors.Repository;
  using DevExpress.XtraEditors.ViewInfo;
  using DevExpress.XtraEditors.Registrator;
  using System.Xml.Serialization;

  using IXLAVO.Util;

  using App.Schematics;

  /// <summary>
  /// Represents the repository item related to the <see cref="TimeZoneEdit"/> editor.
  /// </summary>
  [UserRepositoryItem("RegisterTimeZoneEdit")]
  public class RepositoryItemTimeZoneEdit : RepositoryItemComboBox
  {
    /// <summary>
    /// Identifies the unique name of the <see cref="TimeZoneEdit"/>.
    /// </summary>
    public const string TimeZoneEditName = "TimeZoneEdit";

    static RepositoryItemTimeZoneEdit() {
      RegisterTimeZoneEdit();
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="RepositoryItemTimeZoneEdit"/> class.
    /// </summary>
    public RepositoryItemTimeZoneEdit()
    {
      // Called from the constructor, so overrides run before a derived constructor's body.
      DetermineTimezones();
    }

    public override string EditorTypeName
    {
      get {
        return TimeZoneEditName;
      }
    }

    /// <summary>
    /// Registers this repository item and the related editor (<see cref="TimeZoneEdit"/>) in the global <see cref="EditorRegistrationInfo"/>.
    /// </summary>
    public static void RegisterTimeZoneEdit() {
      EditorRegistrationInfo.Default.Editors.Add(new EditorClassInfo(TimeZoneEditName, typeof(TimeZoneEdit), typeof(RepositoryItemTimeZoneEdit), typeof(ComboBoxViewInfo), new ButtonEditPainter(), true));
    }

    protected virtual void DetermineTimezones()
    {
      foreach (TimeZoneInfo ztzi in TimeZoneInfo.GetSystemTimeZones())
      {
			}
		}

        /// <inheridoc />
        public override void Assign(RepositoryItem item)
    {
      // Grouping the copy in BeginUpdate/EndUpdate sends one change notification instead of one
      // per property. The finally block keeps the update count balanced if Assign throws.
      BeginUpdate();
      try {
        base.Assign(item);
      }
      finally {
        EndUpdate();
      }
    }
  }

  /// <summary>
  /// Represents a <see cref="ComboBoxEdit">ComboBoxEdit</see> control
  /// that allows you to select a time span. You can create such an editor in designer or create an instance of this class directly in code.
  /// </summary>
  public class TimeZoneEdit : ComboBoxEdit
  {
    static TimeZoneEdit() {
      RepositoryItemTimeZoneEdit.RegisterTimeZoneEdit();
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="TimeZoneEdit"/> class.
    /// </summary>
    public TimeZoneEdit()
    {
      // Starts at zero, so the editor never holds a null value.
      fOldEditValue = fEditValue = new TimeSpan(0);
    }

        /// <inheridoc />
        public override string EditorTypeName
    {
      get {
        return RepositoryItemTimeZoneEdit.TimeZoneEditName;
      }
    }

    /// <summary>
    /// Gets the repository item that is owned by the corresponding editor.
    /// </summary>
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
    public RepositoryItemTimeZoneEdit Properties
    {
      get {
        return base.Properties as RepositoryItemTimeZoneEdit;
      }
    }

        /// <inheridoc />
        public override object EditValue
    {
      get {
        // A DateTime is read as a duration by its ticks. For example, 0001-01-02 00:00 becomes
        // 1.00:00:00.
        if (base.EditValue is DateTime) {
          return TimeSpan.FromTicks(((DateTime)base.EditValue).Ticks);
        } else if (base.EditValue == null) {
          // Null is reported as a zero span, so callers can always cast the result to TimeSpan.
          return new TimeSpan(0);
        }
        else
          return base.EditValue;
      }
      set {
        if (value is DateTime) {
          base.EditValue = new TimeSpan(((DateTime)value).Ticks);
        }
        else if (value is TimeSpan) {
          base.EditValue = value;
        }
        else if (value is string) {
          // Text goes through the lenient parser, which returns zero instead of throwing on bad
          // input.
          base.EditValue = TimeSpanParser.ParseTimeSpan((string)value);
        }
        else // go to a default.
          base.EditValue = new TimeSpan(0, 0, 0);
      }
    }
  }
}
