using System.Linq;
using System.Windows.Forms;
using IXLAVO.ORM;
using IXLAVO.Util;

namespace App.Schematics
{
    /// <summary>
    /// Entity operations started from the operator's screens.
    /// </summary>
    public static class UIManager
    {
        /// <summary>
        /// Deletes the entity on the server after the operator confirms.
        /// </summary>
        public static bool DeleteEntity(DBObject entity)
        {
            if (entity == null)
                return false;
            if (MessageBox.Show(TS.TranslateFS("Delete {0}?", entity), TS.Translate("Confirm Delete"), MessageBoxButtons.YesNo) != DialogResult.Yes)
                return false;
            ClientContext.ClientSession.Services.DataServices.Delete(entity.GetType(), ORMUtilities.GetEntityIdentity(entity));
            return true;
        }
    }

    /// <summary>
    /// The client's open windows.
    /// </summary>
    public static class IntegritiWindowsUI
    {
        /// <summary>
        /// Closes every open form but the main window.
        /// </summary>
        public static void ClearApplicationForms()
        {
            Form main = ClientMetadataHolder.Instance?.MainForm;
            foreach (Form form in Application.OpenForms.Cast<Form>().Where(f => f != main && !f.Modal).ToList())
                form.Close();
        }
    }
}
