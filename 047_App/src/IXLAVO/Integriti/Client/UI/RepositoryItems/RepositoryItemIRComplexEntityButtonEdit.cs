/*
 * Provides a button editor whose one default ellipsis button, captioned "Configure", opens a modal
 * item editor for the bound property's value and writes the result back. The repository item
 * registers its editor name from its own static constructor, and the control does the same from
 * its own, so whichever type is touched first makes the name resolvable. A button press takes the
 * normal event path whenever a handler is subscribed or no owner editor exists. Otherwise the type
 * of the first data binding's property picks the editor form. The control disables typing.
 */
using System;
using System.ComponentModel;
using System.Reflection;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Drawing;
using DevExpress.XtraEditors.Registrator;
using DevExpress.XtraEditors.ViewInfo;
using DevExpress.XtraEditors.Repository;
using IXLAVO.Integriti.DbObjects;
using App.Schematics;

namespace IXLAVO.Integriti.Client.UI.RepositoryItems
{
    [UserRepositoryItem(nameof(Register))]
	public class IRRepositoryItemComplexEntityButtonEdit : RepositoryItemButtonEdit
	{
		/// <summary>
		/// Key into the base Events list, read once by reflection in the static constructor.
		/// RaiseButtonPressed uses it to detect subscribed handlers.
		/// </summary>
		private static object s_eventKeyButtonPress;
        public const string EDITOR_NAME = "IRComplexEntityButtonEdit";

		static IRRepositoryItemComplexEntityButtonEdit()
		{
			// Must run before any instance raises a press, because RaiseButtonPressed looks
			// handlers up by this key.
			GetButtonClickKey();
			Register();
		}

		public IRRepositoryItemComplexEntityButtonEdit() { }

		public override string EditorTypeName
		{
			get { return EDITOR_NAME; }
		}

		private static void GetButtonClickKey()
		{
			s_eventKeyButtonPress = typeof(RepositoryItemButtonEdit).GetField("buttonPressed", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null);
		}

		public static void Register()
		{
			EditorRegistrationInfo.Default.Editors.Add(
				new EditorClassInfo(
					EDITOR_NAME,
                    typeof(IRComplexEntityButtonEdit),
					typeof(IRRepositoryItemComplexEntityButtonEdit),
					typeof(ButtonEditViewInfo),
					new ButtonEditPainter(),
					true));
		}

		protected override void RaiseButtonPressed(ButtonPressedEventArgs e)
		{
			var handler = base.Events[s_eventKeyButtonPress];
			// With an external handler attached, or when the item is not hosted by an editor, the
			// built-in configure behaviour is skipped in favour of the standard event.
			if (handler != null || OwnerEdit == null)
			{
				base.RaiseButtonPressed(e);
				return;
			}

			// Only the ellipsis button captioned "Configure", as built by CreateDefaultButton,
			// triggers editing. Other buttons do nothing here.
			if (e.Button.Kind == ButtonPredefines.Ellipsis && e.Button.Caption.Equals("Configure"))
			{
				// With no binding there is no property type to choose an editor by, so the press
				// is ignored.
				if (this.OwnerEdit.DataBindings.Count == 0)
					return;

				var binding = this.OwnerEdit.DataBindings[0];
				// Looks up the bound field by name on the unwrapped data source. A missing
				// property ends the press without changes.
				var property = TypeDescriptor.GetProperties(ActionHelpers.UnwrapBindingSource(binding.DataSource))[binding.BindingMemberInfo.BindingField];
				if (property == null)
					return;

				var editValue = OwnerEdit.EditValue;

				// Any property type other than these two leaves editValue as read, so the
				// assignment below writes back the same value.
				if (typeof(IXLAVO.Integriti.DbObjects.Action).IsAssignableFrom(property.PropertyType))
					editValue = ComplexItemEditorForm.EditItem<IXLAVO.Integriti.DbObjects.Action>(this.OwnerEdit.EditValue);
				else if (typeof(IXLAVO.Integriti.DbObjects.ControllerFlagsBase).IsAssignableFrom(property.PropertyType))
					editValue = ComplexItemEditorForm.EditItem<IXLAVO.Integriti.DbObjects.ControllerFlagsBase>(this.OwnerEdit.EditValue);

				OwnerEdit.EditValue = editValue;
			}
		}

		public override void CreateDefaultButton()
		{
			// Clearing first leaves the item with exactly this one button.
			Buttons.Clear();
			EditorButton btn = new EditorButton();
			btn.Kind = ButtonPredefines.Ellipsis;
			btn.Caption = "Configure";
			btn.IsDefaultButton = true;
			btn.Width = -1;
			Buttons.AddRange(new EditorButton[] { btn });
		}
	}

    public class IRComplexEntityButtonEdit : ButtonEdit
    {
        static IRComplexEntityButtonEdit()
        {
            IRRepositoryItemComplexEntityButtonEdit.Register();
        }

        public IRComplexEntityButtonEdit()
        {
            // Text cannot be typed, so the value is changed through the button or through code.
            this.Properties.TextEditStyle = TextEditStyles.DisableTextEditor;
        }
        public override string EditorTypeName { get { return IRRepositoryItemComplexEntityButtonEdit.EDITOR_NAME; } }
    }
}
