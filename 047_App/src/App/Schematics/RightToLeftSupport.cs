/*
 * Sets the DevExpress application-wide right-to-left flags from the text direction of the culture
 * returned by TS.GetCultureInfo, and gives a form passed in the same direction and mirrored
 * layout.
 */
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using IXLAVO.Util;

namespace App.Schematics {
	public static class RightToLeftSupport {
		public static void ApplyRightToLeft(object target = null) {
			bool isRightToLeft = TS.GetCultureInfo().TextInfo.IsRightToLeft;
			WindowsFormsSettings.RightToLeft = isRightToLeft ? DefaultBoolean.True : DefaultBoolean.False;
			WindowsFormsSettings.RightToLeftLayout = isRightToLeft ? DefaultBoolean.True : DefaultBoolean.False;
			if (target != null) {
				// A target that is not a Form is ignored, and only the global settings change.
				Form form = target as Form;
				if (form != null) {
					form.RightToLeft = isRightToLeft ? RightToLeft.Yes : RightToLeft.No;
					form.RightToLeftLayout = isRightToLeft;
				}
			}
		}
	}
}
