/*
 * Edits one filter condition made of a property chosen in a selector, an operator and zero or more
 * argument values. Setting DataSource, directly or through Load or SetupUI, unwraps the incoming
 * expression into data and calls ConfigureEditor. That fills the property selector and calls
 * BuildValueControl, which rebuilds the date-part combo, the operator combo and the value editors
 * in flowLayoutPanel1 whenever the property, operator or date part changes. Reading DataSource
 * goes the other way: it rebuilds data from the selected property, Operator and the controls in
 * valueControls. The result is wrapped in a LateBoundExpression when the ask-at-runtime button is
 * checked. The operator, date part and period are kept in fields rather than read back from
 * combos, so handlers update those fields before rebuilding.
 */
#region

using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraLayout;
using Microsoft.VisualBasic;
using IXLAVO.Integriti.Client.UI.RepositoryItems;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Logging;
using IXLAVO.ORM;
using IXLAVO.ORM.Criteria;
using IXLAVO.ORM.Engine;
using IXLAVO.Util;

#endregion

namespace App.Schematics
{
  /// <summary>
  /// Through IDbObjectCollection a host calls SetupUI to load a filter and ApplyPanel to write the
  /// entered condition back.
  /// </summary>
  public class PropertyExpressionFilterEditor : XtraUserControl, IDbObjectCollection
  {
    #region Variables

    /// <summary>
    /// When set, its GetProperties(TargetType) supplies the selector's properties in place of
    /// DBObjectTypeInfo metadata.
    /// </summary>
    private TypeDescriptorBase comboItemProvider = null;
    /// <summary>
    /// The expression being edited; each read of DataSource replaces it with a newly built
    /// instance.
    /// </summary>
    private PropertyExpression data;
    /// <summary>
    /// Names of the properties the selector may offer; null or empty means no restriction.
    /// </summary>
    private string[] descriptorsInclude = null;
    /// <summary>
    /// Controls whose values become arguments, in the order they were added; combos and separator
    /// labels added with excludeFromValues are not in it. For AnyOf and NoneOf only index 0 is
    /// read.
    /// </summary>
    private List<Control> valueControls = new List<Control>();
    private Type targetType = null;
    /// <summary>
    /// Compared with the current property type so that BuildValueControlsForType can skip
    /// rebuilding when neither the type nor the editor count changed.
    /// </summary>
    private Type lastPropertyType = null;
    /// <summary>
    /// Backing field for Operator; while null, Operator reads as the default OperatorType value.
    /// </summary>
    private OperatorType? dynamicOperator;
    /// <summary>
    /// The value Operator held before its latest assignment. Builders use it to decide whether
    /// existing arguments survive a switch between operator families; null means there was no
    /// earlier operator, so arguments are kept.
    /// </summary>
    private OperatorType? lastOperatorType;
    private DatePartType dynamicPartType;
    private TimePeriods dynamicTimeEnum;
    /// <summary>
    /// Number of value editors built by BuildValueControlsForType; ClearControls resets it to 0.
    /// </summary>
    private Int32 dynamicValueCount = 0;
    /// <summary>
    /// The hosting editor; when non-null the delete button is shown and OnPaint asks it whether
    /// this row is pressed.
    /// </summary>
    private FilterExpressionEditor subExpressionEditor = null;
    /// <summary>
    /// True while the DataSource setter runs, so checking the deferral button from
    /// EnsurePropertyExpression does not open the prompt-text input box.
    /// </summary>
    private bool updatingEditor = false;
    /// <summary>
    /// Prompt text placed on the LateBoundExpression; it is loaded from an incoming late-bound
    /// filter and replaced through the input box.
    /// </summary>
    private string overridenPromptText;

    #endregion

    #region IDbObjectCollection Members

    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public TypeDescriptorBase ComboItemProvider
    {
      get => comboItemProvider;
      set => comboItemProvider = value;
    }

    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public FilterExpression DataSource
    {
      // Each read rebuilds data from the controls and may throw when no property is selected or
      // the category list is empty.
      get
      {
        // Nothing has been loaded yet, so null is returned unchanged.
        if (data == null)
        {
          return data;
        }

        if (cboProperties.EditValue == null)
        {
          throw new NullReferenceException(TS.Translate("Filter rows require a valid property"));
        }

        // The selector's ValueType is PropertyDescriptorType, so its EditValue is expected to be a
        // descriptor here.
        PropertyDescriptor pdEdited = (PropertyDescriptor)cboProperties.EditValue;

        data.PropertyName = pdEdited.Name;
        data.OperatorType = Operator;

        //This handles multi-set filtering (IN and NOT IN)
        if (data.OperatorType == OperatorType.AnyOf || data.OperatorType == OperatorType.NoneOf)
        {
          // These cases are built with a checked combo, so the arguments come from its checked
          // values. Example: WeekDay on a DateTime property was built from a DayOfWeek descriptor,
          // which is an enum.
          if ((pdEdited.PropertyType.IsEnum && !pdEdited.PropertyType.Equals(typeof(ReviewBase.Transitions))) || (PartType == DatePartType.WeekDay && Misc.IsAnyDateTimeType(pdEdited.PropertyType)))
          {
            List<object> values = (valueControls[0] as CheckedComboBoxEdit).Properties.Items.GetCheckedValues();
            data.Args = new ParameterCollection(values);
          }
          else
          {
            // Otherwise the first control is the list-holding ButtonEdit or the transitions
            // editor, and its EditValue is used as the argument list.
            var valueControl = valueControls[0] as BaseEdit;
            var editvalue = ((IList)valueControl.EditValue);
            if (editvalue == null && pdEdited.PropertyType.Equals(typeof(ReviewBase.Transitions)))
            {
              throw new Exception(TS.TranslateFS("AnyOf {0} Filter cannot contain all Categories.", new object[] { pdEdited.DisplayName }));
            }

            data.Args = new ParameterCollection(editvalue);
          }
        }

        //This handles all other operators
        else
        {
          // Every BaseEdit in valueControls becomes one argument, in order. Example: Between on an
          // int property with spin values 5 and 10 (decimals) gives the ints 5 and 10 through
          // ConvertType.
          data.Args = new ParameterCollection(valueControls.OfType<BaseEdit>().Select(c => ConvertType(c.EditValue, pdEdited.PropertyType)));
        }

        // make sure property expression is correct type here, may allow op to alter it.
        if (DatePartPropertyExpression.IsValidDatePart(data.OperatorType, pdEdited.PropertyType))
        {
          data = new DatePartPropertyExpression(PartType, data.PropertyName, data.OperatorType, data.Args);
        }
        else
        {
          data = new PropertyExpression(data.PropertyName, data.OperatorType, data.Args);
        }

        // Dynamic time operators are rebuilt once more to carry the period and part type; their
        // arguments hold only the count.
        if (data.OperatorType == OperatorType.RecentTime 
            || data.OperatorType == OperatorType.SubsequentTime 
            || data.OperatorType == OperatorType.PreviousTime)
        {
          data = new DynamicTimePropertyExpression(DynamicTimeEnumValue, PartType, data.PropertyName, data.OperatorType, data.Args);
        }

        if (chkDeferToRuntime.Checked)
        {
          // data stays unwrapped; only the returned value carries the late-bound wrapper and
          // prompt text.
          return new LateBoundExpression(data, GetType(), TargetType)
          {
            PromptText = overridenPromptText
          };
        }

        return data;
      }

      set
      {
        try
        {
          // The flag suppresses the prompt dialog while loading; the finally block clears it even
          // when ConfigureEditor throws.
          updatingEditor = true;
          data = EnsurePropertyExpression(value);

          ConfigureEditor();
        }
        finally
        {
          updatingEditor = false;
        }
      }
    }

    /// <summary>
    /// Returns the value unchanged when no conversion applies or when Convert.ChangeType fails;
    /// failures are logged as warnings.
    /// </summary>
    private object ConvertType(object value, Type destinationType)
    {
      if (!ShouldConvert(value, destinationType))
      {
        return value;
      }

      try
      {
        return Convert.ChangeType(value, destinationType);
      }
      catch (Exception ex)
      {
        Log.WriteException(LogLevel.WARNING, ex, "Unable to convert filter value");
        return value;
      }
    }

    /// <summary>
    /// Only non-null IConvertible values that are not already assignable are converted, and never
    /// toward date-time types. Example: decimal 3 for an int property converts, while a DateTime
    /// for a DateTime property does not.
    /// </summary>
    private bool ShouldConvert(object value, Type destinationType)
    {
      return ((value != null)
              && !destinationType.IsAssignableFrom(value.GetType())
              && value is IConvertible
              && !Misc.IsAnyDateTimeType(destinationType));
    }

    /// <summary>
    /// Accepts a PropertyExpression as is, unwraps a LateBoundExpression's DefaultExpression and
    /// restores its prompt text, and otherwise starts from an empty PropertyExpression. The
    /// deferral button is only ever checked here, never cleared.
    /// </summary>
    private PropertyExpression EnsurePropertyExpression(FilterExpression filter)
    {
      PropertyExpression retVal = filter as PropertyExpression ?? new PropertyExpression();

      LateBoundExpression boundExpression = filter as LateBoundExpression;
      if (boundExpression != null)
      {
        retVal = boundExpression.DefaultExpression as PropertyExpression ?? new PropertyExpression();
        overridenPromptText = boundExpression.PromptText;
        chkDeferToRuntime.Checked = true;
      }

      return retVal;
    }

    private void ConfigureEditor()
    {
      // Later builders cast data.Args to ArrayList, so it must exist before any control is built.
      if (data.Args == null)
      {
        data.Args = new ParameterCollection();
      }

      // Assigning Operator before building makes lastOperatorType hold the previous value, which
      // the builders consult.
      Operator = data.OperatorType;

      if (data is DatePartPropertyExpression)
      {
        PartType = ((DatePartPropertyExpression)data).PartType;
      }

      if (data is DynamicTimePropertyExpression)
      {
        DynamicTimeEnumValue = ((DynamicTimePropertyExpression)data).Period;
      }

      // If no ComboItemProvider has been set and no fields are listed, let the selector offer the properties of the target type.
      if (ComboItemProvider == null && (descriptorsInclude == null || !descriptorsInclude.Any()))
      {
        cboProperties.Properties.ReferenceType = TargetType;
      }
      else
      {
        // Add the combo using the ComboItemProvider if it is set, or the metainfo for the Type as default.
        IEnumerable<PropertyDescriptor> props = ComboItemProvider?.GetProperties(TargetType) ?? DBObjectTypeInfo.Get(TargetType).Properties;
        if (descriptorsInclude != null && descriptorsInclude.Any())
        {
          // Keeps the source order of props and drops names not in the list.
          cboProperties.Properties.Descriptors = props.Where(c => descriptorsInclude.Contains(c.Name)).ToList();
        }
        else
        {
          cboProperties.Properties.Descriptors = props;
        }
      }

      // The property name is handed to the selector; BuildValueControl returns early unless the
      // selector's EditValue then holds a PropertyDescriptor.
      cboProperties.EditValue = data.PropertyName;
      // Changing EditValue may already have rebuilt the controls through Update_DependentControls;
      // this call covers the case where the value did not change.
      BuildValueControl();
    }

    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public Type TargetType
    {
      get => targetType;

      set => targetType = value;
    }

    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public OperatorType Operator
    {
      get => this.dynamicOperator.GetValueOrDefault();
      // Every assignment, even of the same value, shifts the old value into lastOperatorType.
      // Example: AnyOf then RecentTime leaves lastOperatorType as AnyOf, so
      // BuildDynamicTimeControls clears the arguments.
      set
      {
        this.lastOperatorType = this.dynamicOperator;
        dynamicOperator = value;
      }
    }

    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public DatePartType PartType
    {
      get => dynamicPartType;
      set
      { dynamicPartType = value; }
    }

    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public TimePeriods DynamicTimeEnumValue
    {
      get => dynamicTimeEnum;
      set { dynamicTimeEnum = value; }
    }

    #endregion

    #region Events

    /// <summary>
    /// Raised by OnDeleteRow before the host removes this row.
    /// </summary>
    public event EventHandler RowDeleted;

    #endregion

    #region Event Handlers

    public SimpleButton DeleteRowButton
    {
      get => this.btnDelRow;
    }

    /// <summary>
    /// Called when the selected property changes; rebuilds every control to the right of the
    /// selector.
    /// </summary>
    private void Update_DependentControls(object sender, EventArgs e)
    {
      BuildValueControl();
    }

    private void UpdateOperator_DependentControls(object sender, EventArgs e)
    {
      if (sender is ComboBoxEdit)
      {
        // The operator is stored before rebuilding because the builders read Operator, not the
        // combo.
        Operator = (OperatorType)((ComboBoxEdit)sender).EditValue;
      }

      BuildValueControl();
    }

    private void UpdateDatePart_DependentControls(object sender, EventArgs e)
    {
      if (sender is ComboBoxEdit)
      {
        PartType = (DatePartType)((ComboBoxEdit)sender).EditValue;
      }

      BuildValueControl();
    }

    /// <summary>
    /// Only the period field changes; no editor depends on it, so nothing is rebuilt.
    /// </summary>
    private void UpdateTimePeriod_DependentControlds(object sender, EventArgs e)
    {
      if (sender is ComboBoxEdit)
      {
        DynamicTimeEnumValue = (TimePeriods)((ComboBoxEdit)sender).EditValue;
      }
    }

    #endregion

    #region Internal Methods

    /// <summary>
    /// Clears and rebuilds the date-part combo, the operator combo and the value editors. Errors
    /// are logged and shown in a message box instead of propagating.
    /// </summary>
    private void BuildValueControl()
    {
      try
      {
        // Without a selected property or loaded data there is nothing to build; DBNull is treated
        // like null.
        if (cboProperties.EditValue == null
            || cboProperties.EditValue is DBNull
            || data == null)
        {
          return;
        }

        // remove previous controls and clear the list of valuecontrols.
        ClearControls();

        PropertyDescriptor pdEdited = cboProperties.EditValue as PropertyDescriptor;
        // if cboPropertySelector doesnt have a propertydescriptor assigned, quit.
        if (pdEdited == null)
        {
          return;
        }

        // The date-part combo is decided from the current Operator before ShowOperatorControl may
        // replace that operator.
        ShowDatePartControl(pdEdited);

        ShowOperatorControl(pdEdited);

        // Runs after ShowOperatorControl so it sees the operator that the operator combo settled
        // on.
        BuildValueControlsForOperator(pdEdited);

        // Moves focus to the first value editor, if any.
        valueControls.FirstOrDefault()?.Focus();
      }
      catch (Exception ex)
      {
        Log.WriteException(LogLevel.WARNING, ex, "Error updating filter");
        XtraMessageBox.Show(TS.Translate(ex.Message), TS.Translate("Error updating filter"));
      }
    }

    /// <summary>
    /// Number of value editors per operator for BuildValueControlsForType: 2 for Between and
    /// NotBetween, 0 for IsNull, IsNotNull and Today, 1 otherwise.
    /// </summary>
    private int GetControlCountForDates()
    {
      switch (Operator)
      {
        case OperatorType.Between:
        case OperatorType.NotBetween:
          return 2;
        case OperatorType.IsNull:
        case OperatorType.IsNotNull:
        case OperatorType.Today:
          return 0;
        default:
          return 1;
      }
    }

    /// <summary>
    /// Separator labels placed between value editors; entry i-1 goes before editor i, so two
    /// editors get one " and " label.
    /// </summary>
    public List<String> GetValueSeparators()
    {
      switch (Operator)
      {
        case OperatorType.Between:
        case OperatorType.NotBetween:
          return new List<String>() {TS.Translate(" and ")};
        default:
          return new List<String>() { };
      }
    }

    private void BuildValueControlsForOperator(PropertyDescriptor pdEdited)
    {
      // For a valid date part the editor follows the part, not the property. Example: Month on a
      // DateTime property yields a MonthOfYear descriptor and so an enum editor.
      if (DatePartPropertyExpression.IsValidDatePart(Operator, pdEdited.PropertyType))
      {
        pdEdited = GetPropertyForDatePart();
      }

      switch (Operator)
      {
        case OperatorType.CollectionContains:
        case OperatorType.All:
          BuildSubFilterControl(pdEdited);
          return;
        case OperatorType.AnyOf:
        case OperatorType.NoneOf:
          SetupControlsForMultiType(pdEdited);
          return;
        case OperatorType.SubsequentTime:
        case OperatorType.RecentTime:
        case OperatorType.PreviousTime:
          BuildDynamicTimeControls();
          return;
        default:
          BuildValueControlsForType(pdEdited);
          return;
      }
    }

    /// <summary>
    /// Removes every control from the flow panel, the combos included, and resets the editor count
    /// so BuildValueControlsForType rebuilds.
    /// </summary>
    private void ClearControls()
    {
      flowLayoutPanel1.Controls.Clear();
      valueControls.Clear();
      dynamicValueCount = 0;
    }

    /// <summary>
    /// Maps the date part to a descriptor for the value editor: Date without time, Time only,
    /// numeric parts as int, Month and WeekDay as their enums. All falls through to the selected
    /// property.
    /// </summary>
    private PropertyDescriptor GetPropertyForDatePart()
    {
      switch (PartType)
      {
        case DatePartType.All:
          break;
        case DatePartType.Date:
          return new TypePropertyDescriptor(typeof(DateTime), new Attribute[] { new DateEditorAttribute { EditTime = false } });
        case DatePartType.Time:
          return new TypePropertyDescriptor(typeof(DateTime), new Attribute[] { new TimeEditorAttribute() });
        case DatePartType.Year:
        case DatePartType.Quarter:
        case DatePartType.Week:
        case DatePartType.Day:
        case DatePartType.Hour:
        case DatePartType.Minute:
          return new TypePropertyDescriptor(typeof(int));
        case DatePartType.Month:
          return new TypePropertyDescriptor(typeof(MonthOfYear));
        case DatePartType.WeekDay:
          return new TypePropertyDescriptor(typeof(System.DayOfWeek));
      }

      return cboProperties.EditValue as PropertyDescriptor;
    }

    /// <summary>
    /// Three builders: a transitions editor, a checked combo for other enums, or a ButtonEdit that
    /// opens the collection dialog.
    /// </summary>
    private void SetupControlsForMultiType(PropertyDescriptor pdEdited)
    {
      if (pdEdited.PropertyType.Equals(typeof(ReviewBase.Transitions)))
      {
        this.CategoryEditorControl(pdEdited);
      }
      else if (pdEdited.PropertyType.IsEnum)
      {
        this.EnumMultiCheckedEditorControl(pdEdited);
      }
      else
      {
        var values = new ArrayList();
        Type realValueType = pdEdited.PropertyType;

        // attempt to resolve an ORM object property type from the DB info
        if (pdEdited.ComponentType.IsSubclassOf(typeof(DBObject)))
        {
          // For ORM objects the mapped target type replaces the descriptor's type, so foreign keys
          // resolve to the related object type.
          ORMPropertyInfo dbPropertyInfo = ORMTypeInfo.Get(pdEdited.ComponentType).GetPropertyInfo(pdEdited.Name);
          if (dbPropertyInfo != null)
          {
            realValueType = dbPropertyInfo.TargetType;
          }
          else if (pdEdited.Name.StartsWith("^<"))
          {
            realValueType = pdEdited.PropertyType;
          }
        }

        // Existing arguments are reloaded only when some exist and the previous operator was
        // absent, AnyOf or NoneOf. Example: switching from Equal to AnyOf starts with an empty
        // list.
        if (((ArrayList)data.Args).Count > 0 && realValueType != null)
        {
          if (!lastOperatorType.HasValue || lastOperatorType == OperatorType.AnyOf || lastOperatorType == OperatorType.NoneOf)
          {
            // Avoid lazy fetching some entities ... specifically FK's of the type we're searching for.
            if (typeof(DBObject).IsAssignableFrom(realValueType))
            {
              // Arguments are compared against the related type's primary key type to pick out
              // stored IDs.
              Type primaryKeyType = ORMTypeInfo.Get(realValueType).PrimaryKey.TargetType;

              IEnumerable<object> fromArgs = ((ArrayList)data.Args).ToArray().Where(arg => primaryKeyType.IsAssignableFrom(arg.GetType()));

              // All matching objects are fetched in one query on ID instead of one lookup per
              // argument.
              values.AddRange(ClientContext.ClientSession.DataServices.CreateQuery(realValueType).Where(Filter.AnyOf("ID", fromArgs)).List());
            }
            else
            {
              // Plain values are kept only when non-null and assignable to the descriptor's
              // property type.
              foreach (object o in (ArrayList)data.Args)
              {
                if (o != null && pdEdited.PropertyType.IsAssignableFrom(o.GetType()))
                {
                  values.Add(o);
                }
              }
            }
          }
        }

        // The Tag carries the descriptor for ComboValueEdit_Click. The list in EditValue is shown
        // through EditorCustomDisplayText, and text typing is disabled.
        ButtonEdit editor = new ButtonEdit {Tag = pdEdited};
        editor.Properties.TextEditStyle = TextEditStyles.DisableTextEditor;
        editor.CustomDisplayText += EditorCustomDisplayText;
        editor.Click += ComboValueEdit_Click;
        editor.EditValue = values;
        AddControlToLayout(editor);
      }
    }

    /// <summary>
    /// Builds a checked combo of enum members and checks those named by valid arguments. Example:
    /// DayOfWeek arguments 1 and 3 give the string "Monday,Wednesday,".
    /// </summary>
    private void EnumMultiCheckedEditorControl(PropertyDescriptor pdEdited)
    {
      var edit = new CheckedImageComboBoxEdit();

      // Populate flag list
      ActionHelpers.PopulateCheckedEnumItems(edit.Properties, pdEdited.PropertyType);

      // Build checked selections string
      String checkedvals = String.Empty;
      foreach (object o in (ArrayList)data.Args)
      {
        if (ActionHelpers.IsValidEnumValue(pdEdited.PropertyType, o))
        {
          checkedvals += Enum.GetName(pdEdited.PropertyType, o) + ",";
        }
      }

      // Set checked selections
      edit.SetEditValue(checkedvals);

      AddControlToLayout(edit);
    }

    /// <summary>
    /// Turns each valid argument into a ReviewBase.Transitions value through Enum.ToObject; invalid
    /// ones are dropped.
    /// </summary>
    private void CategoryEditorControl(PropertyDescriptor pdEdited)
    {
      List<ReviewBase.Transitions> transitions = new List<ReviewBase.Transitions>();
      foreach (object o in (ArrayList)data.Args)
      {
        if (ActionHelpers.IsValidEnumValue(pdEdited.PropertyType, o))
        {
          transitions.Add((ReviewBase.Transitions)Enum.ToObject(pdEdited.PropertyType, o));
        }
      }

      var edit = new ReviewTransitionsEdit();
      edit.EditValue = transitions;
      AddControlToLayout(edit);
    }

    protected override void OnPaint(PaintEventArgs e)
    {
      // Draws a focus rectangle over the row while the host reports it as pressed.
      if (subExpressionEditor != null && subExpressionEditor.IsPressed(this))
      {
        ControlPaint.DrawFocusRectangle(e.Graphics, ClientRectangle);
      }

      base.OnPaint(e);
    }

    /// <summary>
    /// Shows the list joined with ", ", such as "A, B", or a translated placeholder when the list
    /// is null or empty.
    /// </summary>
    private void EditorCustomDisplayText(object sender, CustomDisplayTextEventArgs e)
    {
      IList enums = (IList)((BaseEdit)sender).EditValue;
      if (enums == null || enums.Count == 0)
      {
        e.DisplayText = TS.Translate("Choose items...");
      }
      else
      {
        string text = "";
        foreach (object o in enums)
        {
          text += (text.Length == 0 ? "" : ", ");
          text += o.ToString();
        }

        e.DisplayText = text;
      }
    }

    private void BuildDynamicTimeControls()
    {
      // Arguments from a non-dynamic operator are discarded; they are kept when there was no
      // earlier operator or it was another dynamic one.
      if (lastOperatorType.HasValue
          && lastOperatorType != OperatorType.RecentTime
          && lastOperatorType != OperatorType.SubsequentTime
          && lastOperatorType != OperatorType.PreviousTime)
      {
        ((ArrayList)data.Args).Clear();
      }

      // Only the count spin is a value control, so DataSource stores just the count as an argument
      // while the period travels in DynamicTimeEnumValue.
      SpinEdit countEdit = AddControlToLayout(new SpinEdit()) as SpinEdit;
      countEdit.Properties.MinValue = decimal.Zero;
      countEdit.Properties.MaxValue = int.MaxValue;

      // The period combo is excluded from valueControls and updates DynamicTimeEnumValue through
      // its handler.
      ImageComboBoxEdit periodCombo = AddControlToLayout(new ImageComboBoxEdit(), true) as ImageComboBoxEdit;
      ActionHelpers.PopulateEnumItems(periodCombo, typeof(TimePeriods));
      periodCombo.EditValueChanged += UpdateTimePeriod_DependentControlds;

      if (((ArrayList)data.Args).Count > 0)
      {
        countEdit.EditValue = ((ArrayList)data.Args)[0];
      }

      periodCombo.EditValue = DynamicTimeEnumValue;
    }

    private void BuildValueControlsForType(PropertyDescriptor pdEdited)
    {
      int controlCount = GetControlCountForDates();
      List<String> separators = GetValueSeparators();

      // Skips rebuilding when the editor count and property type are unchanged.
      if (controlCount == dynamicValueCount && pdEdited.PropertyType == lastPropertyType)
      {
        return;
      }

      dynamicValueCount = controlCount;
      lastPropertyType = pdEdited.PropertyType;

      for (int i = 0; i < dynamicValueCount; i++)
      {
        if (i > 0)
        {
          // A separator label goes before every editor after the first.
          AddControlToLayout(new Label {Text = separators[i - 1], AutoSize = true}, true);
        }

        BaseEdit editor = EditorFactory.CreateEditor(pdEdited);
        // If EditorFactory gives no editor, building stops and fewer editors than controlCount
        // remain.
        if (editor == null)
        {
          return;
        }

        BaseEdit valueEdit = AddControlToLayout(editor) as BaseEdit;
        SetupEditor(valueEdit, pdEdited, false);
        // Argument i fills editor i; missing arguments leave the editor empty.
        SetEditValue(((ArrayList)data.Args).Count > i ? ((ArrayList)data.Args)[i] : null, pdEdited.PropertyType, valueEdit);
      }
    }

    /// <summary>
    /// Tries conversions in a fixed order and stops at the first that fits. A null value leaves the
    /// editor untouched, and values that fit no case or fail ChangeType are left unset.
    /// </summary>
    private static void SetEditValue(object value, Type valueType, BaseEdit editor)
    {
      if (value == null)
      {
        return;
      }

      Type actualType = value.GetType();
      if (actualType == valueType)
      {
        editor.EditValue = value;
        return;
      }

      if (typeof(decimal).IsAssignableFrom(actualType) && editor is SpinEdit)
      {
        editor.EditValue = value;
        return;
      }

      if (typeof(long).IsAssignableFrom(actualType) && typeof(Entity).IsAssignableFrom(valueType))
      {
        // A long ID for an Entity type is looked up; when not found,
        // EntityManager.CreateInstance(id) supplies an instance for that ID.
        long id = (long)value;
        Entity entity = ClientContext.ClientSession.DataServices.GetObjectById<Entity>(id);
        editor.EditValue = entity ?? EntityManager.CreateInstance(id);
        return;
      }

      // A primary-key value for a DBObject type is replaced by the object loaded with that key.
      if (typeof(DBObject).IsAssignableFrom(valueType) && ORMTypeInfo.Get(valueType).PrimaryKey.TargetType.IsAssignableFrom(actualType))
      {
        editor.EditValue = ClientContext.ClientSession.DataServices.GetObject(valueType, value);
        return;
      }

      if (valueType.IsEnum)
      {
        if (Enum.GetUnderlyingType(valueType).IsAssignableFrom(actualType) && Enum.IsDefined(valueType, value))
        {
          editor.EditValue = Enum.ToObject(valueType, value);
          return;
        }

        // Undefined or differently typed values fall back to the enum's zero value from
        // Activator.CreateInstance.
        editor.EditValue = Enum.ToObject(valueType, Activator.CreateInstance(valueType));
        return;
      }

      // A long for a TimeSpan property is read as ticks.
      if (typeof(TimeSpan).IsAssignableFrom(valueType) && value is long ticks)
      {
        editor.EditValue = TimeSpan.FromTicks(ticks);
        return;
      }

      if (valueType.IsAssignableFrom(actualType))
      {
        editor.EditValue = value;
        return;
      }

      try
      {
        if (value is IConvertible)
        {
          editor.EditValue = Convert.ChangeType(value, valueType);
        }
      }
      catch (Exception)
      {
        // values that cannot be converted are left unset
      }
    }

    /// <summary>
    /// Only generic list properties get the sub-filter button; others get no value control.
    /// </summary>
    private void BuildSubFilterControl(PropertyDescriptor pdEdited)
    {
      if (!Misc.IsGenericList(pdEdited.PropertyType))
      {
        return;
      }

      // Arguments from a non-collection operator are discarded so the stored filter is not
      // mistaken for one.
      if (lastOperatorType.HasValue
          && lastOperatorType != OperatorType.CollectionContains
          && lastOperatorType != OperatorType.All)
      {
        ((ArrayList)data.Args).Clear();
      }

      ButtonEdit valueEdit = (ButtonEdit)AddControlToLayout(new ButtonEdit());
      valueEdit.Properties.TextEditStyle = TextEditStyles.DisableTextEditor;
      valueEdit.Tag = pdEdited;
      valueEdit.Text = TS.Translate("Sub Filter ...");
      valueEdit.Click += ComboValueEdit_Click_SubFilter;
      // The first argument is expected to be the sub-filter expression edited by
      // ComboValueEdit_Click_SubFilter.
      valueEdit.EditValue = ((ArrayList)data.Args).Count > 0 ? ((ArrayList)data.Args)[0] : null;
    }

    private void ShowOperatorControl(PropertyDescriptor pdEdited)
    {
      // The operator combo is excluded from valueControls so it never becomes an argument.
      ImageComboBoxEdit enumComboBox = (ImageComboBoxEdit)AddControlToLayout(new ImageComboBoxEdit(), true);
      enumComboBox.Properties.Items.Clear();

      if (pdEdited.PropertyType == typeof(bool))
      {
        BuildBooleanValueComboBox(enumComboBox);
      }
      else if (Misc.IsGenericList(pdEdited.PropertyType))
      {
        BuildMultivaluedComboBox(pdEdited, enumComboBox);
      }
      else
      {
        BuildSingleValuedComboBox(pdEdited, enumComboBox);
      }

      // When the builder chose nothing, the first listed operator is selected.
      if (enumComboBox.EditValue == null)
      {
        enumComboBox.SelectedIndex = 0;
      }

      // Keeps Operator when the combo offers it; otherwise Operator takes the combo's choice.
      // Example: a string property with StringContains changed to an int property switches
      // Operator to the first offered operator.
      if (enumComboBox.Properties.Items.Any<ImageComboBoxItem>(Filter_By_OperatorType))
      {
        enumComboBox.EditValue = Operator;
      }
      else
      {
        Operator = (OperatorType)enumComboBox.EditValue;
      }

      // The handler is attached after the value is set, so initialising the combo does not trigger
      // a rebuild.
      enumComboBox.EditValueChanged += UpdateOperator_DependentControls;
    }

    /// <summary>
    /// Lists operators in Enum.GetValues order and skips the collection operators. Dynamic time
    /// operators and Today need a date-time property, and the string operators need a string
    /// property. The matching entry becomes the combo value.
    /// </summary>
    private void BuildSingleValuedComboBox(PropertyDescriptor pdEdited, ImageComboBoxEdit enumComboBox)
    {
      foreach (OperatorType operatorType in Enum.GetValues(typeof(OperatorType)))
      {
        if (operatorType == OperatorType.CollectionContains || operatorType == OperatorType.All
            || ((operatorType == OperatorType.SubsequentTime || operatorType == OperatorType.RecentTime || operatorType == OperatorType.PreviousTime || operatorType == OperatorType.Today) && !Misc.IsAnyDateTimeType(pdEdited.PropertyType))
            || ((operatorType == OperatorType.StringContains || operatorType == OperatorType.StringDoesNotContain || operatorType == OperatorType.StartsWith || operatorType == OperatorType.NotStartsWith) && !typeof(string).IsAssignableFrom(pdEdited.PropertyType)))
        {
          continue;
        }

        enumComboBox.Properties.Items.Add(new ImageComboBoxItem(Misc.Description(operatorType), operatorType));
        if (operatorType == Operator)
        {
          enumComboBox.EditValue = operatorType;
        }
      }
    }

    private void BuildBooleanValueComboBox(ImageComboBoxEdit enumComboBox)
    {
      enumComboBox.Properties.Items.Add(new ImageComboBoxItem(Misc.Description(OperatorType.Equal), OperatorType.Equal));
      enumComboBox.EditValue = OperatorType.Equal;
    }

    /// <summary>
    /// The element type comes from the first generic argument. AnyOf and NoneOf are offered only
    /// for value-type or AbstractIntegritiObject elements, and then AnyOf is the default; otherwise
    /// CollectionContains is.
    /// </summary>
    private void BuildMultivaluedComboBox(PropertyDescriptor pdEdited, ImageComboBoxEdit enumComboBox)
    {
      Type argType = pdEdited.PropertyType.GetGenericArguments()[0];

      enumComboBox.Properties.Items.Add(new ImageComboBoxItem(Misc.Description(OperatorType.CollectionContains), OperatorType.CollectionContains));
      enumComboBox.Properties.Items.Add(new ImageComboBoxItem(Misc.Description(OperatorType.All), OperatorType.All));

      if (IsNonDBObjectCollection(argType))
      {
        enumComboBox.Properties.Items.Add(new ImageComboBoxItem(Misc.Description(OperatorType.AnyOf), OperatorType.AnyOf));
        enumComboBox.Properties.Items.Add(new ImageComboBoxItem(Misc.Description(OperatorType.NoneOf), OperatorType.NoneOf));
        if (enumComboBox.EditValue == null)
        {
          enumComboBox.EditValue = OperatorType.AnyOf;
        }
      }

      if (enumComboBox.EditValue == null)
      {
        enumComboBox.EditValue = OperatorType.CollectionContains;
      }
    }

    private void ShowDatePartControl(PropertyDescriptor pdEdited)
    {
      // The date-part combo appears only when a date part applies to the operator and property,
      // and not for Today.
      if (((DatePartPropertyExpression.IsValidDatePart(Operator, pdEdited.PropertyType) == false))
          || Operator == OperatorType.Today)
      {
        return;
      }

      ImageComboBoxEdit dpCombo = (ImageComboBoxEdit)AddControlToLayout(new ImageComboBoxEdit(), true);
      dpCombo.Properties.Items.AddEnum(typeof(DatePartType));
      dpCombo.EditValue = PartType;
      dpCombo.EditValueChanged += UpdateDatePart_DependentControls;
    }

    /// <summary>
    /// True for non-class types such as List&lt;int&gt; elements, or for AbstractIntegritiObject
    /// types; any other class returns false.
    /// </summary>
    private Boolean IsNonDBObjectCollection(Type t)
    {
      if (!t.IsClass)
      {
        return true;
      }

      if (typeof(AbstractIntegritiObject).IsAssignableFrom(t))
      {
        return true;
      }

      return false;
    }

    /// <summary>
    /// The Tag gives button handlers the descriptor. Hyperlink editors get multi-select when
    /// highestEdit is true, as from CreateValueControl in the collection dialog, and single-select
    /// otherwise.
    /// </summary>
    private static void SetupEditor(BaseEdit editor, PropertyDescriptor pdEdited, bool highestEdit)
    {
      editor.Tag = pdEdited;
      if (editor is CheckEdit)
      {
        ((CheckEdit)editor).Properties.Caption = "";

        editor.AutoSize = true;
      }
      else if (editor is MemoEdit)
      {
        editor.AutoSize = true;
        editor.Height = editor.Parent.Height;
        editor.Margin = new Padding(0);
      }
      else if (editor is IRHyperlinkEdit)
      {
        if (highestEdit)
        {
          ((IRHyperlinkEdit)editor).ButtonPressed += LocATESelectEdit_ButtonPressed;
        }
        else
        {
          ((IRHyperlinkEdit)editor).ButtonPressed += LocATESelectEdit_ButtonPressed_Single;
        }
      }
    }

    /// <summary>
    /// Plus opens a multi-select. The first result fills this editor and the rest are loaded into
    /// whichever open CollectionEditForm contains this row; Delete clears the value.
    /// </summary>
    private static void LocATESelectEdit_ButtonPressed(object sender, ButtonPressedEventArgs e)
    {
      BaseEdit item = (BaseEdit)sender;
      switch (e.Button.Kind)
      {
        case ButtonPredefines.Plus:
          if (FindEntityForm.SelectObjects(item.Tag as PropertyDescriptor, out object[] result, null, null, FindEntityForm.CategoryLoadMode.Combined))
          {
            if (result.Count() > 0)
            {
              item.EditValue = result[0];
            }

            if (result.Count() > 1)
            {
              foreach (CollectionEditForm collectionEditor in subExpressionEditors)
              {
                if (collectionEditor.ContainsRow(sender as Control))
                {
                  collectionEditor.LoadItems(result.Skip(1));
                }
              }
            }
          }

          break;
        case ButtonPredefines.Delete:
          item.EditValue = null;
          break;
      }
    }

    /// <summary>
    /// Plus replaces the value with one selected object, and Delete clears it.
    /// </summary>
    private static void LocATESelectEdit_ButtonPressed_Single(object sender, ButtonPressedEventArgs e)
    {
      BaseEdit item = (BaseEdit)sender;
      switch (e.Button.Kind)
      {
        case ButtonPredefines.Plus:
          if (FindEntityForm.SelectObject(item.Tag as PropertyDescriptor, out object result, null, null, 0, null, FindEntityForm.CategoryLoadMode.Combined))
          {
            item.EditValue = result;
          }

          break;
        case ButtonPredefines.Delete:
          item.EditValue = null;
          break;
      }
    }

    /// <summary>
    /// Opens a modal form with a nested FilterExpressionEditor on the list's element type, starting
    /// from the stored sub-filter or a new AggregateExpression. Only OK writes the result back.
    /// </summary>
    private void ComboValueEdit_Click_SubFilter(object sender, EventArgs args)
    {
      BaseEdit sourceControl = (BaseEdit)sender;

      PropertyDescriptor pdEdited = (PropertyDescriptor)sourceControl.Tag;

      XtraForm subFilterForm = new XtraForm();
      subFilterForm.Text = "Collection Contains";
      subFilterForm.Width = 550;

      FilterExpressionEditor subFilterEditor = new FilterExpressionEditor();
      subFilterEditor.SetTargetType(pdEdited.PropertyType.GetGenericArguments()[0]);

      subFilterEditor.DataSource = sourceControl.EditValue != null
                                     ? (FilterExpression)sourceControl.EditValue
                                     : new AggregateExpression();
      subFilterEditor.Dock = DockStyle.Fill;
      subFilterForm.Controls.Add(subFilterEditor);

      // add an 'ok' button
      SimpleButton buttonOK = new SimpleButton()
      {
        DialogResult = DialogResult.OK,
        Text = TS.Translate("OK")
      };

      buttonOK.Dock = DockStyle.Bottom;
      subFilterForm.Controls.Add(buttonOK);

      if (subFilterForm.ShowDialog(this) == DialogResult.OK)
      {
        sourceControl.EditValue = subFilterEditor.DataSource;
      }
    }

    /// <summary>
    /// The dialog is registered in the shared list while open so the multi-select handler can find
    /// it, and removed afterwards whatever the result. Rows are created through CreateValueControl.
    /// </summary>
    private void ComboValueEdit_Click(object sender, EventArgs args)
    {
      BaseEdit item = (BaseEdit)sender;

      PropertyDescriptor pdEdited = (PropertyDescriptor)item.Tag;

      CollectionEditForm sc = new CollectionEditForm();
      subExpressionEditors.Add(sc);
      sc.DataSource = (IList)item.EditValue;
      sc.Property = pdEdited;
      sc.NewControlCallback = CreateValueControl;
      if (sc.ShowDialog(this) == DialogResult.OK)
      {
        item.EditValue = sc.DataSource;
      }

      subExpressionEditors.Remove(sc);
    }

    /// <summary>
    /// For list properties, values are converted to the element type rather than the list type.
    /// </summary>
    public static Control CreateValueControl(PropertyDescriptor pdEdited, object value)
    {
      Type editedType = pdEdited.PropertyType;
      if (Misc.IsGenericList(pdEdited.PropertyType))
      {
        editedType = pdEdited.PropertyType.GetGenericArguments()[0];
      }

      BaseEdit item = EditorFactory.CreateEditor(pdEdited);
      SetupEditor(item, pdEdited, true);
      SetEditValue(value, editedType, item);
      return item;
    }

    /// <summary>
    /// Each control docks right and is sent to the back, then widths are recomputed. Controls added
    /// with excludeFromValues stay out of valueControls.
    /// </summary>
    private Control AddControlToLayout(Control newControl, bool excludeFromValues = false)
    {
      this.SuspendLayout();
      try
      {
        newControl.Dock = DockStyle.Right;

        //add the value control
        flowLayoutPanel1.Controls.Add(newControl);

        if (!excludeFromValues)
        {
          valueControls.Add(newControl);
        }

        newControl.SendToBack();

        flowLayoutPanel1_Resize(null, null);
      }
      finally
      {
        this.ResumeLayout();
      }

      return newControl;
    }

    #endregion

    #region Constructor

    public PropertyExpressionFilterEditor()
    {
      InitializeComponent();

      // The deferral button starts visible from the designer while PromptAvailable is false, so
      // this hides it and shrinks the flow panel.
      UpdateDeleteButtonVisibility();
    }

    #endregion

    #region Properties

    public FilterExpressionEditor HostEditor
    {
      get => subExpressionEditor;
      set
      {
        subExpressionEditor = value;
        // Hosted rows get a delete button; standalone ones do not.
        DeleteRowButton.Visible = (subExpressionEditor != null);
      }
    }

    [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
    [Bindable(true)]
    public bool AskUserAtRuntime
    {
      get => chkDeferToRuntime.Checked;

      set => chkDeferToRuntime.Checked = value;
    }

    [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
    [Bindable(true)]
    public bool PromptAvailable
    {
      // Despite the method name, UpdateDeleteButtonVisibility toggles the deferral button.
      get => showDeferredControl;
      set
      {
        showDeferredControl = value;
        UpdateDeleteButtonVisibility();
      }
    }

    #endregion

    #region Eventing

    /// <summary>
    /// Listeners are notified first, then the host removes this row.
    /// </summary>
    private void OnDeleteRow(object sender, EventArgs e)
    {
      EventHandler handler = RowDeleted;
      if (handler != null)
      {
        handler(this, e);
      }

      if (HostEditor != null)
      {
        HostEditor.RemoveControl(this);
      }
    }

    /// <summary>
    /// Shares the width left over by the other controls equally among the value controls. Example:
    /// width 669, 150 used by other controls, no padding, one label and two value controls gives
    /// (669 - (150 + 18*2)) / 2 = 241 each.
    /// </summary>
    private void flowLayoutPanel1_Resize(object sender, System.EventArgs e)
    {
      if (valueControls.Count <= 0)
      {
        return;
      }

      // work out the width available for each of the value controls
      int usedWidth = 0;
      int labelCount = 0;

      // At least 10 pixels, used as the height for CheckEdits that have none yet.
      int height = Math.Max(10, flowLayoutPanel1.ClientRectangle.Height - flowLayoutPanel1.Margin.Vertical);

      foreach (Control ctl in flowLayoutPanel1.Controls)
      {
        usedWidth += (valueControls.Contains(ctl) == false ? ctl.Width : 0);

        if (ctl is Label)
        {
          ++labelCount;
        }

        if (ctl is CheckEdit des)
        {
          if (des.Height == 0)
          {
            des.Height = height;
          }

          des.AutoSize = true;
        }
      }

      // work out the width available for each value control
      int gridWidth = (flowLayoutPanel1.Width - (usedWidth + flowLayoutPanel1.Padding.Left + flowLayoutPanel1.Padding.Right + 18 * (labelCount + 1))) / valueControls.Count;

      // make sure the value controls are all the same size
      if (gridWidth > 10)
      {
        foreach (Control ctl in valueControls)
        {
          ctl.Width = gridWidth;
        }
      }
    }

    private void flowLayoutPanel1_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
    {
      // Forwards clicks on empty panel space as this control's own mouse-down.
      OnMouseDown(e);
    }

    private void UpdateDeleteButtonVisibility()
    {
      // Width of the deferral button plus a 6-pixel gap, moved to or from the flow panel.
      int minWidth = chkDeferToRuntime.Width + 6;

      if (PromptAvailable)
      {
        // The panel width is adjusted only when visibility actually changes, so repeated calls do
        // not drift.
        if (!chkDeferToRuntime.Visible)
        {
          this.chkDeferToRuntime.Visible = true;
          this.flowLayoutPanel1.Width += minWidth;
        }
      }
      else
      {
        if (chkDeferToRuntime.Visible)
        {
          this.chkDeferToRuntime.Visible = false;
          this.flowLayoutPanel1.Width -= minWidth;
        }
      }
    }

    /// <summary>
    /// TargetType and descriptorsInclude must be set before DataSource because ConfigureEditor
    /// reads both.
    /// </summary>
    public void Load(Type targetType, FilterExpression data, string[] filterProperties)
    {
      this.TargetType = targetType;
      this.descriptorsInclude = filterProperties;

      DataSource = data;
    }

    public bool PanelIsValid { get; set; }

    /// <summary>
    /// The late-bound filter given to SetupUI, if any; ApplyPanel writes the entered condition into
    /// it.
    /// </summary>
    private LateBoundExpression lateBoundArgument;

    void IDbObjectCollection.SetupUI(Type type, FilterExpression filter, string[] filterableProperties)
    {
      lateBoundArgument = filter as LateBoundExpression;
      Load(type, filter, filterableProperties);
    }

    // Writes the condition entered into the late-bound argument, as DbObjectCollectionControl.ApplyOverride does.
    void IDbObjectCollection.ApplyPanel()
    {
      // Without a late-bound argument there is nothing to override.
      if (lateBoundArgument == null)
        return;
      var entered = DataSource;
      // The deferral wrapper is removed so the override holds the plain condition.
      lateBoundArgument.OverriddenExpression = entered is LateBoundExpression lb ? lb.DefaultExpression : entered;
    }

    private void chkDeferToRuntime_CheckedChanged(object sender, EventArgs e)
    {
      // Asks for prompt text only when the user checks the button while prompts are available, not
      // during loading.
      if (chkDeferToRuntime.Checked && PromptAvailable && !updatingEditor)
      {
        overridenPromptText =
          Interaction.InputBox(TS.Translate("This text will be shown when asking the user to input data whilst running this report"), TS.Translate("Enter Prompt Text"), overridenPromptText);
      }
    }

    public void RefreshFilter()
    {
      // Reading DataSource rebuilds data from the controls, and any validation exception reaches
      // the caller.
      _ = DataSource;
    }

    #endregion

    #region IDisposing Members

    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }

      base.Dispose(disposing);
    }

    #endregion

    #region Designer.cs

    /// <summary>
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components = null;

    /// <summary>
    /// Property selector; its EditValueChanged rebuilds the dependent controls.
    /// </summary>
    private IRPropertySelector cboProperties;
    private SpinEdit CapacitySpinEdit;
    private SpinEdit CountSpinEdit;
    private CheckEdit IsFixedSizeCheckEdit;
    private CheckEdit IsReadOnlyCheckEdit;
    private CheckEdit IsSynchronizedCheckEdit;
    private TextEdit SyncRootTextEdit;
    private LayoutControlItem layoutControlItem1;
    private LayoutControlItem layoutControlItem2;
    private LayoutControlItem layoutControlItem3;
    private LayoutControlItem layoutControlItem4;
    private LayoutControlItem layoutControlItem5;
    private LayoutControlItem layoutControlItem6;
    /// <summary>
    /// Holds the date-part combo, operator combo, separator labels and value editors.
    /// </summary>
    private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
    private System.Windows.Forms.FlowLayoutPanel cbOperation_Container;
    private DevExpress.XtraEditors.SimpleButton btnDelRow;
    private DevExpress.XtraEditors.CheckButton chkDeferToRuntime;
    /// <summary>
    /// Backs PromptAvailable; false until a host enables prompts.
    /// </summary>
    private bool showDeferredControl = false;

    #endregion

    #region Component Designer generated code

    /// <summary>
    /// The flow panel fills the row, the deferral and delete buttons dock right, and the selector's
    /// container docks left. The delete button starts hidden until HostEditor is set.
    /// </summary>
    private void InitializeComponent()
    {
      DevExpress.Utils.SuperToolTip toolTip = new DevExpress.Utils.SuperToolTip();
      ToolTipTitleItem toolTipTitleItem = new ToolTipTitleItem();
      ToolTipItem toolTipItem = new ToolTipItem();
      this.cboProperties = new IRPropertySelector();
      this.CapacitySpinEdit = new DevExpress.XtraEditors.SpinEdit();
      this.CountSpinEdit = new DevExpress.XtraEditors.SpinEdit();
      this.IsFixedSizeCheckEdit = new DevExpress.XtraEditors.CheckEdit();
      this.IsReadOnlyCheckEdit = new DevExpress.XtraEditors.CheckEdit();
      this.IsSynchronizedCheckEdit = new DevExpress.XtraEditors.CheckEdit();
      this.SyncRootTextEdit = new DevExpress.XtraEditors.TextEdit();
      this.layoutControlItem1 = new DevExpress.XtraLayout.LayoutControlItem();
      this.layoutControlItem2 = new DevExpress.XtraLayout.LayoutControlItem();
      this.layoutControlItem3 = new DevExpress.XtraLayout.LayoutControlItem();
      this.layoutControlItem4 = new DevExpress.XtraLayout.LayoutControlItem();
      this.layoutControlItem5 = new DevExpress.XtraLayout.LayoutControlItem();
      this.layoutControlItem6 = new DevExpress.XtraLayout.LayoutControlItem();
      this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
      this.cbOperation_Container = new System.Windows.Forms.FlowLayoutPanel();
      this.btnDelRow = new DevExpress.XtraEditors.SimpleButton();
      this.chkDeferToRuntime = new DevExpress.XtraEditors.CheckButton();
      ((System.ComponentModel.ISupportInitialize)(this.cboProperties.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.CapacitySpinEdit.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.CountSpinEdit.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.IsFixedSizeCheckEdit.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.IsReadOnlyCheckEdit.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.IsSynchronizedCheckEdit.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.SyncRootTextEdit.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem4)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem5)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem6)).BeginInit();
      this.cbOperation_Container.SuspendLayout();
      this.SuspendLayout();
      // 
      // cboProperties
      // 
      this.cboProperties.Location = new System.Drawing.Point(4, 4);
      this.cboProperties.Margin = new System.Windows.Forms.Padding(4);
      this.cboProperties.Name = "cboProperties";
      this.cboProperties.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
      this.cboProperties.Properties.ValueType = ComboValueTypes.PropertyDescriptorType;
      this.cboProperties.Size = new System.Drawing.Size(237, 28);
      this.cboProperties.TabIndex = 4;
      this.cboProperties.EditValueChanged += new System.EventHandler(this.Update_DependentControls);
      // 
      // CapacitySpinEdit
      // 
      this.CapacitySpinEdit.EditValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
      this.CapacitySpinEdit.Location = new System.Drawing.Point(0, 0);
      this.CapacitySpinEdit.Name = "CapacitySpinEdit";
      this.CapacitySpinEdit.Size = new System.Drawing.Size(100, 20);
      this.CapacitySpinEdit.TabIndex = 0;
      // 
      // CountSpinEdit
      // 
      this.CountSpinEdit.EditValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
      this.CountSpinEdit.Location = new System.Drawing.Point(0, 0);
      this.CountSpinEdit.Name = "CountSpinEdit";
      this.CountSpinEdit.Size = new System.Drawing.Size(100, 20);
      this.CountSpinEdit.TabIndex = 0;
      // 
      // IsFixedSizeCheckEdit
      // 
      this.IsFixedSizeCheckEdit.Location = new System.Drawing.Point(0, 0);
      this.IsFixedSizeCheckEdit.Name = "IsFixedSizeCheckEdit";
      this.IsFixedSizeCheckEdit.Size = new System.Drawing.Size(75, 19);
      this.IsFixedSizeCheckEdit.TabIndex = 0;
      // 
      // IsReadOnlyCheckEdit
      // 
      this.IsReadOnlyCheckEdit.Location = new System.Drawing.Point(0, 0);
      this.IsReadOnlyCheckEdit.Name = "IsReadOnlyCheckEdit";
      this.IsReadOnlyCheckEdit.Size = new System.Drawing.Size(75, 19);
      this.IsReadOnlyCheckEdit.TabIndex = 0;
      // 
      // IsSynchronizedCheckEdit
      // 
      this.IsSynchronizedCheckEdit.Location = new System.Drawing.Point(0, 0);
      this.IsSynchronizedCheckEdit.Name = "IsSynchronizedCheckEdit";
      this.IsSynchronizedCheckEdit.Size = new System.Drawing.Size(75, 19);
      this.IsSynchronizedCheckEdit.TabIndex = 0;
      // 
      // SyncRootTextEdit
      // 
      this.SyncRootTextEdit.Location = new System.Drawing.Point(0, 0);
      this.SyncRootTextEdit.Name = "SyncRootTextEdit";
      this.SyncRootTextEdit.Size = new System.Drawing.Size(100, 20);
      this.SyncRootTextEdit.TabIndex = 0;
      // 
      // layoutControlItem1
      // 
      this.layoutControlItem1.Control = this.CapacitySpinEdit;
      this.layoutControlItem1.CustomizationFormText = TS.Translate("Capacity");
      this.layoutControlItem1.Location = new System.Drawing.Point(0, 0);
      this.layoutControlItem1.Name = "ItemForCapacity";
      this.layoutControlItem1.Size = new System.Drawing.Size(319, 24);
      this.layoutControlItem1.Text = TS.Translate("Capacity");
      this.layoutControlItem1.TextSize = new System.Drawing.Size(49, 13);
      // 
      // layoutControlItem2
      // 
      this.layoutControlItem2.Control = this.CountSpinEdit;
      this.layoutControlItem2.CustomizationFormText = TS.Translate("Count");
      this.layoutControlItem2.Location = new System.Drawing.Point(0, 3);
      this.layoutControlItem2.Name = "ItemForCount";
      this.layoutControlItem2.Size = new System.Drawing.Size(319, 24);
      this.layoutControlItem2.Text = TS.Translate("Count");
      this.layoutControlItem2.TextSize = new System.Drawing.Size(49, 13);
      // 
      // layoutControlItem3
      // 
      this.layoutControlItem3.Control = this.IsFixedSizeCheckEdit;
      this.layoutControlItem3.CustomizationFormText = TS.Translate("Is Fixed Size");
      this.layoutControlItem3.Location = new System.Drawing.Point(0, 3);
      this.layoutControlItem3.Name = "ItemForIsFixedSize";
      this.layoutControlItem3.Size = new System.Drawing.Size(319, 23);
      this.layoutControlItem3.Text = TS.Translate("Is Fixed Size");
      this.layoutControlItem3.TextSize = new System.Drawing.Size(0, 0);
      this.layoutControlItem3.TextVisible = false;
      // 
      // layoutControlItem4
      // 
      this.layoutControlItem4.Control = this.IsReadOnlyCheckEdit;
      this.layoutControlItem4.CustomizationFormText = TS.Translate("Is Read Only");
      this.layoutControlItem4.Location = new System.Drawing.Point(0, 3);
      this.layoutControlItem4.Name = "ItemForIsReadOnly";
      this.layoutControlItem4.Size = new System.Drawing.Size(319, 23);
      this.layoutControlItem4.Text = TS.Translate("Is Read Only");
      this.layoutControlItem4.TextSize = new System.Drawing.Size(0, 0);
      this.layoutControlItem4.TextVisible = false;
      // 
      // layoutControlItem5
      // 
      this.layoutControlItem5.Control = this.IsSynchronizedCheckEdit;
      this.layoutControlItem5.CustomizationFormText = TS.Translate("Is Synchronized");
      this.layoutControlItem5.Location = new System.Drawing.Point(0, 3);
      this.layoutControlItem5.Name = "ItemForIsSynchronized";
      this.layoutControlItem5.Size = new System.Drawing.Size(319, 23);
      this.layoutControlItem5.Text = TS.Translate("Is Synchronized");
      this.layoutControlItem5.TextSize = new System.Drawing.Size(0, 0);
      this.layoutControlItem5.TextVisible = false;
      // 
      // layoutControlItem6
      // 
      this.layoutControlItem6.Control = this.SyncRootTextEdit;
      this.layoutControlItem6.CustomizationFormText = TS.Translate("Sync Root");
      this.layoutControlItem6.Location = new System.Drawing.Point(0, 3);
      this.layoutControlItem6.Name = "ItemForSyncRoot";
      this.layoutControlItem6.Size = new System.Drawing.Size(319, 24);
      this.layoutControlItem6.Text = TS.Translate("Sync Root");
      this.layoutControlItem6.TextSize = new System.Drawing.Size(49, 13);
      // 
      // flowLayoutPanel1
      // 
      this.flowLayoutPanel1.BackColor = System.Drawing.Color.Transparent;
      this.flowLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
      this.flowLayoutPanel1.Location = new System.Drawing.Point(245, 0);
      this.flowLayoutPanel1.Margin = new System.Windows.Forms.Padding(4);
      this.flowLayoutPanel1.Name = "flowCtl";
      this.flowLayoutPanel1.Size = new System.Drawing.Size(669, 37);
      this.flowLayoutPanel1.TabIndex = 7;
      this.flowLayoutPanel1.WrapContents = false;
      this.flowLayoutPanel1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.flowLayoutPanel1_MouseDown);
      this.flowLayoutPanel1.Resize += new System.EventHandler(this.flowLayoutPanel1_Resize);
      // 
      // cbOperation_Container
      // 
      this.cbOperation_Container.AutoSize = true;
      this.cbOperation_Container.Controls.Add(this.cboProperties);
      this.cbOperation_Container.Dock = System.Windows.Forms.DockStyle.Left;
      this.cbOperation_Container.Location = new System.Drawing.Point(0, 0);
      this.cbOperation_Container.Margin = new System.Windows.Forms.Padding(4);
      this.cbOperation_Container.Name = "flowLayoutPanel1";
      this.cbOperation_Container.Size = new System.Drawing.Size(245, 37);
      this.cbOperation_Container.TabIndex = 8;
      // 
      // btnDelRow
      // 
      this.btnDelRow.Dock = System.Windows.Forms.DockStyle.Right;
      this.btnDelRow.ImageOptions.SvgImage = ImageResources.Icon_Cross;
      this.btnDelRow.ImageOptions.SvgImageSize = new Size(16, 16);
      this.btnDelRow.ImageOptions.Location = DevExpress.XtraEditors.ImageLocation.MiddleLeft;
      this.btnDelRow.Location = new System.Drawing.Point(952, 0);
      this.btnDelRow.Margin = new System.Windows.Forms.Padding(8, 7, 8, 7);
      this.btnDelRow.Name = "btnDelRow";
      this.btnDelRow.Size = new System.Drawing.Size(38, 37);
      this.btnDelRow.TabIndex = 9;
      this.btnDelRow.Visible = false;
      this.btnDelRow.Click += new System.EventHandler(this.OnDeleteRow);
      // 
      // chkDeferToRuntime
      // 
      this.chkDeferToRuntime.Dock = System.Windows.Forms.DockStyle.Right;
      this.chkDeferToRuntime.ImageOptions.Image = ImageResources.DBEdit_QuestionMark_16x16;
      this.chkDeferToRuntime.ImageOptions.Location = DevExpress.XtraEditors.ImageLocation.MiddleLeft;
      this.chkDeferToRuntime.Location = new System.Drawing.Point(914, 0);
      this.chkDeferToRuntime.Margin = new System.Windows.Forms.Padding(8, 7, 8, 7);
      this.chkDeferToRuntime.Name = "m_chkDeferToRuntime";
      this.chkDeferToRuntime.Size = new System.Drawing.Size(38, 37);
      toolTipTitleItem.Text = TS.Translate("Ask User at Run Time");
      toolTipItem.LeftIndent = 6;
      toolTipItem.Text = TS.Translate("When the report or filter is executed, the user is prompted to enter a value for this field");
      toolTip.Items.Add(toolTipTitleItem);
      toolTip.Items.Add(toolTipItem);
      this.chkDeferToRuntime.SuperTip = toolTip;
      this.chkDeferToRuntime.TabIndex = 10;
      this.chkDeferToRuntime.CheckedChanged += new System.EventHandler(this.chkDeferToRuntime_CheckedChanged);
      // 
      // PropertyExpressionFilterEditor
      // 
      this.Appearance.BackColor = System.Drawing.Color.Transparent;
      this.Appearance.Options.UseBackColor = true;
      this.AutoScaleDimensions = new System.Drawing.SizeF(9F, 19F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add(this.flowLayoutPanel1);
      this.Controls.Add(this.chkDeferToRuntime);
      this.Controls.Add(this.btnDelRow);
      this.Controls.Add(this.cbOperation_Container);
      this.Margin = new System.Windows.Forms.Padding(6);
      this.Name = "PropertyExpressionFilterEditor";
      this.Size = new System.Drawing.Size(990, 37);
      ((System.ComponentModel.ISupportInitialize)(this.cboProperties.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.CapacitySpinEdit.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.CountSpinEdit.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.IsFixedSizeCheckEdit.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.IsReadOnlyCheckEdit.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.IsSynchronizedCheckEdit.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.SyncRootTextEdit.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem4)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem5)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem6)).EndInit();
      this.cbOperation_Container.ResumeLayout(false);
      this.ResumeLayout(false);
      this.PerformLayout();
    }

    #endregion

    /// <summary>
    /// Matches combo items whose value is the current Operator.
    /// </summary>
    private bool Filter_By_OperatorType(ImageComboBoxItem i)
    {
      if (i.Value is OperatorType)
      {
        OperatorType ot = (OperatorType)i.Value;
        return ot == Operator;
      }
      return false;
    }

    /// <summary>
    /// Static and shared by every instance: the collection dialogs currently open, so the static
    /// multi-select handler can route extra selections.
    /// </summary>
    static List<CollectionEditForm> subExpressionEditors = new List<CollectionEditForm>();
  }
}
