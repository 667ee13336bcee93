using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.DXErrorProvider;
using IXLAVO.Util;
using IXLAVO.ORM;
using IXLAVO.ORM.Engine;

namespace App.Schematics
{
	/// <summary>
	///     Form hosting a multi-select editor to be used when multiple <see cref="DBObject" /> are
	///     selected for editing in clients
	/// </summary>
	public partial class MultiSelectEditForm : XtraForm
	{
		/// <summary> Reference to the <see cref="IEditableObjectHost" /> currently editing </summary>
		private IEditableObjectHost editor;

		/// <summary> Create instance </summary>
		public MultiSelectEditForm()
		{
			InitializeComponent();

			//Forces hard colours as activeSkin override changes drawn colours
			lblDifferentValues.BackColor = RowColors.DifferentValues;
			// Set after InitializeComponent so these colours override the designer and skin
			// values.
			lblUnsavedChanges.BackColor = RowColors.UnsavedChanges;
		}

		/// <summary>
		///     Set up controls to edit selected <see cref="DBObject" />
		/// </summary>
		/// <param name="selected"> <see cref="IEnumerable{DBObject}" /> being edited </param>
		public void LoadObjects(IEnumerable<DBObject> selected)
		{
			// An empty selection leaves the form without an editor, and EditObjects then does not
			// show it.
			if (!selected.Any())
			{
				return;
			}

			EntityInfo entityInfo = EntityInfo.Registry.GetTypeInfo(selected.First().GetType());
			//Sets up controls
			IconOptions.ShowIcon = true;
			//Icon
			if (entityInfo?.IconSvg is null)
			{
				if (entityInfo?.SmallIconImage is null)
				{
					//No icon available
					IconOptions.ShowIcon = false;
				}
				else
				{
					//Icon to show on the form
					IconOptions.Image = entityInfo.SmallIconImage;
				}
			}
			else
			{
				//Prefer the vector icon
				IconOptions.SvgImage = entityInfo.IconSvg;
			}

			//Control that forms the base of the multi-select control

			editor = Activator.CreateInstance(entityInfo?.MultiSelectEditorType ?? typeof(MultiSelectEditControl)) as IEditableObjectHost;
			// The editor must be both an IEditableObjectHost and an XtraUserControl; a type that
			// is only one of these fails here.
			if (!(editor is XtraUserControl editControl))
			{
				throw new Exception(TS.Translate("Unable to edit selected objects: Unable to create control"));
			}

			editControl.Dock = DockStyle.Fill;
			pnlEditControl.Controls.Add(editControl);
			//Set the objects being edited
			editor.DbObjects = selected;
			//Set up the form
			Text = TS.TranslateFS("Editing {0} {1}", new object[] { selected.Count(), entityInfo?.PluralName ?? TS.Translate("Items") });
		}

		/// <summary>
		///     Commit the changes to the selected <see cref="DBObject" />
		/// </summary>
		private void btnSaveChanges_ItemClick(object sender, ItemClickEventArgs e)
		{
			//Make sure all text boxes have been updated
			editor.Save();
			// Type info comes from the first selected item; all selected items are assumed to
			// share this type.
			ORMTypeInfo ormTypeInfo = ORMTypeInfo.Get(editor.DbObjects.First().GetType());

			using (new WaitFormScope(this, TS.Translate("Saving"), TS.TranslateFS("Saving {0} items, please wait...", new object[] { editor.DbObjects.Count() })))
			{
				// Compositions must be copied per item before saving, or every record would
				// reference the same new sub-record.
				foreach (ORMPropertyInfo ormPropertyInfo in ormTypeInfo.Associations.Where(property => property.IsComposition))
				{
					PropagateValue(ormPropertyInfo);
				}

				ClientContext.ClientSession.DataServices.SaveObjects(editor.DbObjects.OfType<DBObject>(), true);
			}

			// Clears the unsaved-change markers only after the save returns; if saving throws, the
			// pending changes stay marked.
			editor.Load();
		}

		/// <summary>
		///     Make sure our selected items to edit have the same composed items
		/// </summary>
		private void PropagateValue(ORMPropertyInfo property)
		{
			PropagateValue(property, editor.DbObjects);
		}

		internal static void PropagateValue(ORMPropertyInfo property, IEnumerable<DBObject> items)
		{
			// Only the first item's value is inspected; if it holds no sub-record, nothing is
			// propagated, even when other items have one.
			if (!(property.GetValue(items.First()) is DBObject composed))
			{
				return;
			}

			// A new sub-record set on the first item is shared by reference across all items, so
			// each item gets its own clone to save as a separate record.
			if (composed.IsNew())
			{
				foreach (DBObject db in items.OfType<DBObject>())
				{
					property.SetValue(db, composed.Clone());
				}
			}

			// Runs after the cloning above, so each item's value here is already its own clone and
			// nested new records are cloned into those copies.
			foreach (ORMPropertyInfo ormPropertyInfo in (ORMTypeInfo.Get(composed.GetType())).Associations.Where(association => association.IsComposition))
			{
				if ((ormPropertyInfo.GetValue(composed) as DBObject)?.IsNew() != true)
				{
					continue;
				}

				DBObject nested = ormPropertyInfo.GetValue(composed) as DBObject;

				// Items whose value is null are skipped by the trailing OfType filter.
				foreach (DBObject db in items.OfType<DBObject>().Select<DBObject, object>(property.GetValue).OfType<DBObject>())
				{
					ormPropertyInfo.SetValue(db, nested.Clone());
				}
			}
		}

		/// <summary>
		///     Undo any changes
		/// </summary>
		private void btnUndoChanges_ItemClick(object sender, ItemClickEventArgs e)
		{
			editor.Reset();
		}

		/// <summary>
		///     Set up the multi-select control and show the <see cref="MultiSelectEditForm" /> modally
		/// </summary>
		/// <param name="toEdit"> </param>
		public static void EditObjects(IEnumerable<DBObject> toEdit)
		{
			MultiSelectEditForm form = new MultiSelectEditForm();
			form.LoadObjects(toEdit);
			if (form.editor != null)
			{
				form.ShowDialog();
			}
		}
	}
}
