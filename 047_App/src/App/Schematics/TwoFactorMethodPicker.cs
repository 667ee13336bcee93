/*
 * A user control listing each enabled two-factor method from the system settings in one combo box
 * inside a layout control. TwoFactorAuthHelper asks GetInitialAuthMode first to skip the choice
 * when one method is enabled, otherwise shows this control in a dialog and reads
 * GetSelectedAuthMode after OK.
 */
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraLayout;
using IXLAVO.Integriti.DbObjects;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using IXLAVO.Util;

namespace App.Schematics
{
  public class TwoFactorMethodPicker : XtraUserControl
  {
    private SystemSettings settings;

    public TwoFactorMethodPicker()
    {
      settings = ClientContext.ClientSession.DataServices.CreateQuery<SystemSettings>().FirstResult();

      List<Enum> test = settings.TwoFactorAuthMode.GetFlagValues().ToList();


      var layoutControl = new LayoutControl();
      layoutControl.Dock = DockStyle.Fill;


      var comboBox = new ImageComboBoxEdit();

      foreach (TwoFactorAuthMode flag in test)
      {
        // None is dropped so the list holds only real methods; the first one is preselected below.
        if (flag != TwoFactorAuthMode.None)
        {
          var mode = (TwoFactorAuthMode)flag;
          var item = new ImageComboBoxItem()
          {
            Value = mode,
            Description = mode.Description()
          };
          comboBox.Properties.Items.Add(item);

        }
      }

      comboBox.SelectedIndex = 0;

      // Add the ImageComboBoxEdit to the LayoutControlItem
      layoutControl.AddItem(" ", comboBox);

      this.Controls.Add(layoutControl);

      this.Height = 70;
      this.Dock = DockStyle.Top;

    }




    /// <summary>
    /// Finds the combo box by walking the child controls and returns its value, or None when
    /// nothing is selected; the break leaves only the inner loop.
    /// </summary>
    public TwoFactorAuthMode GetSelectedAuthMode()
    {
      TwoFactorAuthMode two = TwoFactorAuthMode.None;

      foreach (var add in Controls)
      {

        if (add is LayoutControl)
        {
          LayoutControl layout = (LayoutControl)add;

          foreach (var ctr in layout.Controls)
          {
            if (ctr is ImageComboBoxEdit)
            {
              var imageComboBoxEdit = ctr as ImageComboBoxEdit;
              if (imageComboBoxEdit != null)
              {

                var selectedItem = imageComboBoxEdit.SelectedItem as ImageComboBoxItem;
                if (selectedItem != null)
                {

                  two = (TwoFactorAuthMode)selectedItem.Value;
                  break;
                }
              }
            }
          }
        }
      }
      return two;
    }

    public TwoFactorAuthMode GetInitialAuthMode()
    {
      // Exactly two flag values including None means a single method is enabled, and the stored
      // mode is returned; any other count returns None so the caller shows the picker.
      if (settings.TwoFactorAuthMode.GetFlagValues().ToList().Count() != 2 || !settings.TwoFactorAuthMode.HasFlag(TwoFactorAuthMode.None))
        return TwoFactorAuthMode.None;
      return settings.TwoFactorAuthMode;
    }

  }

}
