/*
 * A modal dialog lets the user pick a guard and a guard tour definition, then asks the client
 * services to start a new tour with them. StartNewTour builds the form. The constructor fills a
 * TourOptions object shown in a property grid, using the guard and definition of the instance with
 * the latest ended tour. The grid swaps in hyperlink editors for both properties, and their
 * buttons open a search form to pick a value. Start Tour checks both choices before setting Result
 * and closing, and StartNewTour reads Options only after ShowDialog returns a result other than
 * Cancelled.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using IXLAVO.Integriti.Client.UI.RepositoryItems;
using IXLAVO.Integriti.Common;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.DbObjects.GuardTour;
using IXLAVO.ORM;
using IXLAVO.ORM.LinqProvider;
using IXLAVO.UI;
using static IXLAVO.UI.ctlIRSearchablePropertyGrid;
using IXLAVO.Util;
using IXLAVO.Util.Translation;

namespace App.Schematics
{
  public class StartNewTourForm : XtraForm
  {
    /// <summary>
    /// Starts as Cancelled, the enum's zero value, so closing the window any way other than Start
    /// Tour reports Cancelled.
    /// </summary>
    private TourStartResult result;
    /// <summary>
    /// Filled on the first guard-button click and reused afterwards, so the operator query runs at
    /// most once per form.
    /// </summary>
    private List<long> recommendedUserIds;
    private System.ComponentModel.IContainer components;
    private SimpleButton m_btnStartTour;
    private SimpleButton m_btnCancel;
    private SearchablePropertyGrid m_propertyGrid;
    private RepositoryItemIRHyperlinkEdit m_editUser;
    private RepositoryItemIRHyperlinkEdit m_editTour;

    public StartNewTourForm(GuardTourDefinition definition)
    {
      this.InitializeComponent();
      // The options are created before the null check, so the grid gets an object whether or not a
      // definition was passed.
      m_propertyGrid.SelectedObject = (object) CreateOptions(definition);
      // With a definition supplied, the tour editor loses its buttons, so the picker for another
      // definition cannot be opened.
      if (definition == null)
        return;
      ((RepositoryItemButtonEdit) m_editTour).Buttons.Clear();
    }

    public TourStartResult Result
    {
      get { return result; }
      private set { result = value; }
    }

    private TourOptions Options
    {
      get { return (TourOptions) m_propertyGrid.SelectedObject; }
    }

    private TourOptions CreateOptions(GuardTourDefinition definition)
    {
      var options = new TourOptions();
      var instances = ClientContext.ClientSession.DataServices.Query<GuardTourInstance
      >();
      GuardTourInstance lastInstance;
      // Takes the instance with the latest TourEndDate below DateTimeOffset.MaxValue, among all
      // instances when definition is null or only that definition's instances otherwise. The
      // result is null if nothing matches.
      lastInstance = instances.Where(
        gti =>
          gti.TourEndDate < DateTimeOffset.MaxValue &&
          (definition == null || gti.Definition == definition)).
        OrderByDescending(gti => gti.TourEndDate).FirstOrDefault();
      options.Guard = lastInstance != null ? lastInstance.Guard : null;
      // With no matching instance the guard stays null and the passed definition is kept, so
      // validation fails until a guard is picked.
      options.Definition = lastInstance?.Definition ?? definition;
      return options;
    }

    private void m_btnStartTour_Click(object sender, EventArgs e)
    {
      try
      {
        // A missing choice throws here, and the catch shows the message while the dialog stays
        // open with Result unchanged.
        ValidateOptions();
        Result = TourStartResult.Started;
        Close();
      }
      catch (Exception ex)
      {
        XtraMessageBox.Show(
          ex.Message, TS.Translate("Unable to Start Tour"),
          MessageBoxButtons.OK, MessageBoxIcon.Hand
        );
      }
    }

    private void ValidateOptions()
    {
      var options = Options;
      if (options.Guard == null)
      {
        throw new Exception(
          TS.Translate("There was no Guard (User) assigned to this Tour. Please select a Guard to start a new Tour.")
        );
      }
      if (options.Definition == null)
      {
        throw new Exception(
          TS.Translate(
            "There was no Tour Definition selected for this Tour. Please select a Tour Definition to start a new Tour."));
      }
    }

    private void m_btnCancel_Click(object sender, EventArgs e)
    {
      Result = TourStartResult.Cancelled;
      Close();
    }

    private void m_propertyGrid_CustomRepositoryEditor(
      object sender, CustomRepositoryEditorEventArgs e)
    {
      // Field names match the TourOptions property names. Any other row keeps the grid's default
      // editor.
      if (e.RowProperties.FieldName.Equals("Guard"))
      {
        e.RepositoryItem = m_editUser;
        e.Handled = true;
        return;
      }
      if (e.RowProperties.FieldName.Equals("Definition"))
      {
        e.RepositoryItem = m_editTour;
        e.Handled = true;
      }
    }

    private void m_editUser_ButtonClick(
      object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
    {
      var editor = (HyperLinkEdit) sender;
      if (recommendedUserIds == null)
      {
        recommendedUserIds =
          (from o in ClientContext.ClientSession.DataServices.Query
           <
              Operator
          >().Where(o => o.User != null).ToList()
           select o.User.ID).Distinct().ToList();
      }
      var categories = new List<FindEntityForm.EntityCategory>();
      // The Recommended category, limited to users linked to an operator, appears only when at
      // least one such user exists. All Users is always offered.
      if (recommendedUserIds.Any())
      {
        categories.Add(
          new FindEntityForm.EntityCategory(
            "Recommended", ImageResources.DBEdit_User, typeof(User), Filter.AnyOf("ID", recommendedUserIds), null
          )
        );
      }
      categories.Add(new FindEntityForm.EntityCategory("All Users", ImageResources.DBEdit_User, typeof(User), null, null));
      var user = FindEntityForm.SelectObject<User>(
        categories, FindEntityForm.CategoryLoadMode.Exclusive, null, 0);
      // A cancelled search returns null and leaves the current guard in place.
      if (user != null)
      {
        editor.EditValue = user;
      }
      // Editing ends after every button click, whether or not a value was chosen.
      m_propertyGrid.CloseEditor();
    }

    private void m_editTour_ButtonClick(
      object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
    {
      var editor = (HyperLinkEdit) sender;
      var tourDefinition =
        FindEntityForm.SelectObject<GuardTourDefinition>(null, FindEntityForm.CategoryLoadMode
          .Combined, null, 0);
      // As with the guard, a null pick keeps the current definition.
      if (tourDefinition != null)
      {
        editor.EditValue = tourDefinition;
      }
      m_propertyGrid.CloseEditor();
    }

    public static bool StartNewTour(GuardTourDefinition definition)
    {
      using (var form = new StartNewTourForm(definition))
      {
        form.ShowDialog();
        if (form.Result == TourStartResult.Cancelled)
          return false;
        var options = form.Options;
        var tourDefinition = options.Definition;
        var guard = options.Guard;
        // Reaching this line means ValidateOptions passed, so both the definition and the guard
        // are non-null.
        ClientContext.ClientSession.Services.GuardTourServices.StartNewTour(tourDefinition.ID, guard.ID);
        return true;
      }
    }

    protected override void Dispose(bool disposing)
    {
      if (disposing && components != null)
        components.Dispose();
      base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
      m_btnStartTour = new SimpleButton();
      m_btnCancel = new SimpleButton();
      m_propertyGrid = new SearchablePropertyGrid();
      m_editUser = new RepositoryItemIRHyperlinkEdit();
      m_editTour = new RepositoryItemIRHyperlinkEdit();
      ((System.ComponentModel.ISupportInitialize) m_editUser).BeginInit();
      ((System.ComponentModel.ISupportInitialize) m_editTour).BeginInit();
      SuspendLayout();
      // 
      // m_btnStartTour
      // 
      m_btnStartTour.Anchor = ((AnchorStyles
        ) ((AnchorStyles.Bottom | AnchorStyles.Right)));
      m_btnStartTour.Location = new Point(207, 246);
      m_btnStartTour.Name = "m_btnStartTour";
      m_btnStartTour.Size = new Size(75, 23);
      m_btnStartTour.TabIndex = 1;
      m_btnStartTour.Text = TS.Translate("Start Tour");
      m_btnStartTour.Click += new EventHandler(m_btnStartTour_Click);
      // 
      // m_btnCancel
      // 
      m_btnCancel.Anchor = ((AnchorStyles
        ) ((AnchorStyles.Bottom | AnchorStyles.Right)));
      m_btnCancel.Location = new Point(126, 246);
      m_btnCancel.Name = "m_btnCancel";
      m_btnCancel.Size = new Size(75, 23);
      m_btnCancel.TabIndex = 2;
      m_btnCancel.Text = TS.Translate("Cancel");
      m_btnCancel.Click += new EventHandler(m_btnCancel_Click);
      // 
      // m_propertyGrid
      // 
      m_propertyGrid.Anchor =
        ((AnchorStyles) ((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right)));
      m_propertyGrid.DisplayMode = IXLAVO.UI.ctlIRSearchablePropertyGrid.PropertyGridDisplayMode.Normal;
      m_propertyGrid.EnableContextMenu = false;
      m_propertyGrid.HighLighting = null;
      m_propertyGrid.Location = new Point(5, 5);
      m_propertyGrid.MultiSelectEditMode = false;
      m_propertyGrid.Name = "m_propertyGrid";
      m_propertyGrid.SelectedObject = null;
      m_propertyGrid.SelectedObjects = new object[0];
      m_propertyGrid.ShowRootCategories = true;
      m_propertyGrid.Size = new Size(277, 235);
      m_propertyGrid.TabIndex = 3;
      m_propertyGrid.CustomRepositoryEditor += new EventHandler<CustomRepositoryEditorEventArgs>(
        m_propertyGrid_CustomRepositoryEditor);
      // 
      // m_editUser
      // 
      m_editUser.AutoHeight = false;
      m_editUser.Buttons.AddRange(new[] {new DevExpress.XtraEditors.Controls.EditorButton()});
      m_editUser.Name = "m_editUser";
      m_editUser.ReadOnly = false;
      m_editUser.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(
        m_editUser_ButtonClick);
      // 
      // m_editTour
      // 
      m_editTour.AutoHeight = false;
      m_editTour.Buttons.AddRange(new[] {new DevExpress.XtraEditors.Controls.EditorButton()});
      m_editTour.Name = "m_editTour";
      m_editTour.ReadOnly = false;
      m_editTour.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(
        m_editTour_ButtonClick);
      // 
      // frmStartNewTour
      // 
      AutoScaleDimensions = new SizeF(6F, 13F);
      AutoScaleMode = AutoScaleMode.Font;
      ClientSize = new Size(288, 275);
      Controls.Add(m_propertyGrid);
      Controls.Add(m_btnCancel);
      Controls.Add(m_btnStartTour);
      Name = "frmStartNewTour";
      ShowIcon = false;
      StartPosition = FormStartPosition.CenterParent;
      Text = TS.Translate("Start New Tour");
      ((System.ComponentModel.ISupportInitialize) m_editUser).EndInit();
      ((System.ComponentModel.ISupportInitialize) m_editTour).EndInit();
      ResumeLayout(false);
    }

    public enum TourStartResult
    {
      Cancelled = 0, Started = 1,
    }

    /// <summary>
    /// The display name and category attributes set the labels and the group shown in the property
    /// grid.
    /// </summary>
    private class TourOptions
    {
      private User guard;
      private GuardTourDefinition definition;

      [IRDisplayName("Guard")]
      [IRCategory("Tour Options")]
      public User Guard
      {
        get { return guard; }
        set { guard = value; }
      }

      [IRDisplayName("Tour Definition")]
      [IRCategory("Tour Options")]
      public GuardTourDefinition Definition
      {
        get { return definition; }
        set { definition = value; }
      }
    }
  }
}
