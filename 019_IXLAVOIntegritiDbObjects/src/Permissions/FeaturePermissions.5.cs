using IXLAVO.ORM;
using IXLAVO.ORM.Mapping;
using IXLAVO.Util;
using IXLAVO.Util.Translation;
using PostSharp.Patterns.Model;
using System.ComponentModel.DataAnnotations;

namespace IXLAVO.Integriti.DbObjects.Permissions
{
	public partial class FeaturePermissions : DBObject
	{
		/// <summary>
		/// Each [Column] property is a persisted bool. IRDisplayName and IRCategory only set how it
		/// is labelled and grouped for display, so renaming a label does not change what is stored.
		/// </summary>
		[Column]
		[IRDisplayName("Can Customise Theme")]
		[IRCategory("Compliance Options")]
		public bool CanCustomiseTheme { get; set; }

		[IRCategory("Compliance Options")]
		[IRDisplayName("Can Filter Lists")]
		[Column]
		public bool CanFilterLists { get; set; }

		[IRDisplayName("Can Sort Lists")]
		[IRCategory("Compliance Options")]
		[Column]
		public bool CanSortLists { get; set; }

		[IRCategory("Compliance Options")]
		[Column]
		[IRDisplayName("Can Modify List Columns")]
		public bool CanModifyListColumns { get; set; }

		/// <summary>
		/// The three GateKeeper flags are separate settings. Allowing close does not imply minimise
		/// or restore down, and each must be granted on its own.
		/// </summary>
		[IRCategory("Compliance Options")]
		[Column]
		[IRDisplayName("Can Close GateKeeper")]
		public bool CanCloseGateKeeper { get; set; }

		[Column]
		[IRCategory("Compliance Options")]
		[IRDisplayName("Can Minimize GateKeeper")]
		public bool CanMinimizeGateKeeper { get; set; }

		[Column]
		[IRDisplayName("Can Restore Down GateKeeper")]
		[IRCategory("Compliance Options")]
		public bool CanRestoreDownGateKeeper { get; set; }

		/// <summary>
		/// Slideshow control is independent of the list and window flags above.
		/// </summary>
		[IRDisplayName("Can Control Slideshow")]
		[IRCategory("Compliance Options")]
		[Column]
		public bool CanControlSlideshow { get; set; }

		/// <summary>
		/// Each private Get/Set pair reads or writes one stored setting directly, with no check,
		/// conversion or side effect. Whatever a setter receives is what the getter returns next.
		/// </summary>
		private bool GetPermissionFlag01()
		{
			return PermissionFlag01;
		}

		private void SetPermissionFlag01(bool value)
		{
			PermissionFlag01 = value;
		}

		private bool GetPermissionFlag02()
		{
			return PermissionFlag02;
		}

		private void SetPermissionFlag02(bool value)
		{
			PermissionFlag02 = value;
		}

		private bool GetPermissionFlag03()
		{
			return PermissionFlag03;
		}

		private void SetPermissionFlag03(bool value)
		{
			PermissionFlag03 = value;
		}

		private bool GetPermissionFlag04()
		{
			return PermissionFlag04;
		}

		private void SetPermissionFlag04(bool value)
		{
			PermissionFlag04 = value;
		}

		private bool GetPermissionFlag05()
		{
			return PermissionFlag05;
		}

		private void SetPermissionFlag05(bool value)
		{
			PermissionFlag05 = value;
		}

		/// <summary>
		/// The enum value is stored as given. No range check is made, so an undefined
		/// GeneratePinPermission value passes through unchanged.
		/// </summary>
		private GeneratePinPermission GetGeneratePinAccess()
		{
			return GeneratePinAccess;
		}

		private void SetGeneratePinAccess(GeneratePinPermission value)
		{
			GeneratePinAccess = value;
		}

		private bool GetPermissionFlag07()
		{
			return PermissionFlag07;
		}

		private void SetPermissionFlag07(bool value)
		{
			PermissionFlag07 = value;
		}

		private bool GetPermissionFlag08()
		{
			return PermissionFlag08;
		}

		private void SetPermissionFlag08(bool value)
		{
			PermissionFlag08 = value;
		}

		private bool GetPermissionFlag09()
		{
			return PermissionFlag09;
		}

		private void SetPermissionFlag09(bool value)
		{
			PermissionFlag09 = value;
		}

		private bool GetPermissionFlag10()
		{
			return PermissionFlag10;
		}

		private void SetPermissionFlag10(bool value)
		{
			PermissionFlag10 = value;
		}

		private bool GetPermissionFlag11()
		{
			return PermissionFlag11;
		}

		private void SetPermissionFlag11(bool value)
		{
			PermissionFlag11 = value;
		}

		private bool GetPermissionFlag12()
		{
			return PermissionFlag12;
		}

		private void SetPermissionFlag12(bool value)
		{
			PermissionFlag12 = value;
		}

		/// <summary>
		/// As with the PIN access pair, any ViewReviewPermission value, defined or not, is accepted
		/// without checking.
		/// </summary>
		private ViewReviewPermission GetViewReviewAccess()
		{
			return ViewReviewAccess;
		}

		private void SetViewReviewAccess(ViewReviewPermission value)
		{
			ViewReviewAccess = value;
		}

		/// <summary>
		/// ReviewLevel takes any ReviewBase.Levels value with no bounds check. Code that compares
		/// levels must handle values outside the declared members.
		/// </summary>
		private ReviewBase.Levels GetReviewLevel()
		{
			return ReviewLevel;
		}

		private void SetReviewLevel(ReviewBase.Levels value)
		{
			ReviewLevel = value;
		}

		/// <summary>
		/// The note is passed through as is. Null and empty strings are stored without being
		/// trimmed or replaced, so readers must allow for both.
		/// </summary>
		private string GetPermissionNote()
		{
			return PermissionNote;
		}

		private void SetPermissionNote(string value)
		{
			PermissionNote = value;
		}

		/// <summary>
		/// The flag numbering skips from 12 to 16 because the access, level and note settings above
		/// sit between them. Keep the numbers when adding pairs so each name still matches its
		/// setting.
		/// </summary>
		private bool GetPermissionFlag16()
		{
			return PermissionFlag16;
		}

		private void SetPermissionFlag16(bool value)
		{
			PermissionFlag16 = value;
		}

		private bool GetPermissionFlag17()
		{
			return PermissionFlag17;
		}

		private void SetPermissionFlag17(bool value)
		{
			PermissionFlag17 = value;
		}

		private bool GetPermissionFlag18()
		{
			return PermissionFlag18;
		}

		private void SetPermissionFlag18(bool value)
		{
			PermissionFlag18 = value;
		}

		private bool GetPermissionFlag19()
		{
			return PermissionFlag19;
		}

		private void SetPermissionFlag19(bool value)
		{
			PermissionFlag19 = value;
		}

		private bool GetPermissionFlag20()
		{
			return PermissionFlag20;
		}

		private void SetPermissionFlag20(bool value)
		{
			PermissionFlag20 = value;
		}

		private bool GetPermissionFlag21()
		{
			return PermissionFlag21;
		}

		private void SetPermissionFlag21(bool value)
		{
			PermissionFlag21 = value;
		}

		private bool GetPermissionFlag22()
		{
			return PermissionFlag22;
		}

		private void SetPermissionFlag22(bool value)
		{
			PermissionFlag22 = value;
		}

		private bool GetPermissionFlag23()
		{
			return PermissionFlag23;
		}

		private void SetPermissionFlag23(bool value)
		{
			PermissionFlag23 = value;
		}

		private bool GetPermissionFlag24()
		{
			return PermissionFlag24;
		}

		private void SetPermissionFlag24(bool value)
		{
			PermissionFlag24 = value;
		}

		private bool GetPermissionFlag25()
		{
			return PermissionFlag25;
		}

		private void SetPermissionFlag25(bool value)
		{
			PermissionFlag25 = value;
		}

		private bool GetPermissionFlag26()
		{
			return PermissionFlag26;
		}

		private void SetPermissionFlag26(bool value)
		{
			PermissionFlag26 = value;
		}

		private bool GetPermissionFlag27()
		{
			return PermissionFlag27;
		}

		private void SetPermissionFlag27(bool value)
		{
			PermissionFlag27 = value;
		}

		private bool GetPermissionFlag28()
		{
			return PermissionFlag28;
		}

		private void SetPermissionFlag28(bool value)
		{
			PermissionFlag28 = value;
		}

		private bool GetPermissionFlag29()
		{
			return PermissionFlag29;
		}

		private void SetPermissionFlag29(bool value)
		{
			PermissionFlag29 = value;
		}
	}
}
