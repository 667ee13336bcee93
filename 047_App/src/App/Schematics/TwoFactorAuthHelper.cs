/*
 * Picks the two-factor enrolment form for an operator from the system settings, asking the
 * operator to choose a method through TwoFactorMethodPicker when more than one is enabled.
 */
using DevExpress.XtraEditors;
using IXLAVO.Integriti.DbObjects;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace App.Schematics
{
  public static class TwoFactorAuthHelper
  {
    static SystemSettings settings;
    static Operator chosenOp;
    public static XtraForm ShowTwoFactorPrompt(Operator op)
    {
      // Both statics are overwritten on every call, so each prompt sees only the latest operator
      // and settings.
      chosenOp = op;
      settings = ClientContext.ClientSession.DataServices.CreateQuery<SystemSettings>().FirstResult();

      if (settings.TwoFactorAuthMode == TwoFactorAuthMode.None)
        return null;


      TwoFactorMethodPicker TFAF = new TwoFactorMethodPicker();
      TwoFactorAuthMode TFAMODE = TFAF.GetInitialAuthMode();

      // Check if only 1 Possible Authmode, if so choose that, else ask Op
      if (TFAMODE == TwoFactorAuthMode.None)
      {
        DialogResult result = DevExpress.XtraEditors.XtraDialog.Show(TFAF, "Select Two Factor Method", MessageBoxButtons.OK);
        if (result == DialogResult.OK)
        {
          TFAMODE = TFAF.GetSelectedAuthMode();
        }
        else
        {
          return null;
        }
      }

      // A cancelled picker already returned null above; any other mode, including None, falls
      // through to null.
      switch (TFAMODE)
      {
        case TwoFactorAuthMode.GoogleTotp:
          return new Enrol2FATotpForm(chosenOp);
        case TwoFactorAuthMode.Duo:
          return new TwoFactorEnrolmentForm(chosenOp, settings);
      }
      return null;
    }

    //Checks all flags set
    public static IEnumerable<System.Enum> GetFlagValues(this System.Enum input)
    {
      // A defined value of zero, if the enum has one, is always returned, because HasFlag of zero
      // is true for any input.
      return Enum.GetValues(input.GetType()).Cast<System.Enum>().Where(input.HasFlag);
    }
  }
}
